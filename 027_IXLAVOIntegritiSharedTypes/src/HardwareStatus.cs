using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.SharedTypes
{
    /// <summary>
    /// Byte-backed; the descriptions are shown to operators through the converter.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum HardwareStatus : byte
    {
        [IRDescription("--")]
        None,
        [IRDescription("Offline")]
        Offline,
        [IRDescription("Online")]
        Online,
        [IRDescription("Connecting")]
        Connecting,
        [IRDescription("Synchronizing")]
        Synchronizing,
        [IRDescription("Disconnecting")]
        Disconnecting,
        [IRDescription("Updating Firmware")]
        FirmwareUpdating,
        [IRDescription("Synchronizing (Write)")]
        Synchronizing_Out,
        [IRDescription("Synchronizing (Read)")]
        Synchronizing_In,
        [IRDescription("Detected")]
        Detected,

        // Names the server's hardware service uses; a connected controller that still needs a sync is OnlineNotSynced.
        [IRDescription("Online (not synchronized)")]
        OnlineNotSynced,
        OnlineSycning = Synchronizing,
        OnlineFirmware = FirmwareUpdating,
        OnlineUploading = Synchronizing_Out,

        // The navigation tree's status filter names; Failure and WebInterface match no state above.
        Unknown = None,
        Disconnected = Offline,
        OK = Online,
        NetworkProgramming = Synchronizing,
        Failure = OnlineNotSynced + 1,
        WebInterface = OnlineNotSynced + 2
    }
}
