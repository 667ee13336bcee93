/*
 * Defines the commands the plugin offers for an NVR. Each is tagged with a display label, the
 * device types it may be sent to, and the class that holds its parameters. Values are set
 * explicitly rather than by position, so reordering members leaves stored numbers unchanged.
 */
using App.Metadata;
using IXLAVO.Integration.Util;
using IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures;
using System.ComponentModel;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IrVideoCCTVPlugin.PluginDescription
{
    /// <summary>
    /// Numbering jumps from ControlRecording (4) to ControlWhiteLight (6), so a cast of 5 gives an
    /// unnamed value with no label. ControlOutput is the only command listing two device types,
    /// BRAROZO and IntegritiVideo; the rest name IntegritiVideo alone. The PTZ preset and tour
    /// commands take separate parameter classes.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IRVideoNVRCommandType
    {
        /// <summary>
        /// PTZ Preset
        /// </summary>
        [IRDescription("Send Camera To PTZ Preset"), CommandSupportedDeviceTypes(DeviceType.IntegritiVideo), CommandDataType(typeof(IRVideoNVRPtzCommandData))]
        PtzPreset = 1,

        /// <summary>
        /// IRVideoNvrPtzTour
        /// </summary>
        [IRDescription("Run PTZ Tour On Camera"), CommandSupportedDeviceTypes(DeviceType.IntegritiVideo), CommandDataType(typeof(IRVideoNVRPtzTourCommandData))]
        PtzTour = 2,



        /// <summary>
        /// ControlOutput
        /// </summary>
        [IRDescription("Control Output"), CommandSupportedDeviceTypes(DeviceType.BRAROZO, DeviceType.IntegritiVideo), CommandDataType(typeof(IRVideoControlOutputCommandData))]
        ControlOutput = 3,


        /// <summary>
        /// ControlRecording
        /// </summary>
        [IRDescription("Control Recording"), CommandSupportedDeviceTypes(DeviceType.IntegritiVideo), CommandDataType(typeof(IRVideoNVRControlRecordingCommandData))]
        ControlRecording = 4,


        /// <summary>
        /// ControlWhiteLight
        /// </summary>
        [IRDescription("Control White Light"), CommandSupportedDeviceTypes(DeviceType.IntegritiVideo), CommandDataType(typeof(IRVideoNVRControlWhiteLightCommandData))]
        ControlWhiteLight = 6,

        /// <summary>
        /// ControlDayNightMode
        /// </summary>
        [IRDescription("Control Day/Night Mode"), CommandSupportedDeviceTypes(DeviceType.IntegritiVideo), CommandDataType(typeof(IRVideoNVRControlDayNightModeCommandData))]
        ControlDayNightMode = 7,

        /// <summary>
        /// ControlAudibleAlarm
        /// </summary>
        [IRDescription("Control Audible Alarm"), CommandSupportedDeviceTypes(DeviceType.IntegritiVideo), CommandDataType(typeof(IRVideoNVRControlAudibleAlarmCommandData))]
        ControlAudibleAlarm = 8
    }
}
