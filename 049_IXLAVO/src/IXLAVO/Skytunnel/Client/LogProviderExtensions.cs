using System;

using IXLAVO.Logging;

namespace IXLAVO.Skytunnel.Client
{
	/// <summary>
	/// Short forms of <see cref="ILogProvider"/> calls used by the forwarding sessions.
	/// </summary>
	public static class LogProviderExtensions
	{
		public static void LogError(this ILogProvider log, Func<string> s) => log.Write(LogLevel.Error, s);

		public static void LogDebug(this ILogProvider log, Func<string> s) => log.Write(LogLevel.Debug, s);

		public static void RecordEntry(this ILogProvider log, LogLevel level, Func<string> s) => log.Write(level, s);

		public static void RecordEntry(this ILogProvider log, LogLevel level, Exception ex, string msg) => log.WriteException(level, ex, msg);
	}
}
