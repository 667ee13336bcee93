namespace Utilities
{
    using System;
    using System.Collections.Concurrent;
    using System.Threading;

    /// <summary>
    /// Provides a blocking queue of work items
    /// </summary>
    /// <typeparam name="T">The work item parameter type</typeparam>
    public class BlockingQueue2<T> : IDisposable
    {
        // Concurrent queue used to support concurrent add and remove operations
        private ConcurrentQueue<WorkItem<T>> m_AutoResetEvents = new ConcurrentQueue<WorkItem<T>>();

        // Event reset to signal when new items are added to the queue to stop
        // threads waiting forever on an empty queue
        private AutoResetEvent m_QueuedEvent = new AutoResetEvent(false);

        /// <summary>
        /// Adds an item to the queue
        /// </summary>
        /// <param name="are">The item to be added</param>
        public void Add(WorkItem<T> are)
        {
            // Add item to queue
            this.m_AutoResetEvents.Enqueue(are);

            // Signal the event which requested items
            this.m_QueuedEvent.Set();
        }

        /// <summary>
        /// Removes an item from the queue
        /// </summary>
        /// <param name="cancelEvent">The cancellation event to abort the call</param>
        /// <returns>The item removed from the queue</returns>
        public WorkItem<T> Take(ManualResetEvent cancelEvent)
        {
            // Retry the dequeue after every wake-up. An AutoResetEvent folds several Set calls
            // into one signal, and another consumer may take the item first.
            WorkItem<T> are;

            // Wait until queue has item 
            while (!this.m_AutoResetEvents.TryDequeue(out are))
            {
                // Wait for the signal to retry the dequeue operation or abort
                // event to be signaled in which case break out of the loop
                if (WaitHandle.WaitAny(new WaitHandle[] { cancelEvent, this.m_QueuedEvent }) == 0)
                {
                    // WaitAny reports the lowest signalled index, so cancellation wins even when
                    // an item signal is also pending; a cancelled Take returns null.
                    return null;
                }
            }

            return are;
        }

        /// <summary>
        /// Disposes of this object
        /// </summary>
        public void Dispose()
        {
            // Dispose resources
            if (this.m_QueuedEvent != null)
            {
                // Only the signal event is released; items still queued stay in the
                // ConcurrentQueue.
                this.m_QueuedEvent.Dispose();
                this.m_QueuedEvent = null;
            }
        }
    }
}
