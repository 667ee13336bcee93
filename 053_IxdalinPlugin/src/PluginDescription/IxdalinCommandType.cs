/*
 * Lists the plugin's command kinds. Each member's attributes give its display description, the
 * device types it applies to, and the class that carries its data. Values are numbered explicitly
 * from 1, so 0 is not a named command.
 */
using System.ComponentModel;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IxdalinPlugin.PluginDescription
{
    [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum IxdalinCommandType
    {
        /// <summary>
        /// PtzPreset is the only command aimed at cameras; the other two are aimed at
        /// infrastructure devices.
        /// </summary>
        [IXLAVO.Util.Translation.IRDescription("Send Camera To PTZ Preset")]
        [CommandSupportedDeviceTypes(DeviceType.Camera)]
        [CommandDataType(typeof(IxdalinPtzCommandData))]
        PtzPreset = 1,

        [IXLAVO.Util.Translation.IRDescription("Control Virtual Input")]
        [CommandSupportedDeviceTypes(DeviceType.Infrastructure)]
        [CommandDataType(typeof(IxdalinControlVirtualInputCommandData))]
        VirtualInput = 2,

        [CommandSupportedDeviceTypes(DeviceType.Infrastructure)]
        [CommandDataType(typeof(IxdalinControlRelayCommandData))]
        [IXLAVO.Util.Translation.IRDescription("Control Relay")]
        ControlRelay = 3
    }
}
