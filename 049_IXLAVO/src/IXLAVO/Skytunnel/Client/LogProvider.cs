/*
 * Routes log messages through a replaceable LogAction that defaults to the static Log class, with
 * verbose output gated by one config shared by all instances. Message text is passed as a function
 * so it is built only when it will be written.
 */
using System;

using IXLAVO.Logging;
using IXLAVO.Util;

namespace IXLAVO.Skytunnel.Client
{
	public class LogProviderConfig
	{
		public bool VerboseLogEnabled { get; set; } = false;
	}

	public class LogProvider : ILogProvider
	{
		public static readonly LogProviderConfig s_Config = new LogProviderConfig();

		private static readonly Lazy<LogProvider> Singleton = new Lazy<LogProvider>(() => new LogProvider());
		public static LogProvider Instance => Singleton.Value;

		public LogProvider()
		{
			// Null messages become empty strings before they reach Log.Write.
			s_LogAction = (c, s) => Log.Write(c, s ?? "");
		}

		private Action<LogLevel, string> s_LogAction;
		public Action<LogLevel, string> LogAction { get { return s_LogAction; } set { s_LogAction = value; } }

		public void WriteVerbose(LogLevel level, Func<string> s)
		{
			if (s_Config.VerboseLogEnabled)
				LogAction?.Invoke(level, s != null ? s() : null);
		}

		public void Write(LogLevel level, Func<string> s)
		{
			// Copying LogAction into a local means a concurrent change can't null it between the
			// check and the call.
			var action = LogAction;
			if (action == null)
				return;
			action(level, s != null ? s() : null);
		}

		public void WriteException(LogLevel level, Exception ex, string msg)
		{
			// Goes straight to Log and bypasses LogAction.
			Log.WriteException(level, ex, msg);
		}
	}
}
