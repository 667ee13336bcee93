using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using IXLAVO.Util;

namespace IXLAVO.Util
{
    /// <summary>
    /// Implements a thread-safe queue with blocking on dequeue.
    /// 
    /// Warning: You MUST supply an initial value when this MessageQueue is used as an object field
    /// Otherwise, it will suffer from a NullReference exception
    /// </summary>
    public class MessageQueue<T> : IDisposable
    {
        /// <summary>
        /// Also serves as the monitor; Dispose sets it to null, after which lock(queue) throws
        /// ArgumentNullException rather than ObjectDisposedException.
        /// </summary>
        private Queue<T> queue = new Queue<T>();

        public int Count
        {
            get
            {
                // Read without the lock, so the count may already be stale when returned.
                if (queue == null) { throw new ObjectDisposedException("MessageQueue"); }
                return queue.Count;
            }
        }

        public void Enqueue(T value)
        {
            lock (queue)
            {
                queue.Enqueue(value);

                // We notify any blocking threads that data is
                // available... there's only one reader, but
                // it's possible that there might be more in the
                // future, so play it safe.
                Monitor.Pulse(queue);
            }
        }

        /// <summary>
        /// Waits once only; a Reset or Dispose wake, or another reader taking the item first,
        /// returns default(T), which callers cannot tell apart from a queued default value.
        /// </summary>
        public T Dequeue()
        {
            lock (queue)
            {
                if (queue.Count > 0)
                {
                    return queue.Dequeue();
                }

                // We need to wait until someone calls Pulse.
                bool pulsed = Monitor.Wait(queue);

                // We will need to make sure it's still open.
                if (queue != null && queue.Count > 0)
                {
                    return queue.Dequeue();
                }

                return default(T);
            }
        }

        /// <summary>
        /// Timeout is in milliseconds; Timeout.Infinite waits without limit. Only one wait happens,
        /// so a wake that finds the queue empty returns false before the timeout ends.
        /// </summary>
        public bool TryDequeue(out T value, int timeout)
        {
            lock (queue)
            {
                if (queue.Count > 0)
                {
                    value = queue.Dequeue();
                    return true;
                }

                // We need to wait until someone calls Pulse.
                bool pulsed = Monitor.Wait(queue, timeout);

                // We will need to make sure it's still open.
                if (queue != null && queue.Count > 0)
                {
                    value = queue.Dequeue();
                    return true;
                }

                value = default(T);
                return false;
            }
        }

        /// <summary>
        /// Leaves the item in place; checks Wait's result first so a timeout returns false without
        /// re-reading the queue.
        /// </summary>
        public bool TryPeek(out T result, int timeout)
        {
            lock (queue)
            {
                if (queue.Count == 0)
                {
                    if (!Monitor.Wait(queue, timeout) || queue == null || queue.Count == 0)
                    {
                        result = default(T);
                        return false;
                    }
                }

                result = queue.Peek();
                return true;
            }
        }

        public void Reset()
        {
            lock (queue)
            {
                queue.Clear();
                // Wakes all waiters, which then find the queue empty and return their default or
                // false result.
                Monitor.PulseAll(queue);
            }
        }

        /// <summary>
        /// Waiters woken here test queue for null before touching it again.
        /// </summary>
        public void Dispose()
        {
            if (!Object.Equals(queue, null))
            {
                lock (queue)
                {
                    Monitor.PulseAll(queue);
                    queue = null;
                }
            }
        }
    }
}
