using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using IXLAVO.Logging;

namespace Annotations;

[EditorBrowsable(EditorBrowsableState.Never)]
[Obsolete("DO NOT USE", true)]
public static class LoggingFacade
{
    public static void LogMessage(DescribedLogLevel level, string message,
        params object[] args)
    {
        Log.Write(ToLogLevel(level), message, args);
    }

    public static void LogException(DescribedLogLevel level, Exception exc,
        string message, params object[] args)
    {
        Log.WriteException(ToLogLevel(level), exc, message, args);
    }

    public static void LogNamed(DescribedLogLevel level, string filterKey,
        string message, params object[] args)
    {
        Log.WriteNamed(ToLogLevel(level), filterKey, message, args);
    }

    public static void LogExceptionNamed(DescribedLogLevel level, string filterKey,
        Exception exc, string message, params object[] args)
    {
        Log.WriteExceptionNamed(ToLogLevel(level), filterKey, exc, message, args);
    }

    private static LogLevel ToLogLevel(DescribedLogLevel level)
    {
        // Any unlisted DescribedLogLevel value falls back to Debug instead of throwing.
        return level switch
        {
            DescribedLogLevel.Fatal => LogLevel.Fatal,
            DescribedLogLevel.Error => LogLevel.Error,
            DescribedLogLevel.Warning => LogLevel.Warning,
            DescribedLogLevel.Message => LogLevel.Message,
            DescribedLogLevel.Trace => LogLevel.Trace,
            DescribedLogLevel.Debug => LogLevel.Debug,
            _ => LogLevel.Debug
        };
    }
}
