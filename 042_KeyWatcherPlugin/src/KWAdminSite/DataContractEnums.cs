// Data-contract enums that the service references name (known types, the plug-in's reads) and no file declares.
// Members are only those that callers name; their numbers are not in the source, so they are taken in order from 0.
namespace KeyWatcherPlugin.KWAdminSite {
    [System.Runtime.Serialization.DataContractAttribute(Name="KWAlarmTypes", Namespace="MorseWatchman")]
    public enum KWAlarmTypes : int {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="KWNoteTypes", Namespace="MorseWatchman")]
    public enum KWNoteTypes : int {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="KeyCheckTypes", Namespace="MorseWatchman")]
    public enum KeyCheckTypes : int {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MW_AuthTypes", Namespace="MorseWatchman")]
    public enum MW_AuthTypes : int {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MW_ConfigItemTypeAttribsEnum", Namespace="MorseWatchman")]
    public enum MW_ConfigItemTypeAttribsEnum : int {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MW_ConfigItemTypesEnum", Namespace="MorseWatchman")]
    public enum MW_ConfigItemTypesEnum : int {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MW_EffectiveStatesEnum", Namespace="MorseWatchman")]
    public enum MW_EffectiveStatesEnum : int {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MW_NotificationOperations", Namespace="MorseWatchman")]
    public enum MW_NotificationOperations : int {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MW_NotificationTriggerTypes", Namespace="MorseWatchman")]
    public enum MW_NotificationTriggerTypes : int {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MW_NotificationTypes", Namespace="MorseWatchman")]
    public enum MW_NotificationTypes : int {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MW_NotificationViews", Namespace="MorseWatchman")]
    public enum MW_NotificationViews : int {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MW_RecurrenceEndTypes", Namespace="MorseWatchman")]
    public enum MW_RecurrenceEndTypes : int {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MW_RecurrencePatterns", Namespace="MorseWatchman")]
    public enum MW_RecurrencePatterns : int {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MW_RecurrenceSubPatterns", Namespace="MorseWatchman")]
    public enum MW_RecurrenceSubPatterns : int {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MW_ReservationActiveItemTypes", Namespace="MorseWatchman")]
    public enum MW_ReservationActiveItemTypes : int {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MW_ReservationActiveTypes", Namespace="MorseWatchman")]
    public enum MW_ReservationActiveTypes : int {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MW_ScheduledReportOperationFlags", Namespace="MorseWatchman")]
    public enum MW_ScheduledReportOperationFlags : int {
    }
}

namespace KeyWatcherPlugin.KWAdminSys {
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_FindFldSearchTypes", Namespace="MorseWatchman")]
    public enum MW_FindFldSearchTypes : int {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MW_OperationEnum", Namespace="MorseWatchman")]
    public enum MW_OperationEnum : int {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MW_SystemCollectionTypesEnum", Namespace="MorseWatchman")]
    public enum MW_SystemCollectionTypesEnum : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eUSER_COLLECTION = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eSITE_COLLECTION = 1,
    }
}

namespace KeyWatcherPlugin.KWReporting {
    [System.Runtime.Serialization.DataContractAttribute(Name="KWEventCodes", Namespace="MorseWatchman")]
    public enum KWEventCodes : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_REMOVE = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_REMOVE_ILLEGAL = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_REMOVE_NOT_TAKEN = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_REMOVE_EMERGENCY_RELEASE = 3,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_REMOVE_INVALIDKEY = 4,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_REMOVE_DENIED_SKR = 5,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_REMOVE_DENIED_NO_NOTE = 6,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_REMOVE_DENIED_SEC_TER_PERMISSION = 7,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_REMOVE_OUT_LIMIT_EXCEEDED = 8,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_REMOVE_DENIED_NO_NOTE_COMMENT = 9,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_REMOVE_GRP_INTRLCK_BY_USER_NO_SVR_RESP = 10,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_RETURN = 11,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_RETURN_NOT_RETURNED = 12,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_RETURN_VIOLATION = 13,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_RETURN_INVALIDKEY = 14,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_RETURN_MISSING_NOTE = 15,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_RETURN_NR_WRONG_KWT = 16,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_RETURN_NR_WRONG_BOX = 17,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_RETURN_NR_WRONG_SLOT = 18,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_RETURN_DENIED_SEC_TER_PERMISSION = 19,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_RETURN_DENIED_SKR = 20,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_RETURN_DENIED_NO_NOTE = 21,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_RETURN_VIOLATION_PERMISSION = 22,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_RETURN_INCONSISTENT = 23,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_RETURN_MISSING_NOTE_COMMENT = 24,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_RETURN_DENIED_NO_NOTE_COMMENT = 25,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_KEY_RETURN_OVERDUE = 26,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_BOX_DOOR_NOT_OPENED = 27,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_BOX_DOOR_OPENED = 28,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_BOX_DOOR_NOT_CLOSED = 29,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_BOX_DOOR_CLOSED = 30,
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="KeyStatus", Namespace="MorseWatchman")]
    public enum KeyStatus : int {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="ReportHistoryTypes", Namespace="MorseWatchman")]
    public enum ReportHistoryTypes : int {
    }
}
