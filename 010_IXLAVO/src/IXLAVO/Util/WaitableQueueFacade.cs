/*
 * Forwards each call to a single privately owned WaitableQueue<T> and exposes its enqueue event
 * handle, so callers can wait for new items. Because the Obsolete attribute has its error flag set
 * to true, any use of this type is a compile error, and the type is also hidden from editor
 * completion.
 */
using System;
using System.Threading;
using IXLAVO.Util;

namespace IXLAVO.Util
{
    [Obsolete("DO NOT USE", true), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public partial class WaitableQueueFacade<T> : IDisposable
    {
        /// <summary>
        /// Created with the facade and never replaced, so every member works on this same queue.
        /// </summary>
        private readonly WaitableQueue<T> queue = new WaitableQueue<T>();

        public WaitableQueueFacade()
        {
        }

        public EventWaitHandle EnqueuedHandle
        {
            get
            {
                return this.queue.EnqueuedEvent;
            }
        }

        public int Enqueue(T item)
        {
            return this.queue.Enqueue(item);
        }

        public T Dequeue()
        {
            return this.queue.Dequeue();
        }

        public T DequeueMatching(Predicate<T> test)
        {
            return this.queue.DequeueIf(test);
        }

        public int PurgeMatching(Predicate<T> test)
        {
            return this.queue.PurgeIf(test);
        }

        public void SignalWaiters()
        {
            this.queue.Signal();
        }

        public int CountItems()
        {
            return this.queue.Count();
        }

        public void Dispose()
        {
            ((IDisposable)this.queue).Dispose();
        }
    }
}
