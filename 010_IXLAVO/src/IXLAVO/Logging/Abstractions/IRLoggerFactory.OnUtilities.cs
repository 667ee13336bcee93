/*
 * Supplies an ILoggerFactory that ignores added providers, keeps no state, and gives each
 * requested category a new IRLogger.
 */
using Microsoft.Extensions.Logging;

namespace IXLAVO.Logging.Abstractions;

internal sealed class IRLoggerFactory : ILoggerFactory
{
	public void AddProvider(ILoggerProvider provider)
	{
	}

	public ILogger CreateLogger(string categoryName)
	{
		return new IRLogger(categoryName);
	}

	public void Dispose()
	{
	}
}
