/*
 * Keeps a process-wide set of log targets and an application source name, sends raw messages out
 * to every target, and routes the public formatted calls through the Microsoft.Extensions.Logging
 * logger with a mapped level. The static constructor sets the source name from the process and the
 * entry assembly's attributes, then registers one FileLogTarget. Each Internal* method keeps a
 * failing target from breaking its loop. Shutdown drains the bag, so later writes reach no target.
 */
using IXLAVO.Logging.Abstractions;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Configuration;
using IXLAVO.Logging;
using Annotations;

namespace IXLAVO.Logging
{

    public static class Log
    {
        /// <summary>
        /// Fallback name, kept when the process name is empty and no source name attribute is
        /// found.
        /// </summary>
        internal static string s_strAppName = "App";
        private static string s_sysLogFolder = null;

        /// <summary>
        /// Static field initializers, including the Targets bag, run before this body, so Targets
        /// already exists when it is added to below.
        /// </summary>
        static Log()
        {
            try
            {
                Process p = Process.GetCurrentProcess();
                if (p != null)
                {
                    // Strips ".vshost", so a hosted debug process such as "Tool.vshost" logs as
                    // "Tool".
                    if (!string.IsNullOrEmpty(p.ProcessName))
                        s_strAppName = p.ProcessName.Replace(".vshost", "");
                }
                Assembly a = Assembly.GetEntryAssembly();
                if (null != a)
                {
                    // A NoLoggingAttribute on the entry assembly returns out of the constructor.
                    // This also skips the FileLogTarget block, so Targets stays empty and the name
                    // stays as taken from the process.
                    var skipLogging = Attribute.GetCustomAttribute(a, typeof(NoLoggingAttribute)) as NoLoggingAttribute;
                    if (null != skipLogging)
                        return;

                    // The attribute's name takes precedence over the process name. This runs only
                    // when GetEntryAssembly returned an assembly, which it can fail to do.
                    LogSourceNameAttribute sourceName = Attribute.GetCustomAttribute(a, typeof(LogSourceNameAttribute)) as LogSourceNameAttribute;
                    if (null != sourceName)
                        s_strAppName = sourceName.Name;
                }
            }
            catch (Exception exc)
            {
                // A failure here is only traced; construction continues and the file target is
                // still added.
                Trace.WriteLine(string.Format("Log startup failure, can't var EntryAssembly: {0}, {1}, {2}", exc.GetType(), exc.Message, exc.StackTrace));
            }


            // A separate try means a failing FileLogTarget constructor leaves Log usable with an
            // empty target set, instead of failing the type initializer.
            try
            {
                var FileTarget = new FileLogTarget();
                Targets.Add(FileTarget);
            }
            catch (Exception exc)
            {
                Trace.WriteLine(string.Format("Log startup failure for FileLogTarget: {0}, {1}, {2}", exc.GetType(), exc.Message, exc.StackTrace));
            }
        }
        public static ConcurrentBag<ILogTarget> Targets { get; } = new ConcurrentBag<ILogTarget>();

        public static string LogSourceName
        {
            get
            {
                return s_strAppName;
            }
            set
            {
                s_strAppName = value;
            }
        }

        public static string SystemLogFolder
        {
            get
            {
                // A missing key leaves the field null, so the configuration is read again on each
                // call until a value is found.
                if (s_sysLogFolder == null)
                    s_sysLogFolder = ConfigurationManager.AppSettings["SystemLogFolder"];
                return s_sysLogFolder;
            }
        }

        public static System.Collections.Generic.List<string> LogDirectories
        {
            get
            {
                // First throws InvalidOperationException when no FileLogTarget is registered, for
                // example after the early return in the constructor or after Shutdown.
                return (Targets.First(t => t is FileLogTarget) as FileLogTarget).LogDirectories;
            }
        }

        internal static bool _DisableLogMutex
        {
            get
            {
                // True only on an exact, case-sensitive match with this literal; a missing key or
                // any other value gives false.
                return System.Configuration.ConfigurationManager.AppSettings["_DisableLogMutex"] == "KKR";
            }
        }

        public static void Shutdown()
        {
            // TryTake can fail if another thread empties the bag between the check and the take,
            // so the loop tests IsEmpty again. Each taken target is shut down once and is not put
            // back.
            while (!Targets.IsEmpty)
            {
                if (Targets.TryTake(out ILogTarget target))
                {
                    target.Shutdown();
                }
            }
        }

        public static void EnableLogLevel(LogLevel level, bool enabled)
        {
            // There is no try/catch here: a target that throws stops the loop and the exception
            // reaches the caller, so the remaining targets keep their old setting.
            foreach (ILogTarget target in Targets)
            {
                target.EnableLogLevel(level, enabled);
            }
        }

        internal static void InternalWrite(LogLevel level, string message)
        {
            foreach (ILogTarget target in Targets)
            {
                // The per-target try keeps one failing target from blocking the rest. The failure
                // goes to Trace with the target type, error, message, source name and level.
                try
                {
                    target.Write(level, message);
                }
                catch (Exception exc)
                {
                    Trace.WriteLine(string.Format("{0}, {1}, [{2}], {3}, {4}", target.GetType().Name, exc.Message, message, s_strAppName, level));
                }
            }
        }

        public static void Write(LogLevel level, string message, params object[] args)
        {
            // Message and args are handed over unformatted, with the level mapped to the
            // extensions level; this method does not touch Targets.
            Logger.Instance.Log(LogLevelMapper.ToExtensionsLevel(level), message, args);
        }

        internal static void InternalWriteException(LogLevel level, Exception exc, string message)
        {
            foreach (ILogTarget target in Targets)
            {
                try
                {
                    target.WriteException(level, exc, message);
                }
                catch (Exception exc2)
                {
                    Trace.WriteLine(string.Format("{0}, {1}, [{2}], {3}, {4}", target.GetType().Name, exc2.Message, message, s_strAppName, level));
                }
            }
        }

        public static void WriteException(LogLevel level, Exception exc, string message, params object[] args)
        {
            Logger.Instance.Log(LogLevelMapper.ToExtensionsLevel(level), exc, message, args);
        }

        internal static void InternalWriteNamed(LogLevel level, string filterKey, string message)
        {
            foreach (ILogTarget target in Targets)
            {
                try
                {
                    target.WriteNamed(level, filterKey, message);
                }
                catch (Exception exc)
                {
                    Trace.WriteLine(string.Format("{0}, {1}, [{2}], {3}, {4}, {5}", target.GetType().Name, exc.Message, message, s_strAppName, level, filterKey));
                }
            }
        }

        public static void WriteNamed(LogLevel level, string filterKey, string message, params object[] args)
        {
            // Same as Write, but goes through the logger that Logger.ForContext returns for
            // filterKey.
            Logger.ForContext(filterKey).Log(LogLevelMapper.ToExtensionsLevel(level), message, args);
        }

        internal static void InternalWriteExceptionNamed(LogLevel level, string filterKey, Exception exc, string message)
        {
            foreach (ILogTarget target in Targets)
            {
                try
                {
                    // Same isolation as InternalWriteNamed, though this trace line leaves out
                    // filterKey.
                    target.WriteExceptionNamed(level, filterKey, exc, message);
                }
                catch (Exception exc2)
                {
                    Trace.WriteLine(string.Format("{0}, {1}, [{2}], {3}, {4}", target.GetType().Name, exc2.Message, message, s_strAppName, level));
                }
            }
        }

        public static void WriteExceptionNamed(LogLevel level, string filterKey, Exception exc, string message, params object[] args)
        {
            // Exception-carrying counterpart of WriteNamed; it passes exc along with the message
            // and args.
            Logger.ForContext(filterKey).Log(LogLevelMapper.ToExtensionsLevel(level), exc, message, args);
        }
    }
}
