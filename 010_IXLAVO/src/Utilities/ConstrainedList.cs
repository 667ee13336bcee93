/*
 * Exposes an IList<TBase> as an IList<TItem> without copying it. Every call goes to the wrapped
 * list, and each element read is cast to TItem. Writes through this class accept only TItem.
 * Elements added to the wrapped list by other means can still make a read or an enumeration fail
 * its cast.
 */
using System;
using System.Collections.Generic;

namespace Utilities
{
    public class ConstrainedList<TBase, TItem> :
        System.Collections.Generic.IList<TItem>
        where TItem : TBase
    {
        /// <summary>
        /// The caller keeps this list too, so changes made by either side show through the other.
        /// </summary>
        private readonly IList<TBase> _fixedFifoQueue;

        public ConstrainedList(IList<TBase> fixedFifoQueue)
        {
            _fixedFifoQueue = fixedFifoQueue;
        }

        public int IndexOf(TItem item)
        {
            return _fixedFifoQueue.IndexOf(item);
        }

        public void Insert(int index, TItem item)
        {
            _fixedFifoQueue.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _fixedFifoQueue.RemoveAt(index);
        }

        public TItem this[int index]
        {
            get { return (TItem) _fixedFifoQueue[index]; }
            set { _fixedFifoQueue[index] = value; }
        }

        public void Add(TItem item)
        {
            _fixedFifoQueue.Add(item);
        }

        public void Clear()
        {
            _fixedFifoQueue.Clear();
        }

        public bool Contains(TItem item)
        {
            return _fixedFifoQueue.Contains(item);
        }

        public void CopyTo(TItem[] array,
            int arrayIndex)
        {
            // Copies every element starting at arrayIndex. For example, 3 elements with arrayIndex
            // 2 fill array[2] to array[4]. Space is not checked first, so an array that is too
            // small throws part-way through.
            for (var i = 0; i < _fixedFifoQueue.Count; i++)
                array[arrayIndex + i] = (TItem) _fixedFifoQueue[i];
        }

        public int Count
        {
            get { return _fixedFifoQueue.Count; }
        }

        public bool IsReadOnly
        {
            get { return _fixedFifoQueue.IsReadOnly; }
        }

        public bool Remove(TItem item)
        {
            return _fixedFifoQueue.Remove(item);
        }

        public System.Collections.Generic.IEnumerator<TItem> GetEnumerator()
        {
            return
                new ConstrainedEnumerator<TBase, TItem>(
                    _fixedFifoQueue.GetEnumerator());
        }

        /// <summary>
        /// The non-generic enumerator uses the same casting wrapper.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return
                new ConstrainedEnumerator<TBase, TItem>(
                    _fixedFifoQueue.GetEnumerator());
        }
    }
}
