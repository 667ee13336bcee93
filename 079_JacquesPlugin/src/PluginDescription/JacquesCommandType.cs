/*
 * Lists the commands the plugin offers and attaches metadata to each: a display description, the
 * class holding its parameters and the device types it may target. All per-command metadata lives
 * in these attributes, so adding a command means adding a member with its attributes. Several
 * commands share one data class. For example, four on/off commands all use
 * JacquesBooleanCommandData. Member values are set explicitly and do not follow declaration order.
 */
using System.ComponentModel;
using Bindings;
using IXLAVO.Integration.Util;
using IXLAVO.Integration.Util.Controls;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace JacquesPlugin.PluginDescription
{
    /// <summary>
    /// Makes System.ComponentModel conversion, such as TypeDescriptor.GetConverter, use
    /// EnumDescriptionTypeConverter for this enum instead of the default enum converter.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum JacquesCommandType
    {
        /// <summary>
        /// Values run from 1 to 23, with 20 not assigned. A new member needs a number not already
        /// taken, because two members with the same value cannot be told apart once converted to or
        /// from an integer.
        /// </summary>
        [IRDescription("Create Call")]
        [CommandDataType(typeof(JacquesCreateCallCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom, DeviceType.Group)]
        CreateCall = 2,

        /// <summary>
        /// AnswerCall, EndCall and HoldCall share JacquesControlCallCommandData, so changing that
        /// class affects all three.
        /// </summary>
        [IRDescription("Answer Call")]
        [CommandDataType(typeof(JacquesControlCallCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom, DeviceType.Group)]
        AnswerCall = 3,

        [IRDescription("End Call")]
        [CommandDataType(typeof(JacquesControlCallCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom, DeviceType.Group)]
        EndCall = 4,

        [IRDescription("Hold Call")]
        [CommandDataType(typeof(JacquesControlCallCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom, DeviceType.Group)]
        HoldCall = 14,

        [IRDescription("Forward Call")]
        [CommandDataType(typeof(JacquesForwardCallCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom, DeviceType.Group)]
        ForwardCall= 15,

        /// <summary>
        /// Reuses the create-call data class, but unlike CreateCall it lists only Intercom as a
        /// supported device type.
        /// </summary>
        [IRDescription("Monitor Intercom Point")]
        [CommandDataType(typeof(JacquesCreateCallCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        MonitorIntercom = 16,

        /// <summary>
        /// This is the only member with a CommandEditControlType attribute. It holds value 1, the
        /// lowest in the enum, even though it is declared partway down the list.
        /// </summary>
        [IRDescription("Advanced Call Command")]
        [CommandEditControlType(typeof(ctlEditJacquesCallCommand))]        
        [CommandDataType(typeof(JacquesCallCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Group)]
        AdvancedCallCommand = 1,

        [IRDescription("Add To Group Selection")]
        [CommandDataType(typeof(JacquesGroupCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        AddToGroupSelection = 17,

        [IRDescription("Remove From Group Selection")]
        [CommandDataType(typeof(JacquesGroupCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        RemoveFromGroupSelection = 18,
        
        /// <summary>
        /// This is the only member with no CommandDataType attribute, so it names no parameter
        /// class.
        /// </summary>
        [IRDescription("Make Group Call")]
        [CommandSupportedDeviceTypes(DeviceType.Group, DeviceType.Intercom)]
        MakeGroupCall = 22,

        [IRDescription("Make Announcement")]
        [CommandDataType(typeof(JacquesAnnouncementCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Group, DeviceType.Intercom)]
        MakeAnnouncement = 23,
        
        /// <summary>
        /// Shares JacquesAnnouncementCommandData with MakeAnnouncement but is limited to Group
        /// devices, whereas MakeAnnouncement also accepts Intercom.
        /// </summary>
        [IRDescription("Make Group Announcement")]
        [CommandDataType(typeof(JacquesAnnouncementCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Group)]
        MakeGroupAnnouncement = 21,

        [IRDescription("Simulate PTT")]
        [CommandDataType(typeof(JacquesBooleanCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        SimulatePTT = 7,

        [IRDescription("Control Door (Relay) on Intercom")]
        [CommandDataType(typeof(JacquesBooleanCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        ControlDoor = 5,

        [IRDescription("Activate Button Function")]
        [CommandDataType(typeof(JacquesActivateButtonFunctionCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        ActivateButtonFunction = 19,

        [IRDescription("Activate Relay")]
        [CommandDataType(typeof(JacquesActivateRelayCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        ActivateRelay = 12,

        [IRDescription("Set Call Volume")]
        [CommandDataType(typeof(JacquesVolumeCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        SetCallVolume = 6,

        [IRDescription("Set Audio Gain")]
        [CommandDataType(typeof(JacquesAudioGainCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        SetAudioGain = 10,

        [IRDescription("Set Audio Stream Channel")]
        [CommandDataType(typeof(JacquesAudioChannelCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        SetAudioStreamChannel = 9,

        [IRDescription("Isolate Intercom")]
        [CommandDataType(typeof(JacquesBooleanCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        IsolateIntercom = 8,
        
        /// <summary>
        /// Of the four members using JacquesBooleanCommandData, this is the only one restricted to
        /// Group rather than Intercom.
        /// </summary>
        [IRDescription("Remote Intercom System")]
        [CommandDataType(typeof(JacquesBooleanCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Group)]
        RemoteIntercomSystem = 11,

        [IRDescription("Advanced Command (Set Property Value)")]
        [CommandDataType(typeof(JacquesSetPropertyCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Group)]
        SetPropertyValue = 13,
    }
}
