using App.Metadata;
using System.ComponentModel;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// Values are explicit, so new protocols must take an unused number rather than be inserted by
    /// position.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum IrVideoChannelProtocol
    {
        /// <summary>
        /// Unknown is 0, so a default-initialised value reads as Unknown rather than as a real
        /// protocol.
        /// </summary>
        [Label("Unknown")] Unknown = 0x00,
        [Label("ONVIF")] Onvif = 0x01,
        [Label("IR Video")] IrVideo = 0x02,
        [Label("Local")] Local = 0x03,
        [Label("IR Video SSL")] IrVideoSsl = 0x04
    }
}
