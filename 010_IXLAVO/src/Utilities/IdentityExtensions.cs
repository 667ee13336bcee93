using System;
using System.Security.Principal;

namespace Utilities;

public static class IdentityExtensions
{
    public static string GetDomain(this IIdentity identity)
    {
        string name = identity.Name;
        int separatorIndex = name.IndexOf("\\", StringComparison.Ordinal);
        if (separatorIndex == -1)
        {
            return string.Empty;
        }

        return name.Substring(0, separatorIndex);
    }

    /// <summary>
    /// Without a backslash the result is empty, not the whole name.
    /// </summary>
    public static string GetUserName(this IIdentity identity)
    {
        string name = identity.Name;
        int separatorIndex = name.IndexOf("\\", StringComparison.Ordinal);
        if (separatorIndex == -1)
        {
            return string.Empty;
        }

        return name.Substring(separatorIndex + 1, name.Length - separatorIndex - 1);
    }
}
