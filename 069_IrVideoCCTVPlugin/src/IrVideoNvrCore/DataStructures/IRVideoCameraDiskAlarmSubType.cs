/*
 * Disk alarm sub-codes with display text. Unknown is 0 and the codes run from 1 to 11 without
 * gaps, so a default value reads as Unknown.
 */
using System.ComponentModel;
using App.Metadata;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// TypeDescriptor.GetConverter returns the converter named here for this enum, and the
    /// IRDescription text on each member is the readable label. A numeric string such as "4" given
    /// to Enum.Parse yields DiskFull.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IRVideoCameraDiskAlarmSubType
    {
        [IRDescription("Unknown")] Unknown = 0,

        [IRDescription("Disk Status Ok")] DiskStatusOk = 1,

        [IRDescription("Disk Read/Write Exception")]
        DiskReadWriteException = 2,

        [IRDescription("Network Disk Connection Failed")]
        NetworkDiskConnectionFailed = 3,

        [IRDescription("Disk Full")] DiskFull = 4,

        [IRDescription("Disk Does Not Exist")] DiskDoesNotExist = 5,

        [IRDescription("Disk Used Space Reached Threshold")]
        DiskUsedSpaceReachedThreshold = 6,

        [IRDescription("Disk Not Formatted")] DiskNotFormatted = 7,

        [IRDescription("Insufficient Storage")] InsufficientStorage = 8,

        [IRDescription("Data Version Too Low")] DataVersionTooLow = 9,

        [IRDescription("Data Version Too High")] DataVersionTooHigh = 10,

        [IRDescription("Data Access Mismatch")] DataAccessMismatch = 11
    }
}
