/*
 * Runs an operation and re-runs it when a SQL Server deadlock appears anywhere in the exception
 * chain. Any other exception is rethrown at once. Each retry is logged as a warning.
 */
namespace Utilities
{
    using System;
    using System.Data.SqlClient;
    using System.Threading;
    using IXLAVO.Logging;

    /// <summary>
    /// DbRetry
    /// </summary>
    public static class RetryHelper
    {
        private const int DefaultRetryCount = 5;

        /// <summary>
        /// SQL Server error number for a transaction chosen as the deadlock victim.
        /// </summary>
        private const int DeadlockNumber = 1205;

        /// <summary>
        /// RetryOnDeadlock
        /// </summary>
        /// <param name="operationName"></param>
        /// <param name="action"></param>
        /// <param name="retryCount"></param>
        public static void Retry(string operationName, Action action, int retryCount = DefaultRetryCount)
        {
            // Adapts the Action to the Func overload so both share one loop.
            Retry<bool>(operationName, () =>
            {
                action();
                return true;
            }, retryCount);
        }

        /// <summary>
        /// RetryOnDeadlock
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="operationName"></param>
        /// <param name="func"></param>
        /// <param name="retryCount"></param>
        /// <returns></returns>
        public static T Retry<T>(string operationName, Func<T> func, int retryCount = DefaultRetryCount)
        {
            for (; ; )
            {
                try
                {
                    return func();
                }
                catch (Exception ex)
                {
                    var se = FindDeadlockException(ex);
                    if (se is null)
                        throw;

                    // Post-decrement: with retryCount 5, five retries are allowed, making six
                    // attempts. The sixth failure sees 0 and rethrows. throw keeps the original
                    // stack trace.
                    if (retryCount-- <= 0)
                        throw;

                    Log.WriteException(LogLevel.Warning, ex, ErrorMessages.Resolve(9102), operationName, retryCount);
                    // Only the later retries (remaining count 2, 1, 0) sleep for a random 20–500
                    // ms, which spaces out competing transactions.
                    if (retryCount < 3)
                        Thread.Sleep(new Random().Next(20, 500 + 1));
                }
            }
        }

        /// <summary>
        /// Walks InnerException links and returns the first SqlException with the deadlock number,
        /// or null.
        /// </summary>
        private static SqlException FindDeadlockException(Exception ex)
        {
            do
            {
                if (ex is SqlException se)
                {
                    if (se.Number == DeadlockNumber)
                        return se;
                }

                ex = ex.InnerException;
            } while (ex is not null);

            return null;
        }
    }
}
