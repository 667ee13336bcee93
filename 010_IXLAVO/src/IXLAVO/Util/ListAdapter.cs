/*
 * Presents an IList<T1> as an IList<T2>, where T2 derives from T1, without copying. Every call
 * forwards to the wrapped list. Writes pass T2 values up to T1 without a cast, while reads cast
 * each element down to T2 and throw InvalidCastException if the list holds a T1 that is not a T2.
 * AdapterEnumerator applies the same cast lazily, one element at a time, during enumeration.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace IXLAVO.Util
{
    public partial class ListAdapter<T1, T2> : IList<T2> where T2 : T1
    {
        /// <summary>
        /// Shared with the caller rather than copied, so changes made through either view are
        /// visible in both.
        /// </summary>
        IList<T1> baseList;
        public ListAdapter(IList<T1> list)
        {
            this.baseList = list;
        }

        public int IndexOf(T2 item)
        {
            return baseList.IndexOf(item);
        }

        public void Insert(int index, T2 item)
        {
            baseList.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            baseList.RemoveAt(index);
        }

        public T2 this[int index]
        {
            get
            {
                return (T2)baseList[index];
            }
            set
            {
                baseList[index] = value;
            }
        }

        public void Add(T2 item)
        {
            baseList.Add(item);
        }

        public void Clear()
        {
            baseList.Clear();
        }

        public bool Contains(T2 item)
        {
            return baseList.Contains(item);
        }

        public int Count
        {
            get { return baseList.Count; }
        }

        public bool IsReadOnly
        {
            get { return baseList.IsReadOnly; }
        }

        public bool Remove(T2 item)
        {
            return baseList.Remove(item);
        }

        public void CopyTo(T2[] array, int arrayIndex)
        {
            // Enumerates this adapter, so each element is cast to T2. A short array throws partway
            // through, after the earlier elements are already written.
            foreach (T2 item in this)
                array[arrayIndex++] = item;
        }

        public IEnumerator<T2> GetEnumerator()
        {
            // Each call wraps a fresh enumerator over the base list.
            return new AdapterEnumerator<T1, T2>(baseList.GetEnumerator());
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return new AdapterEnumerator<T1, T2>(baseList.GetEnumerator());
        }
    }

    public class AdapterEnumerator<T1, T2> : IEnumerator<T2> where T2 : T1
    {
        IEnumerator<T1> en;
        public AdapterEnumerator(IEnumerator<T1> enumerator)
        {
            this.en = enumerator;
        }

        public T2 Current
        {
            get { return (T2)en.Current; }
        }

        public void Dispose()
        {
            en.Dispose();
        }

        object System.Collections.IEnumerator.Current
        {
            // The value is already T2, so the cast changes nothing; value types are boxed for the
            // non-generic interface.
            get { return (T2)Current; }
        }

        public bool MoveNext()
        {
            return en.MoveNext();
        }

        public void Reset()
        {
            en.Reset();
        }
    }
}
