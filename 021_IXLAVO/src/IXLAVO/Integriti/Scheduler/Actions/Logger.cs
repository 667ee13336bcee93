using System;
using IXLAVO.Logging;
using Microsoft.Extensions.Logging;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// The actions' log calls: Info and Error go to the static logger of IXLAVO.Logging.Abstractions,
    /// LogEvent to the in-house <see cref="Log"/>.
    /// </summary>
    internal static class Logger
    {
        public static void Info(string message)
        {
            IXLAVO.Logging.Abstractions.Logger.Instance.LogInformation(message);
        }

        public static void Error(Exception ex, string message)
        {
            IXLAVO.Logging.Abstractions.Logger.Instance.LogError(ex, message);
        }

        public static void LogEvent(IXLAVO.Logging.LogLevel level, string message)
        {
            Log.Write(level, message);
        }
    }
}
