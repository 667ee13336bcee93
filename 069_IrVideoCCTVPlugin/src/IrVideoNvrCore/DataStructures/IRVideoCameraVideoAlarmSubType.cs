using System.ComponentModel;
using App.Metadata;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// Video sub-codes from the recorder; 6 to 8 are undefined.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum IRVideoCameraVideoAlarmSubType
    {
        [Label("Unknown")] Unknown = 0,

        [Label("Connection Successful")] ConnectionSuccessful = 1,

        [Label("Username/Password Error")]
        UsernamePasswordError = 2,

        [Label("Insufficient Permissions")]
        InsufficientPermissions = 3,

        [Label("Maximum Connections Reached")]
        MaximumConnectionsReached = 4,

        [Label("Maximum Rate Limite Reached")]
        MaximumRateLimitReached = 5,

        [Label("Storage Failure")] StorageFailure = 9,

        [Label("Start Video")] StartVideo = 10,

        [Label("Stop Video")] StopVideo = 11
    }
}
