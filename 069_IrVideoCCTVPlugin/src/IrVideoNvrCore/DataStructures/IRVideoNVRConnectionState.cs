/*
 * Names the two connection events an NVR link can report, lost and restored, each with a display
 * label.
 */
using App.Metadata;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IRVideoNVRConnectionState
    {
        [IRDescription("Connection Lost")] ConnectionLost = 0x01,
        [IRDescription("Connection Restored")] ConnectionRestored = 0x02,
    }

}
