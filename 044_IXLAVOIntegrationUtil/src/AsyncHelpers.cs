using System;
using System.Threading.Tasks;

namespace IXLAVO.Integration.Util
{
    /// <summary>
    /// Runs an asynchronous call to completion for synchronous callers, on a pool thread so that
    /// no captured context is needed, waiting at most the given number of milliseconds.
    /// </summary>
    public static class AsyncHelpers
    {
        public static T MakeSynchronous<T>(Func<Task<T>> asyncCall, int timeoutMilliseconds)
        {
            Task<T> task = Task.Run(asyncCall);
            if (!((IAsyncResult) task).AsyncWaitHandle.WaitOne(timeoutMilliseconds))
                throw new TimeoutException("The operation did not complete within " + timeoutMilliseconds + " ms.");
            // Rethrows the call's own exception rather than an AggregateException.
            return task.GetAwaiter().GetResult();
        }

        public static void MakeSynchronous(Func<Task> asyncCall, int timeoutMilliseconds)
        {
            MakeSynchronous(async () => { await asyncCall(); return true; }, timeoutMilliseconds);
        }
    }
}
