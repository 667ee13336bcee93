using System.ComponentModel;
using App.Metadata;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// Video sub-codes from the recorder; 6 to 8 are undefined.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IRVideoCameraVideoAlarmSubType
    {
        [IRDisplayName("Unknown")] Unknown = 0,

        [IRDisplayName("Connection Successful")] ConnectionSuccessful = 1,

        [IRDisplayName("Username/Password Error")]
        UsernamePasswordError = 2,

        [IRDisplayName("Insufficient Permissions")]
        InsufficientPermissions = 3,

        [IRDisplayName("Maximum Connections Reached")]
        MaximumConnectionsReached = 4,

        [IRDisplayName("Maximum Rate Limite Reached")]
        MaximumRateLimitReached = 5,

        [IRDisplayName("Storage Failure")] StorageFailure = 9,

        [IRDisplayName("Start Video")] StartVideo = 10,

        [IRDisplayName("Stop Video")] StopVideo = 11
    }
}
