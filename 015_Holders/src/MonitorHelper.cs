using System;
using System.Threading;

namespace Holders
{
    internal static class MonitorHelper
    {
        /// <summary>
        /// Holds lockObject and asks condition until it is true, waiting for a pulse on the lock
        /// between asks; false when the timeout (ms) runs out first.
        /// </summary>
        internal static bool WaitFor(object lockObject, int timeout, Func<bool> condition)
        {
            int start = Environment.TickCount;
            lock (lockObject)
            {
                while (!condition())
                {
                    int remaining = timeout - unchecked(Environment.TickCount - start);
                    if (remaining <= 0 || !Monitor.Wait(lockObject, remaining))
                    {
                        return false;
                    }
                }
                return true;
            }
        }
    }
}
