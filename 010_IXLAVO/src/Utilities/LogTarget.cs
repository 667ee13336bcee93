/*
 * Contract for a log sink: per-level enable switches, writes of preformatted text with or without
 * an exception and a filter key, and Shutdown, with levels taken from IXLAVO.Logging.LogLevel.
 */
using IXLAVO.Logging;

namespace Utilities {
    public interface LogTarget
    {
        void EnableLogLevel(LogLevel level, bool enabled);
        bool IsLevelEnabled(LogLevel level);
        void Write(LogLevel level, string formattedMessage);
        void WriteException(LogLevel level, System.Exception exc, string formattedMessage);
        void WriteNamed(LogLevel level, string filterKey, string formattedMessage);
        void WriteExceptionNamed(LogLevel level, string filterKey, System.Exception exc, string formattedMessage);
        void Shutdown();
    }
}
