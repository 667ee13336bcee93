/*
 * Marked obsolete with error set to true, so any use fails to compile, and it is hidden from
 * editor completion. Each member passes to a CyclicThreadBarrier<T>, and Dispose does nothing.
 */
using System;
using System.Threading;

namespace Utilities
{
    [Obsolete("DO NOT USE", true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class LegacyWorkQueue<T> : IDisposable
    {
        private readonly CyclicThreadBarrier<T> _threadBarrier = new CyclicThreadBarrier<T>();

        public EventWaitHandle ItemAvailableHandle
        {
            // Returns the barrier's ManualResetEvent as the handle for an available item.
            get { return _threadBarrier.ManualResetEvent; }
        }

        public int Enqueue(T item)
        {
            return _threadBarrier.Enqueue(item);
        }

        public T Take()
        {
            return _threadBarrier.Dequeue();
        }

        public T Find(Predicate<T> match)
        {
            return _threadBarrier.Find(match);
        }

        public int CountMatching(Predicate<T> match)
        {
            return _threadBarrier.CountMatching(match);
        }

        public void Clear()
        {
            _threadBarrier.Clear();
        }

        public int GetCount()
        {
            return _threadBarrier.Count();
        }

        public void Dispose()
        {
        }
    }
}
