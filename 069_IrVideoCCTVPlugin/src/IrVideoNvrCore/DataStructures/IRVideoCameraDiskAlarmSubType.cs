using System.ComponentModel;
using App.Metadata;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// Disk alarm sub-codes. Values are the recorder's numeric codes, so they must not be
    /// renumbered. Labels are shown through the description converter.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IRVideoCameraDiskAlarmSubType
    {
        [IRDisplayName("Unknown")] Unknown = 0,

        [IRDisplayName("Disk Status Ok")] DiskStatusOk = 1,

        /// <summary>
        /// Labels are display text only; parsing matches the member name or number.
        /// </summary>
        [IRDisplayName("Disk Read/Write Exception")]
        DiskReadWriteException = 2,

        [IRDisplayName("Network Disk Connection Failed")]
        NetworkDiskConnectionFailed = 3,

        [IRDisplayName("Disk Full")] DiskFull = 4,

        [IRDisplayName("Disk Does Not Exist")] DiskDoesNotExist = 5,

        [IRDisplayName("Disk Used Space Reached Threshold")]
        DiskUsedSpaceReachedThreshold = 6,

        [IRDisplayName("Disk Not Formatted")] DiskNotFormatted = 7,

        [IRDisplayName("Insufficient Storage")] InsufficientStorage = 8,

        [IRDisplayName("Data Version Too Low")] DataVersionTooLow = 9,

        [IRDisplayName("Data Version Too High")] DataVersionTooHigh = 10,

        [IRDisplayName("Data Access Mismatch")] DataAccessMismatch = 11
    }
}
