namespace KeyWatcherPlugin.KWReporting {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="KWReporting.IMW_KWSReporting", Namespace="MorseWatchman", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IMW_KWSReporting {
        
        [System.ServiceModel.OperationContractAttribute(ReplyAction="MorseWatchman/IMW_KWSReporting/InitiateConnectionResponse", Action="MorseWatchman/IMW_KWSReporting/InitiateConnection")]
        bool InitiateConnection(string iToken);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, IsTerminating=true, ReplyAction="MorseWatchman/IMW_KWSReporting/TerminateConnectionResponse", Action="MorseWatchman/IMW_KWSReporting/TerminateConnection")]
        void TerminateConnection(string iToken);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, ReplyAction="MorseWatchman/IMW_KWSReporting/KeepAliveResponse", Action="MorseWatchman/IMW_KWSReporting/KeepAlive")]
        void KeepAlive();
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, ReplyAction="MorseWatchman/IMW_KWSReporting/GetLastErrorResponse", Action="MorseWatchman/IMW_KWSReporting/GetLastError")]
        MW_Error GetLastError();
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, ReplyAction="MorseWatchman/IMW_KWSReporting/StartReportRequestResponse", Action="MorseWatchman/IMW_KWSReporting/StartReportRequest")]
        bool StartReportRequest(MW_ReportingBasicRequest iRptRequest);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, ReplyAction="MorseWatchman/IMW_KWSReporting/ContinueReportRequestResponse", Action="MorseWatchman/IMW_KWSReporting/ContinueReportRequest")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SKRType_Return))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SKRErrorCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SKRType_Remove))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(int[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyWatcherStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.ReportHistoryTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportLiveTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportListTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportAuditTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Reservation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ReportOrderByItems))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestPeriods))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KWEventCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.KWEventCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Notification))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifyTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifySimpleTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifySimpleTrigger[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Note))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FilterList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FilterSimple[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_VehicleKey))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Vehicle))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Recurrence))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingLiveRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Site))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ScheduledReport))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingHistoryRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Profile))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Permission))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SiteInitialConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Report))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Field))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransDBDelete))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransDBUpdate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Field[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransDBCreate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_RptObjs))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Transaction[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_RptLiveKeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_RptLive))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueStatusEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindIDInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.KeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueFindEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransSystem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransKey))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindNameInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransUndefined))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Key))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyAuthorization))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyWatcher))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_AuthenticationPolicy[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_User))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_UserSiteAccessList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SystemUser))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerDB))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Alarm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Biometric))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TimeRestriction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerSQLError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_AuthenticationPolicy))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Transaction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_DataContractCommon))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(base_object))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FilterSimple))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransAlarm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Group))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingBasicRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingAuditRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerBusinessRuleError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyRingGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Error))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Department))]
        int ContinueReportRequest(ref int iCount, ref object[] iRecords);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, ReplyAction="MorseWatchman/IMW_KWSReporting/StopReportRequestResponse", Action="MorseWatchman/IMW_KWSReporting/StopReportRequest")]
        bool StopReportRequest();
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, ReplyAction="MorseWatchman/IMW_KWSReporting/FindResponse", Action="MorseWatchman/IMW_KWSReporting/Find")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueFindEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueStatusEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FilterSimple[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_RptLiveKeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindIDInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransUndefined))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransSystem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindNameInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifySimpleTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Notification))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Permission))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifyTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifySimpleTrigger[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Vehicle))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FilterList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Note))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_VehicleKey))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportAuditTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportListTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(int[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SKRType_Remove))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SKRErrorCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SKRType_Return))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Field[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Field))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransKey))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransDBUpdate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransDBDelete))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_RptObjs))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Transaction[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransDBCreate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_RptLive))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Profile))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Alarm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerDB))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Department))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Biometric))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerSQLError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SystemUser))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyWatcher))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TimeRestriction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransAlarm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Transaction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FilterSimple))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_DataContractCommon))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyRingGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Error))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(base_object))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Group))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ScheduledReport))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Recurrence))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyWatcherStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Site))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Reservation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SiteInitialConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Report))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingLiveRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingHistoryRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_UserSiteAccessList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_User))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyAuthorization))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Key))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_AuthenticationPolicy[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingAuditRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingBasicRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_AuthenticationPolicy))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerBusinessRuleError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.ReportHistoryTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.KeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportLiveTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ReportOrderByItems))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestPeriods))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.KWEventCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KWEventCategories))]
        object Find(int iSiteID, int iCollectionType, ref object iFindInfo);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, ReplyAction="MorseWatchman/IMW_KWSReporting/ContinueFindResponse", Action="MorseWatchman/IMW_KWSReporting/ContinueFind")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransUndefined))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransSystem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindNameInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransKey))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Field))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransDBDelete))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransDBUpdate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Field[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindIDInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_VehicleKey))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Vehicle))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifySimpleTrigger[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Note))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FilterList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueFindEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueStatusEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FilterSimple[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.KeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransDBCreate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ReportOrderByItems))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KWEventCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SKRErrorCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestPeriods))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.KWEventCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportLiveTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportAuditTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.ReportHistoryTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SKRType_Remove))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_RptObjs))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Transaction[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_RptLiveKeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_RptLive))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(int[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SKRType_Return))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Notification))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerDB))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerSQLError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Alarm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Department))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Biometric))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyWatcher))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyAuthorization))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SystemUser))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TimeRestriction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Transaction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_DataContractCommon))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FilterSimple))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TransAlarm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyRingGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Error))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Group))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportListTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(base_object))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Key))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingHistoryRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SiteInitialConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingLiveRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Recurrence))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Reservation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifySimpleTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifyTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Permission))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Report))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Profile))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_AuthenticationPolicy))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerBusinessRuleError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_AuthenticationPolicy[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_UserSiteAccessList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_User))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyWatcherStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Site))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ScheduledReport))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingBasicRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingAuditRequest))]
        int ContinueFind(int iCount, ref object[] iList);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, ReplyAction="MorseWatchman/IMW_KWSReporting/StopFindResponse", Action="MorseWatchman/IMW_KWSReporting/StopFind")]
        bool StopFind();
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, ReplyAction="MorseWatchman/IMW_KWSReporting/GetTransactionStartKeyResponse", Action="MorseWatchman/IMW_KWSReporting/GetTransactionStartKey")]
        int GetTransactionStartKey(int iSiteID);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, ReplyAction="MorseWatchman/IMW_KWSReporting/GetTransactionsResponse", Action="MorseWatchman/IMW_KWSReporting/GetTransactions")]
        MW_Transaction[] GetTransactions(int iSiteID, int iLastID, int iCountRequested);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="KWEventCategories", Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman")]
    public enum KWEventCategories : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_undefined = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_USER_LOGON = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_KEY_REMOVALS = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_KEY_RETURNS = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_KEY_ALARMS = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_DB_SYSTEM = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_DB_SITE = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_SYSTEM_ALARMS = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_ALARM_CANCELS = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_DB_USER = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_DB_KEY = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_DB_GROUP = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_DB_TR = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_DB_SYNC = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_INFO_WARN = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_TIMEDATE = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_REBOOTS = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_DB_DEPARTMENT = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_DB_PROFILE = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_DB_RESERVATION = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_KEY_ALARMS_REMOVALS = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_KEY_ALARMS_RETURNS = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_KEY_WARNINGS = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_INFORMATION = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EVENT_CAT_DB = 24,
    }
}
