/*
 * Times one database command and logs it when it was slow or failed. Construction starts the
 * execute stopwatch. InitialQueryCompleted switches timing to result reading. OperationFailed
 * stores a description of the exception. Dispose adds the two times together and decides whether
 * to log and at what level, so the watcher is meant to wrap the command in a using block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using IXLAVO.Logging;

namespace IXLAVO.Util
{
    public class SqDebuglWatcher : IDisposable
    {
        private readonly Stopwatch SwSinceExecute;
        private Stopwatch SwSinceReadResult;
        private string _FromDescription;
        private readonly string SqlDescription;
        private string OperationFailedWhy;

        public SqDebuglWatcher(IDbCommand cmd, string from)
        {
            this.From = from;
            this.SqlDescription = IXLAVO.Util.SQLDebugging.Describe_SQL(cmd);
            this.SwSinceExecute = Stopwatch.StartNew();
        }

        public string From
        {
            get => this._FromDescription;
            set => this._FromDescription = value;
        }

        public void OperationFailed(Exception ex)
        {
            this.OperationFailedWhy = StringLookup.Strings.Get(14514) + ex.GetType().Name + StringLookup.Strings.Get(13727) + ex.Message + StringLookup.Strings.Get(14519);
        }

        /// <summary>
        /// Only the first call counts. Later calls return because the read stopwatch already
        /// exists.
        /// </summary>
        public void InitialQueryCompleted()
        {
            if (this.SwSinceReadResult != null)
                return;

            this.SwSinceExecute.Stop();
            this.SwSinceReadResult = Stopwatch.StartNew();
        }

        public void Dispose()
        {
            // When InitialQueryCompleted was never called, the execute stopwatch is still running
            // here, and the whole duration counts as execute time.
            if (this.SwSinceExecute.IsRunning)
                this.SwSinceExecute.Stop();

            TimeSpan timeSpan1 = this.SwSinceExecute.Elapsed;
            if (this.SwSinceReadResult != null)
            {
                this.SwSinceReadResult.Stop();
                timeSpan1 += this.SwSinceReadResult.Elapsed;
            }

            List<string> stringList = new List<string>();
            LogLevel logLevel = LogLevel.Test;
            bool QuietMessage = false;
            // The threshold is 10 seconds of combined time. For example, 12 s without failure logs
            // at Message level with the slow-query text, while 3 s without failure logs nothing.
            if (timeSpan1.TotalMilliseconds > 10000.0)
            {
                logLevel = LogLevel.Message;
                QuietMessage = true;
            }

            // Nothing is logged below in this case, so no message text is read for it.
            if (logLevel == LogLevel.Test && string.IsNullOrEmpty(this.OperationFailedWhy))
                return;

            string message = QuietMessage ? StringLookup.Strings.Get(14531) :
                StringLookup.Strings.Get(14524);
            if (stringList.Any<string>())
            {
                message = message + StringLookup.Strings.Get(14548) + string.Join(StringLookup.Strings.Get(9094), stringList.Select<string, string>((Func<string, string>)(a => StringLookup.Strings.Get(19493) + a + StringLookup.Strings.Get(19493))));
                logLevel = LogLevel.Debug;
            }

            // A recorded failure always raises the level to Warning and adds the exception text,
            // whatever the duration.
            if (!string.IsNullOrEmpty(this.OperationFailedWhy))
            {
                logLevel = LogLevel.Warning;
                message = StringLookup.Strings.Get(14569) + message + StringLookup.Strings.Get(1401) + this.OperationFailedWhy;
            }

            if (logLevel == LogLevel.Test)
                return;

            Log.Write(logLevel, message + StringLookup.Strings.Get(14584) + Misc.formatTimeSpan(timeSpan1) + StringLookup.Strings.Get(14597) + this.From + StringLookup.Strings.Get(14612) + this.SqlDescription);
        }
    }
}
