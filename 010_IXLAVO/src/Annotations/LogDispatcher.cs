/*
 * Routes log entries to one file writer per level: callers only queue, and a single background
 * thread does the file writing. Write puts the entry on its level's writer and sets the signal.
 * The worker wakes on that signal or every 500 ms and calls Flush on every writer with a batch
 * size of 25. Dispose raises a flag and signals, so the worker makes one last pass with a batch
 * size of 200. It waits up to 5 seconds for that pass, then disposes the writers and closes the
 * event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using IXLAVO.Logging;

namespace Annotations
{
	internal class LogDispatcher : IDisposable
	{
		/// <summary>
		/// Caps how long the worker sleeps without a signal, so queued entries still get flushed
		/// when nobody calls Write.
		/// </summary>
		private const int WaitIntervalMs = 500;
		/// <summary>
		/// Writers are disposed after this wait even if the worker has not finished its final pass.
		/// </summary>
		private const int DisposeJoinTimeoutMs = 5000;
		private const int FlushBatchSize = 25;
		private const int FinalFlushBatchSize = 200;
		private readonly Thread _thread;
		/// <summary>
		/// Set only by Dispose; the worker checks it after each wake to pick the larger final batch
		/// and stop looping.
		/// </summary>
		private bool _disposing;
		/// <summary>
		/// Holds one writer per level, all rooted in the same Logs folder under Util.MyPath and
		/// each given its level's name.
		/// </summary>
		private readonly Dictionary<LogLevel, LogFileWriter> _writers = new Dictionary<LogLevel, LogFileWriter>();
		private AutoResetEvent _signal = new AutoResetEvent(false);

		public LogDispatcher()
		{
            _writers.Add(LogLevel.Fatal, new LogFileWriter(Path.Combine(Util.MyPath, "Logs"), "Fatal"));
            _writers.Add(LogLevel.Error, new LogFileWriter(Path.Combine(Util.MyPath, "Logs"), "Error"));
            _writers.Add(LogLevel.Warning, new LogFileWriter(Path.Combine(Util.MyPath, "Logs"), "Warning"));
            _writers.Add(LogLevel.Message, new LogFileWriter(Path.Combine(Util.MyPath, "Logs"), "Message"));
            _writers.Add(LogLevel.Trace, new LogFileWriter(Path.Combine(Util.MyPath, "Logs"), "Trace"));
            _writers.Add(LogLevel.Debug, new LogFileWriter(Path.Combine(Util.MyPath, "Logs"), "Debug"));
            // As a background thread it does not keep the process alive, and the lowest priority
            // keeps logging behind the application's work.
            _thread = new Thread(new ThreadStart(ProcessQueue))
			{
				Name = "Logger",
				Priority = ThreadPriority.Lowest,
				IsBackground = true
			};
			_thread.Start();
		}

		public List<string> FilePaths
		{
			get
			{
				// Distinct collapses writers that report the same path.
				return (from t in _writers.Values
				select t.FilePath).Distinct().ToList();
			}
		}

		public void Write(LogEntry entry)
		{
			// The Dictionary indexer throws for a level with no writer, unlike IsLevelEnabled,
			// which returns false. The signal is set after the enqueue, so the woken worker finds
			// the entry.
			_writers[entry.Level].Enqueue(entry);
			_signal.Set();
		}

		public void SetLevelEnabled(LogLevel level, bool enabled)
		{
			// Sets AppEnabled, while IsLevelEnabled reads the writer's Enabled property instead.
			_writers[level].AppEnabled = enabled;
		}

		public bool IsLevelEnabled(LogLevel level)
		{
			if (!_writers.ContainsKey(level))
			{
				return false;
			}
			return _writers[level].Enabled;
		}

		private void ProcessQueue()
		{
			bool done = false;
			int errorCount = 0;
			while (!done)
			{
				// The return value is ignored, so a timeout and a signal both lead to a flush
				// pass.
				_signal.WaitOne(WaitIntervalMs);
				int batchSize = FlushBatchSize;
				if (_disposing)
				{
					done = true;
					batchSize = FinalFlushBatchSize;
				}
				int written = 0;
				foreach (LogFileWriter writer in _writers.Values)
				{
					try
					{
						written += writer.Flush(batchSize);
					}
					catch (Exception ex)
					{
						errorCount++;
						Log.WriteException(LogLevel.Warning, ex, "Error writing element TagID: '{0}'. Duplicates: '{1}'", new object[]
						{
							writer.Name,
							errorCount++
						});
						Thread.Sleep(100);
					}
				}
				// Past 100 counted errors the worker thread returns, and nothing flushes the
				// queues after that.
				if (errorCount > 100)
				{
					return;
				}
			}
		}

		public void Dispose()
		{
			// The flag is set before the signal so that the woken worker sees it and makes its
			// final, larger pass.
			_disposing = true;
			_signal.Set();
			_thread.Join(DisposeJoinTimeoutMs);
			foreach (LogFileWriter writer in _writers.Values)
			{
				writer.Dispose();
			}
			_writers.Clear();
			_signal.Close();
			_signal = null;
		}
	}
}
