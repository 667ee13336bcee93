using System;

namespace App.Differencing
{
    /// <summary>
    /// Carries the message of a failed comparison.
    /// </summary>
    public sealed class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(string error)
        {
            Error = error;
        }

        public string Error { get; }
    }
}
