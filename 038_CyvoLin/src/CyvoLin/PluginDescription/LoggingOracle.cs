using IXLAVO.Logging;
using System;

namespace CyvoLin.PluginDescription
{
    /// <summary>
    /// Filters log writes against the verbosity chosen when it is built, and puts the integration
    /// name in brackets in front of each message.
    /// </summary>
    public class LoggingOracle
    {
        private LogVerbosity logVerbosity;
        private string integrationName;

        public LoggingOracle(LogVerbosity logVerbosity, string integrationName)
        {
            this.logVerbosity = logVerbosity;
            this.integrationName = integrationName;
        }

        /// <summary>
        /// Write a log to the stream if permitted by our set verbosity
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="logLvl"></param>
        public void WriteLog(string msg, LogLevel logLvl = LogLevel.Application)
        {
            // The message is written only when the level's number is less than or equal to the
            // configured verbosity. So a higher verbosity number lets more levels through.
            if ((int)logVerbosity < (int)logLvl)
                return;

            // An empty argument array is passed, so braces in the message are not given any format
            // arguments.
            Sentinels.LogEntryWriter.Invoke(logLvl, integrationName, "[" + integrationName + "] " + msg, (Array.Empty<object>()));
        }

        /// <summary>
        /// Write a log to the stream if permitted by our set verbosity
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="logLvl"></param>
        public void WriteException(Exception e, string msg, LogLevel logLvl = LogLevel.Exception)
        {
            // This uses the same verbosity rule as WriteLog, but the level defaults to Exception.
            if ((int)logVerbosity < (int)logLvl)
                return;

            Sentinels.LogExceptionWriter.Invoke(logLvl, integrationName, e, "[" + integrationName + "] " + msg, (Array.Empty<object>()));
        }
    }
}
