/*
 * Temperature alarm sub-codes. Unknown is 0xFFFF (65535) because 0 is already
 * TemperatureThresholdWarning.
 */
using System.ComponentModel;
using App.Metadata;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IRVideoCameraTemperatureAlarmSubType
    {
        /// <summary>
        /// Because of this, default(IRVideoCameraTemperatureAlarmSubType) is
        /// TemperatureThresholdWarning, not Unknown, so a zero must not be taken as "no data".
        /// </summary>
        [IRDescription("Unknown")] Unknown = 0xFFFF,

        [IRDescription("Temperature Threshold Warning")]
        TemperatureThresholdWarning = 0,

        [IRDescription("Temperature Threshold")] TemperatureThresholdAlarm = 1,

        [IRDescription("Temperature Difference Warning")]
        TemperatureDifferenceWarning = 4,

        [IRDescription("Temperature Difference")]
        TemperatureDifferenceAlarm = 5,

        [IRDescription("Face High Temperature")] FaceHighTemperature = 6,

        [IRDescription("Temperature Range")] TemperatureRange = 7,

        [IRDescription("Face")] Face = 8,

        [IRDescription("Humanoid")] Humanoid = 9,

        [IRDescription("Vehicle")] Vehicle = 10,

        [IRDescription("Face Low Temperature")] FaceLowTemperature = 11,

        [IRDescription("Face Normal Temperature")]
        FaceNormalTemperature = 12
    }
}
