/*
 * Contract for a log output with per-level enable switches and writes of already formatted
 * messages, with or without an exception. Named variants carry a filter key, and Shutdown ends the
 * target.
 */
using System;

namespace IXLAVO.Logging
{
    public interface ILogTarget
    {
        void EnableLogLevel(LogLevel level, bool enabled);
        bool IsLevelEnabled(LogLevel level);

        void Write(LogLevel level, string formattedMessage);
        void WriteException(LogLevel level, Exception exc, string formattedMessage);

        void WriteNamed(LogLevel level, string filterKey, string formattedMessage);
        void WriteExceptionNamed(LogLevel level, string filterKey, Exception exc, string formattedMessage);

        void Shutdown();
    }
}
