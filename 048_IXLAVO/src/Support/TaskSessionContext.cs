using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using IXLAVO.RPC.Server;

namespace Support
{
    /// <summary>
    /// Runs callbacks on tasks and keeps track of the session each running task belongs to.
    /// </summary>
    internal static class TaskSessionContext
    {
        private static ConcurrentDictionary<int, IHostSession> taskSessions = new ConcurrentDictionary<int, IHostSession>();

        /// <summary>
        /// Runs the callback on a new task that is associated with the given session.
        /// </summary>
        public static void RunWithSession(IHostSession session, Action<object> callback, object state)
        {
            // The task is created unstarted so its id can be mapped to the session before any code
            // in it runs.
            Task task = new Task(() =>
            {
                try
                {
                    callback(state);
                }
                catch (Exception ex)
                {
                    IHostSession current = GetCurrentSession();
                    IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Warning, ex, "Session task failed - [SessionID:{0}]", current != null ? current.SessionID.ToString() : "none");
                }
                finally
                {
                    // Runs while Task.CurrentId still names this task, so the entry is removed
                    // even when the callback throws.
                    RemoveCurrentSession();
                }
            });
            // Reading t.Exception marks faults as observed so they are not raised as unobserved
            // task exceptions.
            task.ContinueWith(t => { _ = t.Exception; }, TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.ExecuteSynchronously);
            taskSessions.TryAdd(task.Id, session);
            task.Start();
        }

        /// <summary>
        /// Returns the session of the currently running task, or null if there is none.
        /// </summary>
        public static IHostSession GetCurrentSession()
        {
            // Outside a task there is no id to look up, so calls from plain threads always get
            // null.
            if (!Task.CurrentId.HasValue)
            {
                return null;
            }
            if (taskSessions.TryGetValue(Task.CurrentId.Value, out IHostSession session))
            {
                return session;
            }
            return null;
        }

        private static void RemoveCurrentSession()
        {
            if (!Task.CurrentId.HasValue)
            {
                return;
            }
            // Task ids can be reused after wraparound, so a stale entry left here could bind an
            // unrelated task to this session.
            taskSessions.TryRemove(Task.CurrentId.Value, out IHostSession session);
        }
    }
}
