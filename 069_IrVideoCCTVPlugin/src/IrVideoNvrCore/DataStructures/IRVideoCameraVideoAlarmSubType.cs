/*
 * Video and connection alarm sub-codes. Unknown is 0 and codes 6 to 8 are unused.
 */
using System.ComponentModel;
using App.Metadata;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IRVideoCameraVideoAlarmSubType
    {
        [IRDescription("Unknown")] Unknown = 0,

        [IRDescription("Connection Successful")] ConnectionSuccessful = 1,

        [IRDescription("Username/Password Error")]
        UsernamePasswordError = 2,

        [IRDescription("Insufficient Permissions")]
        InsufficientPermissions = 3,

        [IRDescription("Maximum Connections Reached")]
        MaximumConnectionsReached = 4,

        [IRDescription("Maximum Rate Limite Reached")]
        MaximumRateLimitReached = 5,

        /// <summary>
        /// The codes continue at 9, so a numeric 6 to 8 parses to a value with no member.
        /// </summary>
        [IRDescription("Storage Failure")] StorageFailure = 9,

        [IRDescription("Start Video")] StartVideo = 10,

        [IRDescription("Stop Video")] StopVideo = 11
    }
}
