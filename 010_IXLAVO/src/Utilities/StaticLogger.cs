/*
 * Holds a process-wide logger factory, which defaults to IRLoggerFactory, and the default-category
 * logger exposed as Instance. SetFactory replaces both, but loggers already returned by GetLogger
 * stay bound to the factory that created them.
 */
using System;
using System.Collections.Concurrent;
using IXLAVO.Logging.Abstractions;
using Microsoft.Extensions.Logging;

namespace Utilities;

public static class StaticLogger
{
	public const string DefaultCategory = "IXLAVO.StaticLogger";

	private static ILoggerFactory _loggerFactory = new IRLoggerFactory();

	private static ILogger _logger = _loggerFactory.CreateLogger(DefaultCategory);

	public static ILogger Instance
	{
		get => _logger;
		private set => _logger = value;
	}

	public static ILogger GetLogger(Type ty)
	{
		// The type's full name, such as Utilities.Plot, becomes the category.
		return GetLogger(ty.FullName);
	}

	public static ILogger GetLogger<T>()
	{
		return GetLogger(typeof(T));
	}

	public static ILogger GetLogger(string name)
	{
		return _loggerFactory.CreateLogger(name);
	}

	public static void SetFactory(ILoggerFactory fn)
	{
		_loggerFactory = fn;
		Instance = fn.CreateLogger(DefaultCategory);
	}
}
