/*
 * Declares three nested enumerations of ReviewBase that classify review record entries: a
 * byte-backed priority, a byte-backed visibility level and an int-backed review type. Each is
 * marked with EnumDescriptionTypeConverter, and many members carry an IRDescription text for
 * display; members declared as aliases of another member carry none. Many Levels names and a few
 * ReviewTypes names are aliases that share the numeric value of a base member. Such an alias
 * parses to that value and compares equal to its base member, so code reading stored numbers sees
 * only the base values.
 */
using System;
using System.ComponentModel;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	public abstract partial class ReviewBase : DBObject, ILocationProvider
	{
		/// <summary>
		/// Enumerator for the priority of a review record entry
		/// </summary>
		[TypeConverter(typeof(EnumDescriptionTypeConverter))]

		public enum Priorities : byte
		{
			/// <summary>
			/// Zero is the default of the byte, so a priority that was never set reads as None and
			/// is described as unknown; real priorities run from 1 to 8.
			/// </summary>
			[IRDescription("Unknown")] None = 0,

			/// <summary>
			/// Each priority member's value equals the number in its name, so a stored byte from 1
			/// to 8 casts straight to the matching member.
			/// </summary>
			[IRDescription("Priority 1")]
			Priority1 = 1,

			[IRDescription("Priority 2")]
			Priority2 = 2,

			[IRDescription("Priority 3")]
			Priority3 = 3,

			[IRDescription("Priority 4")]
			Priority4 = 4,

			[IRDescription("Priority 5")]
			Priority5 = 5,

			[IRDescription("Priority 6")]
			Priority6 = 6,

			[IRDescription("Priority 7")]
			Priority7 = 7,

			/// <summary>
			/// Priority8 is the largest value; a byte above 8 cast to Priorities gives a value with
			/// no named member and no description.
			/// </summary>
			[IRDescription("Priority 8")]
			Priority8 = 8
		}

		/// <summary>
		/// Enumerator for the level of a review record entry
		/// </summary>
		[TypeConverter(typeof(EnumDescriptionTypeConverter))]

		public enum Levels : byte
		{
			/// <summary>
			/// Levels grow in detail from 0 upward, so numeric comparisons order them from Everyone
			/// (0) to DorteVio (6). A new level must be placed to keep that order.
			/// </summary>
			[IRDescription("Everyone")] Everyone = 0,
			[IRDescription("User - Essential")] SimpleUser = 1,
			[IRDescription("User - Standard")] User = 2,
			[IRDescription("User - Detailed")] UserDetailed = 3,
			/// <summary>
			/// Installer (4) is above every user level (1 to 3), so with the numeric ordering a
			/// test such as level &lt;= Installer would take in all user levels as well.
			/// </summary>
			[IRDescription("Installer - Standard")] Installer = 4,
			[IRDescription("Installer - Detailed")] InstallerDetailed = 5,
			/// <summary>
			/// DorteVio, at 6, is the largest value; every alias below reuses a value from 0 to 6,
			/// so no name in Levels goes past it.
			/// </summary>
			[IRDescription("DorteVio - Debug")] DorteVio = 6,
			// Severity names used by the server's services, as the visibility level their entries get.
			INF = User, Info = User, Information = User, Warning = SimpleUser, Error = SimpleUser, Critical = Everyone, Debug = DorteVio,
			/// <summary>
			/// Each alias takes the value of the base level it names: Level5 equals
			/// InstallerDetailed (5) and Trace equals DorteVio (6). Parsing either name gives the
			/// same byte, and comparisons treat the two as the same level.
			/// </summary>
			Standard = User, Normal = User, Trace = DorteVio, Verbose = DorteVio, Level3 = UserDetailed, Level5 = InstallerDetailed, Level6 = DorteVio,
			/// <summary>
			/// Names that differ only by case, such as CRITICAL and Critical or ERROR and Error,
			/// are separate members with the same value. A case-sensitive Enum.Parse needs the
			/// exact spelling, while either spelling yields the same level.
			/// </summary>
			CRITICAL = Everyone, ERROR = SimpleUser, Warn = SimpleUser,
			High = SimpleUser, CLIENT = User, ThresholdWarning = SimpleUser, Local = User,
			/// <summary>
			/// Because several names share one value, Enum.ToString or Enum.GetName on such a value
			/// returns one of those names with no defined choice. A level written out as text may
			/// therefore come back under a different name than the one it was parsed from.
			/// </summary>
			Low = User, Audit = User, Event = User, Detail = UserDetailed, Fatal = Everyone, Diagnostics = InstallerDetailed,

			// levels the controller server (015) uses
			Generic = User,
			/// <summary>
			/// Levels.None is zero like Priorities.None, but here it is an alias of Everyone, the
			/// most visible level, rather than a marker for an unset value.
			/// </summary>
			None = Everyone,

			// the most visible level, as Critical
			Emergency = Everyone,

			// level of posted reviews without a level (020 RequestHandler2)
			Medium = User,

			// The application server's own entries
			SERVER = User,
			// 020 VELDADEX 1K lift log reviews
			Location = User,
			// Level of the Schindler user sync's review entries (020 ReviewSyncClient)
			PermissionResolution = Installer,

			// Schindler PORT card exporter's start/stop reviews (020 CardCodeExporter)
			Admin = Installer
		}

		/// <summary>
		/// Enumerator of all possible Review types
		/// </summary>
		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum ReviewTypes : int
		{
			/// <summary>
			/// Values 0 to 86 run without gaps, one of them assigned implicitly. A second block
			/// starts at 1000, a third at 2001, and None sits apart at 9999999. These values exceed
			/// a byte, which is why this enumeration is backed by int.
			/// </summary>
			[IRDescription("General/Start/Stop")] RTOSGeneral = 0,
			[IRDescription("Process Error")] ProcessError = 1,
			[IRDescription("Software Info")] SoftwareInfo = 2,
			[IRDescription("Software Error")] SoftwareError = 3,
			[IRDescription("Power-Up Message")] PowerupMessage = 4,
			[IRDescription("Comms Event")] CommsEvent = 5,
			[IRDescription("User Access")] UserAccess = 6,
			[IRDescription("Card Info")] CardInfo = 7,
			[IRDescription("Action Processing")] ActionProcessing = 8,
			[IRDescription("Modem Manager")] ModemManager = 9,
			[IRDescription("Input Change")] InputChange = 10,
			[IRDescription("XMIT Input Changed")] XmitInputChg = 11,
			[IRDescription("XMIT Area Change")] XmitAreaChg = 12,
			[IRDescription("Isolate")] Isolate = 13,
			[IRDescription("Single Aux Change")] SingleAuxChange = 14,
			[IRDescription("Module Aux Change")] ModuleAuxChange = 15,
			[IRDescription("Area Change")] AreaChange = 16,
			[IRDescription("Message Acknowledge")] MessageAcknowledgement = 17,
			[IRDescription("Timer Event")] TimerEvent = 18,
			[IRDescription("General Timer Change")] GeneralTimerChange = 19,
			[IRDescription("General Variable Change")] GeneralVariableChange = 20,
			[IRDescription("Aircon Change")] AirconChange = 21,
			[IRDescription("Siren Event")] SirenEvent = 22,
			[IRDescription("Module Event")] ModuleEvent = 23,
			[IRDescription("Door Event")] DoorEvent = 24,
			/// <summary>
			/// DoorTimeout is an alias of DoorEvent (24) and has no description of its own, so a
			/// stored 24 cannot tell the two apart.
			/// </summary>
			DoorTimeout = DoorEvent,
			[IRDescription("Area Count")] AreaCount = 25,
			[IRDescription("Time Period Change")] TimePeriodStateChange = 26,
			[IRDescription("Schedule Change")] ScheduleChanged = 27,
			/// <summary>
			/// ParameterBasedText1 to 3, like Elm2WireInfo further down, keep their values even
			/// though their descriptions read as obsolete. Giving such a value to a new member
			/// would make that member an alias.
			/// </summary>
			[IRDescription("Obsolete 1")] ParameterBasedText1 = 28,
			[IRDescription("Obsolete 2")] ParameterBasedText2 = 29,
			[IRDescription("Obsolete 3")] ParameterBasedText3 = 30,
			[IRDescription("Miscellaneous Timer")] MiscTimer = 31,
			[IRDescription("System Time Change")] SysTimeChange = 32,
			[IRDescription("Time Zone Changed")] TimeZoneChanged = 33,
			[IRDescription("Holiday Changed")] HolidayChanged = 34,
			[IRDescription("RF Zone")] RFZone = 35,
			[IRDescription("RF Remote")] RFRemote = 36,
			[IRDescription("Paradox RTX")] ParadoxRTX = 37,
			[IRDescription("Count Changed")] CountChanged = 38,
			[IRDescription("LAN Event")] LANEvent = 39,
			[IRDescription("Zone Self Test Changed")] ZoneSelfTestChanged = 40,
			[IRDescription("Module Info")] ModuleInfo = 41,
			[IRDescription("Unibus Device Info")] UnibusModuleInfo = 42,
			[IRDescription("Module Firmware Update")] ModuleFirmwareUpdate = 43,
			[IRDescription("Walk Test")] WalkTest = 44,
			[IRDescription("Battery Test")] BatteryTest = 45,
			[IRDescription("RTOS Important Software Info")] RTOSImportantSoftwareInfo = 46,
			[IRDescription("Macro Change")] MacroChange = 47,
			[IRDescription("SIM Card")] SimCard = 48,
			[IRDescription("Module Events Extras")] ModuleEventsExtras = 49,
			[IRDescription("Log Input")] LogInput = 50,
			[IRDescription("Lift Enables")] LiftEnables = 51,
			[IRDescription("Lift Button Feedback")] LiftButtonFeedback = 52,
			[IRDescription("Floor Changes")] FloorChanges = 53,
			[IRDescription("Unlicensed Input Change")] UnlicensedInputChange = 54,
			[IRDescription("Historic Access")] HistoricAccess = 55,
			[IRDescription("Backup Cards")] BackupCards = 56,
			/// <summary>
			/// Salto has no explicit value and takes the previous member plus one: BackupCards is
			/// 56, so Salto is 57, followed by PowerSupplyMessages at 58. An unvalued member
			/// inserted before Salto would take 57 and push Salto to 58, turning it into an alias
			/// of PowerSupplyMessages.
			/// </summary>
			[IRDescription("Salto")] Salto,
			[IRDescription("Power Supply Messages")] PowerSupplyMessages = 58,
			[IRDescription("Grant Amnesty")] GrantAmnesty = 59,
			[IRDescription("EN50131")] EN50131 = 60,
			[IRDescription("Pin Changed")] PinChanged = 61,
			[IRDescription("Controller Web Server")] CGI = 62,
			[IRDescription("Door Setup")] DoorSetup = 63,
			[IRDescription("Area Input Processing Count")] AreaInputProcessingCount = 64,
			[IRDescription("System Message")] SystemMessage = 65,
			[IRDescription("XMIT Input Changed 2")] XmitInputChg2 = 66,
			[IRDescription("P2P Alarm Acknowledge")] P2PAlarmAck = 67,
			[IRDescription("OSDP Review")] OSDPInfo = 68,
			[IRDescription("Call Floor on lift")] CallFloorOnLift = 69,
			[IRDescription("Analog Auxiliary Change")] AlogAuxChange = 70,
			[IRDescription("Review From Another System")] ReviewFromAnotherSystem = 71,
			[IRDescription("SkyTunnel Service")] SkytunnelService = 72,
			[IRDescription("License Usage")] LicenseUsage = 73,
			[IRDescription("Peer 2 Peer Review")] PeerReview = 74,
			[IRDescription("Location Change")] LocationChange = 75,
			[IRDescription("HHW User Edit")] UserCreateDelete = 76,
			[IRDescription("Locker Access")] LockerAccess = 77,
			[IRDescription("Rf Module System Event")] RfModuleSystemEvent = 78,
			[IRDescription("LAN Diagnostic Message")] LanDiagnosticMessage = 79,
			[IRDescription("Obsolete 4")] Elm2WireInfo = 80,
			[IRDescription("Amnesty Granted to User")] AmnestyUser = 81,
			[IRDescription("Entity License Changed")] Licensed = 82,
			[IRDescription("Silenced DOTL Tone")] DOTLTone = 83,
			[IRDescription("User State Change")] UserStateChange = 84,
			// the lock plug-in's (056) audit-trail reviews of a lock controller and of a door (next free values; none given anywhere)
			Controller = 85,
			/// <summary>
			/// Controller (85) and Entity (86) have no IRDescription, unlike their neighbours, so
			/// any description lookup finds nothing for them.
			/// </summary>
			Entity = 86,
			/// <summary>
			/// The second block starts at 1000 and runs without gaps to 1034 once
			/// Intruder_EventReviewed below is counted.
			/// </summary>
			[IRDescription("Server Error")] ServerError = 1000,
			[IRDescription("Review Error")] ReviewError = 1001,
			[IRDescription("CRC Error")] CRCError = 1002,
			[IRDescription("User Expiry")] UserExpiry = 1003,
			[IRDescription("Scheduled Task")] ScheduledTask = 1004,
			[IRDescription("WELLEVIO Error")] WellevioError = 1005,
			[IRDescription("WELLEVIO Connection")] WellevioConnection = 1006,
			[IRDescription("External System")] ExternalSystem = 1007,
			[IRDescription("License change")] LicenseChange = 1008,
			[IRDescription("Command Acknowledgement")] CommandAck = 1009,
			[IRDescription("Firmware Update")] FirmwareUpdate = 1010,
			[IRDescription("Data Sync Error")] DataSyncError = 1011,
			[IRDescription("Client Custom")] ClientCustom = 1012,
			[IRDescription("DUIM")] DUIM = 1013,
			[IRDescription("Integration")] Middleware = 1014,
			[IRDescription("API")] API = 1015,
			[IRDescription("Client Connection")] ClientLogin = 1016,
			[IRDescription("PIN Revealed")] PinRevealed = 1017,
			[IRDescription("License Violation")] LicenseViolation = 1018,
			[IRDescription("SNMP Trap")] SNMPTrap = 1019,
			[IRDescription("Operator Action")] OperatorAction = 1020,
			[IRDescription("Licence Plate Recognised")] LicencePlateRecoginised = 1021,

			[IRDescription("Communication Handler")] CommunicationHandler = 1022,
			[IRDescription("Import")] Import = 1023,
			[IRDescription("Time Period Override")] TimePeriodOverride = 1024,
			[IRDescription("Credential Change")] CredentialChange = 1025,
			[IRDescription("Software Event")] SoftwareEvent = 1026,

			// names the review list (047 ReviewListView) colours its rows by
			Communication = 1027,
			System = 1028,
			Security = 1029,
			Alarm = 1030,
			Active = 1031,
			Timezone = 1032,
			Latched = 1033,
			/// <summary>
			/// None takes 9999999, far above every other value, so it cannot collide with the
			/// numbered blocks. Although it is declared between them, Enum.GetValues returns
			/// members sorted by value, so None comes after the 2001 block.
			/// </summary>
			[IRDescription("None")] None = 9999999,

			// Review type the intruder alert source editor filters on
			Intruder_EventReviewed = 1034,

			// kinds of review that the xml web service (020 RequestHandler2) reads from posted review XML; numbered from 2001 so they stay apart from the other blocks
			AreaAlarmSet = 2001,
			AreaAlarmUnset = 2002,
			AreaArmed = 2003,
			AreaCloseDuePreAlert = 2004,
			AreaCloseDueTimeout = 2005,
			AreaClosedOutsideSchedule = 2006,
			AreaEntryDelay = 2007,
			AreaExitDelay = 2008,
			AreaOpenDuePreAlert = 2009,
			AreaOpenDueTimeout = 2010,
			AreaOpenedOutsideSchedule = 2011,
			ArmingConditionActivated = 2012,
			AuxActivated = 2013,
			CalendarPeriodActivated = 2014,
			DigitalTamper = 2015,
			DoorAlarmSet = 2016,
			DoorControlRequest = 2017,
			DoorHeld = 2018,
			DoorHeldActivated = 2019,
			DoorLocked = 2020,
			DoorOutOfRange = 2021,
			DoorUnlocked = 2022,
			EnrolmentRecommendation = 2023,
			Ethernet = 2024,
			FunctionAlarmHealthOk = 2025,
			FunctionCustomActivated = 2026,
			/// <summary>
			/// No member has 2027, because HoldOpenChanged follows FunctionCustomActivated (2026)
			/// at 2028. The integer 2027 cast to ReviewTypes has no name, and Enum.IsDefined
			/// returns false for it.
			/// </summary>
			HoldOpenChanged = 2028,
			HoldOpenTimeOut = 2029,
			InputActivated = 2030,
			InputMasked = 2031,
			InputUnMasked = 2032,
			LiftCarCallRequest = 2033,
			LiftCarTimedOut = 2034,
			LiftFloorControlRequest = 2035,
			LockAlarmSet = 2036,
			SchedCheckFailure = 2037,
			Schedule = 2038,
			SequencedActionSet = 2039,
			SequencedActionUnSet = 2040,
			SetCodeInvalid = 2041,
			SetCodeUsed = 2042,
			TestRequired = 2043,
			TimerExpDefer = 2044,
			Unknown = 2045,
			UserCardControlCompleted = 2046,
			UserDisabled = 2047,
			UserKeycardUsed = 2048,
			VariableSet = 2049,
			/// <summary>
			/// WeeklyCalendar (2050) closes the third block. The two members after it are aliases,
			/// Credential of CardInfo (7) and Lift of LiftEnables (51), so they add names but no
			/// new values.
			/// </summary>
			WeeklyCalendar = 2050,

			// Credential reads (the support data service makes cards of them)
			Credential = CardInfo,
			// Lift access reviews the Schindler lift service reads back (020 SchindlerLiftService)
			Lift = LiftEnables
		}
	}
}
