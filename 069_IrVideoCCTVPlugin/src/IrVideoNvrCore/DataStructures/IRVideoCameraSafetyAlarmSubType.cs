/*
 * Safety alarm sub-codes with display text, where the codes skip 6 to 8.
 */
using System.ComponentModel;
using App.Metadata;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IRVideoCameraSafetyAlarmSubType
    {
        [IRDescription("Unknown")] Unknown = 0,

        /// <summary>
        /// The label says "Physical Input", but code refers to IOAlarm.
        /// </summary>
        [IRDescription("Physical Input")] IOAlarm = 1,

        [IRDescription("Motion Detection")] MotionDetection = 2,

        [IRDescription("Camera Blocking")] CameraBlocking = 3,

        [IRDescription("Video Loss")] VideoLoss = 4,

        [IRDescription("Network Disconnection")] NetworkDisconnection = 5,

        [IRDescription("PIR Analysis")] PIRAnalysis = 9,

        [IRDescription("NVR Physical Input")] NVRChannelIOAlarm = 10
    }
}
