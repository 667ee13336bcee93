/*
 * Pairs an action with a ManualResetEvent that Run sets once the action returns or throws. A
 * thread that queued the item, such as through BlockingQueue2, can then wait on CompletionEvent.
 */
namespace Utilities
{
    using System;
    using System.Threading;
    using IXLAVO.Logging;

    public class WorkItem<T>
    {
        private Action<T> m_asyncTask;
        
        private ManualResetEvent m_taskEvent;

        /// <summary>
        /// constructor
        /// </summary>
        public WorkItem()
        {
            CompletionEvent = new ManualResetEvent(false);
        }

        public Action<T> Action
        {
            get { return m_asyncTask; }
            set { m_asyncTask = value; }
        }

        public ManualResetEvent CompletionEvent
        {
            get { return m_taskEvent; }
            set { m_taskEvent = value; }
        }

        public void Run(T param)
        {
            try
            {
                this.Action(param);
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the completion event below is still
                // set.
                Log.WriteException(LogLevel.Error, ex, "Exception raised whilst processing AutoResetEventTask action");
            }

            this.CompletionEvent.Set();
        }
    }
}
