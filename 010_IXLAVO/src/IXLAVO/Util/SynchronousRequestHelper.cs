/*
 * Turns a request whose reply arrives through a callback into a blocking call. The caller runs the
 * request while holding _Lock. The reply thread's OnAsynchronousResult therefore cannot store and
 * pulse until Monitor.Wait releases the lock, so a reply that comes in during the action is not
 * missed.
 */
using System.Threading;

namespace IXLAVO.Util
{
    public class SynchronousRequestHelper<T>
    {
        private T _syncResult;
        private object _Lock = new object();

        public T WaitForResult(System.Action actionToPerform, int timeout)
        {
            lock (this._Lock)
            {
                this._syncResult = default(T);
                actionToPerform();
                // The timeout is in milliseconds, and Timeout.Infinite waits without limit.
                Monitor.Wait(this._Lock, timeout);
                // On timeout this returns the default value unless a reply was stored during
                // this wait.
                return this._syncResult;
            }
        }

        public T WaitForResult(System.Action actionToPerform, int timeout, T timeoutResult)
        {
            lock (this._Lock)
            {
                actionToPerform();
                // Monitor.Wait returns false on timeout, so timeoutResult is returned instead of
                // any stored value. This overload does not reset _syncResult first.
                return !Monitor.Wait(this._Lock, timeout) ? timeoutResult : this._syncResult;
            }
        }

        public void OnAsynchronousResult(T result)
        {
            lock (this._Lock)
            {
                this._syncResult = result;
                Monitor.PulseAll(this._Lock);
            }
        }
    }
}
