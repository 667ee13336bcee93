namespace KeyWatcherPlugin.KWSession {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_ErrorCodes", Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman")]
    public enum MW_ErrorCodes : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eSUCCESS = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eCONNECTION_CREATION_FAILED = 1000,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eINSUFFICIENT_PRIVILEGES = 1001,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eNULL_PARAMETER_NOT_ALLOWED = 1002,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eNOT_SUPPORTED_IN_SITE0 = 1003,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_CONNECTION_FAILED = 2000,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_SITE0_NOT_ALLOWED = 2001,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_RECORD_DELETE_FAILED = 2002,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_RECORD_NOT_FOUND = 2003,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_NOTE_TYPE_FLD_INVALID = 2004,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_FIELD_INVALID = 2005,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_UNRECOGNIZED_COLLECTION = 2006,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_NOT_EXPOSED_COLLECTION = 2007,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_RECORD_ALREADY_EXISTS = 2008,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_SIGNATURE_CALC_FAILURE = 2009,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_INCORRECT_DATA_VALUE = 2010,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_UNSUPPORTED_FUNCTION = 2011,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_DB_REF_NOTHING = 2012,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_REC_IS_NOTHING = 2013,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_NOT_ALLOWED_TO_MODIFY_SITE_0 = 2014,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_NULL_FIELD_NOT_ALLOWED = 2015,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_WILDCARD_NOT_ALLOWED = 2016,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_RECORD_IS_IN_USE = 2017,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_CANNOT_REMOVE_ALL_SITE_ADMINS = 2018,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_CANNOT_REMOVE_ALL_SYSTEM_ADMINS = 2019,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_RPT_REQUEST_OBJ_IS_NOTHING = 2020,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_CANNOT_SAVE_RPT_REQUEST_OBJ = 2021,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_UNRECOGNIZED_REPORT_REQUEST_OBJ = 2022,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_KEY_NO_LONGER_EXISTS = 2023,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_CANNOT_ADD_DUPLICATE_KEY = 2024,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_NOT_ALLOWED_TO_MODIFY_FIELD = 2025,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_UNRECOGNIZED_FIND_INFO_OBJ = 2026,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_UNSUPPORTED_COLLECTION = 2027,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_UNSUPPORTED_PARAMETER = 2028,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_ZERO_DATETIME_NOT_ALLOWED = 2029,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_DATETIME_BEFORE_1900_NOT_ALLOWED = 2030,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_UNSUPPORTED_VALUE = 2031,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_STARTDATETIME_AFTER_ENDATETIME = 2032,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_RESERVATION_OVERLAP = 2033,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_COLUMN_DATA_INVALID = 2034,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_UNRECOGNIZED_CONFIG_XML = 2035,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_CONFIG_VALUE_NOT_WITHIN_MIN_MAX = 2036,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_CONFIG_WRONG_TYPE_FOR_ITEM = 2037,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_CONFIG_READ_ONLY = 2038,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_INCORRECT_OBJECT_TYPE = 2039,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_TOO_MANY_ELEMENTS = 2040,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_KEY_CANNOT_BE_DELETED = 2041,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_READONLY_COLLECTION = 2042,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_RESERVATION_ENDS_IN_THE_PAST = 2043,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_DUPLICATE_VALUE = 2044,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_KEY_CANNOT_BE_IN_EXCLUSION_GROUP = 2045,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_KEY_CANNOT_BE_REPLACED = 2046,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eOPER_START_FAILED = 3000,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eOPER_KW_CONNECTION_FAILED = 3001,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eOPER_USER_HAS_KEYS_OUT = 3002,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eOPER_START_WAS_NOT_CALLED = 3003,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eNO_LOGGED_IN_USER = 3004,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eOPER_FEATURE_NOT_AVAILABLE = 3005,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eOPER_FIND_WAS_NOT_CALLED = 3006,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ePROC_CANNOT_CANCEL_ALARM = 4000,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_SessionCollectionTypesEnum", Namespace="MorseWatchman")]
    public enum MW_SessionCollectionTypesEnum : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eALL_COLLECTIONS = -1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eUSER_SITE_ACCESS_COLLECTION = 4000,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eSESSION_COLLECTION_ENUM_LAST = 4001,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReportAuditTypes", Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman")]
    public enum ReportAuditTypes : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_UNDEFINED = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_AUDIT_KEYS = 101,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_AUDIT_KEYS_INCONSISTENT = 102,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_AUDIT_USERS = 103,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_AUDIT_ALARMS = 104,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_AUDIT_TRANSACTIONS = 105,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_AUDIT_NOTES = 106,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_AUDIT_VEHICLE_ACTIVITY = 107,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReportCategories", Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman")]
    public enum ReportCategories : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_UNDEFINED = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_CAT_AUDIT = 100,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_CAT_LIVE = 200,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_CAT_LIST = 300,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_CAT_HISTORY = 400,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReportListTypes", Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman")]
    public enum ReportListTypes : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_UNDEFINED = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_USER_SUMMARY = 301,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_USER_DETAIL = 302,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_KEY_SUMMARY = 303,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_KEY_DETAIL = 304,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_KEY_INDIVIDUAL = 305,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_KEY_NOTES = 306,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_KEY_RESERVATIONS = 307,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_GROUP_KEYS = 308,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_GROUP_USERS = 309,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_TIME_RESTRICTION = 310,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_NOTIFICATION_SUMMARY = 311,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_SCHEDULED_RPTS = 313,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_RESERVATION_SUMMARY = 314,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_PROFILE_DETAIL = 315,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_KEYRING_SUMMARY = 316,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_KEYRING_KEYSINRING = 317,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_USER_AUTOENROLLSTATUS = 318,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_CONFIG_SUMMARY = 319,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_KWT_SUMMARY = 320,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIST_VEHICLE_SUMMARY = 321,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReportLiveTypes", Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman")]
    public enum ReportLiveTypes : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_UNDEFINED = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIVE_KEY_STATUS = 201,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIVE_KEY_INVENTORY = 202,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIVE_KEY_IN_USE = 203,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIVE_USERS = 204,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LIVE_ALARMS = 205,
    }
}
