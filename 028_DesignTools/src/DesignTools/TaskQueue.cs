using System.Threading;

namespace DesignTools
{
    /// <summary>Runs work items on the thread pool; Wait blocks until all queued items are done.</summary>
    public class TaskQueue
    {
        private readonly object sync = new object();
        private int pending;

        public void QueueUserWorkItem(WaitCallback callback, object state)
        {
            lock (sync)
                pending++;
            ThreadPool.QueueUserWorkItem(s =>
            {
                try
                {
                    callback(s);
                }
                finally
                {
                    lock (sync)
                    {
                        pending--;
                        Monitor.PulseAll(sync);
                    }
                }
            }, state);
        }

        public void Wait()
        {
            lock (sync)
                while (pending > 0)
                    Monitor.Wait(sync);
        }
    }
}
