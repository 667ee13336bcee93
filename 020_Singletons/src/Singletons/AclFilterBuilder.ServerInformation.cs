using System.Linq;
using System.Reflection;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace Singletons
{
    public partial class AclFilterBuilder
    {
        /// <summary>
        /// The sign-in options the server offers, from the system settings: built-in, Active
        /// Directory (with the current Windows user when SSO is on), OAuth with its enabled
        /// PKCE providers, and the two-factor mode.
        /// </summary>
        public static IXLAVO.Integriti.SharedTypes.ServerInformation GetServerInformation(ISession session)
        {
            SystemSettings settings = session.CreateQuery<SystemSettings>().FirstResult();
            var providers = session.CreateQuery<ExternalAuthenticationProvider>()
                .Where(Filter.And(
                    Filter.Equal(nameof(ExternalAuthenticationProvider.Enabled), true),
                    Filter.Equal(nameof(ExternalAuthenticationProvider.Type), ExternalAuthenticationProviderType.OAuth_Authorization_Code_flow_with_Proof_Key_for_Code_Exchange))).List();
            return new IXLAVO.Integriti.SharedTypes.ServerInformation
            {
                AllowBuiltInAuthentication = settings.EnableBuiltInAuthentication,
                AllowADAuthentication = settings.EnableADAuthentication,
                AllowCurrentWindowsUserAuthentication = settings.EnableADAuthentication && settings.AuthenticationSSO,
                AllowOAuthAuthentication = settings.EnableOAuthAuthentication,
                TwoFactorAuthMode = settings.TwoFactorAuthMode,
                Enable2FALogin = settings.TwoFactorAuthMode != TwoFactorAuthMode.None,
                Version = (Assembly.GetEntryAssembly() ?? typeof(AclFilterBuilder).Assembly).GetName().Version,
                OAuthProviders = providers.Select(provider => new IXLAVO.Integriti.SharedTypes.ServerInformation.OAuthProviderInformation(provider)).ToList()
            };
        }
    }
}
