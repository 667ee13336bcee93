using System.ComponentModel;
using App.Metadata;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// Major alarm categories; the numbering skips 2 and 3, and each non-unknown category has a
    /// matching sub-type enum.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum IRVideoCameraMajorAlarmType
    {
        [Label("Unknown")] Unknown = 0,

        [Label("Safety")] Safety = 1,

        [Label("Disk")] Disk = 4,

        [Label("Video")] Video = 5,

        [Label("Intelligent Analysis")] IntelligentAnalysis = 6,

        [Label("Temperature Detection")] TemperatureDetection = 7
    }
}
