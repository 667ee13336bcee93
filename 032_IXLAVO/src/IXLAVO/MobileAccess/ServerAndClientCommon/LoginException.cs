/*
 * Login failure exception that carries an AuthenticationStatus alongside the message and exposes
 * the status's member name as text.
 */
using System;

namespace IXLAVO.MobileAccess.ServerAndClientCommon
{
    public class LoginException : Exception
    {
        public LoginException(AuthenticationStatus loginStatus, string strErrorMsg)
            : base(strErrorMsg)
        {
            AuthenticationStatus = loginStatus;
        }

        public AuthenticationStatus AuthenticationStatus { get; private set; }

        public string AuthenticationStatusString
        {
            get
            {
                // Enum.GetName returns null for a value that is not a defined member.
                return Enum.GetName(typeof(AuthenticationStatus), AuthenticationStatus);
            }
        }
    }
}
