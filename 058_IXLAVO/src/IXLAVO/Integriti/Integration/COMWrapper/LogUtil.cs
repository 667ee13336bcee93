using System;
using IXLAVO.Logging;

namespace IXLAVO.Integriti.Integration.COMWrapper
{
    /// <summary>
    /// The wrapper's short log calls, written through IXLAVO.Logging.Log.
    /// </summary>
    internal static class LogUtil
    {
        public static void Message(LogLevel level, string message)
        {
            Log.Write(level, "{0}", message);
        }

        public static void Error(LogLevel level, Exception exception)
        {
            Log.WriteException(level, exception, "{0}", exception.Message);
        }
    }
}
