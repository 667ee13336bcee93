/*
 * Lock scope built on ActionDisposable2, whose nested releaser exits read mode on its
 * ReaderWriterLockSlim.
 */
using System.Threading;

namespace Utilities {
    public class ReadLockScope : ActionDisposable2
    {
        private sealed class ReadLockReleaser
        {
            public System.Threading.ReaderWriterLockSlim Lock;
            internal void ReleaseRead()
            {
                // ExitReadLock throws if this thread holds no read lock.
                Lock.ExitReadLock();
            }
        }
    }
}
