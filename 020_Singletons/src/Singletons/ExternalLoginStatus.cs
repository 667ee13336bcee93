using Authentication;
using IXLAVO.Integriti.SharedTypes;

namespace Singletons
{
    /// <summary>The sign-in result that an OpenID Connect provider's answer (014's LoginStatus) stands for.</summary>
    internal static class ExternalLoginStatus
    {
        internal static LoginResult.AuthenticationResult ToAuthenticationResult(OpenIdConnectClient.LoginStatus status)
        {
            switch (status)
            {
                case OpenIdConnectClient.LoginStatus.Success:
                    return LoginResult.AuthenticationResult.Success;
                case OpenIdConnectClient.LoginStatus.InvalidCredentials:
                case OpenIdConnectClient.LoginStatus.PasswordExpired:
                    return LoginResult.AuthenticationResult.InvalidLoginCredentials;
                case OpenIdConnectClient.LoginStatus.AccountLocked:
                    return LoginResult.AuthenticationResult.LockedOut;
                case OpenIdConnectClient.LoginStatus.AccountDisabled:
                    return LoginResult.AuthenticationResult.AdLoginDisabledAccount;
                case OpenIdConnectClient.LoginStatus.MfaRequired:
                    return LoginResult.AuthenticationResult.TotpNeeded;
                case OpenIdConnectClient.LoginStatus.ServiceUnavailable:
                    return LoginResult.AuthenticationResult.ExternalAuthError;
                case OpenIdConnectClient.LoginStatus.RateLimited:
                    return LoginResult.AuthenticationResult.RateLimitExceeded;
                case OpenIdConnectClient.LoginStatus.AccessDenied:
                case OpenIdConnectClient.LoginStatus.ConsentRequired:
                case OpenIdConnectClient.LoginStatus.InteractionRequired:
                    return LoginResult.AuthenticationResult.Denied;
                default:
                    return LoginResult.AuthenticationResult.Failed;
            }
        }
    }
}
