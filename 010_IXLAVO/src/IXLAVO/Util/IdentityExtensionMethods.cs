/*
 * Splits an identity name of the form DOMAIN\login at its first backslash.
 */
using System;
using System.Security.Principal;

namespace IXLAVO.Util
{
    public static class IdentityExtensionMethods
    {
        public static string GetDomain(this IIdentity identity)
        {
            var name = identity.Name;

            var index = name.IndexOf(@"\", StringComparison.Ordinal);

            // A name with no backslash gives an empty domain, and GetLogin likewise gives an empty
            // login rather than the whole name.
            return (index <= -1)
                       ? string.Empty
                       : name.Substring(0, index);
        }

        public static string GetLogin(this IIdentity identity)
        {
            var name = identity.Name;

            var index = name.IndexOf(@"\", StringComparison.Ordinal);

            return (index <= -1)
                       ? string.Empty
                       : name.Substring(index + 1, name.Length - index - 1);
        }

    }
}
