/*
 * Defines the two camera command kinds; each value's attributes pair it with the CCTV camera
 * device type, a command data class and a display text.
 */
using System.ComponentModel;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using PluginSupport;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace HanwhaTechwinPlugin.PluginDescription
{
    /// <summary>
    /// Values are set explicitly to 1 and 2, so each member's number stays fixed if members are
    /// reordered or added.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum HanwhaTechwinCommandType : int
    {
        [CommandSupportedDeviceTypes(InterfaceTypes.DeviceType.CctvCamera)]
        [CommandDataType(typeof(HanwhaTechwinPtzPresetCommandData))]
        [IRDescription("Send Camera To PTZ Preset")]
        PtzPreset = 1,
        [CommandSupportedDeviceTypes(InterfaceTypes.DeviceType.CctvCamera)]
        [CommandDataType(typeof(HanwhaTechwinPtzTourCommandData))]
        [IRDescription("Run PTZ Tour On Camera")]
        PtzPattern = 2,

    }
}
