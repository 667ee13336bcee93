namespace KeyWatcherPlugin.KWReporting {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// A C# implementation of ReportOrderByItems
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman", Name="ReportOrderByItems")]
    public enum ReportOrderByItems : int {
        
        /// <summary>
        /// A C# implementation of RPT_ORDER_BY_DEFAULT
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_ORDER_BY_DEFAULT = 0,
        
        /// <summary>
        /// A C# implementation of RPT_ORDER_BY_DATETIME
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_ORDER_BY_DATETIME = 1,
        
        /// <summary>
        /// A C# implementation of RPT_ORDER_BY_USER
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_ORDER_BY_USER = 2,
        
        /// <summary>
        /// A C# implementation of RPT_ORDER_BY_KEY
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_ORDER_BY_KEY = 3,
        
        /// <summary>
        /// A C# implementation of RPT_ORDER_BY_WORK_ORDER
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_ORDER_BY_WORK_ORDER = 4,
        
        /// <summary>
        /// A C# implementation of RPT_ORDER_BY_NOTE_TEXT
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_ORDER_BY_NOTE_TEXT = 5,
    }
    
    /// <summary>
    /// A C# implementation of RequestPeriods
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman", Name="RequestPeriods")]
    public enum RequestPeriods : int {
        
        /// <summary>
        /// A C# implementation of RPT_USE_START_END_DATES
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_USE_START_END_DATES = 0,
        
        /// <summary>
        /// A C# implementation of RPT_TODAY
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_TODAY = 1,
        
        /// <summary>
        /// A C# implementation of RPT_PRIOR_HOUR
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_PRIOR_HOUR = 2,
        
        /// <summary>
        /// A C# implementation of RPT_PRIOR_DAY
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_PRIOR_DAY = 3,
        
        /// <summary>
        /// A C# implementation of RPT_LAST_WEEK
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LAST_WEEK = 4,
        
        /// <summary>
        /// A C# implementation of RPT_LAST_MONTH
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LAST_MONTH = 5,
        
        /// <summary>
        /// A C# implementation of RPT_LAST_QUARTER
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LAST_QUARTER = 6,
        
        /// <summary>
        /// A C# implementation of RPT_LAST_YEAR
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RPT_LAST_YEAR = 7,
    }
    
    /// <summary>
    /// A C# implementation of SKRErrorCodes
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman", Name="SKRErrorCodes")]
    public enum SKRErrorCodes : int {
        
        /// <summary>
        /// A C# implementation of SKR_Success
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SKR_Success = 0,
        
        /// <summary>
        /// A C# implementation of SKR_Error_General
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SKR_Error_General = 1,
        
        /// <summary>
        /// A C# implementation of SKR_Error_MyKeysOut_Null
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SKR_Error_MyKeysOut_Null = 2,
        
        /// <summary>
        /// A C# implementation of SKR_Error_Remove_Pri_Sec_Dept_Same
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SKR_Error_Remove_Pri_Sec_Dept_Same = 16,
        
        /// <summary>
        /// A C# implementation of SKR_Error_Remove_Pri_Ter_Dept_Same
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SKR_Error_Remove_Pri_Ter_Dept_Same = 32,
        
        /// <summary>
        /// A C# implementation of SKR_Error_Remove_Sec_Ter_Dept_Same
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SKR_Error_Remove_Sec_Ter_Dept_Same = 64,
        
        /// <summary>
        /// A C# implementation of SKR_Error_Return_Pri_User_Dept_Mismatch
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SKR_Error_Return_Pri_User_Dept_Mismatch = 128,
        
        /// <summary>
        /// A C# implementation of SKR_Error_Return_Sec_User_Dept_Mismatch
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SKR_Error_Return_Sec_User_Dept_Mismatch = 256,
        
        /// <summary>
        /// A C# implementation of SKR_Error_Return_Ter_User_Dept_Mismatch
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SKR_Error_Return_Ter_User_Dept_Mismatch = 512,
        
        /// <summary>
        /// A C# implementation of SKR_Error_Return_Pri_User_Mismatch
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SKR_Error_Return_Pri_User_Mismatch = 1024,
        
        /// <summary>
        /// A C# implementation of SKR_Error_Return_Sec_User_Mismatch
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SKR_Error_Return_Sec_User_Mismatch = 2048,
        
        /// <summary>
        /// A C# implementation of SKR_Error_Return_Ter_User_Mismatch
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SKR_Error_Return_Ter_User_Mismatch = 4096,
        
        /// <summary>
        /// A C# implementation of SKR_Error_Return_Pri_Sec_Dept_Same
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SKR_Error_Return_Pri_Sec_Dept_Same = 8192,
        
        /// <summary>
        /// A C# implementation of SKR_Error_Return_Pri_Ter_Dept_Same
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SKR_Error_Return_Pri_Ter_Dept_Same = 16384,
        
        /// <summary>
        /// A C# implementation of SKR_Error_Return_Sec_Ter_Dept_Same
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SKR_Error_Return_Sec_Ter_Dept_Same = 32768,
        
        /// <summary>
        /// A C# implementation of SKR_Error_Pri_User_No_Department
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SKR_Error_Pri_User_No_Department = 65536,
        
        /// <summary>
        /// A C# implementation of SKR_Error_Sec_User_No_Department
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SKR_Error_Sec_User_No_Department = 131072,
        
        /// <summary>
        /// A C# implementation of SKR_Error_Ter_User_No_Department
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SKR_Error_Ter_User_No_Department = 262144,
    }
    
    /// <summary>
    /// A C# implementation of SKRType_Remove
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman", Name="SKRType_Remove")]
    public enum SKRType_Remove : int {
        
        /// <summary>
        /// A C# implementation of SingleUserAccess
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SingleUserAccess = 0,
        
        /// <summary>
        /// A C# implementation of DualUserAccess_NoCareDept
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DualUserAccess_NoCareDept = 1,
        
        /// <summary>
        /// A C# implementation of TripleUserAccess_NoCareDept
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TripleUserAccess_NoCareDept = 2,
        
        /// <summary>
        /// A C# implementation of DualUserAccess_DiffDeptReqd
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DualUserAccess_DiffDeptReqd = 3,
        
        /// <summary>
        /// A C# implementation of TripleUserAccess_DiffDeptReqd
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TripleUserAccess_DiffDeptReqd = 4,
    }
    
    /// <summary>
    /// A C# implementation of SKRType_Return
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman", Name="SKRType_Return")]
    public enum SKRType_Return : int {
        
        /// <summary>
        /// A C# implementation of SingleUserAccess
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SingleUserAccess = 0,
        
        /// <summary>
        /// A C# implementation of DualUserAccess_NoSecure
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DualUserAccess_NoSecure = 1,
        
        /// <summary>
        /// A C# implementation of TripleUserAccess_NoSecure
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TripleUserAccess_NoSecure = 2,
        
        /// <summary>
        /// A C# implementation of SingleUserAccess_MatchDept
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SingleUserAccess_MatchDept = 3,
        
        /// <summary>
        /// A C# implementation of DualUserAccess_MatchDept
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DualUserAccess_MatchDept = 4,
        
        /// <summary>
        /// A C# implementation of TripleUserAccess_MatchDept
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TripleUserAccess_MatchDept = 5,
        
        /// <summary>
        /// A C# implementation of SingleUserAccess_ExactMatch1
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SingleUserAccess_ExactMatch1 = 6,
        
        /// <summary>
        /// A C# implementation of DualUserAccess_ExactMatch1_MatchDept2
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DualUserAccess_ExactMatch1_MatchDept2 = 7,
        
        /// <summary>
        /// A C# implementation of TripleUserAccess_ExactMatch1_MatchDept2_MatchDept3
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TripleUserAccess_ExactMatch1_MatchDept2_MatchDept3 = 8,
        
        /// <summary>
        /// A C# implementation of DualUserAccess_ExactMatch1_ExactMatch2
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DualUserAccess_ExactMatch1_ExactMatch2 = 9,
        
        /// <summary>
        /// A C# implementation of TripleUserAccess_ExactMatch1_ExactMatch2_ExactMatch3
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TripleUserAccess_ExactMatch1_ExactMatch2_ExactMatch3 = 10,
    }
}
