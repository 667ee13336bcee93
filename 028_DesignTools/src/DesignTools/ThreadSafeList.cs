/*
 * A generic lock-guarded list. Unlike RectangleCollection, Add accepts duplicates. The only way to
 * read the items is to drain them, which copies the list and empties it as one locked step.
 */
using System.Collections.Generic;
using System.Linq;

namespace DesignTools
{
    public class ThreadSafeList<T>
    {
        public ThreadSafeList()
            : this(10)
        {
        }

        /// <summary>
        /// This one lock object guards every access to items.
        /// </summary>
        private object syncRoot = new object();
        private List<T> items;

        public ThreadSafeList(int capacity)
        {
            this.items = new List<T>(capacity);
        }

        public ThreadSafeList(IEnumerable<T> collection)
        {
            this.items = new List<T>(collection);
        }

        public void Add(T item)
        {
            lock (this.syncRoot)
            {
                this.items.Add(item);
            }
        }

        public void Insert(int index, T item)
        {
            lock (this.syncRoot)
            {
                this.items.Insert(index, item);
            }
        }

        public void Clear()
        {
            lock (this.syncRoot)
            {
                this.items.Clear();
            }
        }

        public void Remove(T item)
        {
            lock (this.syncRoot)
            {
                this.items.Remove(item);
            }
        }

        public T[] DrainToArray()
        {
            lock (this.syncRoot)
            {
                // Copying and clearing inside the lock means an Add from another thread lands
                // either in the result or in the emptied list, never lost in between.
                var result = this.items.ToArray();
                this.items.Clear();
                return result;
            }
        }

        public List<T> DrainToList()
        {
            lock (this.syncRoot)
            {
                var result = this.items.ToList();
                this.items.Clear();
                return result;
            }
        }
    }
}
