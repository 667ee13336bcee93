/*
 * Carries one snapshot of a transfer's progress: its status, current and total counts, text, an
 * optional user state and an optional exception. All values are set once through the six-argument
 * constructor, which the three shorter overloads call with null for whatever they omit. IsFinished
 * and IsRunning classify Status so handlers need not switch on it themselves.
 */
using System;

namespace Utilities;

public class TransferProgressEventArgs : EventArgs
    {
        private string _text;
        private int _current;
        private int _total;
        private TransferProgressEventArgs.TransferStatus _status;
        private Exception _exception;
        private object _userState;
        public string Text
        {
            get => _text;
            
            private set => _text = value;
        }

        public int Current
        {
            get => _current;

            private set => _current = value;
        }

        public int Total
        {
            get => _total;
            
            private set => _total = value;
        }

        public TransferProgressEventArgs.TransferStatus Status
        {
            get => _status;
            
            private set => _status = value;
        }

        public Exception Exception
        {
            get => _exception;
            
            private set => _exception = value;
        }

        public object UserState
        {
            get => _userState;
            
            private set => _userState = value;
        }

        /// <summary>
        /// True for the end states Completed, Faulted and Cancelled. TimedOut is not among them, so
        /// it reports false, as do Pending and Running.
        /// </summary>
        public bool IsFinished
        {
            get
            {
                switch (Status)
                {
                    case TransferProgressEventArgs.TransferStatus.Completed:
                    case TransferProgressEventArgs.TransferStatus.Faulted:
                    case TransferProgressEventArgs.TransferStatus.Cancelled:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// True only for Running. Pending returns false here and from IsFinished.
        /// </summary>
        public bool IsRunning => Status == TransferProgressEventArgs.TransferStatus.Running;

        /// <summary>
        /// The only constructor that assigns the properties, since every property setter is
        /// private.
        /// </summary>
        public TransferProgressEventArgs(
          TransferProgressEventArgs.TransferStatus status,
          int current,
          int total,
          string text,
          object userState,
          Exception exception)
        {
            Text = text;
            Current = current;
            Total = total;
            Status = status;
            Exception = exception;
            UserState = userState;
        }

        /// <summary>
        /// Progress without user state or an error; both are null.
        /// </summary>
        public TransferProgressEventArgs(
          TransferProgressEventArgs.TransferStatus status,
          int current,
          int total,
          string text)
          : this(status, current, total, text, null, null)
        {
        }

        /// <summary>
        /// For reporting a failure without user state.
        /// </summary>
        public TransferProgressEventArgs(
          TransferProgressEventArgs.TransferStatus status,
          int current,
          int total,
          string text,
          Exception exception)
          : this(status, current, total, text, null, exception)
        {
        }

        /// <summary>
        /// Carries caller state through to handlers, with no exception.
        /// </summary>
        public TransferProgressEventArgs(
          TransferProgressEventArgs.TransferStatus status,
          int current,
          int total,
          string text,
          object userState)
          : this(status, current, total, text, userState, null)
        {
        }

        /// <summary>
        /// Completed, Faulted and Cancelled count as finished in IsFinished.
        /// </summary>
        public enum TransferStatus
        {
            Pending,
            Running,
            Completed,
            Faulted,
            Cancelled,
            TimedOut
        }
    }
