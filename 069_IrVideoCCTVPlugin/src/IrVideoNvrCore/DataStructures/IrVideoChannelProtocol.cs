/*
 * Lists the protocols a video channel can use, each with a display label read through
 * EnumDescriptionTypeConverter.
 */
using App.Metadata;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IrVideoChannelProtocol
    {
        /// <summary>
        /// Unknown is zero, so an enum field that is never set reads as Unknown.
        /// </summary>
        [IRDescription("Unknown")] Unknown = 0x00,
        [IRDescription("ONVIF")] Onvif = 0x01,
        [IRDescription("IR Video")] IrVideo = 0x02,
        [IRDescription("Local")] Local = 0x03,
        [IRDescription("IR Video SSL")] IrVideoSsl = 0x04
    }
}
