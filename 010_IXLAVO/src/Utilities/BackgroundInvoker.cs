namespace Utilities
{
    using System;
    using System.Threading;
    using IXLAVO.Logging;

    /// <summary>
    /// Runs delegates on the thread pool.
    /// </summary>
    public class BackgroundInvoker
    {
        /// <summary>
        /// One shared callback; the per-call state is carried in the Invocation.
        /// </summary>
        private static WaitCallback m_callback = new WaitCallback(Execute);

        /// <summary>
        /// Queues the delegate to be invoked with the given arguments on a thread pool thread.
        /// </summary>
        /// <param name="handler">The delegate to invoke.</param>
        /// <param name="arguments">The arguments passed to the delegate.</param>
        public static void RunInBackground(Delegate handler, params object[] arguments)
        {
            // Returns at once, with no completion signal and no way to get the handler's return
            // value.
            ThreadPool.QueueUserWorkItem(m_callback, new Invocation(handler, arguments));
        }

        private static void Execute(object state)
        {
            Invocation invocation = (Invocation)state;
            try
            {
                // Exceptions from the handler arrive wrapped in TargetInvocationException. Wrong
                // argument counts or types also throw here.
                invocation.Handler.DynamicInvoke(invocation.Arguments);
            }
            catch (Exception ex)
            {
                // Every failure is logged and swallowed, so nothing escapes onto the thread-pool
                // thread.
                Log.Write(LogLevel.Error, ex.Message);
            }
        }

        private class Invocation
        {
            internal readonly Delegate Handler;

            internal readonly object[] Arguments;

            internal Invocation(Delegate handler, object[] arguments)
            {
                this.Handler = handler;
                this.Arguments = arguments;
            }
        }
    }
}
