using System;
using IXLAVO.Integriti.DbObjects;

namespace App.Reporting
{
    /// <summary>Call proxy: the icon of an OAuth provider's login button (the provider's own GetIconUri).</summary>
    internal static class OAuthIconResolver
    {
        internal static Uri GetIconUri(ExternalAuthenticationProvider provider) => provider.GetIconUri();
    }
}
