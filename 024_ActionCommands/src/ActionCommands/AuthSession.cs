/*
 * Holds the values of one sign-in: user name and password, session id and remote endpoint,
 * two-factor codes, and auth token, verifier, redirect URI and provider id. Every property reads
 * and writes its own private field directly, with no checks, so null, empty or repeated values are
 * stored exactly as given.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace ActionCommands
{
    public class AuthSession
    {
        private string userName;
        private string password;
        private string sessionId;
        private string remoteEndPoint;
        private string twoFactorAuthCode;
        private string twoFactorAuthBackupCode;
        private string authToken;
        private string authVerifier;
        private string authRedirectUri;
        private Guid authProviderId;

        public string UserName { get => userName; set => userName = value; }

        public string Password { get => password; set => password = value; }

        public string SessionID { get => sessionId; set => sessionId = value; }

        public string RemoteEndPoint { get => remoteEndPoint; set => remoteEndPoint = value; }

        public string TwoFactorAuthCode { get => twoFactorAuthCode; set => twoFactorAuthCode = value; }

        public string TwoFactorAuthBackupCode { get => twoFactorAuthBackupCode; set => twoFactorAuthBackupCode = value; }


        public string AuthToken { get => authToken; set => authToken = value; }
        public string AuthVerifier { get => authVerifier; set => authVerifier = value; }

        public string AuthRedirectUri { get => authRedirectUri; set => authRedirectUri = value; }

        /// <summary>
        /// Being a Guid, the provider id is never null; an instance that never sets it holds the
        /// type's default value.
        /// </summary>
        public Guid AuthProviderId { get => authProviderId; set => authProviderId = value; }
    }
}
