using System.ComponentModel;
using App.Metadata;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// Major alarm categories; the numbering skips 2 and 3, and each non-unknown category has a
    /// matching sub-type enum.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IRVideoCameraMajorAlarmType
    {
        [IRDisplayName("Unknown")] Unknown = 0,

        [IRDisplayName("Safety")] Safety = 1,

        [IRDisplayName("Disk")] Disk = 4,

        [IRDisplayName("Video")] Video = 5,

        [IRDisplayName("Intelligent Analysis")] IntelligentAnalysis = 6,

        [IRDisplayName("Temperature Detection")] TemperatureDetection = 7
    }
}
