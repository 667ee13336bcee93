using System;

using IXLAVO.Logging;

namespace IXLAVO.Skytunnel.Client
{
	/// <summary>
	/// Where a relay client writes its log; the text is built only when it is written.
	/// </summary>
	public interface ILogProvider
	{
		void WriteVerbose(LogLevel level, Func<string> s);

		void Write(LogLevel level, Func<string> s);

		void WriteException(LogLevel level, Exception ex, string msg);
	}
}
