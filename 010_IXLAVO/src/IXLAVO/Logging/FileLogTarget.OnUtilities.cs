/*
 * Sends log text to a LogDispatcher that it creates and owns. Each write first asks the dispatcher
 * whether the level is enabled, then wraps the text in a LogEntry tagged with Log.s_strAppName and
 * a filter key. The exception variants build one text from the message, the exception chain and
 * the stack trace, then pass it to Write or WriteNamed, which check the level again. Shutdown
 * disposes the dispatcher and drops the reference.
 */
namespace IXLAVO.Logging
{
    using Utilities;
    using System;

    public class FileLogTarget : LogTarget
    {
        private LogDispatcher m_logThread;

        public FileLogTarget()
        {
            m_logThread = new LogDispatcher();
        }

        internal System.Collections.Generic.List<string> LogDirectories => m_logThread.FilePaths;

        public void EnableLogLevel(LogLevel level, bool enabled)
        {
            m_logThread.SetLevelEnabled(level, enabled);
        }

        public bool IsLevelEnabled(LogLevel level)
        {
            return m_logThread.IsLevelEnabled(level);
        }

        public void Shutdown()
        {
            m_logThread.Dispose();
            m_logThread = null;
        }

        public void Write(LogLevel level, string formattedMessage)
        {
            if (!IsLevelEnabled(level)) return;

            // Unnamed entries carry an empty filter key.
            var logEntry = new LogEntry(Log.s_strAppName, level, "", formattedMessage);
            m_logThread.WriteEntry(logEntry);
        }

        public void WriteException(LogLevel level, Exception exc, string formattedMessage)
        {
            if (!IsLevelEnabled(level)) return;

            // The level is checked first, so the exception formatting is skipped for disabled
            // levels.
            var strMsg = TextFormatter.FormatMessage("{0}\r\n发生错误[{1}]\r\n{2}", new object[] { formattedMessage, TextFormatter.FormatExceptionChain(exc, ""), exc.StackTrace });
            Write(level, strMsg);
        }

        public void WriteNamed(LogLevel level, string filterKey, string formattedMessage)
        {
            if (!IsLevelEnabled(level)) return;

            var logEntry = new LogEntry(Log.s_strAppName, level, filterKey, formattedMessage);
            m_logThread.WriteEntry(logEntry);
        }

        public void WriteExceptionNamed(LogLevel level, string filterKey, Exception exc, string formattedMessage)
        {
            if (!IsLevelEnabled(level)) return;

            var strMsg = TextFormatter.FormatMessage("{0}\r\n发生错误[{1}]\r\n{2}", new object[] { formattedMessage, TextFormatter.FormatExceptionChain(exc, ""), exc.StackTrace });
            WriteNamed(level, filterKey, strMsg);
        }
    }
}
