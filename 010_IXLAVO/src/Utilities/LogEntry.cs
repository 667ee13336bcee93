using System;
using IXLAVO.Logging;

namespace Utilities
{
	// This class is used to pass values between a logging thread and the writing thread
	// NOTE: these need to be reference types (hence the class not struct)
    /// <summary>Fields for a log entry</summary>
	class LogEntry 
	{
		string _appName;
		DateTime _m_time;
		LogLevel _m_logLevel;
		/// <summary>
		/// The constructor does not set this, so it stays 0 unless assigned.
		/// </summary>
		int _m_filterNumber;
		string _m_category;
		string _m_message;
		/// <summary>
		/// Starts at 0 and is only changed through the internal setter.
		/// </summary>
		int _m_writeAttempts;

        /// <summary>Construct a message</summary>
		public LogEntry(string appName, LogLevel level, string category, string message)
		{
			// Captured when the entry is built on the caller's thread, not when the writing thread
			// writes it, so queue delay does not shift the time. It is local time.
			_m_time = DateTime.Now;
			_appName = appName;
			_m_logLevel = level;
			_m_category = category;
			_m_message = message;
		}

        /// <summary>Application name</summary>
		internal string AppName
		{
			get => _appName;
			set => _appName = value;
		}

        /// <summary>The time the log event occured</summary>
		public DateTime Time
		{
			get => _m_time;
			set => _m_time = value;
		}

        /// <summary>LogLevel of this entry</summary>
		public LogLevel Level
		{
			get => _m_logLevel;
			set => _m_logLevel = value;
		}

        /// <summary>A number identifing what filter triggered this event</summary>
		public int FilterNumber
        {
            get => _m_filterNumber;
            set => _m_filterNumber = value;
        }

        /// <summary>Log entry category</summary>
		public string Category
		{
			get => _m_category;
			set => _m_category = value;
		}

        /// <summary>The log message</summary>
		public string Message
		{
			get => _m_message;
			set => _m_message = value;
		}

        /// <summary>[internal] number of tries to write the log entry.</summary>
		internal int WriteAttempts
		{
			get => _m_writeAttempts;
			set => _m_writeAttempts = value;
		}
	}
}
