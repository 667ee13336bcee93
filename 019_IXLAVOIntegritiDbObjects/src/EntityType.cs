using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Backed by ushort, so every value must fit in 0 to 65535; UnknownEntity at 0xFF00 sits near
    /// the top.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum EntityType : ushort
    {
        [IRDescription("None")] None = 0,
        [IRDescription("User")] User = 1,
        [IRDescription("Input")] Input = 2,
        [IRDescription("LAN Module")] LanModule = 3,
        [IRDescription("Door Type")] DoorType = 4,
        [IRDescription("Menu Group")] MenuGroup = 5,
        [IRDescription("Process Group")] ProcessGroup = 6,
        [IRDescription("Qpair Group")] QPairGroup = 7,
        [IRDescription("RF Remote Template")] FobTemplate = 8,
        [IRDescription("Reader")] Reader = 9,
        [IRDescription("Button")] Button = 10,
        [IRDescription("Generic Entity")] GenericEntity = 11,
        [IRDescription("Time Period")] TimePeriod = 12,
        [IRDescription("LCD Message")] LcdMsg = 13,
        [IRDescription("Schedule")] Schedule = 14,
        [IRDescription("General Variable")] GeneralVariable = 15,
        [IRDescription("Area")] Area = 16,
        [IRDescription("Area List")] AreaList = 17,
        [IRDescription("Door")] Door = 18,
        [IRDescription("Door List")] DoorList = 19,

        /// <summary>
        /// Values are fixed and not in declaration order, so always give a new member an explicit
        /// value that no other member uses.
        /// </summary>
        [IRDescription("Lift Floor")] Floor = 20,
        [IRDescription("Lift Floor List")] FloorList = 21,
        [IRDescription("Lift Car")] LiftCar = 22,
        [IRDescription("Lift Car List")] LiftCarList = 23,

        /// <summary>
        /// These take 53, 54, 58 and 59 even though they are declared before the members numbered
        /// 24 onward.
        /// </summary>
        [IRDescription("Apartment")] Apartment = 53,
        [IRDescription("Location")] Location = 54,
        [IRDescription("Locker")] Locker = 58,
        [IRDescription("Locker Bank")] LockerBank = 59,

        [IRDescription("Auxiliary")] Aux = 24,
        [IRDescription("Auxiliary List")] AuxList = 25,
        [IRDescription("Siren Module")] Siren = 26,
        [IRDescription("Named Action")] NamedAction = 27,
        [IRDescription("Interlock")] Interlock = 28,
        [IRDescription("Count")] Count = 29,
        [IRDescription("Preset Text Types")] Preset = 30,
        [IRDescription("Area Timer")] AreaTimer = 31,
        [IRDescription("Telephone Number")] TelNum = 32,
        [IRDescription("Telephone Number List")] TNumList = 33,
        [IRDescription("Process ID")] Process = 34,
        [IRDescription("File/Record")] File = 35,
        [IRDescription("Card Format")] CardFormat = 36,
        [IRDescription("General Timer")] GeneralTimer = 37,
        [IRDescription("Macro")] Macro = 38,
        [IRDescription("Card Template")] CardTemplate = 39,
        [IRDescription("Analog Calibration")] Calibration = 40,
        [IRDescription("Analog Comparison")] Compare = 41,
        [IRDescription("Air Conditioner")] AirCon = 42,
        [IRDescription("End Of Line Configuration")] EndOfLine = 43,
        [IRDescription("Holiday")] Holiday = 44,
        [IRDescription("Comms Task")] CommsTask = 45,
        [IRDescription("DNS Name")] DNSName = 46,
        /// <summary>
        /// 47 and 48 are not used, and neither are 52 or anything from 60 to 256 apart from 345 to
        /// 347.
        /// </summary>
        [IRDescription("Compound Entity")] CompoundEntity = 49,
        [IRDescription("Lift Group")] LiftGroup = 50,
        [IRDescription("Lift Type")] LiftType = 51,
        [IRDescription("Automation Point")] AutomationPrimitive = 55,
        [IRDescription("Action List")] ActionList = 56,
        [IRDescription("Foreign Entity")] ForeignEntity = 57,
        /// <summary>
        /// These three are numbered 345 to 347, above the module types that follow.
        /// </summary>
        [IRDescription("Qualified Door Type")] QualifiedDoorType = 345,
        [IRDescription("Network Interface")] NetworkInterface = 346,
        [IRDescription("Qualified Lift Type")] QualifiedLiftType = 347,

        /// <summary>
        /// Module and controller kinds use values above 255, so they never fit in a byte.
        /// </summary>
        [IRDescription("Control Module")] ControlModule = 257,
	    [IRDescription("LCD Terminal")] LCDTerminal = 258,
        [IRDescription("LAN Power Supply")] LANPowerSupply = 268,
        [IRDescription("GraphicTerminal")] GraphicTerminal = 273,
        [IRDescription("Expander Module")] Expander = 274,
        [IRDescription("Reader Module")] TwoDoorReader = 275,
        [IRDescription("Intelligent Reader Module")] FourDoorReader = 276,
        [IRDescription("Radio Expander Module")] RadioExpander = 277,
        [IRDescription("Virtual Module")] VirtualModule = 278,
        [IRDescription("Module")] Module = 256,
        [IRDescription("Controller")] Controller = 513,
        [IRDescription("User List")] UserList = 514,
        [IRDescription("User Qualification")] UserQualification = 515,
        [IRDescription("Location List")] LocationList = 516,
        // The lock plug-in (056) queues remote-unlock changes with time periods; nothing gives its number, so the next free one.
        [IRDescription("Remote Unlock")] RemoteUnlock = 517,
        [IRDescription("Unknown Entity")] UnknownEntity = 0xFF00,

        // 031's write dispatch (ControllerConfigWriter.EntitySync) names each kind by the writer it runs: other names of the kind that writer casts its entity to. StatusMapper names the kind of the state it makes (doors and inputs by their own names Door and Input, since DOOR and INPUT are the dispatch's permission group and RF template writers); EVENT_ACTION_PLAN, AREAS and ZIGBEE_SLOT run writers 031 does not hold yet, so no caller pins them
        ACCESS_GROUP = User,
        ALARM = MenuGroup,
        ALARM_CATEGORY = TimePeriod,
        APB_AREA = ProcessGroup,
        BADGE = DoorType,
        CONTROLLER = AreaList,
        DATAPOINT_TEMPLATE = DoorList,
        MODEL = AuxList,
        DOOR = QPairGroup,
        DOOR_TIMEZONE_SET = Schedule,
        EFFECTOR_DEFINE = CardTemplate,
        EFFECTOR_GROUP = CardFormat,
        SUB_SYSTEM_TYPE = Holiday,
        EMAIL_PROFILE = QualifiedDoorType,
        EVENT_ACTION_PLAN = EndOfLine,
        EVENT_TEXT_OVERRIDE = Calibration,
        FLOOR = LiftCarList,
        INPUT_CONNECTION = FloorList,
        INPUT_GROUP = LiftType,
        IR_INPUT = QualifiedLiftType,
        IR_OUTPUT = DNSName,
        ZIGBEE_CUSTOM_DEVICE = ForeignEntity,
        LIFT = TNumList,
        LIFT_FLOOR_GROUP = TelNum,
        VIRTUAL_INPUT = Aux,
        LINKED_MACRO_COMMAND = Input,
        LINKED_MACRO_GROUP_APM_MANAGEMENT = LCDTerminal,
        DOOR_GROUP = Area,
        CONTROLLER_INTERLOCK = Door,
        MACRO_RECORD = ControlModule,
        MACRO_TEST = TwoDoorReader,
        SCHEDULED_MACRO = Expander,
        OPERATOR = GeneralTimer,
        OPERATOR_ACCESS_GROUP = Compare,
        OUTPUT_CONNECTION = NamedAction,
        OUTPUT_GROUP = Interlock,
        PERCIPIENT = GraphicTerminal,
        SERVER_PULSE_TIMER = CommsTask,
        SITE_OBJECT = Apartment,
        SITE_OBJECT_ICON = ActionList,
        SITE_OBJECT_PROFILE = Locker,
        SMS_PROFILE = LockerBank,
        SYSTEM_GROUP = CompoundEntity,
        INTEGRITI_TIMEZONE = GeneralVariable,
        TIMEZONE_SET = NetworkInterface,
        TRIPS = AutomationPrimitive,
        INPUT = FobTemplate,
        ZIGBEE_SLOT = RadioExpander,
        RS485_SLOT = LANPowerSupply,
        VIRTUAL_SEGMENT = FourDoorReader,
        WIEGAND_SLOT = VirtualModule,
        ENGINEERING_TEAM = AirCon,
        ELEVATOR_APB_AREA = LcdMsg,
        DIALLER_ALARM_PROFILE = LiftCar,
        DIALLER_GROUP = Floor,
        AREAS = Location,
        CUSTOM_MACRO_FORM = Macro,

        // 031's other names (state kinds, RF remote template id, card template serial types)
        AREA = Area,
        AUX = Aux,
        USER = User,
        TIMEPERIOD = TimePeriod,
        SCHEDULE = Schedule,
        HOLIDAY = Holiday,
        MACRO = Macro,
        COMMSTASK = CommsTask,
        LOCKER = Locker,
        GVAR = GeneralVariable,
        RFRemote = FobTemplate,
        SYSTEM_USER_SUP_SYSTEM = CardTemplate,
        // The navigation tree keys a controller's module 1 (its control module) under these names.
        IntegritiController = ControlModule,
        MODULE = ControlModule,

        // Types whose ids the controllers do not allocate
        Dynamic = GenericEntity,
        // VELDADEX 1K lift sync (020 AccessProfileSync): the lift system's objects by the Integriti objects they are built from
        Lift = LiftCar,
        LiftFloor = Floor,
        LiftFloorList = FloorList,
        AccessZone = FloorList,
        SpecialDay = Holiday,
        ValidityTime = TimePeriod,
        Card = 0xFE01,
        CodeSnippet = 0xFE02,
        Profile = 0xFE03,
        // Linked entity types of the Schindler custom field seeder's picker fields (020 CustomFieldSeeder)
        eDoor = Door,
        eReader = Reader,
        // The Schindler PORT exporter's types (020 CardCodeExporter); no source gives their codes: the next free ones
        Unknown = UnknownEntity,
        CardType = 0xFE04,
        UserType = 0xFE05,
        Group = 0xFE06,
        AccessGroup = 0xFE07,
        // The lock plug-in (056): a cardholder is a user, and its permission groups are the Q-pair groups (its sync of type 7).
        Cardholder = User,
        // The lock plug-in (077) offers its door actions (InvokeAction takes door actions only) on this kind.
        IntegritiDevice = Door,
        PermissionGroup = QPairGroup
    }
}
