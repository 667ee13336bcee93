using System.ComponentModel;
using App.Metadata;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// Analytics sub-codes start at 21 and skip 35 and 36; the numbers follow the recorder, not the
    /// declaration order.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum IRVideoCameraIntelligentAnalysisAlarmSubType
    {
        [Label("Unknown")] Unknown = 0,

        [Label("Trip Wire")] TripWire = 21,

        [Label("Mobile")] Mobile = 22,

        [Label("Occlusion")] Occlusion = 23,

        [Label("Perimeter Intrusion")] PerimeterIntrusion = 24,

        [Label("Double Trip Wire")] DoubleTripWire = 25,

        [Label("Person Wandering")] PersonWandering = 26,

        [Label("Multi-Person Wandering")]
        MultiPersonWandering = 27,

        [Label("Items Left Behind")] ItemsLeftBehind = 28,

        [Label("Items Removed")] ItemsRemoved = 29,

        [Label("Abnormal Speed")] AbnormalSpeed = 30,

        [Label("Retrograde")] Retrograde = 31,

        [Label("Illegal Parking")] IllegalParking = 32,

        /// <summary>
        /// The label and the member name differ here, so renaming either changes only text or only
        /// code.
        /// </summary>
        [Label("Camera Displacement")] CameraShift = 33,

        [Label("Video Signal Abnormal")] VideoSignalAbnormal = 34,

        [Label("License Plate Recognition")]
        LicensePlateRecognition = 37
    }
}
