namespace KeyWatcherPlugin.KWSession {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// A C# implementation of IMW_KWSSession
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="KWSession.IMW_KWSSession", Namespace="MorseWatchman", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IMW_KWSSession {
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSSession/InitiateConnection", ReplyAction="MorseWatchman/IMW_KWSSession/InitiateConnectionResponse")]
        bool InitiateConnection(string iToken);
        
        [System.ServiceModel.OperationContractAttribute(IsTerminating=true, IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/TerminateConnection", ReplyAction="MorseWatchman/IMW_KWSSession/TerminateConnectionResponse")]
        void TerminateConnection(string iToken);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/Login", ReplyAction="MorseWatchman/IMW_KWSSession/LoginResponse")]
        bool Login(string iUserName, string iUserPassword);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/Logout", ReplyAction="MorseWatchman/IMW_KWSSession/LogoutResponse")]
        void Logout();
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/GetMyInfo", ReplyAction="MorseWatchman/IMW_KWSSession/GetMyInfoResponse")]
        MW_SystemUser GetMyInfo();
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/KeepAlive", ReplyAction="MorseWatchman/IMW_KWSSession/KeepAliveResponse")]
        void KeepAlive();
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/GetToken", ReplyAction="MorseWatchman/IMW_KWSSession/GetTokenResponse")]
        string GetToken();
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/GetServerVersion", ReplyAction="MorseWatchman/IMW_KWSSession/GetServerVersionResponse")]
        MW_InterfaceVersion GetServerVersion();
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/GetSystemStatus", ReplyAction="MorseWatchman/IMW_KWSSession/GetSystemStatusResponse")]
        MW_SystemStatus GetSystemStatus(int iObjNo);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/GetInterfaceVersions", ReplyAction="MorseWatchman/IMW_KWSSession/GetInterfaceVersionsResponse")]
        MW_InterfaceVersion[] GetInterfaceVersions();
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/SystemCollectionLimits", ReplyAction="MorseWatchman/IMW_KWSSession/SystemCollectionLimitsResponse")]
        MW_SystemCollectionLimits SystemCollectionLimits();
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/GetLastError", ReplyAction="MorseWatchman/IMW_KWSSession/GetLastErrorResponse")]
        MW_Error GetLastError();
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/Find", ReplyAction="MorseWatchman/IMW_KWSSession/FindResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SiteInitialConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingHistoryRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Reservation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Report))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifyTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Permission))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Profile))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Recurrence))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerBusinessRuleError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_AuthenticationPolicy))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_AuthenticationPolicy[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Transaction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ScheduledReport))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Site))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyWatcherStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifySimpleTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ReportLiveTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ReportAuditTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ReportCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ReportListTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(int[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ErrorCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_DataContractCommon[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Note))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifySimpleTrigger[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Notification))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_InterfaceVersion))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SystemCollectionLimits))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_InterfaceVersion[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SystemStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_User))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_RptObjs))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_RptLive))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_RptLiveKeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingLiveRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SystemUser))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingAuditRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingBasicRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ContinueFindEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SessionCollectionTypesEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ErrorCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindIDInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ContinueStatusEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindNameInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_DataContractCommon))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TimeRestriction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerSQLError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyWatcher))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_UserSiteAccessList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Key))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyAuthorization))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerDB))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyRingGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(base_object))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Group))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Error))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Alarm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Biometric))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Department))]
        object Find(int iSiteID, int iCollectionType, ref object iFindInfo);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/ContinueFind", ReplyAction="MorseWatchman/IMW_KWSSession/ContinueFindResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(base_object))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Group))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyRingGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingAuditRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SystemUser))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_DataContractCommon))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Error))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerDB))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerSQLError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Department))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Biometric))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Alarm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindIDInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindNameInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SystemStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SessionCollectionTypesEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ContinueStatusEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_RptObjs))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingLiveRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingBasicRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ContinueFindEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_RptLiveKeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_RptLive))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Report))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SiteInitialConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Permission))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Profile))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingHistoryRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ScheduledReport))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Site))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Reservation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Recurrence))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifyTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Note))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifySimpleTrigger[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_InterfaceVersion))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(int[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Notification))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifySimpleTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ErrorCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ErrorCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyWatcherStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SystemCollectionLimits))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Key))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ReportCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_DataContractCommon[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyWatcher))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TimeRestriction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyAuthorization))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_InterfaceVersion[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_UserSiteAccessList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_AuthenticationPolicy))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_AuthenticationPolicy[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Transaction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerBusinessRuleError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_User))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ReportAuditTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ReportListTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ReportLiveTypes))]
        int ContinueFind(int iCount, ref object[] iList);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/StopFind", ReplyAction="MorseWatchman/IMW_KWSSession/StopFindResponse")]
        bool StopFind();
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/StartGetList", ReplyAction="MorseWatchman/IMW_KWSSession/StartGetListResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerDB))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Alarm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ErrorCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerSQLError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Biometric))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyRingGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Group))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Department))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Error))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_User))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_UserSiteAccessList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_AuthenticationPolicy))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_AuthenticationPolicy[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Key))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TimeRestriction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyAuthorization))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyWatcher))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ErrorCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ContinueStatusEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindNameInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_RptLiveKeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ContinueFindEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SessionCollectionTypesEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindIDInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_DataContractCommon))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SystemUser))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(int[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(base_object))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingAuditRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_RptObjs))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_RptLive))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingBasicRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingLiveRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerBusinessRuleError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ReportListTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ReportLiveTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Notification))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifySimpleTrigger[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Note))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_InterfaceVersion))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ReportCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_DataContractCommon[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SystemCollectionLimits))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SystemStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ReportAuditTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_InterfaceVersion[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifySimpleTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Site))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ScheduledReport))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Recurrence))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Permission))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Transaction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyWatcherStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Reservation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifyTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Profile))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Report))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingHistoryRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SiteInitialConfiguration))]
        bool StartGetList(int iSiteID, int iCollectionType, ref object iListInfo);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/ContinueGetList", ReplyAction="MorseWatchman/IMW_KWSSession/ContinueGetListResponse")]
        int ContinueGetList(int iCount, ref MW_DataContractCommon[] iList);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/StopGetList", ReplyAction="MorseWatchman/IMW_KWSSession/StopGetListResponse")]
        bool StopGetList();
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/Add", ReplyAction="MorseWatchman/IMW_KWSSession/AddResponse")]
        bool Add(int iSiteID, int iCollectionType, ref MW_DataContractCommon iRecord);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/Update", ReplyAction="MorseWatchman/IMW_KWSSession/UpdateResponse")]
        bool Update(int iSiteID, int iCollectionType, ref MW_DataContractCommon iRecord);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="MorseWatchman/IMW_KWSSession/Delete", ReplyAction="MorseWatchman/IMW_KWSSession/DeleteResponse")]
        bool Delete(int iSiteID, int iCollectionType, int iObjID);
    }
    
    /// <summary>
    /// A C# implementation of MW_ContinueFindEnum
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_ContinueFindEnum")]
    public enum MW_ContinueFindEnum : int {
        
        /// <summary>
        /// A C# implementation of CONTINUE_MORE
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTINUE_MORE = 0,
        
        /// <summary>
        /// A C# implementation of CONTINUE_FINSIHED
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTINUE_FINSIHED = 1,
        
        /// <summary>
        /// A C# implementation of CONTINUE_FAILED
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTINUE_FAILED = 2,
    }
    
    /// <summary>
    /// A C# implementation of MW_ContinueStatusEnum
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_ContinueStatusEnum")]
    public enum MW_ContinueStatusEnum : int {
        
        /// <summary>
        /// A C# implementation of CONTINUE_MORE
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTINUE_MORE = 0,
        
        /// <summary>
        /// A C# implementation of CONTINUE_FINSIHED
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTINUE_FINSIHED = 1,
        
        /// <summary>
        /// A C# implementation of CONTINUE_FAILED
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTINUE_FAILED = 2,
    }
    
    /// <summary>
    /// A C# implementation of MW_ErrorCategories
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman", Name="MW_ErrorCategories")]
    public enum MW_ErrorCategories : int {
        
        /// <summary>
        /// A C# implementation of eUNCATEGORIZED
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eUNCATEGORIZED = 0,
        
        /// <summary>
        /// A C# implementation of eKW
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eKW = 1,
        
        /// <summary>
        /// A C# implementation of eKW_EXCEPTION
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eKW_EXCEPTION = 2,
        
        /// <summary>
        /// A C# implementation of eDB
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB = 3,
        
        /// <summary>
        /// A C# implementation of eDB_EXCEPTION
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eDB_EXCEPTION = 4,
        
        /// <summary>
        /// A C# implementation of eSVR
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eSVR = 5,
        
        /// <summary>
        /// A C# implementation of eSVR_EXCEPTION
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eSVR_EXCEPTION = 6,
        
        /// <summary>
        /// A C# implementation of eSQL_EXCEPTION
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eSQL_EXCEPTION = 7,
        
        /// <summary>
        /// A C# implementation of eBUSINESS_RULES_VIOLATION
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eBUSINESS_RULES_VIOLATION = 8,
        
        /// <summary>
        /// A C# implementation of eSQL_TYPES
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eSQL_TYPES = 9,
        
        /// <summary>
        /// A C# implementation of eCLIENT
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eCLIENT = 10,
        
        /// <summary>
        /// A C# implementation of eCLIENT_EXCEPTION
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eCLIENT_EXCEPTION = 11,
    }
}
