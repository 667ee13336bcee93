/*
 * Wraps an exit action so a using block runs it on Dispose; each Dispose call invokes it again.
 */
using System;

namespace IXLAVO.Util
{
    public class DisposableLock : IDisposable
    {
        private readonly Action exitLock;

        public DisposableLock(Action exitLock)
        {
            this.exitLock = exitLock;
        }

        public void Dispose()
        {
            exitLock.Invoke();
        }
    }
}
