/*
 * Declares the commands the plugin offers. Each one is tagged with a display description and the
 * device type it applies to, and some also name the type of data the command carries.
 */
using System.ComponentModel;
using CellGuardSupport;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util.Translation;

namespace CellGuardPlugin
{
    [TypeConverter(typeof(EnumConverter))]
    public enum CellGuardCommandType
    {
        [IRDescription("Call Intercom")]
        [CommandSupportedDeviceTypes(DeviceType.IO)]
        [CommandDataType(typeof(CellGuardCallIntercomCommandData))]
        CallIntercom = 1,

        /// <summary>
        /// AnswerCall and EndCall declare no CommandDataType, unlike CallIntercom and
        /// SetConsoleLockState.
        /// </summary>
        [IRDescription("Answer Call")]
        [CommandSupportedDeviceTypes(DeviceType.IO)]
        AnswerCall = 3,

        [IRDescription("End Call")]
        [CommandSupportedDeviceTypes(DeviceType.IO)]
        EndCall = 4,

        [IRDescription("Set Console Lock State")]
        [CommandSupportedDeviceTypes(DeviceType.IO)]
        [CommandDataType(typeof(CellGuardSetConsoleLockStateCommandData))]
        SetConsoleLockState = 6,

        /// <summary>
        /// Only this member targets DeviceType.PACKAGE, while the other four target IO. All values
        /// are explicit and non-consecutive, so a new member needs its own number.
        /// </summary>
        [IRDescription("Advanced Command")]
        [CommandDataType(typeof (CellGuardAdvancedCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.PACKAGE)]
        AdvancedCommand = 255
        
    }
}
