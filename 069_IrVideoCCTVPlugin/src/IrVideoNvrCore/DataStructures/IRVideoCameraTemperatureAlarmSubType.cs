using System.ComponentModel;
using App.Metadata;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// Unknown is 0xFFFF because 0 is a real code, Temperature Threshold Warning, so a default
    /// value is a warning, not unknown.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum IRVideoCameraTemperatureAlarmSubType
    {
        [Label("Unknown")] Unknown = 0xFFFF,

        [Label("Temperature Threshold Warning")]
        TemperatureThresholdWarning = 0,

        [Label("Temperature Threshold")] TemperatureThresholdAlarm = 1,

        [Label("Temperature Difference Warning")]
        TemperatureDifferenceWarning = 4,

        [Label("Temperature Difference")]
        TemperatureDifferenceAlarm = 5,

        [Label("Face High Temperature")] FaceHighTemperature = 6,

        [Label("Temperature Range")] TemperatureRange = 7,

        [Label("Face")] Face = 8,

        [Label("Humanoid")] Humanoid = 9,

        [Label("Vehicle")] Vehicle = 10,

        [Label("Face Low Temperature")] FaceLowTemperature = 11,

        [Label("Face Normal Temperature")]
        FaceNormalTemperature = 12
    }
}
