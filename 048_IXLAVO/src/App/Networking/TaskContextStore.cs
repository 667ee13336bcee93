/*
 * Runs a callback on its own task and lets code inside that task look up the ISession it was
 * started for by using Task.CurrentId as the key. A map entry is added before the task starts and
 * removed in its finally block, so it lives only while the callback runs.
 */
namespace App.Networking {
    using IXLAVO.Logging;
    using System;
    using System.Collections.Concurrent;
    using System.Threading.Tasks;

    internal static class TaskContextStore {

        // need to associate a task with a client object,
        //   so that we can retrieve the context during the serialization process 
        //   for things like proxies
        private static ConcurrentDictionary<int, ISession> s_taskSessions =
            new ConcurrentDictionary<int, ISession>();

        //--------------------------------
        // put the client in the concurrent dictionary so we can 
        //   retrieve the connection during our deserialization process
        public static void RunWithContext(ISession session, Action<object> callback, object state) {

            // The task is created unstarted so its Id can be registered before any of the callback
            // runs. Exceptions from the callback are logged with the session Id and not rethrown.
            var t = new Task(() => {
                try {
                    callback(state);
                } catch (Exception ex) {
                    ISession currentSession = TaskContextStore.GetCurrentContext();
                    Log.WriteException(LogLevel.Detail, ex, StringTable.GetString(7790), new object[] { currentSession == null ? StringTable.GetString(289) : currentSession.Id.ToString() });
                } finally {
                    // This runs on the task itself, so Task.CurrentId still equals t.Id, and the
                    // entry for this run is removed even when the callback throws.
                    TaskContextStore.ClearCurrentContext();
                }
            });

            // This fires only if the task faults, for example when logging or clearing throws;
            // reading Exception marks the fault as observed.
            var t2 = t.ContinueWith((faultedTask) => {
                AggregateException observed = faultedTask.Exception;
            }, TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.ExecuteSynchronously);

            var added = s_taskSessions.TryAdd(t.Id, session);

            t.Start();
        }

        // retrieve the connection associated with the currently running task
        public static ISession GetCurrentContext() {
            // Task.CurrentId belongs to the innermost running task, so code outside these tasks,
            // or inside a task the callback starts itself, gets null.
            if (!Task.CurrentId.HasValue) {
                return null;
            }
            ISession session;
            if (s_taskSessions.TryGetValue(Task.CurrentId.Value, out session)) {
                return session;
            }
            return null;
        }
        private static void ClearCurrentContext() {
            if (!Task.CurrentId.HasValue) {
                return;
            }
            ISession removed;
            s_taskSessions.TryRemove(Task.CurrentId.Value, out removed);
        }
    }
}
