using System.ComponentModel;
using App.Metadata;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// Unknown is 0xFFFF because 0 is a real code, Temperature Threshold Warning, so a default
    /// value is a warning, not unknown.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IRVideoCameraTemperatureAlarmSubType
    {
        [IRDisplayName("Unknown")] Unknown = 0xFFFF,

        [IRDisplayName("Temperature Threshold Warning")]
        TemperatureThresholdWarning = 0,

        [IRDisplayName("Temperature Threshold")] TemperatureThresholdAlarm = 1,

        [IRDisplayName("Temperature Difference Warning")]
        TemperatureDifferenceWarning = 4,

        [IRDisplayName("Temperature Difference")]
        TemperatureDifferenceAlarm = 5,

        [IRDisplayName("Face High Temperature")] FaceHighTemperature = 6,

        [IRDisplayName("Temperature Range")] TemperatureRange = 7,

        [IRDisplayName("Face")] Face = 8,

        [IRDisplayName("Humanoid")] Humanoid = 9,

        [IRDisplayName("Vehicle")] Vehicle = 10,

        [IRDisplayName("Face Low Temperature")] FaceLowTemperature = 11,

        [IRDisplayName("Face Normal Temperature")]
        FaceNormalTemperature = 12
    }
}
