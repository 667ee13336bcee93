using System.Threading;

namespace IXLAVO.Util
{
    /// <summary>
    /// Helper class for ReaderWriterLockSlim so it supports using keyword
    /// </summary>
    public class ReadLock : DisposableLock
    {
    }

    /// <summary>
    /// Helper classfor ReaderWriterLockSlim so it supports using keyword
    /// </summary>
    public class WriteLock : DisposableLock
    {
    }
}
