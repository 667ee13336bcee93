/*
 * Intelligent-analysis alarm sub-codes with display text. Unknown is 0, the codes run from 21 to
 * 34 and then 37, and 35 and 36 are unused.
 */
using System.ComponentModel;
using App.Metadata;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IRVideoCameraIntelligentAnalysisAlarmSubType
    {
        [IRDescription("Unknown")] Unknown = 0,

        [IRDescription("Trip Wire")] TripWire = 21,

        [IRDescription("Mobile")] Mobile = 22,

        [IRDescription("Occlusion")] Occlusion = 23,

        [IRDescription("Perimeter Intrusion")] PerimeterIntrusion = 24,

        [IRDescription("Double Trip Wire")] DoubleTripWire = 25,

        [IRDescription("Person Wandering")] PersonWandering = 26,

        [IRDescription("Multi-Person Wandering")]
        MultiPersonWandering = 27,

        [IRDescription("Items Left Behind")] ItemsLeftBehind = 28,

        [IRDescription("Items Removed")] ItemsRemoved = 29,

        [IRDescription("Abnormal Speed")] AbnormalSpeed = 30,

        [IRDescription("Retrograde")] Retrograde = 31,

        [IRDescription("Illegal Parking")] IllegalParking = 32,

        /// <summary>
        /// The display text differs from the member name, so code has to refer to CameraShift.
        /// </summary>
        [IRDescription("Camera Displacement")] CameraShift = 33,

        [IRDescription("Video Signal Abnormal")] VideoSignalAbnormal = 34,

        /// <summary>
        /// Enum.Parse of "35" or "36" still succeeds, but it gives a value with no member and no
        /// description.
        /// </summary>
        [IRDescription("License Plate Recognition")]
        LicensePlateRecognition = 37
    }
}
