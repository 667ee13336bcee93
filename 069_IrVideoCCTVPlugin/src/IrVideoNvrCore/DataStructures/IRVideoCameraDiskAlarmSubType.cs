using System.ComponentModel;
using App.Metadata;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// Disk alarm sub-codes. Values are the recorder's numeric codes, so they must not be
    /// renumbered. Labels are shown through the description converter.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum IRVideoCameraDiskAlarmSubType
    {
        [Label("Unknown")] Unknown = 0,

        [Label("Disk Status Ok")] DiskStatusOk = 1,

        /// <summary>
        /// Labels are display text only; parsing matches the member name or number.
        /// </summary>
        [Label("Disk Read/Write Exception")]
        DiskReadWriteException = 2,

        [Label("Network Disk Connection Failed")]
        NetworkDiskConnectionFailed = 3,

        [Label("Disk Full")] DiskFull = 4,

        [Label("Disk Does Not Exist")] DiskDoesNotExist = 5,

        [Label("Disk Used Space Reached Threshold")]
        DiskUsedSpaceReachedThreshold = 6,

        [Label("Disk Not Formatted")] DiskNotFormatted = 7,

        [Label("Insufficient Storage")] InsufficientStorage = 8,

        [Label("Data Version Too Low")] DataVersionTooLow = 9,

        [Label("Data Version Too High")] DataVersionTooHigh = 10,

        [Label("Data Access Mismatch")] DataAccessMismatch = 11
    }
}
