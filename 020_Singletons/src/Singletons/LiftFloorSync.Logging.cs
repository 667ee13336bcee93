using System;
using IXLAVO.Logging;

namespace Singletons
{
    /// <summary>Writes a log line tagged with the part of the server it comes from (LiftFloorSync's sync steps).</summary>
    internal static class SafeLog
    {
        internal static void Log(LogLevel level, string source, string message)
        {
            IXLAVO.Logging.Log.Write(level, string.Concat(source, ": ", message));
        }

        internal static void Log(LogLevel level, string source, Exception exception, string message)
        {
            IXLAVO.Logging.Log.WriteException(level, exception, string.Concat(source, ": ", message));
        }
    }

    /// <summary>A server-side fault that stops the current sync step (a missing definition the step needs).</summary>
    public class IntegritiServerException : Exception
    {
        public IntegritiServerException(string message) : base(message)
        {
        }
    }
}
