using App.Metadata;
using System.ComponentModel;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// The numbers 0 to 7 map one to one onto channel states, so members must keep their values.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum SunellChannelStatus
    {
        /// <summary>
        /// DeviceNotBound is 0, so an unset status shows as "Device not bound", not as online.
        /// </summary>
        [Label("Device not bound")] DeviceNotBound = 0,
        [Label("Network Connection Failed")] NetworkConnectionFailed = 1,
        [Label("Invalid Username or Password")] InvalidUserNameOrPassword = 2,
        [Label("Access Denied")] AccessDenied = 3,
        [Label("Process Denied")] ProcessDenied = 4,
        /// <summary>
        /// This is the only member that means the channel is working; every other value is a kind
        /// of failure.
        /// </summary>
        [Label("Device Online")] DeviceOnline = 5,
        [Label("Reached maximum camera connections")] MaxCameraConnectionsReached = 6,
        [Label("Unsupported encoding parameter")] UnsupportedEncodingParameter = 7
    }
}
