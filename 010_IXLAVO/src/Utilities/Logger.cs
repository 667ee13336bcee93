/*
 * Bridges Microsoft.Extensions.Logging onto the IXLAVO.Logging.Log writers. LogLevelMapper
 * translates between the two level enums in both directions. On each Log call, IRLogger (one per
 * category name) uses it to pick the target level, formats the message with the supplied
 * formatter, and forwards it to one of four Log.Internal methods. The method is chosen by whether
 * the category is the default one and whether an exception was given. IRLogger reports every level
 * as enabled and supports no scopes.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using IXLAVO.Logging;
using Utilities;

namespace Utilities
{
	internal static class LogLevelMapper
	{
		public static bool TryConvert(Microsoft.Extensions.Logging.LogLevel v, out LogLevel result)
		{
			// None means nothing should be logged, so it returns false; result gets Message only
			// because an out parameter must be assigned.
			if (v == Microsoft.Extensions.Logging.LogLevel.None)
			{
				result = LogLevel.Message;
				return false;
			}

			// Any value outside the six named levels, such as an integer cast to the enum, throws
			// instead of returning false.
			result = (v switch
			{
				Microsoft.Extensions.Logging.LogLevel.Trace => LogLevel.Trace,
				Microsoft.Extensions.Logging.LogLevel.Debug => LogLevel.Debug,
				Microsoft.Extensions.Logging.LogLevel.Information => LogLevel.Message,
				Microsoft.Extensions.Logging.LogLevel.Warning => LogLevel.Warning,
				Microsoft.Extensions.Logging.LogLevel.Error => LogLevel.Error,
				Microsoft.Extensions.Logging.LogLevel.Critical => LogLevel.Fatal,
				_ => throw new NotImplementedException($"{v} cannot be mapped"),
			});

			return true;
		}

		public static Microsoft.Extensions.Logging.LogLevel ToMicrosoftLevel(LogLevel v)
		{
			// The inverse of TryConvert, for example Message maps back to Information and Fatal to
			// Critical.
			return v switch
			{
				LogLevel.Trace => Microsoft.Extensions.Logging.LogLevel.Trace,
				LogLevel.Debug => Microsoft.Extensions.Logging.LogLevel.Debug,
				LogLevel.Message => Microsoft.Extensions.Logging.LogLevel.Information,
				LogLevel.Warning => Microsoft.Extensions.Logging.LogLevel.Warning,
				LogLevel.Error => Microsoft.Extensions.Logging.LogLevel.Error,
				LogLevel.Fatal => Microsoft.Extensions.Logging.LogLevel.Critical,
				_ => throw new NotImplementedException($"{v} cannot be mapped"),
			};
		}
	}
}

namespace IXLAVO.Logging.Abstractions
{
	sealed class IRLogger : Microsoft.Extensions.Logging.ILogger
	{
		readonly string _name;

		public IRLogger(string name = StaticLogger.DefaultCategory)
		{
			_name = name;
		}

		public IDisposable? BeginScope<TState>(TState state)
		{
			return null;
		}

		public bool IsEnabled(Microsoft.Extensions.Logging.LogLevel logLevel)
		{
			return true;
		}

		public void Log<TState>(Microsoft.Extensions.Logging.LogLevel logLevel, Microsoft.Extensions.Logging.EventId eventId, TState state, Exception? exception,
			Func<TState, Exception?, string> formatter)
		{
			// For a None level TryConvert returns false, so the formatter is never called and
			// nothing is written.
			if (LogLevelMapper.TryConvert(logLevel, out var irlevel))
			{
				var msg = formatter(state, exception);

				// Loggers for the default category write through the unnamed Log methods, while
				// every other category passes its own name along.
				if (_name == StaticLogger.DefaultCategory)
				{
					if (exception is null)
					{
						IXLAVO.Logging.Log.InternalWrite(irlevel, msg);
					}
					else
					{
						IXLAVO.Logging.Log.InternalWriteException(irlevel, exception, msg);
					}
				}
				else
				{
					if (exception is null)
					{
						IXLAVO.Logging.Log.InternalWriteNamed(irlevel, _name, msg);
					}
					else
					{
						IXLAVO.Logging.Log.InternalWriteExceptionNamed(irlevel, _name, exception, msg);
					}
				}
			}
		}
	}
}
