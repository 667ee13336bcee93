/*
 * Lock scope built on ActionDisposable2, whose nested releaser exits write mode on its
 * ReaderWriterLockSlim.
 */
using System.Threading;

namespace Utilities {
    public class WriteLockScope : ActionDisposable2
    {
        private sealed class WriteLockReleaser
        {
            public System.Threading.ReaderWriterLockSlim Lock;
            internal void ReleaseWrite()
            {
                // ExitWriteLock throws unless this thread holds the write lock.
                Lock.ExitWriteLock();
            }
        }
    }
}
