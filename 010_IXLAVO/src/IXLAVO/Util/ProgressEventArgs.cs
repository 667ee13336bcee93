/*
 * Carries one progress report: a status, a current and total count, text, and an optional caller
 * object and exception, all fixed at construction. IsCompleted and CanCancel are derived from
 * Status. Many enum names are aliases of the eight base values, so a report made with an alias
 * behaves exactly like one made with its base value.
 */
using System;

namespace IXLAVO.Util
{
    public class ProgressEventArgs : EventArgs
    {
        public enum ProgressStatus
        {
            None = 0,
            Running = 1,
            CompletedOK = 2,
            CompletedWarning = 3,
            CompletedFail = 4,
            RunningCantCancel = 5,
            Connect = 6,
            Close = 7,

            // Names the server's imports, reviews and reports use; a run starts before it can be cancelled.
            Started = RunningCantCancel,
            Starting = RunningCantCancel,
            InProgress = Running,
            Completed = CompletedOK,
            Success = CompletedOK,
            Cancelled = CompletedWarning,
            Aborted = CompletedWarning,
            Failed = CompletedFail,
            Error = CompletedFail,
            Exception = CompletedFail
        }

        /// <summary>
        /// Every shorter constructor chains here, so the property initializers are always
        /// overwritten; a null text stays null rather than empty.
        /// </summary>
        public ProgressEventArgs(ProgressStatus status, int current, int total, string text, object userState, Exception exception)
        {
            Text = text;
            Current = current;
            Total = total;
            Status = status;
            Exception = exception;
            UserState = userState;
        }

        public ProgressEventArgs(ProgressStatus status, int current, int total, string text) : this(status, current, total, text, null, null) { }

        public ProgressEventArgs(ProgressStatus status, int current, int total, string text, Exception exception) : this(status, current, total, text, null, exception) { }

        public ProgressEventArgs(ProgressStatus status, int current, int total, string text, object userState) : this(status, current, total, text, userState, null) { }

        public string Text { get; private set; } = "";
        public int Current { get; private set; } = 0;
        public int Total { get; private set; } = 0;
        public ProgressStatus Status { get; private set; } = ProgressStatus.None;
        public Exception Exception { get; private set; } = null;
        public object UserState { get; private set; } = null;

        /// <summary>
        /// True for the three Completed values and every alias of them, such as Success, Cancelled,
        /// Aborted, Failed or Exception; None, Connect and Close are not completed.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                switch (Status)
                {
                    case ProgressStatus.CompletedFail:
                    case ProgressStatus.CompletedOK:
                    case ProgressStatus.CompletedWarning:
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Only Running, or its alias InProgress, allows cancelling; RunningCantCancel and its
        /// aliases Started and Starting give false.
        /// </summary>
        public bool CanCancel { get { return Status == ProgressStatus.Running; } }
    }
}
