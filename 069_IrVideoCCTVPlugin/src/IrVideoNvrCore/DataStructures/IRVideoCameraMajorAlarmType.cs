/*
 * Major alarm categories. Codes 2 and 3 are unused, and apart from Unknown the names match the
 * five sub-type enums in this namespace.
 */
using System.ComponentModel;
using App.Metadata;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IRVideoCameraMajorAlarmType
    {
        [IRDescription("Unknown")] Unknown = 0,

        [IRDescription("Safety")] Safety = 1,

        [IRDescription("Disk")] Disk = 4,

        [IRDescription("Video")] Video = 5,

        [IRDescription("Intelligent Analysis")] IntelligentAnalysis = 6,

        [IRDescription("Temperature Detection")] TemperatureDetection = 7
    }
}
