using App.Metadata;
using System.ComponentModel;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// Both members are nonzero, so an uninitialised field (0) matches neither state and its label
    /// lookup has no entry to use.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum IRVideoNVRConnectionState
    {
        [Label("Connection Lost")] ConnectionLost = 0x01,
        [Label("Connection Restored")] ConnectionRestored = 0x02,
    }

}
