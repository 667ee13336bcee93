using System;
using IXLAVO.Logging;

namespace Singletons
{
    // The lift log category (the one the Schindler files write under) and the exporter's log helpers.
    internal partial class CardCodeExporter
    {
        static readonly string DefaultLogCategory = ResourceStrings.FromMilliseconds(1571);

        void LogDebug(string message) => Log.Write(LogLevel.Debug, DefaultLogCategory, message);

        void LogError(string message) => Log.Write(LogLevel.Error, DefaultLogCategory, message);

        void LogException(Exception e) => Log.Write(LogLevel.Error, DefaultLogCategory, e, e.Message);
    }

    internal static class IntegritiLogging
    {
        internal static void Log(LogLevel level, string category, string message) => IXLAVO.Logging.Log.Write(level, category, message);

        internal static void Log(LogLevel level, string category, Exception ex, string message) => IXLAVO.Logging.Log.Write(level, category, ex, message);
    }
}
