using System;
using System.ComponentModel;

namespace Annotations;

[EditorBrowsable(EditorBrowsableState.Never)]
[Obsolete("DO NOT USE", true)]
public static class NetworkHelpers
{
    public static string GetLocalIPAddress()
    {
        return IXLAVO.Util.QueryLocalEnvironment.LocalIPAddress();
    }
}
