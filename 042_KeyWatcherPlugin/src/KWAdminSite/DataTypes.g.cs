using System.ComponentModel.DataAnnotations;


#pragma warning disable 1591

namespace KeyWatcherPlugin.KWAdminSite {
    using System.Runtime.Serialization;

    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_SiteCollectionTypesEnum", Namespace="DalleTo")]
    public enum MW_SiteCollectionTypesEnum : int {
        /// <summary>
        /// Collection Types requestable
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eALL_COLLECTIONS = -1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eUSER_COLLECTION = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ePERMISSION_COLLECTION = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eTIME_RESTRICTION_COLLECTION = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eGROUP_COLLECTION = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ePROFILE_COLLECTION = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eKEY_COLLECTION = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eKEY_STATUS_COLLECTION = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eRESERVATION_COLLECTION = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eNOTE_COLLECTION = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDEPARTMENT_COLLECTION = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eKEY_RING_COLLECTION = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eKEY_AUTHORIZATION_COLLECTION = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eKEYWATCHER_COLLECTION = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eFINGERPRINT_COLLECTION = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ePERMISSION_USER_COLLECTION = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ePERMISSION_PROFILE_COLLECTION = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eBIOMETRIC_COLLECTION = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eALARM_COLLECTION = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eSITE_INITIAL_CONFIGURATION_COLLECTION = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eKEYWATCHER_STATUS_COLLECTION = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eNOTIFICATION_COLLECTION = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eNOTIFICATION_SUMMARY_COLLECTION = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eNOTIFICATION_TRIGGER_COLLECTION = 23,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDEFAULT_SITE_CONFIG_COLLECTION = 27,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        eREPORT_COLLECTION = 28,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        eSCHEDULED_REPORT_COLLECTION = 29,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        eLIMITS_COLLECTION = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eREPORT_CATEGORY_COLLECTION = 31,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        eREPORT_SUBCATEGORY_COLLECTION = 32,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        eALARM_ENUM_COLLECTION = 33,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        eEVENT_ENUM_COLLECTION = 34,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        eCONFIG_COLLECTION = 36,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        eSTOCK_COLLECTION = 37,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        eTRANS_COLLECTION = 38,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        eVEHICLE_COLLECTION = 39,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        eKEY_EX_COLLECTION = 40,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        eUSER_EX_COLLECTION = 41,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        eCONFIGFORM_MAP_COLLECTION = 42,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        eVEHICLE_KEY_COLLECTION = 43,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        eSITE_COLLECTION_ENUM_LAST = 44,

    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/DalleTo", Name="MultiKeyLimitType")]
    public enum MultiKeyLimitType : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNLIMITED = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_LIMIT_1 = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_LIMIT_2 = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_LIMIT_3 = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_LIMIT_4 = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_LIMIT_5 = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_LIMIT_6 = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_LIMIT_7 = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_LIMIT_8 = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_LIMIT_9 = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_LIMIT_10 = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_LIMIT_11 = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_LIMIT_12 = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_LIMIT_13 = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_LIMIT_14 = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KEY_LIMIT_15 = 15,
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/DalleTo", Name="RemoveGUIMethods")]
    public enum RemoveGUIMethods : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveByList = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveByNumber = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveByName = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveByNameAdvanced = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveByNumberAdvanced = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveByListAdvanced = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveByListHorizontal = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveByChoice = 10,
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/DalleTo", Name="RequestPeriods")]
    public enum RequestPeriods : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_USE_START_END_DATES = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_TODAY = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_PRIOR_HOUR = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_PRIOR_DAY = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LAST_WEEK = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LAST_MONTH = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LAST_QUARTER = 6,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LAST_YEAR = 7,
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/DalleTo", Name="ReturnBoxSelectMethods")]
    public enum ReturnBoxSelectMethods : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReturnAuto = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReturnManual = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReturnDetermined = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReturnChoice = 10,
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/DalleTo", Name="SKRType_Remove")]
    public enum SKRType_Remove : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SingleUserAccess = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DualUserAccess_NoCareDept = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TripleUserAccess_NoCareDept = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DualUserAccess_DiffDeptReqd = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TripleUserAccess_DiffDeptReqd = 4,
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/DalleTo", Name="SKRType_Return")]
    public enum SKRType_Return : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SingleUserAccess = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DualUserAccess_NoSecure = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TripleUserAccess_NoSecure = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SingleUserAccess_MatchDept = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DualUserAccess_MatchDept = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TripleUserAccess_MatchDept = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SingleUserAccess_ExactMatch1 = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DualUserAccess_ExactMatch1_MatchDept2 = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TripleUserAccess_ExactMatch1_MatchDept2_MatchDept3 = 8,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DualUserAccess_ExactMatch1_ExactMatch2 = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TripleUserAccess_ExactMatch1_ExactMatch2_ExactMatch3 = 10,
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TransactionObjectTypes", Namespace="DalleTo")]
    public enum TransactionObjectTypes : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Trans_System_Type = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Trans_Key_Type = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Trans_Alarm_Type = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Trans_DBUpdate_Type = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Trans_DBCreate_Type = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Trans_DBDelete_Type = 6,
    }
}
namespace KeyWatcherPlugin.KWAdminSys {
    using System.Runtime.Serialization;

    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/DalleTo", Name="CardAccessFormats")]
    public enum CardAccessFormats : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoCardReader = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Weigand26Bit = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Magstripe_Track1 = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Magstripe_Track2 = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Weigand_Compatability_128bit = 4,
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/DalleTo", Name="GrpReleaseType")]
    public enum GrpReleaseType : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP_RELEASE_ALL_KEYS_INCLUSIVE = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP_RELEASE_ALL_KEYS = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP_RELEASE_NEXT_AVAILABLE_KEY = 2,
    }
}
#pragma warning restore 1591
