/*
 * Defines a contract for reporting progress and status, signalling changes through an event, and
 * cancelling the running work.
 */
using System;
namespace Singletons {
    public interface IProgressReporter {
        event EventHandler ProgressChanged;
        void Cancel();
        bool IsRunning { get; }
        void ReportProgress(string message, int current, int total);
        /// <summary>
        /// The exception argument defaults to null, so callers can leave it out.
        /// </summary>
        void ReportStatus(IXLAVO.Util.ProgressEventArgs.ProgressStatus status, int current, int total, string message, Exception exception = null);
    }
}
