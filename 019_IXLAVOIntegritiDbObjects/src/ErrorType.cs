using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Values come from declaration order with None as 0, so new codes must go at the end to keep
    /// stored numbers.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ErrorType
    {
        [IRDescription("No error")] None,
        [IRDescription("General Error")] GeneralError,
        [IRDescription("Incorrect Version")] IncorrectVersion,
        [IRDescription("Unknown Enumeration Type")] UnknownEnum,
        [IRDescription("Unknown Enumeration Value")] UnknownEnumValue,
        [IRDescription("Unknown Entity Type")] UnknownEntity,
        [IRDescription("Unknown Action Type")] UnknownAction,
        [IRDescription("Unexpected Data")] UnexpectedData,
        [IRDescription("Malformed Data")] MalformedData,
        [IRDescription("Malformed Entity")] MalformedEntity,
        /// <summary>
        /// The label is Invalid Permission although the member is named InvalidQpair.
        /// </summary>
        [IRDescription("Invalid Permission")] InvalidQpair,
        [IRDescription("Invalid Value")] InvalidValue,
        [IRDescription("Value Overflow")] ValueOverflow,
        [IRDescription("Too Many Elements")] ElementsWontFit,
        [IRDescription("Entity Number Out Of Range")] EntityOutOfRange,
        [IRDescription("Controller Write Error")] ControllerWriteError,
        [IRDescription("User Licensing Violation")] UserLicensingViolation,
        [IRDescription("External Database Creation Failure")] ExternalDatabaseCreationFailure,
        [IRDescription("Door Licensing Violation")] DoorLicensingViolation,
        /// <summary>
        /// The label is Insufficient Storage Capacity although the member is named
        /// LowDriveCapacity.
        /// </summary>
        [IRDescription("Insufficient Storage Capacity")] LowDriveCapacity,
        General = GeneralError,

        // error kinds the controller server (015) reports
        NO_ERROR = None,
        Custom = GeneralError,
        ControllerWriteFailed = ControllerWriteError,
        ErrorDontHaveEnoughPermission = UserLicensingViolation,
        ErrorTooManyDoors = DoorLicensingViolation,

        // 031's (model translator's) error kinds; the severity comes from ReportError/ReportAlert, so each is the nearest existing kind (Warning, Information, Error, CTX_*, Database, LanguageDatabase: general)
        CTX_ERROR = GeneralError,
        CTX_WARN = GeneralError,
        Error = GeneralError,
        Warning = GeneralError,
        Information = GeneralError,
        Database = GeneralError,
        LanguageDatabase = GeneralError,
        CommsFail = ControllerWriteError,
        InvalidDataOnWrite = InvalidValue,
        ItemNotExist = UnknownEntity,
        OutOfRange = EntityOutOfRange,
        Qualifier_wrong_entity = InvalidQpair,
        TranslateEntity = ElementsWontFit,
        // The system-warning details panel's sync-error names: those that match a code above, then new codes at the end.
        ControllerLicenseInsufficient = DoorLicensingViolation,
        ItemListTooLong = ElementsWontFit,
        PermissionNotFound = InvalidQpair,
        License_InsufficientUsers = UserLicensingViolation,
        InstructionInvalid = UnknownAction,
        ModuleUnsupported = LowDriveCapacity + 1,
        RTEToBig = LowDriveCapacity + 2,
        ParentModuleDefinitionLimit = LowDriveCapacity + 3,
        RecipientPrivilegeInvalid = LowDriveCapacity + 4,
        ScheduleInvalid = LowDriveCapacity + 5,
        DayNotFound = LowDriveCapacity + 6,
        HolidayNotFound = LowDriveCapacity + 7,
        DefinitionMissing = LowDriveCapacity + 8,
        FeatureNotSupported = LowDriveCapacity + 9,
        MaxLimitReached = LowDriveCapacity + 10,
        InconsistentDefinitions = LowDriveCapacity + 11,
        // 038's failure of a mobile access call while it syncs a user (next free value).
        ErrorWithProcess = LowDriveCapacity + 12,
        // 077's entity sync results: a failed write to the lock system, an entity type it does not
        // sync, an unknown cause; then new codes (next free values): a sync whose outcome is
        // unknown, a configuration the lock system rejects, a notice for the operator.
        SyncFailed = ControllerWriteError,
        UnsupportedEntityType = UnknownEntity,
        Unknown = GeneralError,
        INTEGRITY_AMBIGUOUS = LowDriveCapacity + 13,
        ApplicationConfigurationError = LowDriveCapacity + 14,
        ImportantMessage = LowDriveCapacity + 15,
        // The lock plug-in's (056) sync results: an entity kind it cannot send, a send that failed, and a change processed out of order (next free value)
        ChangeUnsupported = UnknownEntity,
        Failed = GeneralError,
        OutOfOrder = LowDriveCapacity + 16
    }
}
