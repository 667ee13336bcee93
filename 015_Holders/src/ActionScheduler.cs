using System;
using System.Threading;
using IXLAVO.Logging;

namespace Holders
{
    /// <summary>Runs work off the caller's thread (accepted sockets, connect requests).</summary>
    internal static partial class ActionScheduler
    {
        /// <summary>Queues the action on the thread pool; a failure is logged under the task's name.</summary>
        internal static void Schedule(Action action, string name)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Error, ex, name);
                }
            });
        }

        internal static void Run(Action action, string name)
        {
            Schedule(action, name);
        }
    }
}
