/*
 * Lists the commands the plugin offers. Each command has display text and the device type it
 * applies to, and commands that take parameters also name the class holding those parameters.
 * Every member is limited to DeviceType.Intercom.
 */
using PluginSupport;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
namespace BASIPPlugin
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum BASIPCommandType
    {
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        [IRDescription("Call Intercom")]
        [CommandDataType(typeof(BASIPCallIntercomCommandData))]
        CallIntercom = 1,

        /// <summary>
        /// End Call and Reboot have no CommandDataType, so they carry no extra data. Their values
        /// are explicit, and 2 is unused.
        /// </summary>
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        [IRDescription("End Call")]
        EndCall = 3,

        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        [IRDescription("Open Intercom Door")]
        [CommandDataType(typeof(BASIPControlIntercomDoorCommandData))]
        ControlIntercomDoor = 4,

        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        [IRDescription("Set Speaker Volume")]
        [CommandDataType(typeof(BASIPSetVolumeCommandData))]
        SetVolume = 5,

        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        [IRDescription("Reboot The Panel")]
        Reboot = 6
    }
}
