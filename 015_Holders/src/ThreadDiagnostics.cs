using System;
using System.Collections.Generic;
using System.Threading;
using IXLAVO.Logging;

namespace Holders
{
    /// <summary>Starts the server's long-running loops on their own background threads (ControllerConnector's poll loop).</summary>
    internal static class ThreadExtension
    {
        internal static Thread Start(ThreadStart loop)
        {
            Thread thread = new Thread(loop);
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }

        /// <summary>Marks a thread the caller starts later as a background thread (ControllerChannel3's send thread).</summary>
        internal static void CreateIdentifiableBackground(this Thread thread, bool background)
        {
            thread.IsBackground = background;
        }
    }

    /// <summary>The server's diagnostics: the threads it watches, and errors of its loops written to the log.</summary>
    internal static class Bilge
    {
        private static readonly Dictionary<Thread, bool> s_threads = new Dictionary<Thread, bool>();

        internal static void AddThread(Thread thread, bool flag)
        {
            lock (s_threads)
            {
                s_threads[thread] = flag;
            }
        }

        internal static void Error(Exception exception)
        {
            Log.WriteException(LogLevel.Error, exception, exception.Message);
        }
    }

    /// <summary>Threads left out of crash dumps (the caller spells the method AddThreadIngore).</summary>
    internal static class MiniDumpManager
    {
        private static readonly HashSet<Thread> s_ignored = new HashSet<Thread>();

        internal static void AddThreadIngore(Thread thread)
        {
            lock (s_ignored)
            {
                s_ignored.Add(thread);
            }
        }
    }
}
