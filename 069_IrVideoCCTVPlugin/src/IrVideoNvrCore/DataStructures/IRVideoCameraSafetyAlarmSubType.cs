using System.ComponentModel;
using App.Metadata;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    /// <summary>
    /// Safety sub-codes; 6 to 8 are not defined, so numbers outside these members parse to
    /// undefined values.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum IRVideoCameraSafetyAlarmSubType
    {
        [Label("Unknown")] Unknown = 0,

        [Label("Physical Input")] IOAlarm = 1,

        [Label("Motion Detection")] MotionDetection = 2,

        [Label("Camera Blocking")] CameraBlocking = 3,

        [Label("Video Loss")] VideoLoss = 4,

        [Label("Network Disconnection")] NetworkDisconnection = 5,

        [Label("PIR Analysis")] PIRAnalysis = 9,

        [Label("NVR Physical Input")] NVRChannelIOAlarm = 10
    }
}
