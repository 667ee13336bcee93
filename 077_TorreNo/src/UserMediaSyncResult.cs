using System.ComponentModel;
using Support;

namespace TorreNo
{
    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum UserMediaSyncResult
    {
        [Label("All updates to Keyplans and/or Gateways failed")]
        AllFailed,
        [Label("Updates to Gateways failed")]
        GatewayFailed,
        [Label("Updates to Keyplans failed")]
        KeyplanFailed,
        /// <summary>
        /// Only this value has no Label. AllFailed is 0, so a default-initialised result reads as
        /// AllFailed, not success.
        /// </summary>
        AllSucceeded
    }
}
