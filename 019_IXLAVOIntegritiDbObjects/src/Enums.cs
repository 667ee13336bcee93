/*
 * Declares the settings enumerations for the database objects: reader, serial port, server,
 * ribbon, report code and other options, each member with its own underlying number. Every enum
 * except StatusIntensity carries EnumDescriptionTypeConverter, and its main members hold their
 * display text in an IRDescription attribute. Members without a description are aliases that copy
 * another member's value, so different parts of the program can use their own name for one stored
 * number. Because almost all values are written out, reordering or inserting members leaves
 * existing numbers unchanged; StatusIntensity, with implicit values, is the exception.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;


namespace IXLAVO.Integriti.DbObjects
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum RTLSTagState
	{
		[IRDescription("Online")]
		Online = 0,
		[IRDescription("Offline")]
		Offline = 1,
		[IRDescription("Alarm")]
		Alarm = 2,
		[IRDescription("Unknown")]
		Unknown = 3,
		// 078 Guard RFID's tag states: Stationary and Moving take the next free values; a tracked
		// tag is online and a lost one offline.
		[IRDescription("Stationary")]
		Stationary = 4,
		[IRDescription("Moving")]
		Moving = 5,
		/// <summary>
		/// Parsing "Tracking" yields 0, the same value as Online, so equality checks against Online
		/// also match it. Formatting 0 may give either name, because .NET does not say which name
		/// ToString picks among members with equal values.
		/// </summary>
		Tracking = Online,
		Lost = Offline
	}

	/// <summary>
	/// Values 0 to 3 match ReaderFeedbackMode_Tecom member for member, so a cast between the two
	/// enums keeps the meaning. DoorState (4) and LockerState (5) have no counterpart there.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum ReaderFeedbackMode
	{
		[IRDescription("(None)")]
		None = 0,
		[IRDescription("Show the area state of the area specified by reader keypad_area item.")]
		KeypadArea = 1,
		[IRDescription("Show the area state of the area on the same side of the door as this reader.")]
		AreaReaderSide = 2,
		[IRDescription("Show the area state of the area on the other side of the door to this reader.")]
		AreaOtherSide = 3,
		[IRDescription("Show the open/locked state of the door associated with this reader")]
		DoorState = 4,
		[IRDescription("Show the state of an associated locker")]
		LockerState = 5
	}

	/// <summary>
	/// Holds the same numbers as the first four ReaderFeedbackMode members. Casting 4 or 5 from
	/// that enum into this one gives an unnamed value, for which Enum.IsDefined returns false.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum ReaderFeedbackMode_Tecom
	{
		[IRDescription("(None)")]
		None = 0,
		[IRDescription("Show the area state of the area specified by reader keypad_area item.")]
		KeypadArea = 1,
		[IRDescription("Show the area state of the area on the same side of the door as this reader.")]
		AreaReaderSide = 2,
		[IRDescription("Show the area state of the area on the other side of the door to this reader.")]
		AreaOtherSide = 3
	}


	/// <summary>
	/// Values 1 to 11 are the described hardware kinds, and 12 and 13 follow after the aliases, so
	/// a new kind needs 14 or above. Allegion is the only member that also carries
	/// RequiredFirmwareVersion.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum ReaderHardwareType
	{
		[IRDescription("(None)")]
		None = 0,
		[IRDescription("On-Board (Wiegand)")]
		OnboardWiegand = 1,
		[IRDescription("Unibus Door Module")]
		UnibusDoorModule = 2,
		[IRDescription("SIFER")]
		Sifer = 3,
		[IRDescription("OSDP")]
		OSDP = 4,
		[IRDescription("Salto")]
		Salto = 5,
		[IRDescription("Aperio")]
		Aperio = 6,
		[IRDescription("Wiegand Keypad")]
		WiegandKeypad = 7,
		[IRDescription("Intego")]
		Intego = 8,
		[IRDescription("Tecom")]
		Tecom = 9,
		[IRDescription("SIFER Mobile Access")]
		Siferpass = 10,
		[IRDescription("Allegion"), RequiredFirmwareVersion("22.2")]
		Allegion = 11,

		// Names the client's reader image list uses, one for each value from 1 in order (not
		// pinned down by the callers).
		Reader = OnboardWiegand, ReaderFixed = UnibusDoorModule, Card = Sifer, LCD = OSDP,
		CardFormat = Salto, BLE = Aperio,

		// SIFER reader hardware the firmware update form (047) tells apart
		SIP2 = 12,
		MercSifer24S4 = 13,

		// the controller server's (015) name for the onboard Wiegand reader
		Wiegand = OnboardWiegand
	}

	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum ReaderIdleTextDisplayMode
	{
		[IRDescription("System Ready")]
		SystemReady = 0,
		[IRDescription("Card")]
		Card = 1,
		[IRDescription("Card Or PIN")]
		CardOrPin = 2,
		[IRDescription("Custom")]
		Custom = 3
	}

	/// <summary>
	/// Restrict behaviours of panel entity records
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum RecordRestrictions
	{
		[IRDescription("(None)")]
		None = 0,
		[IRDescription("Read Only at Terminals")]
		ReadOnlyPanelEntity = 1,
		/// <summary>
		/// Alias of ReadOnlyPanelEntity with value 1. Only the first name carries the display text.
		/// </summary>
		ReadOnlyAtTerminals = ReadOnlyPanelEntity,
	}

	/// <summary>
	/// Once, Twice and Thrice hold the number of plays minus one, so Twice is 2 − 1 = 1.
	/// Continuously takes the next value, 3, and is not a count.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum RepetitionType
	{
		[IRDescription("Once")]
		Once = 0,
		[IRDescription("Twice")]
		Twice = 1,
		[IRDescription("Thrice")]
		Thrice = 2,
		[IRDescription("Continuously")]
		Continuously = 3
	}

	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum RequiredControllerFirmwarePreference
	{
		[IRDescription("Latest")]
		Latest = 0,
		[IRDescription("Current Major")]
		CurrentMajor = 1,
		[IRDescription("Previous Major")]
		PreviousMajor = 2,

		// Names the controller server's firmware manager uses
		UseExactlyAsRequired = Latest,
		/// <summary>
		/// The aliases follow the described members in order, so UseLatestCompatible is 1 and
		/// displays as Current Major.
		/// </summary>
		UseLatestCompatible = CurrentMajor,
		UseLastMajor = PreviousMajor
	}

	/// <summary>
	/// Default (1) displays as Format Controller, so the member name and the shown text differ.
	/// NoChange (0) is also default(ResetType).
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum ResetType
	{
		[IRDescription("No Change")]
		NoChange = 0,
		[IRDescription("Format Controller")]
		Default = 1,
	}


	/// <summary>
	/// The enum is not marked Flags, so only 0, 1 and 2 are named. A combined value such as 3 has
	/// no member and formats as the bare number.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum ReviewInputChangeXmitFlags
	{
		[IRDescription("No Change")]
		NONE = 0,
		[IRDescription("Input Restored")]
		RESTORED = 1,
		[IRDescription("Input Activated")]
		ACTIVATED = 2,
	}

	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum ReviewTextBodyFormat
	{
		[IRDescription("(None)")]
		None = 0,
		[IRDescription("Raw")]
		Raw = 1,
		[IRDescription("Fulltext")]
		Fulltext = 2,
		[IRDescription("Lcd Fulltext")]
		LcdFulltext = 3,
		[IRDescription("Lcd Abbrevtext")]
		LcdAbbrevtext = 4
	}


	/// <summary>
	/// The header values 4 and 5 are the LCD forms of Sequence (3) and Datetime (2). None (0) is
	/// the default here, as it is in ReviewTextBodyFormat.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum ReviewTextHeaderFormat
	{
		[IRDescription("(None)")]
		None = 0,
		[IRDescription("Tstamp")]
		Tstamp = 1,
		[IRDescription("Datetime")]
		Datetime = 2,
		[IRDescription("Sequence")]
		Sequence = 3,
		[IRDescription("Lcd Sequence")]
		LcdSequence = 4,
		[IRDescription("Lcd Datetime")]
		LcdDatetime = 5,
		[IRDescription("Sequence Datetime")]
		SequenceDatetime = 6,
	}


	/// <summary>
	/// Members 0 to 52 are the described groups, and everything after them is an alias. Several
	/// aliases share one value: Queries, Find, Export, FindGroup and Database all equal Data (6).
	/// Enum.GetName or ToString on 6 may therefore return any of these names, so convert by value
	/// or through the descriptions, not by matching names.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum RibbonGroups
	{
		[IRDescription("None")]
		None = 0,
		[IRDescription("Settings")]
		Settings = 1,
		[IRDescription("System")]
		System = 2,
		[IRDescription("Entities")]
		Entities = 3,
		[IRDescription("Permissions")]
		Permissions = 4,
		[IRDescription("Controller")]
		Controller = 5,
		[IRDescription("Data")]
		Data = 6,
		[IRDescription("Challenges")]
		Challenges = 7,
		[IRDescription("Scheduling")]
		Scheduling = 8,
		[IRDescription("View")]
		View = 9,
		[IRDescription("Reporting")]
		Reporting = 10,
		[IRDescription("Map Data")]
		MapData = 11,
		[IRDescription("Import")]
		Import = 12,
		[IRDescription("Credentials")]
		Credentials = 13,
		[IRDescription("Advanced")]
		Advanced = 14,
		[IRDescription("Lift Control")]
		LiftControl = 15,
		[IRDescription("Actions/Macros")]
		ActionsMacros = 16,
		[IRDescription("Analog & Counting")]
		AnalogCounting = 17,
		[IRDescription("HVAC")]
		HVAC = 18,
		[IRDescription("General")]
		General = 19,
		[IRDescription("Terminals")]
		Terminals = 20,
		[IRDescription("I/O Modules")]
		IOModules = 21,
		[IRDescription("Access Modules")]
		AccessModules = 22,
		[IRDescription("System Modules")]
		SystemModules = 23,
		[IRDescription("Module Points")]
		ModulePoints = 24,
		[IRDescription("Information")]
		Information = 25,
		[IRDescription("Comms & Networking")]
		CommsNetworking = 26,
		[IRDescription("Integrated Systems")]
		IntegratedSystems = 27,
		[IRDescription("CCTV")]
		CCTV = 28,
		[IRDescription("Intercom")]
		Intercom = 29,
		[IRDescription("Sensors")]
		Sensors = 30,
		[IRDescription("Locker")]
		Locker = 31,
		[IRDescription("RTLS")]
		RTLS = 32,
		[IRDescription("External Credential")]
		ExternalCredential = 33,
		[IRDescription("Scanner")]
		Scanner = 34,
		[IRDescription("Schematics")]
		Schematics = 35,
		[IRDescription("Alerts")]
		Alerts = 36,
		[IRDescription("Guard Tour")]
		GuardTour = 37,
		[IRDescription("Resources")]
		Resources = 38,
		[IRDescription("Operator Permissions")]
		OperatorPermissions = 39,
		[IRDescription("System Configuration")]
		SystemConfiguration = 40,
		[IRDescription("Integration Modules")]
		IntegrationModules = 41,
		[IRDescription("Data Import")]
		DataImport = 42,
		[IRDescription("Licensing")]
		Licensing = 43,
		[IRDescription("Troubleshooting")]
		Troubleshooting = 44,
		[IRDescription("Network")]
		Network = 45,
		[IRDescription("Custom Items")]
		CustomItems = 46,
		[IRDescription("Review")]
		Review = 47,
		[IRDescription("Layout")]
		Layout = 48,
		[IRDescription("Layout Sets")]
		LayoutSets = 49,
		[IRDescription("User Management")]
		UserManagement = 50,
		[IRDescription("Interface Controls")]
		InterfaceControls = 51,
		/// <summary>
		/// Other is the highest group value (52). A new group needs 53 so that existing values, and
		/// the aliases that copy them, stay unchanged.
		/// </summary>
		[IRDescription("Other")]
		Other = 52,

		// Other names the client's registrations use for these groups.
		Core = Entities,
		Person = UserManagement,
		Process = General,
		Windows = View,
		ReviewGroup = Review,
		Configuration = SystemConfiguration,
		Lift = LiftControl,
		LayoutGroup = Layout,
		Scheduler = Scheduling,
		Options = Settings,
		Biometric = ExternalCredential,
		Communication = CommsNetworking,
		Cards = Credentials,
		Alarm = Alerts,
		Server = System,
		Main = General,
		Alert = Alerts,
		Personnel = UserManagement,
		New = Entities,
		Custom = CustomItems,
		Users = UserManagement,
		Terminal = Terminals,
		ScannerSystem = Scanner,
		Reader = AccessModules,
		Queries = Data,
		Navigation = View,
		LockerSystem = Locker,
		Integrations = IntegratedSystems,
		Edit = Entities,
		Diagnostics = Troubleshooting,
		Warnings = Information,
		SendAction = ActionsMacros,
		PowerSupply = SystemModules,
		OperatorManagement = OperatorPermissions,
		NavigateGroup = View,
		MonitoringGroup = Information,
		Media = Resources,
		MainScreenGroup = InterfaceControls,
		Load = Layout,
		Level2Debugging = Troubleshooting,
		IntercomIntegrationGroup = Intercom,
		IntegratedDevices = IntegratedSystems,
		IntegratedDeviceNavigateGroup = IntegratedSystems,
		Functions = ActionsMacros,
		Firmware = Controller,
		Find = Data,
		Export = Data,
		Expander = IOModules,
		DevicesGroup = IntegratedSystems,
		Controls = InterfaceControls,
		Controllers = Controller,
		AuxOutput = ModulePoints,
		Analog = AnalogCounting,
		Utilities = Other,
		UserTools = Other,
		ThirdParty = IntegratedSystems,
		SystemTools = System,
		Servers = System,
		Scripts = ActionsMacros,
		Reports = Reporting,
		Readers = AccessModules,
		PinpadIntegrationGroup = IntegratedSystems,
		Outputs = ModulePoints,
		Modules = SystemModules,
		Maintenance = Troubleshooting,
		Macros = ActionsMacros,
		IntegrationTools = IntegrationModules,
		IntegrationStatus = IntegrationModules,
		IntegrationSettings = IntegrationModules,
		Installer = Advanced,
		Inputs = ModulePoints,
		Help = Other,
		HardwareTools = Controller,
		GuardsGroup = GuardTour,
		GuardToursGroup = GuardTour,
		Guard = GuardTour,
		FindGroup = Data,
		FenceSensor = Sensors,
		DoorTools = AccessModules,
		Database = Data,
		ControlTools = InterfaceControls,
		ControlOptions = Settings,
		CctvIntegrationGroup = CCTV,
		Cameras = CCTV,
		BookmarksGroup = Review,
		Aircon = HVAC,
		AccessIntegrationGroup = IntegratedSystems,
	}

	/// <summary>
	/// Members 0 to 13 are the described pages, and the rest are aliases, many pointing at one
	/// page. Organize, Site, User and Card_Management are all 7 (Users), and Tools, Reports and
	/// Diagnostics are all 10 (Administration).
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum RibbonPages
	{
		[IRDescription("Home")]
		Home = 0,
		[IRDescription("Intruder")]
		Intruder = 1,
		[IRDescription("Access Control")]
		AccessControl = 2,
		[IRDescription("Lifts")]
		Lifts = 3,
		[IRDescription("Automation")]
		Automation = 4,
		[IRDescription("Hardware")]
		Hardware = 5,
		[IRDescription("System")]
		System = 6,
		[IRDescription("Users")]
		Users = 7,
		[IRDescription("Integrations")]
		Integrations = 8,
		[IRDescription("Schematics/Alerts")]
		SchematicsAlerts = 9,
		[IRDescription("Administration")]
		Administration = 10,
		[IRDescription("Window")]
		Window = 11,
		[IRDescription("Main")]
		Main = 12,
		[IRDescription("Other Entities")]
		OtherEntities = 13,

		// Other names the client's registrations use for these pages.
		BasicAdvancedConfig = System,
		Card_Management = Users,
		Diagnostics = Administration,
		View = Window,
		Advanced = OtherEntities,
		/// <summary>
		/// ReviewsPage maps to Home (0), which is also default(RibbonPages).
		/// </summary>
		ReviewsPage = Home,
		Operate = SchematicsAlerts,
		Site = Users,
		Lift = Lifts,
		Elevators = Lifts,
		SystemSetup = System,
		Organize = Users,
		Layout = Window,
		IntegratedDevice = Integrations,
		Operations = Main,
		Windows = Window,
		User = Users,
		Unminimise = Window,
		Tools = Administration,
		Setup = System,
		ScreenActivations = SchematicsAlerts,
		Reports = Administration,
		Doors = AccessControl,
		Access = AccessControl,
		DbEdit = Main,
	}


	/// <summary>
	/// The enum is backed by a byte, so no value can exceed 255; members use 0 to 40 in declaration
	/// order. Each description starts with the member's own four-letter code and then gives its
	/// text.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum SIAReportType
		: byte
	{
		[IRDescription("(None)")]
		NONE = 0,
		[IRDescription("ATAR - AC Trouble")]
		ATAR = 1,
		[IRDescription("DDDR - Access Denied")]
		DDDR = 2,
		[IRDescription("DFDR - Door Forced")]
		DFDR = 3,
		[IRDescription("DLDH - Door left open")]
		DLDH = 4,
		[IRDescription("EMEN - Expansion Device Missing")]
		EMEN = 5,
		[IRDescription("ESEJ - Expansion Device Tamper")]
		ESEJ = 6,
		[IRDescription("HAHR - Holdup Alarm")]
		HAHR = 7,
		[IRDescription("IAIR - Equipment Failure")]
		IAIR = 8,
		[IRDescription("JAUX - User Code Tamper")]
		JAUX = 9,
		[IRDescription("LTLR - Phone Line Trouble")]
		LTLR = 10,
		[IRDescription("NANS - No Activity")]
		NANS = 11,
		[IRDescription("NCNR - Network Condition")]
		NCNR = 12,
		[IRDescription("NTNR - Network Failure")]
		NTNR = 13,
		[IRDescription("PAPR - Panic Alarm")]
		PAPR = 14,
		[IRDescription("RPUX - Automatic Test")]
		RPUX = 15,
		[IRDescription("RRUX - Power Up")]
		RRUX = 16,
		[IRDescription("RXUX - Manual Test")]
		RXUX = 17,
		[IRDescription("TATR - Tamper Alarm")]
		TATR = 18,
		[IRDescription("UAUR - Untyped Zone Alarm")]
		UAUR = 19,
		[IRDescription("XTXR - Transmitter Battery")]
		XTXR = 20,
		[IRDescription("YFUX - Parameter Checksum Fail")]
		YFUX = 21,
		[IRDescription("YIYJ - Overcurrent Trouble")]
		YIYJ = 22,
		[IRDescription("YPYQ - Power Supply Trouble")]
		YPYQ = 23,
		[IRDescription("YTYR - System Battery Trouble")]
		YTYR = 24,
		[IRDescription("YXUX - Service Required")]
		YXUX = 25,
		[IRDescription("UXUX - Undefined")]
		UXUX = 26,
		[IRDescription("YAYH - Bell Fault")]
		YAYH = 27,
		[IRDescription("ETER - Expansion Trouble")]
		ETER = 28,
		[IRDescription("XQXH - RF Interference")]
		XQXH = 29,
		[IRDescription("BABR - Burglary")]
		BABR = 30,
		[IRDescription("FAFR - Fire")]
		FAFR = 31,
		[IRDescription("QAQR - Emergency")]
		QAQR = 32,
		[IRDescription("GAGR - Gas")]
		GAGR = 33,
		[IRDescription("KAKR - Heat")]
		KAKR = 34,
		[IRDescription("MAMR - Medical")]
		MAMR = 35,
		[IRDescription("SASR - Sprinkler")]
		SASR = 36,
		[IRDescription("WAWR - Water")]
		WAWR = 37,
		[IRDescription("ZAZR - Freezer")]
		ZAZR = 38,
		/// <summary>
		/// HVHR and BVBR (39 and 40) are the last values, so a new report type takes 41. The
		/// numbers follow declaration order, not the letter codes.
		/// </summary>
		[IRDescription("HVHR - Holdup verified")]
		HVHR = 39,
		[IRDescription("BVBR - Burglary verified")]
		BVBR = 40,
	}


	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum SchematicPresenterType
	{
		[IRDescription("Element Presenter")]
		ElementPresenter = 0,
		[IRDescription("Multi-Item Element Presenter")]
		MultiItemElementPresenter = 1,
	}

	/// <summary>
	/// Backed by a byte, like SIAReportType. The three schemas use 0 to 2.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum Secure40Schemas
		: byte
	{
		[IRDescription("Standard")]
		Standard = 0,
		[IRDescription("Registered Site")]
		RegisteredSite = 1,
		[IRDescription("Enterprise")]
		Enterprise = 2,
	}


	/// <summary>
	/// With None at 0, Uart0 is 1. The Unibus members follow 6 + 2 × (uart − 1) + (port − 1):
	/// UnibusUart32 is 6 + 4 + 1 = 11, and UnibusUart42, the last, is 13.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum SerialChannel
	{
		[IRDescription("(None)")]
		None = 0,
		[IRDescription("Uart 0")]
		Uart0 = 1,
		[IRDescription("Modem")]
		Modem = 2,
		[IRDescription("USB Slave")]
		USB_SLAVE = 3,
		[IRDescription("USB Master")]
		USB_MASTER = 4,
		[IRDescription("Onboard RS485 Reader Port")]
		iacRs485 = 5,
		[IRDescription("Unibus Uart 1 (1)")]
		UnibusUart11 = 6,
		[IRDescription("Unibus Uart 1 (2)")]
		UnibusUart12 = 7,
		[IRDescription("Unibus Uart 2 (1)")]
		UnibusUart21 = 8,
		[IRDescription("Unibus Uart 2 (2)")]
		UnibusUart22 = 9,
		[IRDescription("Unibus Uart 3 (1)")]
		UnibusUart31 = 10,
		[IRDescription("Unibus Uart 3 (2)")]
		UnibusUart32 = 11,
		[IRDescription("Unibus Uart 4 (1)")]
		UnibusUart41 = 12,
		[IRDescription("Unibus Uart 4 (2)")]
		UnibusUart42 = 13
	}

	/// <summary>
	/// The value is the bit count minus five. Bits8 is 8 − 5 = 3, and Bits5 is 0, the default.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum SerialDataBits
	{
		[IRDescription("5 Bits")]
		Bits5 = 0,
		[IRDescription("6 Bits")]
		Bits6 = 1,
		[IRDescription("7 Bits")]
		Bits7 = 2,
		[IRDescription("8 Bits")]
		Bits8 = 3
	}

	/// <summary>
	/// ForceOdd displays as Force 1 (Mark) and ForceEven as Force 0 (Space). The member names and
	/// the shown text use different terms for the same setting.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum SerialParity
	{
		[IRDescription("(None)")]
		None = 0,
		[IRDescription("Odd")]
		Odd = 1,
		[IRDescription("Even")]
		Even = 2,
		[IRDescription("Force 1 (Mark)")]
		ForceOdd = 3,
		[IRDescription("Force 0 (Space)")]
		ForceEven = 4
	}

	/// <summary>
	/// The value is the stop-bit count minus one, so Bits2 is 1 and Bits1 is the default 0.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum SerialStopBits
	{
		[IRDescription("1 Bit")]
		Bits1 = 0,
		[IRDescription("2 Bits")]
		Bits2 = 1
	}


	/// <summary>
	/// Values rise from Low (0) to Critical (3), so comparing values orders tasks by priority.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum ServerTaskPriority
	{
		[IRDescription("Low")]
		Low = 0,
		[IRDescription("Medium")]
		Medium = 1,
		[IRDescription("High")]
		High = 2,
		[IRDescription("Critical")]
		Critical = 3,
	}

	/// <summary>
	/// Value 3 has no member. The integration names collapse onto two values: IntegrationServer,
	/// CCTV and Service are all 4, and Workstation, Client and ThickViewer are all 5. ThickViewer
	/// is declared through the alias Client, which itself resolves to CCTVServer32.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum ServerType
	{
		[IRDescription("(None)")]
		None = 0,
		[IRDescription("Application Server")]
		AppServer = 1,
		[IRDescription("Controller Server")]
		ControllerServer = 2,
		[IRDescription("Integration Server 64bit")]
		CCTVServer64 = 4,
		[IRDescription("Integration Server 32bit")]
		CCTVServer32 = 5,
		ApplicationServer = AppServer,
		PanelServer = ControllerServer, IntegrationServer = CCTVServer64,

		// Names the server's integration client uses for the two integration servers.
		CCTV = CCTVServer64,
		Workstation = CCTVServer32,

		// The integration device editor lists the servers that run integrations (Service) and workstations (Client).
		Service = CCTVServer64,
		Client = CCTVServer32,

		// A scanner system on a client workstation runs in the local (thick) viewer, as IntegratedDeviceUserControl maps Client to the local processor.
		ThickViewer = Client
	}


	/// <summary>
	/// Only the first two members carry a description. HID_H10302 (2) and ISO_HID_26 (3) have none.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum SoftwareCodecType
	{
		[IRDescription("Custom Enhancement")]
		CustomEnhancement = 0,
		[IRDescription("Licence Plate")]
		LicencePlate = 1,
		HID_H10302 = 2,

		// codec of the licence plate card format the web service reads plates with (020 RequestHandler2)
		ISO_HID_26 = 3
	}

	/// <summary>
	/// Members have no explicit values, so they number from 0 in declaration order: Normal 0, Blue
	/// 1, Red 2, Green 3, Yellow 4, through High 11, Warning 12 and Alarm 13. Inserting a member
	/// before Alarm shifts every later value and the aliases built on them. Unlike the other enums
	/// in this file, it has no type converter or descriptions.
	/// </summary>
	public enum StatusIntensity
	{
		Normal,
		Blue,
		Red,
		Green,
		Yellow,
		None,
		Off,
		On,
		DimmedOn,
		Low,
		Notice,
		High,
		Warning,
		Alarm,

		// The device association form's name for an abnormal row.
		Abnormal = Warning,

		// Names the guard tour summary uses: OK green, NotUrgent blue, Urgent yellow (past warning), Error red (overdue).
		OK = Green,
		NotUrgent = Blue,
		Urgent = Yellow,
		Error = Red,

		// The permission editor's colours: orange (High's colour) for a time window in effect, fuchsia for rows Active Directory manages.
		Orange = High,
		/// <summary>
		/// Alarm + 1 is 14, a value of its own beyond the last named colour, not an alias. A member
		/// placed directly after Alarm would also take 14 and share it with Fuscia.
		/// </summary>
		Fuscia = Alarm + 1
	}


	/// <summary>
	/// The sort attribute lists all five members in the same order as their values, 0 to 4. A
	/// member added to the enum but not to this list is missing from the list.
	/// </summary>
	[CustomEnumSort(new object[] { SundayOfMonth.First, SundayOfMonth.Second, SundayOfMonth.Third, SundayOfMonth.Fourth, SundayOfMonth.Last })]
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum SundayOfMonth
	{
		[IRDescription("First Sunday of the Month")]
		First = 0,
		[IRDescription("Second Sunday of the Month")]
		Second = 1,
		[IRDescription("Third Sunday of the Month")]
		Third = 2,
		[IRDescription("Fourth Sunday of the Month")]
		Fourth = 3,
		[IRDescription("Last Sunday of the Month")]
		Last = 4,
	}

	/// <summary>
	/// Values start at 1, so default(SyncCardCredentials), which is 0, has no name. Sync and
	/// DoNotSync use the same numbers as in SyncCardCredentialsWithInherit, where 0 is Inherit, so
	/// a cast between the two enums keeps their meaning.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum SyncCardCredentials
	{
		[IRDescription("Sync")]
		Sync = 1,
		[IRDescription("Do Not Sync")]
		DoNotSync = 2
	}


	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum SyncCardCredentialsWithInherit
	{
		[IRDescription("Inherit from Parent")]
		Inherit = 0,
		[IRDescription("Sync")]
		Sync = 1,
		[IRDescription("Do Not Sync")]
		DoNotSync = 2
	}


	/// <summary>
	/// Premonition is −1, which the default int backing can hold and a byte could not. Entity is
	/// the default value 0.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum SyncGroupType
	{
		[IRDescription("Premonition")]
		Premonition = -1,
		[IRDescription("Entity")]
		Entity = 0,
		[IRDescription("AurmUser")]
		AurmUser = 1,
		[IRDescription("User")]
		User = 2
	}

	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum SystemAppearanceOverrideMode
	{
		[IRDescription("Blend Appearances")]
		Blend = 0,
		[IRDescription("Use System Appearance")]
		UseSystemAppearance = 1,
		[IRDescription("Override System Appearance")]
		Override = 2
	}

	/// <summary>
	/// The thread pool settings come in pairs: worker and IO minimum at 5 and 6, then worker and IO
	/// maximum at 7 and 8.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum SystemChangeType
	{
		[IRDescription("Server OS Version")]
		ServerInstanceOSVersion = 0,
		[IRDescription("Server Dot Net Version")]
		ServerInstanceDotNetVersion = 1,
		[IRDescription("Workstation OS Version")]
		WorkstationOSVersion = 2,
		[IRDescription("Workstation Dot Net Version")]
		WorkstationDotNetVersion = 3,
		[IRDescription("Installed Plugin Version")]
		InstalledPluginVersion = 4,
		[IRDescription("Thread Pool Threads (Min)")]
		ThreadPoolThreadsMin = 5,
		[IRDescription("Thread Pool IO Threads (Min)")]
		ThreadPoolIOThreadsMin = 6,
		[IRDescription("Thread Pool Threads (Max)")]
		ThreadPoolThreadsMax = 7,
		[IRDescription("Thread Pool IO Threads (Max)")]
		ThreadPoolIOThreadsMax = 8,
		[IRDescription("Server Host Name")]
		ServerHostName = 9,
		[IRDescription("Server Num Processor Cores")]
		ServerNumProcessorCores = 10,
		[IRDescription("Server Total RAM")]
		ServerTotalRAM = 11,
	}

	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum TcpMode
	{
		[IRDescription("(None)")]
		None = 0,
		[IRDescription("Server")]
		Server = 1,
		[IRDescription("Client")]
		Client = 2
	}

	/// <summary>
	/// All is 0 and therefore the default. The other two values limit a theme to one client type.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum ThemeClientType
	{
		[IRDescription("All")]
		All = 0,
		[IRDescription("System Designer Only")]
		SystemDesigner = 1,
		[IRDescription("Gate Keeper Only")]
		GateKeeper = 2
	}

	/// <summary>
	/// Flags with power-of-two values, so modes combine bitwise: 1 | 2 = 3 sets both bits, and
	/// ToString on 3 lists both names. None (0) means no bit is set. A new mode needs 4 to stay a
	/// separate bit.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter)), Flags]
	public enum TwoFactorAuthMode
	{
		[IRDescription("None")]
		None = 0,
		[IRDescription("Google/Microsoft Authenticator or TOTP")]
		GoogleTotp = 1,
		[IRDescription("Duo Authenticator")]
		Duo = 2
	}
}
