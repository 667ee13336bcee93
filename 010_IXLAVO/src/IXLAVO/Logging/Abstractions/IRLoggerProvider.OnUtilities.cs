/*
 * Exposes an ILoggerProvider where all default-category requests share one static IRLogger and
 * other categories get a fresh one per call; disposing it calls Log.Shutdown.
 */
using Microsoft.Extensions.Logging;
using Utilities;

namespace IXLAVO.Logging.Abstractions;

public sealed class IRLoggerProvider : ILoggerProvider
{
	private static readonly IRLogger Logger = new IRLogger(StaticLogger.DefaultCategory);

	public ILogger CreateLogger(string categoryName)
	{
		if (categoryName == StaticLogger.DefaultCategory)
		{
			return Logger;
		}

		return new IRLogger(categoryName);
	}

	public void Dispose()
	{
		Log.Shutdown();
	}
}
