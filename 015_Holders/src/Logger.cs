using System;
using IXLAVO.Logging;

namespace Holders
{
    /// <summary>
    /// The controller server's log calls (Log, Action, Write, LogException), joined to IXLAVO.Logging's Log.
    /// </summary>
    internal static class Logger
    {
        internal static void Log(LogLevel level, string message, params object[] args) => IXLAVO.Logging.Log.Write(level, message, args);
        internal static void Log(LogLevel level, Exception exception, string message, params object[] args) => IXLAVO.Logging.Log.WriteException(level, exception, message, args);
        internal static void Action(LogLevel level, string message, params object[] args) => IXLAVO.Logging.Log.Write(level, message, args);
        internal static void Action(LogLevel level, Exception exception, string message, params object[] args) => IXLAVO.Logging.Log.WriteException(level, exception, message, args);
        internal static void Write(LogLevel level, string message, params object[] args) => IXLAVO.Logging.Log.Write(level, message, args);
        internal static void Write(LogLevel level, Exception exception, string message, params object[] args) => IXLAVO.Logging.Log.WriteException(level, exception, message, args);
        internal static void LogException(LogLevel level, Exception exception, string message, params object[] args) => IXLAVO.Logging.Log.WriteException(level, exception, message, args);
    }
}
