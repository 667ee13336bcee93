/*
 * Declares two enums whose members carry IRDescription display text. Each mobile access command is
 * also marked as supported only by the mobile access plugin device type, and the type converter
 * attribute links the command enum's conversions to those descriptions.
 */
using System.ComponentModel;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integration.Util;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
#pragma warning disable 1591

namespace CyvoLin.PluginDescription
{
    /// <summary>
    /// Representing the different kinds of supported mobile access command 
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum MobileAccessCommandType
    {
        /// <summary>
        /// Starting at 1 makes the next two commands 2 and 3, so no command has the value 0.
        /// </summary>
        [IRDescription("Send Unsent Invitations")]
        [CommandSupportedDeviceTypes(DeviceType.MobileAccessPlugin)]
        SentInvites = 1,
        [IRDescription("Set Device To Use Global Key")]
        [CommandSupportedDeviceTypes(DeviceType.MobileAccessPlugin)]
        SetToGlobalKey,
        [IRDescription("Update Global Key")]
        [CommandSupportedDeviceTypes(DeviceType.MobileAccessPlugin)]
        SetToDeviceKey,
    }

    public enum LogVerbosity
    {
        /// <summary>
        /// Values run from Fatal = 1 to Debug = 6, ordered from most severe to most detailed.
        /// </summary>
        [IRDescription("Fatal")] Fatal = 1,
        [IRDescription("Error")] Error,
        [IRDescription("Warning")] Warning,
        [IRDescription("Message")] Message,
        [IRDescription("Trace")] Trace,
        [IRDescription("Debug")] Debug,
    }
}
