using System;
using System.Diagnostics;// Win32 OutputdebugString
using System.Security;
using System.Security.Permissions;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Configuration;
using Microsoft.Extensions.Logging;
using Utilities;

namespace IXLAVO.Logging
{
	/// <summary>
	/// Static front end for the application's logging. It holds the log source name and the set of
	/// targets, and hands every write to each target in turn.
	/// </summary>
	public static class Log
    {
        #region Members

        internal static string    s_strAppName;
        private static string s_sysLogFolder;
        #endregion

        #region Constructors

        /// <summary>
        /// The order matters: the name is set from the process first, then the entry assembly
        /// attributes may override it, and only then is the default file target added.
        /// </summary>
        static Log()
        {
            // Set the application name
            s_strAppName = "IXLAVO";

            Targets = new ConcurrentBag<LogTarget>();

            s_sysLogFolder = null; // use the default, or read from the application configuration file under key "SystemLogFolder"

            try
            {
                // Get the process's file main module name
                Process currProcess = Process.GetCurrentProcess();
                if ((currProcess != null) && (currProcess.ProcessName != null) && (currProcess.ProcessName.Length > 0))
                {
                    // Strips the Visual Studio hosting suffix, so "MyApp.vshost" logs as "MyApp",
                    // the same as a normal run.
                    s_strAppName = currProcess.ProcessName.Replace(".vshost", "");
                }

                // We want to prefer a load of a custom attributes from the entry assembly.
                // A simple GetCustomAttributes()[0] doesn't cut it, since in case we don't have any, we will get
                // [System.Runtime.Versioning.TargetFrameworkAttribute], since it is the top most attribute...
                Assembly entryAssembly = Assembly.GetEntryAssembly();
                if (null != entryAssembly )
                {
                    // Check for the marker attribute
                    AssemblyMarkerAttribute markerAttribute = Attribute.GetCustomAttribute(entryAssembly, typeof(AssemblyMarkerAttribute)) as AssemblyMarkerAttribute;
                    if (null != markerAttribute)
                    {
                        // This return leaves the whole static constructor, so when the marker is
                        // present the default file target below is not added.
                        return; // We are using customized LogSourceName configuration, no need to do more
                    }

                    // try to read the application name from the label attribute
                    AssemblyLabelAttribute labelAttribute = Attribute.GetCustomAttribute(entryAssembly, typeof(AssemblyLabelAttribute)) as AssemblyLabelAttribute;
                    if (null != labelAttribute)
                    {
                        s_strAppName = labelAttribute.Name;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("[Log] Exception while getting entry assembly attributes {0} message:{1} stack:{2}",
                    e.GetType(), e.Message, e.StackTrace));
            }

            //Setup the default log targets of Log
            try
            {
                // If construction fails, the error only goes to Trace and the bag stays without a
                // file target.
                FileLogTarget fileTarget = new FileLogTarget();
                Targets.Add(fileTarget);
                
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("[Log] Exception initalising the file logger target {0} message:{1} stack:{2}",
                ex.GetType(), ex.Message, ex.StackTrace));
            }
        }

        #endregion

        /// <summary>
        /// Set only in the static constructor. The bag is unordered, so targets receive a message
        /// in no defined order. Enumerating it works on a snapshot, so a target added during a
        /// write misses that message.
        /// </summary>
        public static ConcurrentBag<LogTarget> Targets
        {
            get;
        }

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
                if (s_sysLogFolder == null)
                {
                    // AppSettings gives null for a missing key, so in that case the lookup repeats
                    // on every get.
                    s_sysLogFolder = ConfigurationManager.AppSettings["SystemLogFolder"];
                }
                return s_sysLogFolder;
            }
        }

        public static List<string> LogDirectories
        {
            get
            {
                // First throws InvalidOperationException when no FileLogTarget is present, for
                // example after Shutdown or when the default target failed to construct.
                FileLogTarget fileTarget = Targets.First(t => t is FileLogTarget) as FileLogTarget;
                return fileTarget.LogDirectories;
            }
        }

        #region utility methods

        internal static bool _DisableLogMutex
        {
            get
            {
                // Only the exact lowercase "true" counts; "True" or "1" leave the mutex enabled.
                return ConfigurationManager.AppSettings["DisableLogMutex"] == "true";
            }
        }

        

        #endregion

        #region Shutdown
        /// <summary>
        /// Each target should have Shutdown called upon it, when the application exits.
        /// </summary>
        public static void Shutdown()
        {
            // Targets are removed as they are shut down, so later writes reach no target at all.
            while (!Targets.IsEmpty)
            {
                LogTarget result;
                // Another thread may empty the bag between IsEmpty and TryTake, so a failed take
                // just loops again.
                if( Targets.TryTake(out result) ) //No guarantee Targets is not empty.
                {
                    result.Shutdown();
                }
            }
        }

        #endregion

        #region Logging


        /// <summary>
        /// Enables or disables a given log level.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="enabled"></param>
        public static void EnableLogLevel(LogLevel level, bool enabled)
        {
            //Enable on every target
            foreach (LogTarget filter in Targets)
            {
                // Applies only to the targets present now; targets added later keep their own
                // level settings.
                filter.EnableLogLevel(level, enabled);
            }
        }

        /// <summary>
        /// Sends message to each sink. Assumes string is already formatted appropriately.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="message"></param>
        internal static void InternalWrite(LogLevel level, string message)
        {
            //Internal log writes
            foreach (LogTarget logger in Targets)
            {
                // One failing target must not stop the others from receiving the message, so its
                // error goes only to Trace.
                try
                {
                    logger.Write(level, message);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(string.Format("[Log] Exception logging to '{0}' message:{1} details:{2} app:{3} level:{4}", 
                        logger.GetType().Name, e.Message, message, s_strAppName, level));
                }
            }
        }

        /// <summary>
        /// Write to the Log. Generic logging framework uses message formatter.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void Write(LogLevel level, string message, params object[] args)
        {
            StaticLogger.Instance.Log(LogLevelMapper.ToMicrosoftLevel(level), message, args);
        }

        #endregion

        #region LogException


        /// <summary>
        /// Sends the log exception message with the given priority and category.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="exc"></param>
        /// <param name="message"></param>
        internal static void InternalWriteException(LogLevel level, Exception exc, string message)
        {
            foreach (LogTarget logger in Targets)
            {
                // Same isolation as InternalWrite: a throwing target is reported to Trace and
                // skipped.
                try
                {
                    logger.WriteException(level, exc, message);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(string.Format("[Log] Exception logging to '{0}' message:{1} details:{2} app:{3} level:{4}", 
                        logger.GetType().Name, e.Message, message, s_strAppName, level));
                }
            }
        }

        /// <summary>
        /// Writes a message to the log with an exception.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="exc"></param>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void WriteException(LogLevel level, Exception exc, string message, params object[] args)
        {
            StaticLogger.Instance.Log(LogLevelMapper.ToMicrosoftLevel(level), exc, message, args);
        }

        #endregion

        #region Named Logging

        /// <summary>
        /// Sends the message to each target under the given filter key.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="filterKey"></param>
        /// <param name="message"></param>
        internal static void InternalWriteNamed(LogLevel level, string filterKey, string message)
        {
            foreach (LogTarget logger in Targets)
            {
                // Same isolation as InternalWrite: a throwing target is reported to Trace and
                // skipped.
                try
                {
                    logger.WriteNamed(level, filterKey, message);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(string.Format("[Log] Exception logging to '{0}' message:{1} details:{2} app:{3} level:{4} filterKey:{5}", 
                        logger.GetType().Name, e.Message, message, s_strAppName, level, filterKey));
                }
            }
        }

        /// <summary>
        /// Writes to the logger
        /// </summary>
        /// <param name="level"></param>
        /// <param name="filterKey"></param>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void WriteNamed(LogLevel level, string filterKey, string message, params object[] args)
        {
            StaticLogger.GetLogger(filterKey).Log(LogLevelMapper.ToMicrosoftLevel(level), message, args);
        }

        #endregion

        #region Named LogException

        /// <summary>
        /// Sends the log exception message with the given priority and category.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="filterKey"></param>
        /// <param name="exc"></param>
        /// <param name="message"></param>
        internal static void InternalWriteExceptionNamed(LogLevel level, string filterKey, Exception exc, string message)
        {
            foreach (LogTarget logger in Targets)
            {
                // Same isolation as InternalWrite: a throwing target is reported to Trace and
                // skipped.
                try
                {
                    logger.WriteExceptionNamed(level, filterKey, exc, message);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(string.Format("[Log] Exception logging to '{0}' message:{1} details:{2} app:{3} level:{4}", 
                        logger.GetType().Name, e.Message, message, s_strAppName, level));
                }
            }
        }

        /// <summary>
        /// Writes to the logger
        /// </summary>
        /// <param name="level"></param>
        /// <param name="filterKey"></param>
        /// <param name="exc"></param>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void WriteExceptionNamed(LogLevel level, string filterKey, Exception exc, string message, params object[] args)
        {
            StaticLogger.GetLogger(filterKey).Log(LogLevelMapper.ToMicrosoftLevel(level), exc, message, args);
        }
        #endregion
    }

}
