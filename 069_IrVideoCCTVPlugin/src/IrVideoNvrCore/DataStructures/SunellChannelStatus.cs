/*
 * Status codes for a channel's link to its camera, zero to seven, each with a display label read
 * through EnumDescriptionTypeConverter.
 */
using App.Metadata;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum SunellChannelStatus
    {
        [IRDescription("Device not bound")] DeviceNotBound = 0,
        [IRDescription("Network Connection Failed")] NetworkConnectionFailed = 1,
        [IRDescription("Invalid Username or Password")] InvalidUserNameOrPassword = 2,
        [IRDescription("Access Denied")] AccessDenied = 3,
        [IRDescription("Process Denied")] ProcessDenied = 4,
        /// <summary>
        /// DeviceOnline (5) is the success code. Going by their labels, the other members each name
        /// a reason the channel is not online.
        /// </summary>
        [IRDescription("Device Online")] DeviceOnline = 5,
        [IRDescription("Reached maximum camera connections")] MaxCameraConnectionsReached = 6,
        [IRDescription("Unsupported encoding parameter")] UnsupportedEncodingParameter = 7
    }
}
