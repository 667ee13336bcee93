using System;

namespace GuardRfidPlugin
{
    /// <summary>
    /// An error the tag server's web gateway answered with; IsLoginError marks a refused login
    /// (the session's Login and a second refusal after logging in again).
    /// </summary>
    public class GuardRfidException : Exception
    {
        public GuardRfidException(string message, bool isLoginError) : base(message)
        {
            IsLoginError = isLoginError;
        }

        public bool IsLoginError { get; }
    }

    public static class GuardRfidErrorExtensions
    {
        public static GuardRfidException ToGuardRfidException(this Error error, bool isLoginError)
        {
            return new GuardRfidException(error?.ErrorMessage, isLoginError);
        }
    }
}
