/*
 * Lists the reasons a channel can close as an int-backed enum, with a display description attached
 * to each member and a description-based type converter on the type.
 */
namespace IXLAVO.Integriti.WELLEVIO
{
    using System.ComponentModel;
    using IXLAVO.Integriti.IntegritiPlatformDefinitions;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;


    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ChannelCloseReason: int
    {
        /// <summary>
        /// Each value is fixed explicitly, so reordering or inserting members does not change the
        /// integer any existing member maps to.
        /// </summary>
        [IRDescription("Timeout")]
        Timeout = 0,
        [IRDescription("Protocol Error")]
        ProtocolError = 1,
        [IRDescription("Remote Abort")]
        RemoteAbort = 2,
        [IRDescription("General Error")]
        GeneralError = 3,
        [IRDescription("Closing")]
        Closing = 4,
    }
}
