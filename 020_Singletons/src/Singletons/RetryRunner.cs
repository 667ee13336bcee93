using System;
using IXLAVO.Logging;

namespace Singletons
{
    /// <summary>
    /// Runs an action, trying again after a failure up to the given number of attempts; each failure
    /// is logged with the description, and after the last one the caller goes on.
    /// </summary>
    internal static class RetryRunner
    {
        internal static void Run(string description, Action action, int attempts)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    action();
                    return;
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Warning, ex, description);
                    if (attempt >= attempts)
                    {
                        return;
                    }
                }
            }
        }
    }
}
