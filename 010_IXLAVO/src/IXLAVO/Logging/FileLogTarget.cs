using System;
using System.Collections.Generic;
using Annotations;

namespace IXLAVO.Logging
{
	/// <summary>
	/// Controls output to one or more text log files.
	/// </summary>
	public class FileLogTarget : ILogTarget
	{
		/// <summary>
		/// All file writing goes through the dispatcher. This class only filters by level and
		/// builds entries.
		/// </summary>
		private LogDispatcher m_logThread;

		public FileLogTarget()
		{
			m_logThread = new LogDispatcher();
		}

		internal List<string> LogDirectories
		{
			get { return m_logThread.FilePaths; }
		}

		/// <summary>
		/// Enable or disable a log level.
		/// </summary>
		public void EnableLogLevel(LogLevel level, bool enabled)
		{
			m_logThread.SetLevelEnabled(level, enabled);
		}

		/// <summary>
		/// Return true if the specified log level is enabled.
		/// </summary>
		public bool IsLevelEnabled(LogLevel level)
		{
			return m_logThread.IsLevelEnabled(level);
		}

		/// <summary>
		/// Stop this log target. Call this when the application is shutting down to ensure
		/// that all messages are flushed to the logs.
		/// </summary>
		public void Shutdown()
		{
			// Shutdown must be the last call, since every other member uses m_logThread.
			m_logThread.Dispose();
			m_logThread = null;
		}

		public void Write(LogLevel level, string formattedMessage)
		{
			// The level is checked before any entry is built, so disabled levels cost only this
			// check.
			if (IsLevelEnabled(level) == false)
				return;
			// An empty filter key marks an unnamed entry. WriteNamed passes the caller's key
			// instead.
			LogEntry msg = new LogEntry(Log.s_strAppName, level, "", formattedMessage);
			m_logThread.Write(msg);
		}

		public void WriteException(LogLevel level, Exception exc, string formattedMessage)
		{
			if (IsLevelEnabled(level) == false)
				return;
			string msg = TextHelper.FormatMessage("{0}\n{1}\nSTACK [[[[---\n{2}\n--]]]]", new object[] { formattedMessage, TextHelper.DescribeException(exc, ""), exc.StackTrace });
			Write(level, msg);
		}

		public void WriteNamed(LogLevel level, string filterKey, string formattedMessage)
		{
			if (IsLevelEnabled(level) == false)
				return;
			LogEntry msg = new LogEntry(Log.s_strAppName, level, filterKey, formattedMessage);
			m_logThread.Write(msg);
		}

		public void WriteExceptionNamed(LogLevel level, string filterKey, Exception exc, string formattedMessage)
		{
			if (IsLevelEnabled(level) == false)
				return;
			// Unlike WriteException, the named variant prefixes the text with "EXC::".
			string msg = TextHelper.FormatMessage("EXC::{0}\n{1}\nSTACK [[[[---\n{2}\n--]]]]", new object[] { formattedMessage, TextHelper.DescribeException(exc, ""), exc.StackTrace });
			WriteNamed(level, filterKey, msg);
		}

	}
}
