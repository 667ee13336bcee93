using System.ComponentModel;
using App.Metadata;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// Safety sub-codes; 6 to 8 are not defined, so numbers outside these members parse to
    /// undefined values.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IRVideoCameraSafetyAlarmSubType
    {
        [IRDisplayName("Unknown")] Unknown = 0,

        [IRDisplayName("Physical Input")] IOAlarm = 1,

        [IRDisplayName("Motion Detection")] MotionDetection = 2,

        [IRDisplayName("Camera Blocking")] CameraBlocking = 3,

        [IRDisplayName("Video Loss")] VideoLoss = 4,

        [IRDisplayName("Network Disconnection")] NetworkDisconnection = 5,

        [IRDisplayName("PIR Analysis")] PIRAnalysis = 9,

        [IRDisplayName("NVR Physical Input")] NVRChannelIOAlarm = 10
    }
}
