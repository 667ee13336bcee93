using System;
using System.Diagnostics;
using System.Threading;
using IXLAVO.Logging;

namespace Singletons
{
    /// <summary>Names a log entry or timer by its area, step and detail ("Data.Import.Timer").</summary>
    internal static class LogMessage
    {
        internal static string LogID(params string[] parts) => string.Join(".", parts);
    }

    /// <summary>Starts an AutoLog, which writes its message (with the time taken) when disposed.</summary>
    internal static class Logger
    {
        internal static AutoLog AutoLog(LogLevel level, string format, params object[] args) => new AutoLog(level, format, args);
    }

    internal static class MonitorHelper
    {
        /// <summary>Takes the lock within the timeout and then asks the condition; false when either fails.</summary>
        internal static bool TryEnter(object lockObject, int timeoutMs, Func<bool> condition)
        {
            if (!Monitor.TryEnter(lockObject, timeoutMs))
                return false;
            try { return condition(); }
            finally { Monitor.Exit(lockObject); }
        }
    }

    /// <summary>Runs the program a file service names before or after it handles a file, with the file's path as its argument.</summary>
    internal static class FileActions
    {
        internal static void Run(string command, string filePath)
        {
            if (string.IsNullOrWhiteSpace(command))
                return;
            using (var process = Process.Start(new ProcessStartInfo(command, "\"" + filePath + "\"") { UseShellExecute = false }))
                process.WaitForExit();
        }
    }
}
