/*
 * Reports how a user-media sync ended: three kinds of failure and one success. A
 * default-initialised value is AllFailed, since it is member 0.
 */
using System.ComponentModel;
using Support;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace TorreNo
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum UserMediaSyncResult
    {
        [IRDescription("All updates to Keyplans and/or Gateways failed")]
        AllFailed,
        [IRDescription("Updates to Gateways failed")]
        GatewayFailed,
        [IRDescription("Updates to Keyplans failed")]
        KeyplanFailed,
        /// <summary>
        /// This is the only member without a description attribute.
        /// </summary>
        AllSucceeded
    }
}
