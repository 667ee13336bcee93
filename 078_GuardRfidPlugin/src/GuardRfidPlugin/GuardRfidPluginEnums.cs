/*
 * Declares the numeric identifiers the Guard RFID plugin uses for object statuses, state kinds,
 * location hierarchy levels, event kinds, tag button states, command kinds and tag selection
 * modes. The enums hold no logic, and the meaning of each member lies in its number, so the
 * explicit values must stay as they are. Related enums share numbers; for example, ObjectStatus
 * and StatusID both start at 1000000000, so a cast between them keeps its meaning. Attributes on
 * EventType and GuardRfidCommandType attach display text, an Integriti transition, supported
 * device types and a command data type, which other code can read at run time.
 */
using System;
using IXLAVO.Integration.Util;
using System.Reflection;
using GuardRfidPlugin.Properties;
using System.ComponentModel;
using Support;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace GuardRfidPlugin
{
    // Inside the namespace, so that it is not taken for the global Integriti namespace.
    using Integriti = IXLAVO.Integriti;

    /// <summary>Object status</summary>
    public enum ObjectStatus
    {
        /// <summary>
        /// Later members count up from this explicit base, so Disabled is 1000000001 and Deleted is
        /// 1000000002, the same numbers as the matching StatusID members.
        /// </summary>
        Active = 1000000000,
        Disabled,
        Deleted
    }

    /// <summary>Object status Id</summary>
    public enum StatusID
    {
        /// <summary>
        /// The IDs fall into bands of one hundred: object statuses at 1000000000, node statuses at
        /// 1000000100, tag statuses at 1000000200 and gate statuses at 1000000300. Unnumbered
        /// members take the previous value plus one, so NodeOffline is 1000000101, TagNotInUse is
        /// 1000000201 and TagMissing is 1000000202.
        /// </summary>
        Active = 1000000000,
        Disabled,
        Deleted,
        NodeOnline = 1000000100,
        NodeOffline,
        TagInUse = 1000000200,
        TagNotInUse,
        TagMissing,
        /// <summary>
        /// This value is set by hand, so None is 1000000205 rather than the 1000000203 that
        /// implicit counting would give. That leaves 1000000203 and 1000000204 unused in the tag
        /// band.
        /// </summary>
        None = 1000000205,
        GateUnknown = 1000000300,
        /// <summary>
        /// 1000000301 has no member, so casting that number gives a StatusID that Enum.IsDefined
        /// rejects.
        /// </summary>
        GateClosed = 1000000302,
    }

    /// <summary>State Id</summary>
    public enum StateID
    {
        /// <summary>
        /// These numbers overlap StatusID; for example, NodeState equals StatusID.Active. A bare
        /// integer therefore does not show which of the two enums it belongs to. IOState is
        /// 1000000001 by implicit counting.
        /// </summary>
        NodeState = 1000000000,
        IOState,
        /// <summary>
        /// TagActivationState follows this as 1000000101.
        /// </summary>
        TagState = 1000000100,
        TagActivationState,
        GateState = 1000000200,
        /// <summary>
        /// From here every value is explicit, with gaps between them, such as 1000000306 minus
        /// 1000000300 giving 6 for the fall detection entry. Because of this, a new member inserted
        /// without a number takes the previous value plus one, which could collide with a later
        /// explicit value.
        /// </summary>
        LowBatteryState = 1000000300,
        FallDetectionConfigState = 1000000306,
        TemperatureSensorState = 1000000311,
        InsideOutsideFacilityState = 1000000316,
    }

    /// <summary>
    /// Each level has an explicit number, so reordering the members keeps their values. Building
    /// through Location run from 1000000000 to 1000000003 in order.
    /// </summary>
    public enum LocationHierarchyTypeId
    {
        Building = 1000000000,
        Floor = 1000000001,
        Area = 1000000002,
        Location = 1000000003
    }

    /// <summary>
    /// TagBeacon here has the same number as EventType.TagBeacon, 1000000016, so casting between
    /// the two enums keeps the member.
    /// </summary>
    public enum EventTypeId 
    {
        TagBeacon = 1000000016
    }

    /// <summary>
    /// The TypeConverterAttribute makes TypeDescriptor.GetConverter return
    /// EnumDescriptionTypeConverter for this enum, so property grids and other consumers of
    /// TypeDescriptor convert its values through that class.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum EventType 
    {
        /// <summary>
        /// Unknown is 0, which is also default(EventType), so an uninitialised field of this type
        /// reads as Unknown. Any other integer can still be cast to EventType even when no member
        /// matches it.
        /// </summary>
        [AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)]
        [IRDescription("(Other events)")]
        Unknown = 0,
        /// <summary>
        /// Members are listed in order of their description text, not their number. Moving a line
        /// changes nothing, but changing a number changes which event an incoming integer maps to.
        /// No two members currently share a value; a duplicate would make both names the same enum
        /// value.
        /// </summary>
        [IRDescription("Tag - Admit Patient"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] AdmitPatient = 1000001007,
        [IRDescription("Tag - Auto Admit"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] AutoAdmit = 1000001001,
        [IRDescription("Tag - Auto Discharge"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] AutoDischarge = 1000001002,
        [IRDescription("Tag - Auto Sign In"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] AutoSignIn = 1000001037,
        [IRDescription("Tag - Auto Sign In Available"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] AutoSignInAvailable = 1000001020,
        /// <summary>
        /// Members differ only in the transition they carry. Most use AlarmActive, and
        /// priority-type events such as this one use AlarmActivePriority.
        /// </summary>
        [IRDescription("Tag - Buddy Absence"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActivePriority)] BuddyAbsence = 1000001051,
        /// <summary>
        /// This member and its neighbours at 1000000002 to 1000000263 form a lower band of tag
        /// events, separate from the 1000001000 band used by most tag events.
        /// </summary>
        [IRDescription("Tag - Changing Reference Floor"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] ChangingReferenceFloor = 1000000262,
        [IRDescription("Tag - Checkpoint"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] Checkpoint = 1000001035,
        [IRDescription("Tag - Direction In"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] DirectionIn = 1000001043,
        [IRDescription("Tag - Direction Out"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] DirectionOut = 1000001044,
        [IRDescription("Tag - Discharge Patient"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] DischargePatient = 1000001009,
        [IRDescription("Tag - Duplicate Mother Tag Field ID"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActiveWarning)] DuplicateMotherTagFieldID = 1000001049,
        [IRDescription("Tag - Dwell Time"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActivePriority)] DwellTime = 1000001046,
        [IRDescription("Tag - Edit Patient"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] EditPatient = 1000001008,
        [IRDescription("Tag - Edit Sign-Out"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] EditSignOut = 1000001010,
        [IRDescription("Tag - Edit Suspend"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] EditSuspend = 1000001016,
        [IRDescription("Tag - Edit Transfer"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] EditTransfer = 1000001053,
        [IRDescription("Tag - Entering Area"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] EnteringArea = 1000000260,
        [IRDescription("Tag - Entering Field"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] EnteringField = 1000000002,
        [IRDescription("Tag - Entering Mother Tag Field"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] EnteringMotherTagField = 1000000130,
        [IRDescription("Tag - Exit"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] Exit = 1000001000,
        [IRDescription("Tag - Exiting Area"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] ExitingArea = 1000000261,
        [IRDescription("Tag - Exiting Field"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] ExitingField = 1000000003,
        [IRDescription("Tag - Exiting Mother Tag Field"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] ExitingMotherTagField = 1000000131,
        [IRDescription("Tag - Hand Sanitation"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] HandSanitation = 1000001023,
        [IRDescription("Tag - Hand Sanitation Non-Compliance"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActivePriority)] HandSanitationNonCompliance = 1000001031,
        [IRDescription("Tag - Home Area Match"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] HomeAreaMatch = 1000001026,
        [IRDescription("Tag - Home Area Mismatch"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActivePriority)] HomeAreaMismatch = 1000001027,
        [IRDescription("Tag - Improperly Applied Tag"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] ImproperlyAppliedTag = 1000001017,
        [IRDescription("Tag - Inside Facility"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] InsideFacility = 1000001056,
        /// <summary>
        /// ManDown and TagFallDetection are the only members mapped to AlarmActiveCritical.
        /// </summary>
        [IRDescription("Tag - Man Down"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActiveCritical)] ManDown = 1000001036,
        [IRDescription("Tag - Mother Tag Match"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] MotherTagMatch = 1000001021,
        [IRDescription("Tag - Mother Tag Mismatch"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActivePriority)] MotherTagMismatch = 1000001022,
        [IRDescription("Tag - Outside Facility"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActivePriority)] OutsideFacility = 1000001057,
        [IRDescription("Tag - Paging Request"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] PagingRequest = 1000001032,
        [IRDescription("Tag - Paging Request Acknowledged"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] PagingRequestAcknowledged = 1000001028,
        [IRDescription("Tag - Paging Request Canceled"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActiveWarning)] PagingRequestCanceled = 1000001030,
        [IRDescription("Tag - Paging Request Expired"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActiveWarning)] PagingRequestExpired = 1000001029,
        [IRDescription("Tag - Remove Sign-Out"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] RemoveSignOut = 1000001011,
        [IRDescription("Tag - Remove Transfer"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] RemoveTransfer = 1000001054,
        [IRDescription("Tag - Resume"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] Resume = 1000001014,
        [IRDescription("Tag - Sign-Out/Transfer Expired"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActiveWarning)] SignOutTransferExpired = 1000001006,
        [IRDescription("Tag - Sign In"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] SignIn = 1000001005,
        [IRDescription("Tag - Sign Out"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] SignOut = 1000001004,
        [IRDescription("Tag - Suspend"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] Suspend = 1000001013,
        [IRDescription("Tag - Suspend Expired"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] SuspendExpired = 1000001015,
        [IRDescription("Tag - Tag Assigned"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] TagAssigned = 1000001033,
        /// <summary>
        /// This is the only member mapped to AlarmActiveUrgent. Its value matches
        /// EventTypeId.TagBeacon.
        /// </summary>
        [IRDescription("Tag - Tag Beacon"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActiveUrgent)] TagBeacon = 1000000016,
        /// <summary>
        /// This is the only member mapped to AlarmSecure rather than one of the AlarmActive
        /// transitions.
        /// </summary>
        [IRDescription("Tag - Tag Beacon Restored"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmSecure)] TagBeaconRestored = 1000001019,
        /// <summary>
        /// Its event carries a TagButtonState value; it is the only member mapped to
        /// AlarmActiveHigh.
        /// </summary>
        [IRDescription("Tag - Tag Button Status"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActiveHigh)] TagButtonStatus = 1000000080,
        [IRDescription("Tag - Tag Call"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActiveAttention)] TagCall = 1000001038,
        [IRDescription("Tag - Tag Count High"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActivePriority)] TagCountHigh = 1000001048,
        [IRDescription("Tag - Tag Count Low"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActivePriority)] TagCountLow = 1000001047,
        [IRDescription("Tag - Tag Detected"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] TagDetected = 1000001050,
        [IRDescription("Tag - Tag Duress"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActivePriority)] TagDuress = 1000001024,
        [IRDescription("Tag - Tag Fall Detection"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActiveCritical)] TagFallDetection = 1000000081,
        /// <summary>
        /// TagInMotion is the only member mapped to AlarmActiveLow, and TagLowBattery on a later
        /// line is the only one mapped to AlarmActiveElevated.
        /// </summary>
        [IRDescription("Tag - Tag In Motion"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActiveLow)] TagInMotion = 1000000019,
        [IRDescription("Tag - Tag Loiter"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActivePriority)] TagLoiter = 1000001012,
        [IRDescription("Tag - Tag Low Battery"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActiveElevated)] TagLowBattery = 1000000018,
        [IRDescription("Tag - Tag Missing"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActiveMedium)] TagMissing = 1000001003,
        [IRDescription("Tag - Tag Presence"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActivePriority)] TagPresence = 1000001025,
        [IRDescription("Tag - Tag Reapplied"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] TagReapplied = 1000001018,
        [IRDescription("Tag - Tag Sensor"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] TagSensor = 1000000082,
        [IRDescription("Tag - Tag Tamper"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActivePriority)] TagTamper = 1000000017,
        [IRDescription("Tag - Tag Temperature High"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActivePriority)] TagTemperatureHigh = 1000001042,
        [IRDescription("Tag - Tag Temperature Low"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActivePriority)] TagTemperatureLow = 1000001041,
        [IRDescription("Tag - Tag Test"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] TagTest = 1000001039,
        [IRDescription("Tag - Tag Unassigned"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] TagUnassigned = 1000001034,
        [IRDescription("Tag - Tag Unknown"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActiveMedium)] TagUnknown = 1000000255,
        [IRDescription("Tag - Temperature Sensor"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] TemperatureSensor = 1000000263,
        [IRDescription("Tag - Transfer"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] Transfer = 1000001052,
        /// <summary>
        /// Door events occupy their own band from 1000003000 to 1000003012, numbered consecutively
        /// with no gaps. Their descriptions start with "Door - ", which sets them apart from the
        /// tag events in a list.
        /// </summary>
        [IRDescription("Door - Door Open"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] DoorOpen = 1000003000,
        [IRDescription("Door - Door Closed"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] DoorClosed = 1000003001,
        [IRDescription("Door - Bypass"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] Bypass = 1000003002,
        [IRDescription("Door - Door Ajar"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActivePriority)] DoorAjar = 1000003003,
        [IRDescription("Door - End Bypass"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] EndBypass = 1000003004,
        [IRDescription("Door - Gate Schedule Activated"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] GateScheduleActivated = 1000003005,
        [IRDescription("Door - Gate Schedule Deactivated"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] GateScheduleDeactivated = 1000003006,
        [IRDescription("Door - Gate Lock Activated"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] GateLockActivated = 1000003007,
        [IRDescription("Door - Date Lock Deactivated"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] GateLockDeactivated = 1000003008,
        [IRDescription("Door - Access Granted"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] AccessGranted = 1000003009,
        [IRDescription("Door - Gate Lockdown"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] GateLockdown = 1000003010,
        [IRDescription("Door - Tag Not Detected"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] TagNotDetected = 1000003011,
        [IRDescription("Door - Tag Validated"), AssociatedTransition(Integriti.Integration.Interface.Transitions.AlarmActive)] TagValidated = 1000003012,
    }

    /// <summary>
    /// Tag Button states
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum TagButtonState
    {
        /// <summary>
        /// The numbers skip from 3 to 14, so the values 4 to 13 cast to TagButtonState match no
        /// member.
        /// </summary>
        [IRDescription("Unpressed")] Unpressed = 0, //TagButtonStateUnpressed
        [IRDescription("Pressed")] Pressed = 1,//TagButtonStatePressed
        [IRDescription("Released (short press)")] ReleasedShortPress = 2,// TagButtonStateReleasedShortPress
        [IRDescription("Released")] Released = 3,//TagButtonStateReleased
        [IRDescription("Held")] Held = 14,	//TagButtonStateHeld
    }

    /// <summary>
    /// The CommandDataType attribute pairs each command with the type that holds its parameters.
    /// Both commands list only DeviceType.Interface as a supported device type.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum GuardRfidCommandType
    {
        /// <summary>
        /// Paging uses GuardRfidPageCommandData, while stopping a page needs only a tag number and
        /// so uses GuardRfidTagNumberCommandData.
        /// </summary>
        [IRDescription("Page Staff Tag"), CommandSupportedDeviceTypes(Integriti.Integration.Interface.InterfaceTypes.DeviceType.Interface),CommandDataType(typeof(GuardRfidPageCommandData))] PageTag = 0,
        [IRDescription("Stop Paging Staff Tag"),CommandSupportedDeviceTypes(Integriti.Integration.Interface.InterfaceTypes.DeviceType.Interface),CommandDataType(typeof(GuardRfidTagNumberCommandData))] StopPagingTag = 1,
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum TagSelectionMode
    {
        /// <summary>
        /// ByRtlsAsset is 0 and so is default(TagSelectionMode); an unset value selects the tag
        /// from an RTLS asset rather than by tag number.
        /// </summary>
        [IRDescription("From RTLS Asset")] ByRtlsAsset = 0,
        [IRDescription("By tag number")] ByTagNumber = 1,
    }
}
