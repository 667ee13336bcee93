/*
 * Gives each stored entity kind a fixed integer code and the text shown for it, with extra UI
 * flags on some kinds. Every member sets its value explicitly, so members can be reordered or
 * inserted without shifting any existing code. There is no Flags attribute, so the codes name
 * single kinds and are not meant to be combined. The codes are not contiguous and run well past
 * 65535. Most members carry an IRDisplayName, some add IRHide or an IREntityUIOption with named
 * flags, and a few carry no display name at all.
 */
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// The backing type is int because codes such as SPIZone = 672614 and StandaloneDevice = 702944
    /// are far above the ushort limit of 65535. Narrowing a value to a 16-bit type would wrap it.
    /// default(EntityType) is 0, and no member here has that code, so an unset value formats as "0"
    /// rather than as a name.
    /// </summary>
    [IXLAVO.ORM.Association.Support.TypeCast2]
    public enum EntityType : int
    {
        /// <summary>
        /// Members are listed roughly alphabetically by name, not by code: 633, 634, 702 and 703
        /// come before 2. To find a free code, search the whole enum for the number rather than
        /// looking at neighbouring lines.
        /// </summary>
        [IRDisplayName("Airconditioning")]
        Airconditioning = 633,

        [IRDisplayName("Airconditioning Safe Commands")]
        AirconditioningSafeCommands = 634,

        [IRDisplayName("Alarm Receiving Server")]
        AlarmReceivingServer = 702,

        [IRDisplayName("Alarm Receiving User Code")]
        AlarmReceivingUserCode = 703,

        /// <summary>
        /// At 2, this is the smallest code in the enum. Nothing uses 0 or 1.
        /// </summary>
        [IRDisplayName("Alarm Areas Group")]
        AlarmAreasGroup = 2,

        [IRDisplayName("Alarm Area")]
        AlarmArea = 3,

        [IRDisplayName("Alarm Bypass Group")]
        AlarmBypassGroup = 4,

        /// <summary>
        /// This is the first kind flagged MustBeInConfig. Kinds that omit IREntityUIOption have no
        /// such attribute at all, so a reflection lookup for it returns null rather than an
        /// attribute with the flag false.
        /// </summary>
        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Alarm System")]
        AlarmSystem = 5,

        [IRDisplayName("Alarm Type")]
        AlarmType = 6,

        [IRDisplayName("Alarm Widget")]
        AlarmWidget = 7,

        /// <summary>
        /// This shows the same text as Annotation (code 9), and both are hidden. Only the code, 8
        /// versus 9, tells them apart. The related style entry below uses the distinct text "Arrow
        /// Annotation Style".
        /// </summary>
        [IRHide]
        [IRDisplayName("Annotation")]
        ArrowAnnotation = 8,

        [IRHide]
        [IRDisplayName("Annotation")]
        Annotation = 9,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("API Role")]
        APIRole = 10,

        [IRDisplayName("API User")]
        APIUser = 11,

        [IRDisplayName("Application")]
        Application = 12,

        [IRDisplayName("Arrow Annotation Style")]
        ArrowAnnotationStyle = 15,

        /// <summary>
        /// The member name and its display text differ here. Searching the code for "Unit State
        /// Image" finds this attribute, not a member of that name.
        /// </summary>
        [IRDisplayName("Unit State Image")]
        IconSet = 16,

        [IRDisplayName("Badge Template")]
        BadgeTemplate = 671,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Card Technology")]
        CardTechnology = 17,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Card Type")]
        CardType = 18,

        [IRDisplayName("Cause")]
        Cause = 19,

        [IRDisplayName("Check In Station")]
        CheckInStation = 836,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Communication Device")]
        CommunicationDevice = 21,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Communication Device Driver")]
        CommunicationDeviceDriver = 22,

        [IRDisplayName("Contact ID Input")]
        ContactIDInput = 665,

        [IRDisplayName("Contact ID Output")]
        ContactIDOutput = 666,

        [IRDisplayName("Credit Limits")]
        CreditLimits = 837,

        [IRDisplayName("Credit System")]
        CreditSystem = 838,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Custom Card Format")]
        CustomCardFormat = 23,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Cypher Suite")]
        CypherSuite = 24,

        [IRHide]
        [IRDisplayName("Data Pointer")]
        DataPointer = 25,

        /// <summary>
        /// This is the only member that sets IsNamed, and it sets it false alongside
        /// MustBeInConfig.
        /// </summary>
        [IREntityUIOption(MustBeInConfig = true, IsNamed = false)]
        [IRDisplayName("Date")]
        Date = 26,

        [IRDisplayName("Designer Override")]
        DesignerOverride = 27,

        [IRDisplayName("Designer View")]
        DesignerView = 28,

        [IRDisplayName("Device Address")]
        DeviceAddress = 29,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Device Component")]
        DeviceComponent = 853,

        [IRDisplayName("Device Component Facility Check")]
        DeviceComponentFacilityCheck = 856,

        [IRDisplayName("Device Component Facility User Options")]
        DeviceComponentFacilityUserOptions = 854,

        [IRDisplayName("Device Component Wifi Card Options")]
        DeviceComponentWifiCardOptions = 855,

        [IRDisplayName("Display Stack")]
        DisplayStack = 835,

        [IRDisplayName("Display Stack Category")]
        DisplayStackCategory = 830,

        [IRDisplayName("Dom UberGroup Association")]
        DomUberGroupAssociation = 30,

        [IRDisplayName("Door")]
        Door = 31,

        [IRDisplayName("Door Channel")]
        DoorChannel = 860,

        [IRDisplayName("Door Group")]
        DoorGroup = 32,

        [IRDisplayName("Door Hardware Options")]
        DoorHardwareOptions = 33,

        [IRDisplayName("Door State")]
        DoorState = 34,

        [IRDisplayName("Door Type")]
        DoorType = 37,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Driver Class")]
        DriverClass = 35,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Elevator Setup")]
        ElevatorSetup = 38,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Escort Policy")]
        EscortPolicy = 39,

        [IRDisplayName("Event")]
        Event = 40,

        [IRDisplayName("Event Attachment")]
        EventAttachment = 41,

        [IRDisplayName("Event Callback Filter")]
        EventCallbackFilter = 42,

        [IRDisplayName("Event Caster")]
        EventCaster = 43,

        [IRDisplayName("Event File Type")]
        EventFileType = 44,

        [IRDisplayName("Event Group")]
        EventGroup = 45,

        [IRDisplayName("Event Log Page")]
        EventLogPage = 46,

        [IRDisplayName("Event Mask")]
        EventMask = 47,

        [IRDisplayName("Event Policy")]
        EventPolicy = 48,

        [IRDisplayName("Event Priority")]
        EventPriority = 49,

        [IRDisplayName("Event Priority Template")]
        EventPriorityTemplate = 50,

        [IRDisplayName("Event Source")]
        EventSource = 51,

        [IRDisplayName("Event State")]
        EventState = 52,

        [IRDisplayName("Event Style Override")]
        EventStyleOverride = 53,

        [IRDisplayName("Event Type")]
        EventType = 54,

        [IRDisplayName("Extended Address Settings")]
        ExtendedAddressSettings = 56,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Extended Driver Settings")]
        ExtendedDriverSettings = 55,

        [IRDisplayName("Extended Module Settings")]
        ExtendedModuleSettings = 57,

        [IRDisplayName("First Language Folder")]
        FirstLanguageFolder = 58,

        [IRDisplayName("Graph Designer")]
        GraphDesigner = 59,

        [IRDisplayName("Identity")]
        Identity = 60,

        [IRDisplayName("IDMap")]
        IDMap = 61,

        [IRDisplayName("Include Group")]
        IncludeGroup = 62,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Integriti Module")]
        IntegritiModule = 63,

        [IRDisplayName("Integriti Status Group")]
        IntegritiStatusGroup = 858,

        /// <summary>
        /// IntegritiSystemOptions and InterfaceModule (64, next) have the same display text. Only
        /// this one is flagged MustBeInConfig, so the caption alone does not say which of the two a
        /// user picked.
        /// </summary>
        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Integriti System Options")]
        IntegritiSystemOptions = 857,

        [IRDisplayName("Integriti System Options")]
        InterfaceModule = 64,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("I/O Link")]
        IOLink = 65,

        [IRDisplayName("I/O Link Board")]
        IOLinkBoard = 66,

        [IRDisplayName("I/O Point")]
        IOPoint = 848,

        [IRDisplayName("I/O Point Options")]
        IOPointOptions = 846,

        [IRDisplayName("I/O Point Driver")]
        IOPointDriver = 849,

        [IRDisplayName("I/O Point Table")]
        IOPointTable = 847,

        [IRDisplayName("Local Card Options")]
        LocalCardOptions = 824,

        [IRDisplayName("Log")]
        Log = 68,

        [IRDisplayName("Log Source Column Format")]
        LogSourceColumnFormat = 69,

        [IRDisplayName("Log Source Type")]
        LogSourceType = 70,

        [IRHide]
        [IRDisplayName("Login Session")]
        LoginSession = 72,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Mag Stripe Format")]
        MagStripeFormat = 73,

        [IRDisplayName("Map Monitor Layout")]
        MapMonitorLayout = 74,

        [IRDisplayName("Map Zone")]
        MapZone = 75,

        [IRDisplayName("Maths Processor")]
        MathsProcessor = 76,

        [IRDisplayName("Maths Processor Condition Action")]
        MathsProcessorConditionAction = 77,

        [IRDisplayName("Maths Processor Relation")]
        MathsProcessorRelation = 78,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Message Cipher")]
        MessageCipher = 80,

        /// <summary>
        /// 22 is also CommunicationDeviceDriver's code. EntityType.MessageCipherKeyPair ==
        /// EntityType.CommunicationDeviceDriver is true, and a stored 22 converts back to whichever
        /// name Enum.GetName picks. A switch cannot have case labels for both, because that is a
        /// duplicate label. Only a lookup of the attributes by field name tells the two apart.
        /// </summary>
        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Message Cipher Key Pair")]
        MessageCipherKeyPair = 22,

        [IRDisplayName("Message Template")]
        MessageTemplate = 81,

        [IRDisplayName("Module Instance")]
        ModuleInstance = 82,

        [IRDisplayName("Morpho eTD Flags")]
        MorphoETDFlags = 673,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Named Action")]
        NamedAction = 83,

        [IRDisplayName("Named Action Host Group")]
        NamedActionHostGroup = 84,

        /// <summary>
        /// This is the only member that sets IsRealData. It is also one of three schedulable kinds,
        /// with Person and Credential. Its display text is the member name without spaces.
        /// </summary>
        [IREntityUIOption(MustBeInConfig = true, IsRealData = true, IsSchedulable = true)]
        [IRDisplayName("NamedActionLogEntry")]
        NamedActionLogEntry = 85,

        [IRDisplayName("NamedAction_RandomOptions")]
        NamedActionRandomOptions = 675,

        [IRDisplayName("Native Driver Extended Address Settings")]
        NativeDriverExtendedAddressSettings = 86,

        [IRDisplayName("Native Driver Extended Module Settings")]
        NativeDriverExtendedModuleSettings = 87,

        [IRDisplayName("Network Group")]
        NetworkGroup = 175,

        [IRDisplayName("Notification")]
        Notification = 88,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("OPTA")]
        OPTA = 89,

        [IRDisplayName("OPTA Driver")]
        OPTADriver = 90,

        [IRDisplayName("Operational Kiosk")]
        OpKiosk = 657,

        [IRDisplayName("Operating Unit Role")]
        OperatingUnitRole = 91,

        [IRDisplayName("OptaEdge Set")]
        OptaEdgeSet = 92,

        [IRDisplayName("Optional Operation")]
        OptionalOperation = 93,

        [IRDisplayName("Optional Operation Visibility")]
        OptionalOperationVisibility = 94,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Page Display")]
        PageDisplay = 802,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Page Designer")]
        PageEditor = 95,

        [IREntityUIOption(MustBeInConfig = true, IsSchedulable = true)]
        [IRDisplayName("Person")]
        Person = 96,

        [IRHide]
        [IRDisplayName("PivotTableLayout")]
        PivotTableLayout = 97,

        [IRHide]
        [IRDisplayName("Pointer")]
        Pointer = 98,

        [IRDisplayName("Policy")]
        Policy = 101,

        [IRDisplayName("Predefined Card Technology")]
        PredefinedCardTechnology = 102,

        [IRDisplayName("Priority")]
        Priority = 103,

        [IRDisplayName("Priority Template")]
        PriorityTemplate = 104,

        [IRHide]
        [IRDisplayName("Process Steps")]
        ProcessSteps = 105,

        [IRHide]
        [IRDisplayName("Process Steps Template")]
        ProcessStepsTemplate = 106,

        [IRDisplayName("Profile Binding")]
        ProfileBinding = 107,

        [IRDisplayName("Profile Field")]
        ProfileField = 108,

        [IRDisplayName("Profile Field Group")]
        ProfileFieldGroup = 109,

        [IRDisplayName("Profile Field Group Member")]
        ProfileFieldGroupMember = 110,

        [IRDisplayName("Profile Field Options")]
        ProfileFieldOptions = 111,

        /// <summary>
        /// This is the only member flagged IsReadOnly.
        /// </summary>
        [IREntityUIOption(MustBeInConfig = true, IsReadOnly = true)]
        [IRDisplayName("Profile Field Type")]
        ProfileFieldType = 112,

        [IRDisplayName("Profile Field Validation")]
        ProfileFieldValidation = 113,

        [IRDisplayName("Profile Photo")]
        ProfilePhoto = 114,

        [IRDisplayName("Emulated Keystrokes")]
        ProgrammableKeysKeystrokes = 115,

        [IRDisplayName("Programmable Key")]
        ProgrammableKeys = 852,

        [IRDisplayName("Raw Plugin Code")]
        RawPluginCode = 118,

        [IRDisplayName("Reader Label")]
        ReaderLabel = 119,

        [IRDisplayName("Reader Port")]
        ReaderPort = 120,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Report Definition")]
        ReportDefinition = 121,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Report Instance")]
        ReportInstance = 122,

        [IRHide]
        [IRDisplayName("Resource")]
        Resource = 123,

        [IRDisplayName("Escort Rule")]
        EscortRule = 124,

        [IRDisplayName("Scheduled Task")]
        ScheduledTask = 125,

        [IRDisplayName("Screen Layout")]
        ScreenLayout = 126,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Security Group")]
        SecurityGroup = 127,

        [IRDisplayName("Security Type")]
        SecurityType = 128,

        [IRDisplayName("Serial Device")]
        SerialDevice = 129,

        [IRDisplayName("Serial Port")]
        SerialPort = 130,

        [IRDisplayName("Serial Device Command")]
        SerialDeviceCommand = 131,

        [IRDisplayName("Serial Device Operation")]
        SerialDeviceOperation = 132,

        [IRDisplayName("Server")]
        Server = 133,

        [IRDisplayName("Single Trigger")]
        SingleTrigger = 134,

        [IRDisplayName("SIP Extension")]
        SIPExtension = 135,

        [IRDisplayName("Smart Card Application")]
        SmartCardApplication = 138,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Smart Card Key Type")]
        SmartCardKeyType = 136,

        [IRDisplayName("Smart Card Options")]
        SmartCardOptions = 137,

        /// <summary>
        /// At 72707, this is the first code in the listing above 65535. Any value of this enum
        /// stored in a 16-bit column would overflow here.
        /// </summary>
        [IRDisplayName("Smoke Zone")]
        SmokeZone = 72707,

        [IRDisplayName("Stand Alone Driver Module")]
        StandAloneDriverModule = 139,

        /// <summary>
        /// This is the only member that sets IsLocalDb. ExtendedIntegritiSetting (103011, near the
        /// end) sits in the same numeric range but carries no IREntityUIOption.
        /// </summary>
        [IREntityUIOption(IsLocalDb = true, MustBeInConfig = true)]
        [IRDisplayName("Setting")]
        IntegritiSetting = 103004,

        [IRDisplayName("Top Shelf State")]
        TopShelfState = 140,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Trigger Action")]
        TriggerAction = 141,

        [IRHide]
        [IRDisplayName("Trigger Action Value")]
        TriggerActionValue = 142,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("Trigger Event")]
        TriggerEvent = 143,

        [IRDisplayName("Site Properties")]
        SiteProperties = 146,

        [IRDisplayName("Undeletable Stamp")]
        UndeletableStamp = 147,

        [IRDisplayName("Unit")]
        Unit = 149,

        /// <summary>
        /// The code 10150 is distinct from Unit (149) and UnitState (150). The member is hidden,
        /// but it still has display text.
        /// </summary>
        [IRHide]
        [IRDisplayName("Active Unit")]
        ActiveUnit = 10150,

        [IRDisplayName("UnitState")]
        UnitState = 150,

        [IRDisplayName("Unit Classification")]
        UnitClassification = 151,

        [IRDisplayName("Unit Overlay")]
        UnitOverlay = 152,

        [IREntityUIOption(MustBeInConfig = true)]
        [IRDisplayName("User")]
        User = 154,

        [IRDisplayName("User Action")]
        UserAction = 11150,

        [IRDisplayName("User Action Type")]
        UserActionType = 155,

        [IRDisplayName("User Diagnostic")]
        UserDiagnostic = 156,

        [IRDisplayName("User Interface Session")]
        UserInterfaceSession = 157,

        [IRDisplayName("User Workstation Session")]
        UserWorkstationSession = 158,

        [IRDisplayName("UserMapping")]
        UserMapping = 153,

        [IRDisplayName("Variable")]
        Variable = 159,

        [IRDisplayName("Variable Page")]
        VariablePage = 160,

        /// <summary>
        /// 61150 and 61151 are consecutive and still fit under 65535.
        /// </summary>
        [IRDisplayName("Variable Setting")]
        VariableSetting = 61150,

        [IRDisplayName("Variable Setting Page")]
        VariableSettingPage = 61151,

        [IRDisplayName("Video Device")]
        VideoDevice = 161,

        [IRDisplayName("Video Event")]
        VideoEvent = 162,

        [IRDisplayName("Video Event Place Holder")]
        VideoEventPlaceHolder = 163,

        /// <summary>
        /// The Video Element kinds share the block 28675 to 28693, in which 28680 is unused.
        /// VideoElementImage (18677) and VideoElement itself (164) fall outside that block. This
        /// member, the tracker and the base VideoElement are the hidden members of the family.
        /// </summary>
        [IRHide]
        [IRDisplayName("Video Process - Trigger Action Button")]
        VideoElementButtonTriggerAction = 28679,

        [IRHide]
        [IRDisplayName("Video Element - Tracker Control")]
        VideoElementTracker = 28677,

        [IRHide]
        [IRDisplayName("Video Element")]
        VideoElement = 164,

        [IRDisplayName("Video Element - Image")]
        VideoElementImage = 18677,

        [IRDisplayName("Video Element - Alarm Trigger Action")]
        VideoElementAlarmTriggerAction = 28675,

        [IRDisplayName("Video Element - Button")]
        VideoElementButton = 28676,

        [IRDisplayName("Video Element - Check Box")]
        VideoElementCheckBox = 28678,

        [IRDisplayName("Video Element - Combo Box")]
        VideoElementComboBox = 28681,

        [IRDisplayName("Video Element - Video Tile Item")]
        VideoElementTile = 28682,

        [IRDisplayName("Video Element - Video Tile Item Container")]
        VideoElementTileContainer = 28683,

        [IRDisplayName("Video Element - Tile Settings Dialog")]
        VideoElementTileDialog = 28684,

        [IRDisplayName("Video Element - Group Box")]
        VideoElementGroupBox = 28685,

        [IRDisplayName("Video Element - Edit Box")]
        VideoElementEditBox = 28686,

        [IRDisplayName("Video Element - Label")]
        VideoElementLabel = 28687,

        /// <summary>
        /// The spacing around the equals signs differs across these playback members but has no
        /// effect on their values, which run 28688 to 28693 in order.
        /// </summary>
        [IRDisplayName("Video Element - Playback Controls")]
        VideoElementPlaybackControls=28688,

        [IRDisplayName("Video Element - Playback Date")]
        VideoElementPlaybackDate= 28689,

        [IRDisplayName("Video Element - Playback Progress")]
        VideoElementPlaybackProgress =28690,

        [IRDisplayName("Video Element - Playback Quick Jump")]
        VideoElementPlaybackQuickJump=28691,


        [IRDisplayName("Video Element - Playback Speed")]
        VideoElementPlaybackSpeed=28692,

        [IRDisplayName("Video Element - Playback Time")]
        VideoElementPlaybackTime=28693,

        [IRDisplayName("Video View")]
        VideoView = 165,

        [IRDisplayName("Video View Device")]
        VideoViewDevice = 166,

        [IRDisplayName("Video View Device Stream")]
        VideoViewDeviceStream = 167,

        [IRDisplayName("Video View Layout")]
        VideoViewLayout = 168,

        [IRDisplayName("Volumetric Zone")]
        VolumetricZone = 169,

        [IRDisplayName("VT Site")]
        VTSite = 170,

        [IRDisplayName("Zone")]
        Zone = 174,

        [IRDisplayName("Zone Options")]
        ZoneOptions = 859,


        #region CamelCase
        /// <summary>
        /// This member carries no attribute of any kind, so no display text or flag can be read for
        /// it.
        /// </summary>
        contHandOverTest = 176,

        [IRDisplayName("Access Door")]
        AccessDoor = 180,

        [IRDisplayName("Access Door Button")]
        AccessDoorButton = 181,

        [IRDisplayName("Access Door Reader")]
        AccessDoorReader = 182,

        [IRDisplayName("Access Door Zone")]
        AccessDoorZone = 183,

        [IRDisplayName("Access Level")]
        AccessLevel = 184,

        [IRDisplayName("Access Profile")]
        AccessProfile = 185,

        [IRDisplayName("Access User System Options")]
        AccessUserSystemOptions = 190,

        [IRDisplayName("Addressable Item Type")]
        AddressableItemType = 204,

        [IRDisplayName("Aggregation Action Definition")]
        AggregationActionDefinition = 214,

        [IRDisplayName("Append Data to File Action Definition")]
        AppendDataToFileActionDefinition = 216,

        [IRDisplayName("Attention Event Source")]
        AttentionEventSource = 253,

        [IRDisplayName("Aux Group")]
        AuxGroup = 255,

        [IRDisplayName("Badge templateTop")]
        badgetemplateTop = 261,

        [IRDisplayName("Bioassignment")]
        Bioassignment = 263,

        [IRDisplayName("Biometric Settings")]
        BiometricSettings = 264,

        [IRDisplayName("Bulk Card Data")]
        BulkCardData = 295,

        /// <summary>
        /// It is hidden but has no display name, unlike the other hidden members, which all give
        /// one.
        /// </summary>
        [IRHide]
        CalendarEvent = 297,

        [IRDisplayName("Calendar Schedule")]
        CalendarSchedule = 674,

        [IRDisplayName("Card Settings")]
        CardSettings = 305,

        [IRDisplayName("Card Template")]
        CardTemplate = 306,

        [IRDisplayName("Contact Profile")]
        ContactProfile = 310,

        [IRDisplayName("CommServer Driver Class Reference")]
        DriverClassReference = 323,

        [IRDisplayName("Generic Event Data")]
        GenericEventData = 327,

        [IRDisplayName("Hybrid Config")]
        HybridConfig = 329,

        [IRDisplayName("Integriti Site")]
        IntegritiSite = 332,

        /// <summary>
        /// Like CalendarEvent, this is hidden and carries no display name.
        /// </summary>
        [IRHide]
        InvalidDataField = 334,

        [IRDisplayName("Lan Passthrough")]
        LanPassthrough = 338,

        [IRDisplayName("LCD Terminal")]
        LCDTerminal = 341,

        [IRDisplayName("Left Right Door")]
        LeftRightDoor = 384,

        [IRDisplayName("LineAction")]
        LineAction = 385,

        [IRDisplayName("LinkUnitXmlLog Query")]
        LinkUnitXmlLog_Query = 387,

        [IRDisplayName("Optional Operation Access Level")]
        OptionalOperationAccessLevel = 647,

        [IRDisplayName("Operation Unit Role Access Level Map")]
        OperatingUnitRoleAccessLevelMap = 652,

        [IRDisplayName("Query Area Action Definition")]
        QueryAreaActionDefinition = 440,

        [IRDisplayName("Query Area Arm State Action Definition")]
        QueryAreaArmStateActionDefinition = 441,

        [IRDisplayName("Query ZoneAlarm Action Definition")]
        QueryZoneAlarmActionDefinition = 448,

        [IRDisplayName("Raw XML Action Definition")]
        RawXmlActionDefinition = 469,

        [IRDisplayName("Reader Electrical Settings")]
        ReaderElectricalSettings = 470,

        [IRDisplayName("RemoteRS232 Driver Class Reference Losslessbinary")]
        RemoteRS232_DriverClassReference_Losslessbinary = 472,

        [IRDisplayName("RemoteSocketPacket Master Class Reference Look Ok")]
        RemoteSocketPacket_MasterClassReference_Look_Ok = 474,

        [IRDisplayName("Reset Area Action Definition")]
        ResetAreaActionDefinition = 481,

        /// <summary>
        /// 666 is also ContactIDOutput's code, so the two compare equal. A switch can hold a case
        /// label for only one of them.
        /// </summary>
        [IRDisplayName("SecareaAccessLevel")]
        SecareaAccessLevel = 666,

        [IRDisplayName("Security Area")]
        SecurityArea = 501,

        [IRDisplayName("Security Area Group")]
        SecurityAreaGroup = 502,

        /// <summary>
        /// At 204796, this code sits far from its bindings and profiles, which use the consecutive
        /// codes 504 to 507.
        /// </summary>
        [IRDisplayName("Security Camera")]
        SecurityCamera = 204796,

        [IRDisplayName("Security Camera Oem Binding")]
        SecurityCamera_OemBinding = 504,

        [IRDisplayName("Security Camera Onvif Binding")]
        SecurityCamera_OnvifBinding = 505,

        [IRDisplayName("Security Camera Recording Profile")]
        SecurityCamera_RecordingProfile = 506,

        [IRDisplayName("Security Camera Video Profile")]
        SecurityCamera_VideoProfile = 507,

        [IRDisplayName("Security Device")]
        SecurityDevice = 509,

        [IRDisplayName("Security Schedule Option")]
        SecurityScheduleOption = 515,

        [IRDisplayName("Send to DBView Action Definition")]
        SendToDBViewActionDefinition = 530,

        [IRDisplayName("Send to RTRT Action Definition")]
        SendToRTRTActionDefinition = 531,

        [IRDisplayName("Setaccessprofile")]
        Setaccessprofile = 533,

        [IRDisplayName("Site")]
        Site = 534,

        [IRDisplayName("Slave")]
        Slave = 536,

        [IRDisplayName("Slaveports")]
        Slaveports = 537,

        [IRDisplayName("Socket Server Client Object")]
        SocketServerClientObject = 541,

        [IRDisplayName("Software Licence")]
        SoftwareLicence = 543,

        [IRDisplayName("Standalone Door")]
        StandaloneDoor = 693,

        [IRDisplayName("Stop Eg Action Definition")]
        StopEgActionDefinition = 546,

        [IRDisplayName("Stop Time Recording Action Definition")]
        StopTimeRecordingActionDefinition = 547,

        [IRDisplayName("Timer")]
        Timer = 550,

        /// <summary>
        /// This member has no attribute, even though TopShelfUserSessionStatus (10191) beside it
        /// has a display name.
        /// </summary>
        TopShelfUnitLoginSession = 10188,


        /// <summary>
        /// At 672614, this is the second largest code, after StandaloneDevice.
        /// </summary>
        [IRDisplayName("Zone SPI")]
        SPIZone = 672614,

        [IRDisplayName("TopShelf User Session Status")]
        TopShelfUserSessionStatus = 10191,

        [IRDisplayName("URL Watcher")]
        URLWatcher = 559,

        [IRDisplayName("User Agreement")]
        UserAgreement = 560,

        [IRDisplayName("User System Options")]
        UserSystemOptions = 561,

        [IRDisplayName("Validation Action Definition")]
        ValidationActionDefinition = 562,

        [IRDisplayName("Value Change Action Definition")]
        ValueChangeActionDefinition = 563,

        [IRDisplayName("Video Manager")]
        VideoManager = 565,

        [IRDisplayName("WiFi Settings")]
        WiFiSettings = 566,

        [IRDisplayName("Zone Attributes")]
        ZoneAttributes = 568,

        #endregion

        /// <summary>
        /// Four of the codes from here to EnrolmentFieldValidation are also held by earlier
        /// members: 671 by BadgeTemplate, 673 by MorphoETDFlags, 674 by CalendarSchedule and 675 by
        /// NamedActionRandomOptions. Each pair compares equal, and converting the number back picks
        /// only one name. Codes 672 and 676 are unique.
        /// </summary>
        [IRHide]
        [IRDisplayName("IntegritiDatabase")]
        IntegritiDatabase = 671,

        [IRDisplayName("Credential Template")]
        CredentialTemplate = 672,

        [IRDisplayName("Credential Field")]
        CredentialField = 673,

        [IRDisplayName("Enrolment Template")]
        EnrolmentTemplate = 674,

        [IRDisplayName("Enrolment Field")]
        EnrolmentField = 675,

        [IRDisplayName("Enrolment Field Validation")]
        EnrolmentFieldValidation = 676,

        /// <summary>
        /// This is the only IREntityUIOption that does not set MustBeInConfig. It is one of three
        /// schedulable kinds, with Person and NamedActionLogEntry.
        /// </summary>
        [IREntityUIOption(IsSchedulable = true), IRDisplayName("Credential")]
        Credential = 679,

        [IRDisplayName("Alarm Instructions")]
        AlarmInstructions = 680,

        [IRDisplayName("Supervise Grouping")]
        SuperviseGrouping = 682,

        [IRDisplayName("Event Guide")]
        EventGuide = 684,

        [IRDisplayName("Biometric Local Options")]
        BiometricLocalOptions = 688,

        [IRDisplayName("Biometric Data Field")]
        BiometricDataField = 689,

        [IRDisplayName("Secure Element Data Field")]
        SEDataField = 690,

        /// <summary>
        /// 34352 is unrelated in value to EscortZone (187) and EscortTrigger (691) nearby.
        /// </summary>
        [IRDisplayName("Escort Timezone")]
        EscortTimezone = 34352,

        [IRDisplayName("Escort Trigger")]
        EscortTrigger = 691,

        [IRDisplayName("Escort Zone")]
        EscortZone = 187,

        [IRDisplayName("Role Section Access Level")]
        RoleSectionAccessLevel = 692,

        /// <summary>
        /// At 702944, this is the largest code in the enum.
        /// </summary>
        [IRDisplayName("Standalone Device")]
        StandaloneDevice = 702944,

        [IRDisplayName("Task Trigger")]
        TaskTrigger = 17893,

        [IRDisplayName("VT Portal Option")]
        VTPortalOption = 652452,

        /// <summary>
        /// The display text matches ExtendedDriverSettings (55), so a user sees two entries with
        /// the same caption, distinguishable only by code.
        /// </summary>
        [IRDisplayName("Extended Driver Settings")]
        ExtendedIntegritiSetting = 103011,

        /// <summary>
        /// These two have no attributes and are listed with the larger code first, so they show no
        /// text and no flags.
        /// </summary>
        IronPrioritySchedule = 1988,
        IronPriorityTemplateSchedule = 1987,
    }
}
