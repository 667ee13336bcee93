using System;

namespace App.Integriti.Axis2N
{
    /// <summary>
    /// The intercom's HTTP paths the configuration client names. The source gives no value for the
    /// device configuration's path, so asking for it stops here.
    /// </summary>
    internal static class HTTPConstants
    {
        internal static string DeviceConfiguration => throw new NotSupportedException("The intercom's device configuration path is not in the source.");
    }
}
