/*
 * Declares the value sets stored on and shown for many database objects: hardware module kinds,
 * property visibility flags, card formats, system warning types, categories and priorities, door
 * hardware and lock settings, and video aspect ratio. Most enums carry description attributes read
 * by the description type converter. Many add aliases that reuse an existing number, so each alias
 * compares and stores exactly like the member it names.
 */
using System;
using System.ComponentModel;

using IXLAVO.Util;
using IXLAVO.Util.Translation;
namespace IXLAVO.Integriti.DbObjects
{
    [CustomEnumSort(new object[]
    {
        UnibusType.None
    })]
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum UnibusType
    {
        // None is 0, and the implicit values run to Siferpass at 12. The firmware targets continue
        // explicitly at 13 to 15 and the module kinds at 16 to 23, so a new member needs an
        // explicit value past 23 to avoid reusing a number.
        [IRDescription("(None)")]
        None,
        [IRDescription("Ethernet")]
        TcpIp,
        [IRDescription("UART")]
        UART,
        [IRDescription("Input")]
        Input,
        [IRDescription("4 Auxiliary Expander")]
        Auxiliary,
        [IRDescription("Lift Control")]
        LiftControl,
        [IRDescription("Door")]
        Door,
        [IRDescription("Reader")]
        Reader,
        [IRDescription("8 Auxiliary Expander")]
        Aux8,
        [IRDescription("Analog Module")]
        Analog,
        [IRDescription("SIFER Reader")]
        Sifer,
        [IRDescription("ELM")]
        ELM,
        [IRDescription("SIFER Mobile Access Reader")]
        Siferpass,
        Undefined = None,

        // The controller's own firmware (the controller server's firmware manager)
        Firmware = None,
        // Reader and controller firmware targets the firmware update form (047) names; Sifer24 is the SIFER reader
        [IRDescription("Network Controller")] NetworkController = 13,
        [IRDescription("M500 Reader")] M500Reader = 14,
        [IRDescription("SIFER Reader (S4)")] Sifer24S4 = 15,
        Sifer24 = Sifer,

        // The Unibus devices the add-Unibus-device form offers (047)
        [IRDescription("16 Inputs")] UNIBUS_16_INPUTS = 16,
        [IRDescription("12 Inputs")] UNIBUS_12_INPUTS = 17,
        [IRDescription("12 Outputs")] UNIBUS_12_OUTPUTS = 18,
        [IRDescription("8 Inputs")] UNIBUS_8_INPUTS = 19,
        [IRDescription("8 Outputs")] UNIBUS_8_OUTPUTS = 20,
        [IRDescription("8 Mixed")] UNIBUS_8_MIXED = 21,
        [IRDescription("4 Reader")] UNIBUS_4_READER = 22,
        [IRDescription("4 Keypad")] UNIBUS_4_KEYPAD = 23
    }
    /// <summary>
    /// Bit flags for where a property is shown or used. Members combine with bitwise OR and are
    /// tested with bitwise AND, and the named levels further down are preset combinations or
    /// aliases of single bits.
    /// </summary>
    [Flags]
    public enum VisLevel
    {
        /// <summary>
        /// Zero is the empty set, so value.HasFlag(Hidden) is true for every value; a hidden check
        /// has to compare the value with zero.
        /// </summary>
        Hidden = 0x00,
      
        InGrid = 0x01,
        InPropertyGrid = 0x02,

        InWebInterface = 0x04,
        AutoExpand = 0x08,

        InMultiSelect = 0x10,
        AlwaysInPropertyGrid = 0x20,
        ImportExport = 0x40,
        Filter = 0x80,

        ImportKey = 0x100,
        /// <summary>
        /// InPropertyGrid_Hidden is its own bit (0x200), not the absence of InPropertyGrid, so a
        /// value can carry both.
        /// </summary>
        InPropertyGrid_Hidden = 0x200,

        /// <summary>
        /// Hidden in the add dialog only (the plug-in settings' HTTPS options); the next free bit.
        /// </summary>
        InvisibleInAdd = 0x400,

        /// <summary>
        /// Worked value: 0x01 | 0x02 | 0x04 | 0x10 | 0x40 | 0x80 = 0xD7. This leaves out AutoExpand
        /// (0x08), AlwaysInPropertyGrid (0x20), ImportKey (0x100), InPropertyGrid_Hidden (0x200)
        /// and InvisibleInAdd (0x400).
        /// </summary>
        Default = InGrid | InPropertyGrid | InWebInterface | InMultiSelect | ImportExport | Filter,
        Default_WithAutoExpand = Default | AutoExpand,

        /// <summary>
        /// Only the import/export and filter bits, 0xC0, with no grid or editor bit.
        /// </summary>
        ImportExportAndFilter = ImportExport|Filter,
        /// <summary>
        /// 0xD7 | 0x08 | 0x20 = 0xFF, every bit of the low byte, while the bits from 0x100 up stay
        /// clear.
        /// </summary>
        AlwaysVisible = Default | AutoExpand | AlwaysInPropertyGrid,
        /// <summary>
        /// 0x02 | 0x04 = 0x06; the InPropertyGrid_Hidden bit is not part of it.
        /// </summary>
        InEditors = InPropertyGrid | InWebInterface,

        // Operator-level names the service settings use: levels above the standard operator are
        // still shown like Default; developer, support and "not for the user" levels are Hidden.
        Standard = Default, Advanced = Default, Escalated = Default, Expert = Default, ExpertLevel = Default, Installer = Default, Simpleton = Default,
        /// <summary>
        /// These hidden aliases are zero, so OR-ing one into a level leaves that level unchanged:
        /// Default | Developer is still 0xD7. Only assigning one alone gives a hidden level.
        /// </summary>
        Developer = Hidden, Support = Hidden, InvisibleReadOnly = Hidden, invisible = Hidden,
        // Operator types the workstation-control action names: all shown like Default.
        SystemDesigner = Default, Admin = Default, SystemIntegrator = Default, Technician = Default, Operator = Default, Reports = Default, Custom = Default,
        /// <summary>
        /// These are zero too and add no restriction bit of their own, so a value holding only
        /// NoEdit equals Hidden and cannot be told apart from it.
        /// </summary>
        NoEdit = Hidden, NoDelete = Hidden, NoCreate = Hidden, HiddenFromUser = Hidden, ReadOnlyFromUser = Hidden,

        // Names the client's property grids and column lists use: Visible is the attribute's
        // default level; the select-mode, force-show and expand names are the bits that carry them.
        Visible = Default, Common = Default, Normal = Default, Detailed = Default, Integrator = Default, SuperAdvanced = Default,
        /// <summary>
        /// List is the grid bit alone (0x01); Hide, Hiding, Internal and Unused are zero like
        /// Hidden.
        /// </summary>
        List = InGrid, Hide = Hidden, Hiding = Hidden, Internal = Hidden, Unused = Hidden,
        /// <summary>
        /// These select-mode names are the single bits 0x02, 0x10 and 0x200, so they combine freely
        /// with each other and with the other bits.
        /// </summary>
        SingleSelectMode = InPropertyGrid, MultipleSelectMode = InMultiSelect, MultipleSingleSelectMode = InPropertyGrid_Hidden,
        ForceShowAlways = AlwaysInPropertyGrid, DefaultExpandCategory = AutoExpand
    }

    /// <summary>
    /// Inches is 0 and Millimetres is 1.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum UnitsType
    {
        [IRDescription("Inches")]
        Inches,
        [IRDescription("Millimetres")]
        Millimetres
    }

    /// <summary>
    /// Implicit numbering runs on through the aliases only because each alias equals the member
    /// just before it.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum WiegandType
    {
        [IRDescription("N Bit")]
        NBit,
        [IRDescription("26 Bit")]
        W26Bit,
        // The visitor service plug-in's (082) name for the standard 26 bit format.
        StandardWiegand = W26Bit,
        // The lock plug-in's (056) name for the same format.
        Standard = StandardWiegand,
        /// <summary>
        /// W27Bit follows Standard, which is 1, so it is 2. An alias with a different value placed
        /// above would shift every implicit value below it.
        /// </summary>
        [IRDescription("27 Bit")]
        W27Bit,
        [IRDescription("30 Bit")]
        W30Bit,
        [IRDescription("32 Bit")]
        W32Bit,
        [IRDescription("34 Bit")]
        W34Bit,
        [IRDescription("35 Bit")]
        W35Bit,
        [IRDescription("36 Bit")]
        W36Bit,
        [IRDescription("37 Bit")]
        W37Bit,
        /// <summary>
        /// W40Bit ends the implicit run at 9, and the alias after it shares 9.
        /// </summary>
        [IRDescription("Secure 40")]
        W40Bit,

        // The name the QR code credential plug-in gives the 40 bit format.
        Integriti40Bit = W40Bit,
    }
    /// <summary>
    /// Real members run by implicit numbering from None at 0 to ServerIdWriteFailure at 28.
    /// Everything after that is either an alias or, for ProgramUpdateAvailable, a value derived
    /// from the last real member.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum WarningType
    {
        [IRDescription("Uncategorised")]
        None,
        [IRDescription("Server Offline")]
        ServerOffline,
        [IRDescription("Review Database Creation Failure")]
        ReviewDatabaseCreationFailure,
        [IRDescription("Low Drive Capacity")]
        LowDriveCapacity,
        [IRDescription("System Performance")]
        SystemPerformance,
        [IRDescription("SQL Configuration")]
        SqlConfiguration,
        [IRDescription("Version Compatibility")]
        VersionCompatibility,
        [IRDescription("Default User Credentials")]
        DefaultUserCredentials,

        [IRDescription("Security Policy Not Configured")]
        SecurityPolicyNotConfigured,
        [IRDescription("Operator Without Operator Type")]
        OperatorWithoutOperatorType,

        [IRDescription("Insecure Communication Handler")]
        InsecureCommunicationHandler,


        /// <summary>
        /// The firmware group starts at 11, and each later member adds one; for example,
        /// OfflineController is 16 and MissingUEK is 21.
        /// </summary>
        [IRDescription("Old Controller Firmware")]
        ControllerFirmwareVersion,
        [IRDescription("Old Module Firmware")]
        ModuleFirmwareVersion,
        [IRDescription("Controller Firmware Too New")]
        ControllerFirmwareTooNew,
        [IRDescription("Controller Data Sync Error - Read")]
        ControllerDataSyncError_Read,
        [IRDescription("Controller Data Sync Error - Write")]
        ControllerDataSyncError_Write,
        [IRDescription("Offline Controller")]
        OfflineController,
        [IRDescription("Offline Hardware Module")]
        OfflineHardwareModule,
        [IRDescription("Battery Test Failure")]
        BatteryTestFailure,
        [IRDescription("Module Health")]
        ModuleHealth,
        [IRDescription("Controller Licensing")]
        ControllerLicensing,
        [IRDescription("User Expansion Kit Missing")]
        MissingUEK,
        [IRDescription("Firmware Too Old For Partition")]
        FirmwareDoesNotSupportPartition,

        /// <summary>
        /// The integration group continues at 23 through 26, followed by
        /// OperatorLegacyOAuthAuthentication at 27 and ServerIdWriteFailure at 28.
        /// </summary>
        [IRDescription("Offline Integration")]
        OfflineIntegration,
        [IRDescription("Integration Data Sync Error")]
        IntegrationDataSyncError,
        [IRDescription("Integration Licensing")]
        IntegrationLicensing,
        [IRDescription("IXLAVO Connect User Link Failure")]
        SkycommandUserLinkFailure,

        [IRDescription("Legacy OAuth Configuration")]
        OperatorLegacyOAuthAuthentication,

        [IRDescription("Server ID Write Failure")]
        ServerIdWriteFailure,
        /// <summary>
        /// From here until ProgramUpdateAvailable, all names are aliases and share their targets'
        /// values: CommunicationStartupFailed and PlatformLicensing both equal
        /// IntegrationLicensing, 25, so a switch may list only one name per value.
        /// </summary>
        CommunicationStartupFailed = IntegrationLicensing,
        PlatformConnectionError = OfflineIntegration,
        IntegrationServiceNotCommunicating = OfflineIntegration,
        IntegratedInterfaceNotRunning = OfflineIntegration,
        SkycommandAssociationFailure = SkycommandUserLinkFailure,
        CommunicationInsecure = InsecureCommunicationHandler,
        CommComponentCreatedInUnsecureMode = InsecureCommunicationHandler,
        SystemVersion = VersionCompatibility,
        PlatformLicensing = IntegrationLicensing,
        CustomizedCommunicationService = InsecureCommunicationHandler,
        CommunicationService = InsecureCommunicationHandler,
        Smart_Device_Service_Security = InsecureCommunicationHandler,
        FailedLastHeartbeat = OfflineController,

        // warnings the controller server (015) raises
        ControllerOffline = OfflineController,
        /// <summary>
        /// Both write-failure names equal ControllerDataSyncError_Write, 15.
        /// </summary>
        ControllerWriteFailed = ControllerDataSyncError_Write,
        CONTROLLER_OUT_OF_SYNC = ControllerDataSyncError_Write,
        ControllerFirmwareIncompatible = ControllerFirmwareVersion,
        FirmwareRelated = ControllerFirmwareVersion,
        BadPeripheralsDetected = MissingUEK,
        WarningDontHaveEnoughPermission = ControllerLicensing,
        /// <summary>
        /// ServerIdWriteFailure + 1 is 29, the first number past the real members and the only new
        /// value in this block, with no description attribute. A real member added later needs a
        /// number above 29 so it does not collide.
        /// </summary>
        ProgramUpdateAvailable = ServerIdWriteFailure + 1,

        // The system-warning details panel's names (one each, so its switches keep distinct cases).
        Discovery = ServerOffline,
        ReviewDB = ReviewDatabaseCreationFailure,
        Free = LowDriveCapacity,
        Performance = SystemPerformance,
        SqlSettings = SqlConfiguration,
        Version = VersionCompatibility,
        UnsecuredLogin = DefaultUserCredentials,
        PasswordPolicy = SecurityPolicyNotConfigured,
        OperatorTypeRequired = OperatorWithoutOperatorType,
        CommHanderConfigWarning = InsecureCommunicationHandler,
        ControllerFirmwareNotPackaged = ControllerFirmwareVersion,
        ModuleFirmwareOld = ModuleFirmwareVersion,
        ControllerFirmwareGreaterThanPackaged = ControllerFirmwareTooNew,
        HardwareAbout = ControllerDataSyncError_Read,
        HardwareSynchronisation = ControllerDataSyncError_Write,
        HardwareCommunication = OfflineController,
        HardwarePower = OfflineHardwareModule,
        HardwareBatteryError = BatteryTestFailure,
        HardwareComponentError = ModuleHealth,
        License_NotEnoughControllers = ControllerLicensing,
        Level5UserExpansionNotEnabled = MissingUEK,
        PartitionedNotSupported = FirmwareDoesNotSupportPartition,
        IntegrationMonitorWarning = OfflineIntegration,
        IntegrationSynchronisation = IntegrationDataSyncError,
        License_Service = IntegrationLicensing,
        Authentication_ExternalAuthenticationMissing = OperatorLegacyOAuthAuthentication
    }
    /// <summary>
    /// None is 0 and Integration is 4; Other is another name for 0 and carries the same description
    /// text.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum WarningCategory
    {
        [IRDescription("Uncategorised")]
        None,
        [IRDescription("System Health")]
        SystemHealth,
        [IRDescription("System Security")]
        SystemSecurity,
        [IRDescription("Hardware")]
        Hardware,
        [IRDescription("Integration")]
        Integration,

        // The warning screens' name for the uncategorised warnings.
        [IRDescription("Uncategorised")]
        Other = None
    }
    /// <summary>
    /// Levels in rising order, from Informational at 0 to High at 3.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum WarningPriority
    {
        [IRDescription("Informational")]
        Informational,
        [IRDescription("Low")]
        Low,
        [IRDescription("Medium")]
        Medium,
        [IRDescription("High")]
        High,

        // Information is the name the warning screens use; Critical is above High.
        [IRDescription("Informational")]
        Information = Informational,
        /// <summary>
        /// Critical needs its explicit 4, because after the alias Information, which is 0, it would
        /// otherwise get 1 and collide with Low.
        /// </summary>
        [IRDescription("Critical")]
        Critical = 4
    }
}
namespace IXLAVO.Integriti.DbObjects.Doors
{
    /// <summary>
    /// Numbered 0 to 7 by declaration order, so inserting a member shifts every value after it.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum DoorHardwareType
    {
        [IRDescription("(None)")]
        None,
        [IRDescription("On-Board")]
        OnboardWiegand,
        [IRDescription("Unibus Door Module")]
        UnibusDoorModule,

        [IRDescription("Salto")]
        Salto,

        [IRDescription("Aperio")]
        Aperio,
	[IRDescription("Intego")]
        Intego,
        [IRDescription("Tecom")]
        Tecom,

        /// <summary>
        /// The last member is the only one here with a firmware version attribute, and that
        /// attribute holds the text 22.2.
        /// </summary>
        [RequiredFirmwareVersion("22.2")]
        [IRDescription("Allegion")]
        Allegion
    }
}
namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Explicit numbers 0 to 4 keep each ratio's stored value fixed even if the members are
    /// reordered.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum VideoAspectRatio
    {
        [IRDescription("Use Parent Aspect Ratio")]
        UseParentAspectRatio = 0,
        [IRDescription("16:9")]
        SixteenNine = 1,
        [IRDescription("4:3")]
        FourThree = 2,
        [IRDescription("Custom")]
        Custom = 3,
        [IRDescription("Stretch")]
        Stretch = 4
    }
}
namespace IXLAVO.Integriti.DbObjects.Doors
{
    /// <summary>
    /// Model numbers are set explicitly and are not contiguous. No member is 0, so a
    /// default-initialised field of this type holds an unnamed value.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum DormakabaDoorType
    {
        [IRDescription("C-Lever Pro Mifare Wireless BLE E361 V4")]
        CLeverProMifareWirelessBLEE361V4 = 1048,

        [IRDescription("Digital Cylinder Mifare Wireless BLE E360 V4")]
        DigitalCylinderMifareWirelessBLEE360V4 = 1064,

        [IRDescription("Reader Remote Mifare Wireless BLE E361 V4")]
        ReaderRemoteMifareWirelessBLEE361V4 = 1080,

        [IRDescription("MC Cylinder Mifare Wireless E321 V4")]
        MCCylinderMifareWirelessE321V4 = 1112,

        [IRDescription("C-Lever Compact Mifare Wireless BLE E360 V4")]
        CLeverCompactMifareWirelessLBEE360V4 = 1128
    }
    
    /// <summary>
    /// Numbered implicitly from 0 to 3, with the card technology member appended as 4.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum DormakabaCardIDType
    {
        [IRDescription("CID")]
        CID,
        [IRDescription("UID Plain")]
        UIDPlain,
        [IRDescription("UID Secure")]
        UIDSecure,
	[IRDescription("CID First, Then UID")]
        CIDFirstThenUID,
        // The card technology the plug-in's actuators are given (077); next free value.
        [IRDescription("MIFARE DESFire EV1")]
        MIFARE_DESFIRE_EV1
    }

    /// <summary>
    /// Two explicit values: Inward is 0 and Outward is 1.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum SaltoAntipassbackDirection
    {
        [IRDescription("Inward")]
        Inward = 0,
        [IRDescription("Outward")]
        Outward = 1
    }

    /// <summary>
    /// The numbering differs from the full open-mode enum below: Toggle is 2 here but 4 there, so
    /// values cannot be cast from one enum to the other.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum SaltoAutomaticChangesOpenMode
    {
        [IRDescription("Standard")]
        Standard = 0,
        [IRDescription("Office")]
        Office = 1,
        [IRDescription("Toggle")]
        Toggle = 2,
        [IRDescription("Automatic Opening With Office")]
        AutomaticOpeningWithOffice = 3,
        [IRDescription("Automatic Opening With Toggle")]
        AutomaticOpeningWithToggle = 4,
        [IRDescription("Keypad Only")]
        KeypadOnly = 5,
        [IRDescription("Key + PIN")]
        KeyAndPIN = 6,
        [IRDescription("Two-Person Rule")]
        TwoPersonRule = 7
    }

    /// <summary>
    /// Monday is 0 and Sunday is 6, unlike System.DayOfWeek, where Sunday is 0 and Monday is 1, so
    /// a direct cast between the two gives the wrong day; 7 to 9 are the special and holiday days.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum SaltoDoorDayType
    {
        [IRDescription("Monday")]
        Monday = 0,
        [IRDescription("Tuesday")]
        Tuesday = 1,
        [IRDescription("Wednesday")]
        Wednesday = 2,
        [IRDescription("Thursday")]
        Thursday = 3,
        [IRDescription("Friday")]
        Friday = 4,
        [IRDescription("Saturday")]
        Saturday = 5,
        [IRDescription("Sunday")]
        Sunday = 6,
        [IRDescription("Special 1")]
        Special1 = 7,
        [IRDescription("Special 2")]
        Special2 = 8,
        [IRDescription("Holiday")]
        Holiday = 9
    }

    /// <summary>
    /// Sixteen explicit modes from 0 to 15. Each timed variant sits right after its plain mode; for
    /// example, Toggle is 4 and TimedToggle is 5.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum SaltoDoorOpenMode
    {
        [IRDescription("Standard")]
        Standard = 0,
        [IRDescription("Office")]
        Office = 1,
        [IRDescription("Timed Office")]
        TimedOffice = 2,
        [IRDescription("Automatic Opening")]
        AutomaticOpening = 3,
        [IRDescription("Toggle")]
        Toggle = 4,
        [IRDescription("Timed Toggle")]
        TimedToggle = 5,
        [IRDescription("Keypad Only")]
        KeypadOnly = 6,
        [IRDescription("Timed Keypad")]
        TimedKeypad = 7,
        [IRDescription("Key and Pin")]
        KeyAndPin = 8,
        [IRDescription("Timed Key and Pin")]
        TimedKeyAndPin = 9,
        [IRDescription("Automatic Opening and Office")]
        AutomaticOpeningAndOffice = 10,
        [IRDescription("Automatic Opening and Toggle")]
        AutomaticOpeningAndToggle = 11,
        [IRDescription("Automatic Changes")]
        AutomaticChanges = 12,
        [IRDescription("Exit Leaves Open")]
        ExitLeavesOpen = 13,
        [IRDescription("Toggle and Exit Leaves Open")]
        ToggleAndExitLeavesOpen = 14,
        [IRDescription("Keypad and Exit Leaves Open")]
        KeypadAndExitLeavesOpen = 15
    }
}
