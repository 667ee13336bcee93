using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IXLAVO.Logging;

namespace Utilities
{
	// This class coordinates a single writing thread with the writers of each of the different log levels.
    /// <summary>Class for coordinating log entries</summary>
	class LogDispatcher : IDisposable
	{
		/// <summary>
		/// Even with no signal, the loop wakes every 500 ms, so queued entries are picked up within
		/// about half a second.
		/// </summary>
		const int c_threadPollPeriod = 500;
		const int c_threadExitWait = 5000;
		const int c_writeAttempts = 25;
		const int c_finalWriteAttempts = 200;

		readonly Thread _m_loggingThread;

		bool _m_exitLoggingThread;
		readonly Dictionary<LogLevel, FileLogWriter> _m_levelLoggers = new Dictionary<LogLevel, FileLogWriter>();
        AutoResetEvent _m_logEvent = new AutoResetEvent(false);

        /// <summary>Constructor</summary>
		public LogDispatcher()
		{
			// Each level has its own writer. WriteEntry and SetLevelEnabled index this dictionary
			// directly, so a level not added here throws KeyNotFoundException there.
			_m_levelLoggers.Add(LogLevel.Fatal,		new FileLogWriter(ErrorMessages.Resolve(6032), ErrorMessages.Resolve(6043)));
			_m_levelLoggers.Add(LogLevel.Error,		new FileLogWriter(ErrorMessages.Resolve(6094), ErrorMessages.Resolve(6105)));
			_m_levelLoggers.Add(LogLevel.Warning,	new FileLogWriter(ErrorMessages.Resolve(6156), ErrorMessages.Resolve(6171)));
			_m_levelLoggers.Add(LogLevel.Message,	new FileLogWriter(ErrorMessages.Resolve(6226), ErrorMessages.Resolve(6241)));
			_m_levelLoggers.Add(LogLevel.Trace,		new FileLogWriter(ErrorMessages.Resolve(6296), ErrorMessages.Resolve(6307)));
			_m_levelLoggers.Add(LogLevel.Debug,		new FileLogWriter(ErrorMessages.Resolve(6358), ErrorMessages.Resolve(6369)));

			// define the writing thread.  (assume all initalization is complete once the thread starts)
			_m_loggingThread=new Thread(this.ThreadLoop) {Name="IXLAVO.Logging",
															Priority=ThreadPriority.Lowest, 
															IsBackground=true};
			// The thread starts last, because its loop walks _m_levelLoggers and needs every
			// writer in place.
			_m_loggingThread.Start();
		}

        /// <summary>
        /// List of filenames, used by the file monitor to wait for a file change 
        /// </summary>
		public List<string> FilePaths { get { return _m_levelLoggers.Values.Select(item => item.FilePath).Distinct().ToList(); } }

        /// <summary>Setup a new message; to be written to the queue and (later) to file</summary>
		public void WriteEntry(LogEntry li)
		{
			// add to the queue of the level's writer
			_m_levelLoggers[li.Level].EnqueueEntry(li);

			// kick the writing thread to cause a write
            _m_logEvent.Set();
        }

        /// <summary>Enable or disable writing from the app</summary>
		public void SetLevelEnabled(LogLevel level, bool enabled)
		{ _m_levelLoggers[level].AppEnabled = enabled; }

        /// <summary>Is logging enabled?</summary>
		public bool IsLevelEnabled(LogLevel logLevel)
		{
			// Guards the lookup so that an unregistered level reports disabled instead of
			// throwing.
			if (!_m_levelLoggers.ContainsKey(logLevel))
				return false; // not registered yet?  b/c of an error

			return _m_levelLoggers[logLevel].IsLoggingEnabled;
		}

		// write thread's loop
		void ThreadLoop()
		{
			bool bExitedOnSignal = false;
			int totalMiss = 0;
			while (!bExitedOnSignal)
			{
				// wait for an event (up to poll time)...
				bool rc = _m_logEvent.WaitOne(c_threadPollPeriod);

				int watchPeriod = c_writeAttempts;

				// shutdown check
				if (_m_exitLoggingThread)
				{
					// One more full pass runs after the exit flag is seen, then the loop ends.
					bExitedOnSignal = true;

					// try and drain the log items before we shutdown... not to loop forever!
					watchPeriod = c_finalWriteAttempts;
				}

				var count = 0;
				foreach (var ll in _m_levelLoggers.Values)
				{
					try
					{
						count += ll.FlushBatch(watchPeriod);
					}
					catch (Exception e)
					{
						// The count is never reset, so failures add up across passes. Once it
						// passes 100 the thread returns and nothing more is written.
						totalMiss++;
						Log.WriteException(LogLevel.Warning, e, "Exception calling App's File writer;({0}) try {1}", ll.SafeLogName, totalMiss++);
						// Pauses after a failing writer before moving on to the next.
						Thread.Sleep(100);
					}
				}

				// if continual errors exit
				if (totalMiss > 100)
					return;
			}
		}

        /// <summary>Clean up resources</summary>
        public void Dispose()
        {
			// signal the thread to exit
			_m_exitLoggingThread = true;
			// Wakes the thread at once instead of letting it wait out the poll period.
			var rc = _m_logEvent.Set();

			// Waits at most 5000 ms. The writers are disposed below whether or not the thread has
			// finished.
			_m_loggingThread.Join(c_threadExitWait);

			foreach(var ll in _m_levelLoggers.Values)
				ll.Dispose();

			// After this, WriteEntry throws because the dictionary is empty and the event is null.
			_m_levelLoggers.Clear();

			_m_logEvent.Close();
			_m_logEvent = null;
		}
	}	
}
