/*
 * Defines log levels 1 to 6, each with a description, plus many alias names that share those six
 * values so that level names from varied sources can be parsed. Because aliases share a value,
 * converting a value back to its name can return any of them, so the description attribute is what
 * gives each level one fixed display text.
 */
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Logging
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum LogLevel
    {
        /// <summary>
        /// Zero is the only value with no description, and Test is just another name for it.
        /// </summary>
        None = 0, Test = None,
        [IRDescription("Fatal")]
        Fatal = 1,
        /// <summary>
        /// Every alias here equals 1. Case variants are listed separately because a case-sensitive
        /// Enum.Parse matches only the exact spelling.
        /// </summary>
        FATAL = Fatal, FatalPlus1 = Fatal, Critical = Fatal, CRITICAL = Fatal, critical = Fatal, Emergency = Fatal, Severe = Fatal, SEVERE = Fatal, SYSTEM_ERROR = Fatal,
        [IRDescription("Error")]
        Error = 2,
        ERROR = Error, error = Error, ERR = Error, Errors = Error, Exception = Error, Failure = Error, APPERROR = Error, LOG_ERROR = Error, LEVEL_ERROR = Error, LOGLEVEL_ERROR = Error, ServerPerformanceLoggingError = Error,
        [IRDescription("Warning")]
        Warning = 3,
        WARNING = Warning, WARN = Warning, Warn = Warning, warn = Warning, WRN = Warning, LOG_WARN = Warning, LEVEL_WARN = Warning, Important = Warning,
        [IRDescription("Message")]
        Message = 4,
        /// <summary>
        /// All of these names, from Info to Heartbeat, parse to 4 and compare equal to Message.
        /// </summary>
        MESSAGE = Message, Info = Message, INFO = Message, Information = Message, INFORMATION = Message, info = Message, INFORM = Message, INF = Message, LEVEL_INFO = Message, LOGLEVEL_INFO = Message, NOTICE = Message, Notice = Message, CONFIG = Message, GENERAL = Message, Narrative = Message, Act = Message, MANDATORY = Message, Application = Message, Performance = Message, ServerPerformanceLoggingRunning = Message, Heartbeat = Message,
        [IRDescription("Trace")]
        Trace = 5,
        TRACE = Trace, trace = Trace, TRC = Trace, Verbose = Trace, VERBOSE = Trace, Detail = Trace, Detailed = Trace, MOREINFO = Trace, Diagnostic = Trace, DiagnosticData = Trace, Data = Trace, Packets = Trace, Low2 = Trace,
        [IRDescription("Debug")]
        Debug = 6,
        /// <summary>
        /// As with each alias group, adding a name here costs nothing at runtime but changes which
        /// name a value may print as.
        /// </summary>
        DEBUG = Debug, debug = Debug, Debugging = Debug, LOG_DEBUG = Debug, LEVEL_DEBUG = Debug, DEBUG2 = Debug, Debug5 = Debug, DIAG_LEVEL_1 = Debug, DEVELOP = Debug, Leaks = Debug,
    }
}
