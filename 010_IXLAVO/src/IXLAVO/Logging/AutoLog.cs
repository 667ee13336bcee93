using System;
using Newtonsoft.Json;

using System.Collections.Concurrent;
using System.Diagnostics;
using IXLAVO.Util;

namespace IXLAVO.Logging
{
	/// <summary>
	/// Times a block from construction to Dispose and writes one line, unless the minimum time, the
	/// custom condition or repeat muting suppresses it.
	/// </summary>
	public class AutoLog : IDisposable
	{
		/// <summary>
		/// Use AutoLog to mark the start and and of a code block.
		/// At the end of the code block, the elapsed time is calculated automatically, then auto logged.
		/// AutoLog shall handle exceptional code path correctly too - use C#7.2's 'using' syntax to Dispose() the instance.
		/// 
		///    <code>
		///    void yourOwnFunctionName() {
		///        using(AutoLog ac = new AutoLog()) {
		///            Trace.WriteLine("Line1.");
		///            Trace.WriteLine("Line2.");
		///        }  // no need to call ac.Dispose() explicitly since C#7.2
		///    }  
		///    </code>
		/// 
		/// void yourOwnFunctionName() {
		///		using(AutoLog ac = new AutoLog()) {
		///			Trace.WriteLine("Line1.");
		///			Trace.WriteLine("Line2.");
		///		}  // no need to call ac.Dispose() apparently
		///	}  
		/// </summary>
		#region Fields

		private Tick m_startTick;
		private long m_elapsedMS;
		private readonly System.Text.StringBuilder m_sbMessage;
		private LogLevel m_logLevel;
		private long m_warnTimeMs;
		private long m_errorTimeMs;
		private long m_ignoreTimeMs;
		private Func<bool> m_ignoreOnCustomCondition;
		private bool m_bIsRunning;
		private readonly AutoLogExtraFilteringState m_stateObjectForMutingRepeatedLogs;

		#endregion

		#region Constructors and Destructors
		/// <summary>
		/// This runs after the chained constructor, so the message is formatted before the muting
		/// state is attached. A null state means no muting.
		/// </summary>
		public AutoLog(LogLevel level, AutoLogExtraFilteringState stateobj, string format, params object[] args) : this(level, format, args) {
			m_stateObjectForMutingRepeatedLogs = stateobj;
		}

		public AutoLog(LogLevel level, string format, params object[] args)
		{
			m_startTick = Tick.Now;
			m_sbMessage = new System.Text.StringBuilder();
			// The default condition never ignores, so Dispose can invoke it without a null check.
			m_ignoreOnCustomCondition = () => { return false; };
			m_bIsRunning = true;
			m_logLevel = level;
			AppendToMessage(format, args);
		}

		public void SetMessage(string message, params object[] args)
		{
			m_sbMessage.Clear();
			AppendToMessage(message, args);
		}

		public void AppendToMessage(string format, params object[] args)
		{
			try {
				// Adds one space between pieces unless either side already has one, e.g. "Load"
				// then "file {0}" with 3 gives "Load file 3". An empty format adds no space. A
				// null format throws here and is caught below.
				if(m_sbMessage.Length > 0 && m_sbMessage[m_sbMessage.Length-1] != ' ' && format.Length > 0 && format[0] != ' ') m_sbMessage.Append(' ');
				m_sbMessage.Append(string.Format(format, args));
			} catch(Exception ex) {
				// Format errors are traced and swallowed, so a bad format string never breaks the
				// timed block.
				Trace.WriteLine(string.Format("AutoLog.AppendToMessage error {0}, {1}", ex.Message, format));
			}
		}
		#endregion

		#region Public Methods and Operators

		///<summary>
		/// Provided for conditions that cannon be determined before the AutoLog is triggered to dispose.
		/// For example, you execute a costly query to the DB or some other resources that are hard to reference back manually,
		/// and the problem might depend on the conditions you couldn't possibly anticipate when AutoLog is disposed & log'd.
		///
		/// ```
		///	using(AutoLog mainLog = new AutoLog(LogLevel.Trace, "---LONG---"))
		///	{
		///		/// we use a function since we cannot possibly anticipate what produces the problem data when the AutoLog gets disposed.
		///         mainLog.IgnoreOnCustomCondition(()=> { return IncidentReporterIsNotFocused(); /;});
		///                   
		///         /// streetlight effect, your observability lies only within what lies in your radar.
		///         /// I recommend storing these on a static variable, and enable/disable on demand, 
		///         /// so you can check the value at any place, while still allowing you to toggle on and off on the fly.
		///         
		///         return ReportRevisitButtonVisible && IncidentReporterIsNotFocused();
		///	}
		///
		/// /// somewhere else in the code.
		/// if(! IncidentReporter.Focused) {
		///     IncidentReporter.Focus();
		/// }
		/// 
		/// ```
		/// </summary>
		/// <param name="condition"></param>
		/// <returns></returns>
		public void IgnoreOnCustomCondition(Func<bool> condition)
		{
			if(m_ignoreOnCustomCondition == null) throw new ArgumentNullException();
			m_ignoreOnCustomCondition = condition;
		}

		///<summary>
		///Won't log if this AutoLog is shorter than ms.
		///</summary>
		public void IgnoreIfShorterThanMS(long ms)
		{
			m_ignoreTimeMs = ms;
		}

		public void WarningIfLongerThanMS(long ms)
		{
			m_warnTimeMs = ms;
		}

		public void ErrorIfLongerThanMS(long ms)
		{
			m_errorTimeMs = ms;
		}


		/// <summary>
		/// Pause the time measuring. Combine with Continue() to check how much your code block is taken.
		/// You should call Continue() as many times as you called this to get proper measurement.
		/// </summary>
		public void Pause()
		{
			if (m_bIsRunning)
			{
				Tick now = Tick.Now;
				// Time is added only while running, so repeated Pause calls without Continue add
				// nothing.
				m_elapsedMS += (now.TickCount - m_startTick.TickCount);
				m_bIsRunning = false;
			}
		}

		/// <summary>
		/// Continues time measuring until Dispose() is called.
		/// </summary>
		public void Continue()
		{
			if (!m_bIsRunning)
			{
				// Starts a new segment, so time spent paused is not counted.
				m_startTick = Tick.Now;
				m_bIsRunning = true;
			}
		}

		/// <summary>
		/// Sum of closed segments plus the open one if still running. Dispose treats the result as
		/// milliseconds.
		/// </summary>
		private long GetElapsedTicks()
		{
			long ms = m_elapsedMS;
			if (m_bIsRunning)
			{
				long now = Tick.Now.TickCount;
				ms += (now - m_startTick.TickCount);
			}
			return ms;
		}

		///<summary>
		/// Called by standard dispose implementation, which is automatically called by C#7.2's using syntax.
		///</summary>
		public void Dispose()
		{
			long ms = GetElapsedTicks();
			// The time check runs before the custom condition, so the condition is not invoked for
			// short blocks.
			if (ms < m_ignoreTimeMs) return;

			if(m_ignoreOnCustomCondition.Invoke()) return;

			string append="";
			// A threshold of 0 disables that check. The error check comes second so it wins, e.g.
			// warn 100, error 500, 600 elapsed gives Error with "(E)".
			if(m_warnTimeMs > 0 && ms > m_warnTimeMs) {
				append = "(w)";
				m_logLevel = LogLevel.Warning;
			}
			if(m_errorTimeMs > 0 && ms > m_errorTimeMs) {
				append = "(E)";
				m_logLevel = LogLevel.Error;
			}

			string uppendix = "";
			// Muting is keyed on the final level after escalation. Muted calls are only counted.
			// The next unmuted call reports the count, resets it and opens a new mute window.
			if(m_stateObjectForMutingRepeatedLogs != null) {
				if(m_stateObjectForMutingRepeatedLogs.ShouldMute(m_logLevel)) {
					m_stateObjectForMutingRepeatedLogs.MsgMuted(m_logLevel);
					return;
				}
				int muteCnt = m_stateObjectForMutingRepeatedLogs.GetMutingInfo(m_logLevel).mutedCount;
				if(muteCnt > 0) uppendix = $" muted {muteCnt}x";
				m_stateObjectForMutingRepeatedLogs.ResetMute(m_logLevel);
			}

			string realMsg = "";
			// E.g. 850 gives "//850ms", and 2345 with a warning and 3 muted gives "//(w)2.345s
			// muted 3x".
			if (ms < 1000) {
				realMsg = $"//{append}{ms}ms{uppendix}";
			} else {
				realMsg = $"//{append}{ms/1000.0:F3}s{uppendix}";
			}

			Log.Write(m_logLevel, "[AutoLog] {0} {1}", m_sbMessage.ToString(), realMsg);
		}
		#endregion

	}
}
