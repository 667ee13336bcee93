/*
 * A FIFO queue in which the queue object itself serves as the lock and the monitor. Enqueue pulses
 * one waiting consumer, while Dequeue, TryDequeue and TryPeek wait on the same monitor when the
 * queue is empty. Dispose wakes every waiter and sets the field to null. Waiters woken that way
 * find no item, return default values, and do not wait again.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Utilities
{
    public class BlockingQueue<T> : IDisposable
    {
        private Queue<T> _queue = new Queue<T>();

        /// <summary>
        /// Get the number of items currently in the queue
        /// </summary>
        public int Count
        {
            get
            {
                if (_queue == null)
                    throw new ObjectDisposedException(ErrorMessages.Resolve(11191));
                else
                    return _queue.Count;
            }
        }

        public void Enqueue(T attendance)
        {
            lock (_queue)
            {
                _queue.Enqueue(attendance);
                // Wakes at most one waiting consumer for each item added.
                Monitor.Pulse(_queue);
            }
        }

        public T Dequeue()
        {
            lock (_queue)
            {
                if (_queue.Count > 0) return _queue.Dequeue();
                // Waits only once. After waking, the queue may be empty because of Clear or null
                // because of Dispose, and then default(T) is returned. That value cannot be told
                // apart from a stored default item.
                Monitor.Wait(_queue);
                return _queue != null && _queue.Count > 0 ? _queue.Dequeue() : default(T);
            }
        }

        public bool TryDequeue(out T attendance, int millisecondTimeout)
        {
            lock (_queue)
            {
                if (_queue.Count > 0)
                {
                    attendance = _queue.Dequeue();
                    return true;
                }

                // The result of Wait is ignored; whether an item is now present decides the return
                // value.
                Monitor.Wait(_queue, millisecondTimeout);

                if (_queue != null)
                    if (_queue.Count > 0)
                    {
                        attendance = _queue.Dequeue();
                        return true;
                    }

                attendance = default(T);
                return false;
            }
        }

        /*
        Peek the first item if there is one within the millisecondTimeout, then don't remove it
        */
        public bool TryPeek(out T attendance, int millisecondTimeout)
        {
            lock (_queue)
            {
                // Waits only when the queue is empty. A false from Wait means the timeout passed
                // without a pulse.
                if (_queue.Count == 0)
                    if (!Monitor.Wait(_queue, millisecondTimeout) || _queue == null || _queue.Count == 0)
                    {
                        attendance = default(T);
                        return false;
                    }

                attendance = _queue.Peek();
                return true;
            }
        }

        public void Clear()
        {
            lock (_queue)
            {
                _queue.Clear();
                // Wakes every waiter; each one finds the queue empty and returns default or false.
                Monitor.PulseAll(_queue);
            }
        }

        public void Dispose()
        {
            if (_queue == null)
                return;

            lock (_queue)
            {
                Monitor.PulseAll(_queue); // get any threads out of Dequeue() to avoid a deadlock
                // The null field marks the queue as disposed, which the checks made after waking
                // depend on.
                _queue = null;
            }
        }
    }
}
