using System.ComponentModel;
using Bindings;
using IXLAVO.Integration.Util;
using IXLAVO.Integration.Util.Controls;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;

namespace JacquesPlugin.PluginDescription
{
    /// <summary>
    /// Numeric values are not in declaration order and skip some numbers, so each member's value is
    /// fixed and must not be renumbered or reused; reordering members is harmless, changing a
    /// number is not.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum JacquesCommandType
    {
        [CommandLabel("Create Call")]
        [CommandDataType(typeof(JacquesCreateCallCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom, DeviceType.Group)]
        CreateCall = 2,

        /// <summary>
        /// AnswerCall, EndCall and HoldCall share one data type, so a change to
        /// JacquesControlCallCommandData affects all three.
        /// </summary>
        [CommandLabel("Answer Call")]
        [CommandDataType(typeof(JacquesControlCallCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom, DeviceType.Group)]
        AnswerCall = 3,

        [CommandLabel("End Call")]
        [CommandDataType(typeof(JacquesControlCallCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom, DeviceType.Group)]
        EndCall = 4,

        [CommandLabel("Hold Call")]
        [CommandDataType(typeof(JacquesControlCallCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom, DeviceType.Group)]
        HoldCall = 14,

        [CommandLabel("Forward Call")]
        [CommandDataType(typeof(JacquesForwardCallCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom, DeviceType.Group)]
        ForwardCall= 15,

        /// <summary>
        /// MonitorIntercom reuses the data type of CreateCall but is limited to single intercom
        /// points, not groups.
        /// </summary>
        [CommandLabel("Monitor Intercom Point")]
        [CommandDataType(typeof(JacquesCreateCallCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        MonitorIntercom = 16,

        /// <summary>
        /// AdvancedCallCommand is the only command with a CommandEditControlType, so it is edited
        /// through ctlEditJacquesCallCommand instead of the default editor for its data type.
        /// </summary>
        [CommandLabel("Advanced Call Command")]
        [CommandEditControlType(typeof(ctlEditJacquesCallCommand))]        
        [CommandDataType(typeof(JacquesCallCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Group)]
        AdvancedCallCommand = 1,

        [CommandLabel("Add To Group Selection")]
        [CommandDataType(typeof(JacquesGroupCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        AddToGroupSelection = 17,

        [CommandLabel("Remove From Group Selection")]
        [CommandDataType(typeof(JacquesGroupCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        RemoveFromGroupSelection = 18,
        
        /// <summary>
        /// MakeGroupCall has no CommandDataType attribute, so it is the only command here that
        /// carries no data payload.
        /// </summary>
        [CommandLabel("Make Group Call")]
        [CommandSupportedDeviceTypes(DeviceType.Group, DeviceType.Intercom)]
        MakeGroupCall = 22,

        /// <summary>
        /// MakeAnnouncement and MakeGroupAnnouncement share one data type; they differ in that
        /// MakeGroupAnnouncement is offered for groups only.
        /// </summary>
        [CommandLabel("Make Announcement")]
        [CommandDataType(typeof(JacquesAnnouncementCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Group, DeviceType.Intercom)]
        MakeAnnouncement = 23,
        
        [CommandLabel("Make Group Announcement")]
        [CommandDataType(typeof(JacquesAnnouncementCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Group)]
        MakeGroupAnnouncement = 21,

        /// <summary>
        /// SimulatePTT, ControlDoor, IsolateIntercom and RemoteIntercomSystem all carry a single
        /// boolean through JacquesBooleanCommandData; only RemoteIntercomSystem targets groups.
        /// </summary>
        [CommandLabel("Simulate PTT")]
        [CommandDataType(typeof(JacquesBooleanCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        SimulatePTT = 7,

        [CommandLabel("Control Door (Relay) on Intercom")]
        [CommandDataType(typeof(JacquesBooleanCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        ControlDoor = 5,

        [CommandLabel("Activate Button Function")]
        [CommandDataType(typeof(JacquesActivateButtonFunctionCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        ActivateButtonFunction = 19,

        [CommandLabel("Activate Relay")]
        [CommandDataType(typeof(JacquesActivateRelayCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        ActivateRelay = 12,

        [CommandLabel("Set Call Volume")]
        [CommandDataType(typeof(JacquesVolumeCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        SetCallVolume = 6,

        [CommandLabel("Set Audio Gain")]
        [CommandDataType(typeof(JacquesAudioGainCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        SetAudioGain = 10,

        [CommandLabel("Set Audio Stream Channel")]
        [CommandDataType(typeof(JacquesAudioChannelCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        SetAudioStreamChannel = 9,

        [CommandLabel("Isolate Intercom")]
        [CommandDataType(typeof(JacquesBooleanCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Intercom)]
        IsolateIntercom = 8,
        
        [CommandLabel("Remote Intercom System")]
        [CommandDataType(typeof(JacquesBooleanCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Group)]
        RemoteIntercomSystem = 11,

        /// <summary>
        /// SetPropertyValue is offered for groups only.
        /// </summary>
        [CommandLabel("Advanced Command (Set Property Value)")]
        [CommandDataType(typeof(JacquesSetPropertyCommandData))]
        [CommandSupportedDeviceTypes(DeviceType.Group)]
        SetPropertyValue = 13,
    }
}
