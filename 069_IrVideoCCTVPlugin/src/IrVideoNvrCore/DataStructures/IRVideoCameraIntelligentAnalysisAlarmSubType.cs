using System.ComponentModel;
using App.Metadata;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// Analytics sub-codes start at 21 and skip 35 and 36; the numbers follow the recorder, not the
    /// declaration order.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IRVideoCameraIntelligentAnalysisAlarmSubType
    {
        [IRDisplayName("Unknown")] Unknown = 0,

        [IRDisplayName("Trip Wire")] TripWire = 21,

        [IRDisplayName("Mobile")] Mobile = 22,

        [IRDisplayName("Occlusion")] Occlusion = 23,

        [IRDisplayName("Perimeter Intrusion")] PerimeterIntrusion = 24,

        [IRDisplayName("Double Trip Wire")] DoubleTripWire = 25,

        [IRDisplayName("Person Wandering")] PersonWandering = 26,

        [IRDisplayName("Multi-Person Wandering")]
        MultiPersonWandering = 27,

        [IRDisplayName("Items Left Behind")] ItemsLeftBehind = 28,

        [IRDisplayName("Items Removed")] ItemsRemoved = 29,

        [IRDisplayName("Abnormal Speed")] AbnormalSpeed = 30,

        [IRDisplayName("Retrograde")] Retrograde = 31,

        [IRDisplayName("Illegal Parking")] IllegalParking = 32,

        /// <summary>
        /// The label and the member name differ here, so renaming either changes only text or only
        /// code.
        /// </summary>
        [IRDisplayName("Camera Displacement")] CameraShift = 33,

        [IRDisplayName("Video Signal Abnormal")] VideoSignalAbnormal = 34,

        [IRDisplayName("License Plate Recognition")]
        LicensePlateRecognition = 37
    }
}
