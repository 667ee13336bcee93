using System.Threading;

namespace IXLAVO.Util
{
    /// <summary>
    /// Helper class for ReaderWriterLockSlim so it supports using keyword
    /// </summary>
    public class ReadLock : DisposableLock
    {
        public ReadLock(ReaderWriterLockSlim rwLock) : base(rwLock.ExitReadLock)
        {
            rwLock.EnterReadLock();
        }
    }

    /// <summary>
    /// Helper classfor ReaderWriterLockSlim so it supports using keyword
    /// </summary>
    public class WriteLock : DisposableLock
    {
        public WriteLock(ReaderWriterLockSlim rwLock) : base(rwLock.ExitWriteLock)
        {
            rwLock.EnterWriteLock();
        }
    }
}
