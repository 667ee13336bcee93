using PluginSupport;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System.ComponentModel;
namespace BASIPPlugin
{
    /// <summary>
    /// Shown in the platform by each member's Label text, so the Label strings, not the member
    /// names, are what users pick from.
    /// </summary>
    [TypeConverter(typeof(EnumLabelConverter))]
    public enum BASIPCommandType
    {
        /// <summary>
        /// Values skip 2; keep the numbers fixed, since the platform may store commands by value.
        /// EndCall and Reboot carry no command data type, so they take no parameters.
        /// </summary>
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        [Label("Call Intercom")]
        [CommandDataType(typeof(BASIPCallIntercomCommandData))]
        CallIntercom = 1,

        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        [Label("End Call")]
        EndCall = 3,

        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        [Label("Open Intercom Door")]
        [CommandDataType(typeof(BASIPControlIntercomDoorCommandData))]
        ControlIntercomDoor = 4,

        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        [Label("Set Speaker Volume")]
        [CommandDataType(typeof(BASIPSetVolumeCommandData))]
        SetVolume = 5,

        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        [Label("Reboot The Panel")]
        Reboot = 6
    }
}
