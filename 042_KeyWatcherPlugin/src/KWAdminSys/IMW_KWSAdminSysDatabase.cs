namespace KeyWatcherPlugin.KWAdminSys {
    
    
    /// <summary>
    /// This is a semi auto-generated code file from a VisualStudio WCF reference using svcutil.exe. This has been altered to suit our needs.
    /// a VisualStudio WCF reference from C:\Program Files\MorseWatchman\WatchmanSuite\KeyWatcher Server\MW_AdminSys.WSDL using svcutil.exe&gt;
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="MorseWatchman", ConfigurationName="KWAdminSys.IMW_KWSAdminSysDatabase", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IMW_KWSAdminSysDatabase {
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/InitiateConnection", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/InitiateConnectionResponse")]
        bool InitiateConnection(string token);

        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/TerminateConnection", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/TerminateConnectionResponse", IsInitiating=false, IsTerminating=true)]
        void TerminateConnection(string token);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/KeepAlive", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/KeepAliveResponse", IsInitiating=false)]
        void KeepAlive();
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/GetLastError", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/GetLastErrorResponse", IsInitiating=false)]
        MW_Error GetLastError();
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/GetNextUserID", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/GetNextUserIDResponse", IsInitiating=false)]
        int GetNextUserID();
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/GetTopSignatures", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/GetTopSignaturesResponse", IsInitiating=false)]
        MW_TopSignature[] GetTopSignatures(int iCollectionType);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/StartGetList", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/StartGetListResponse", IsInitiating=false)]
        bool StartGetList(int iSiteID, int iCollectionType, int iID);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/ContinueGetList", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/ContinueGetListResponse", IsInitiating=false)]
        int ContinueGetList(int iCount, ref MW_DataContractCommon[] list);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/StopGetList", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/StopGetListResponse", IsInitiating=false)]
        bool StopGetList();
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/Find", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/FindResponse", IsInitiating=false)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(int[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyAccessType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.SKRType_Remove))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GrpReleaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifyTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Recurrence))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingBasicRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyAuthorization))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Group))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_OperationEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.TransactionObjectTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Department))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyRingGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.ReturnBoxSelectMethods))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingHistoryRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TimeRestriction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SiteInitialConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingLiveRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TopSignature[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.SKRType_Return))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Site))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Reservation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindIDInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyWatcherStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SystemUser))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Error))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CardAccessFormats))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.RemoveGUIMethods))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerSQLError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_AuthenticationPolicy[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_User))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Operation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Notification))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifySimpleTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Profile))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindNameInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerDB))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_EnumList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Biometric))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Permission))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SystemConfig))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ConfigType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifySimpleTrigger[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Alarm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_EnumEventList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_SiteCollectionTypesEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Note))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_AuthenticationPolicy))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Report))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_SystemCollectionTypesEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_EnumAlarmEventList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_DataContractCommon[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_UserSiteAccessList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TopSignature))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ScheduledReport))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Transaction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ConfigEmail))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Key))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerBusinessRuleError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingAuditRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyWatcher))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_DataContractCommon))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(base_object))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_String))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KWTAccessLevelType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MultiKeyLimitType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherStatusCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindByFieldInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_FindFldSearchTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ConfigTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ContinueOperationEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ContinueFindEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueStatusEnum))]
        object Find(int iSiteID, int iCollectionType, ref object iFindInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/ContinueFind", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/ContinueFindResponse", IsInitiating=false)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(int[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TopSignature[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ContinueOperationEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_DataContractCommon[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifySimpleTrigger[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_AuthenticationPolicy[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KWTAccessLevelType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MultiKeyLimitType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherStatusCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_OperationEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueStatusEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyRingGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Error))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ContinueFindEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_SystemCollectionTypesEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyAccessType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.SKRType_Remove))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GrpReleaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CardAccessFormats))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifyTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Permission))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Recurrence))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Notification))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.SKRType_Return))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(base_object))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.ReturnBoxSelectMethods))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingHistoryRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SiteInitialConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingLiveRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Reservation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindIDInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindNameInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerSQLError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyWatcherStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SystemUser))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Operation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ConfigEmail))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingBasicRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.TransactionObjectTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Note))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Site))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Profile))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Department))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Group))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Biometric))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Report))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TopSignature))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ScheduledReport))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Key))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Transaction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_AuthenticationPolicy))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_User))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SystemConfig))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_EnumList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Alarm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_String))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.RemoveGUIMethods))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TimeRestriction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyAuthorization))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifySimpleTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_DataContractCommon))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyWatcher))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindByFieldInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_FindFldSearchTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_UserSiteAccessList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerBusinessRuleError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingAuditRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_EnumAlarmEventList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_EnumEventList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_SiteCollectionTypesEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ConfigType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ConfigTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerDB))]
        int ContinueFind(int iCount, ref object[] list);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/StopFind", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/StopFindResponse", IsInitiating=false)]
        bool StopFind();
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/Add", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/AddResponse", IsInitiating=false)]
        bool Add(int iSiteID, int iCollectionType, ref MW_DataContractCommon record);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/Update", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/UpdateResponse", IsInitiating=false)]
        bool Update(int iSiteID, int iCollectionType, ref MW_DataContractCommon record);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/Delete", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/DeleteResponse", IsInitiating=false)]
        bool Delete(int iSiteID, int iCollectionType, int objID);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/AssignKeyWatcherToSite", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/AssignKeyWatcherToSiteResponse", IsInitiating=false)]
        bool AssignKeyWatcherToSite(int siteID, ref MW_KeyWatcher kw);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/UnassignKeyWatcherFromSite", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/UnassignKeyWatcherFromSiteResponse", IsInitiating=false)]
        bool UnassignKeyWatcherFromSite(int siteID, ref MW_KeyWatcher kw);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/StartOperation", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/StartOperationResponse", IsInitiating=false)]
        int StartOperation(int iOperationID, ref MW_Operation iOperationObj);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/ContinueOperation", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/ContinueOperationResponse", IsInitiating=false)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ContinueOperationEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_DataContractCommon[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifySimpleTrigger[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_AuthenticationPolicy[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TopSignature[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(int[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyAccessType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GrpReleaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_OperationEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CardAccessFormats))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifyTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Permission))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Recurrence))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SystemConfig))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Notification))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherStatusCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(base_object))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.ReturnBoxSelectMethods))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingHistoryRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SiteInitialConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingLiveRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Site))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Reservation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindIDInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyWatcherStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_SystemUser))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Error))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_String))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingAuditRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Transaction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.RemoveGUIMethods))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerSQLError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Key))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerBusinessRuleError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_User))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Operation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_UserSiteAccessList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyWatcher))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ConfigEmail))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ReportingBasicRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.TransactionObjectTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Note))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Profile))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Alarm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Report))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Group))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Biometric))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KWServerDB))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_EnumList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_SystemCollectionTypesEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KWTAccessLevelType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_EnumEventList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindNameInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyAuthorization))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TopSignature))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_EnumAlarmEventList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_TimeRestriction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ConfigType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ContinueFindEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.SKRType_Remove))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueStatusEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_Department))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_KeyRingGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_FindFldSearchTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_DataContractCommon))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MultiKeyLimitType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.SKRType_Return))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_AuthenticationPolicy))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ScheduledReport))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_SiteCollectionTypesEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_ConfigTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_NotifySimpleTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MW_FindByFieldInfo))]
        int ContinueOperation(int iOperationID, ref object iOperationData);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSysDatabase/StopOperation", ReplyAction="MorseWatchman/IMW_KWSAdminSysDatabase/StopOperationResponse", IsInitiating=false)]
        int StopOperation(int iOperationID);
    }

    /// <summary>
    /// This is a semi auto-generated code file from a VisualStudio WCF reference using svcutil.exe. This has been altered to suit our needs.
    /// a VisualStudio WCF reference from C:\Program Files\MorseWatchman\WatchmanSuite\KeyWatcher Server\MW_AdminSys.WSDL using svcutil.exe&gt;
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="KWTAccessLevelType", Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman")]
    public enum KWTAccessLevelType : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KWT_ACCESS_SITE_NO_ACCESS = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KWT_ACCESS_SITE_ADMIN = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KWT_ACCESS_SITE_MANAGER = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KWT_ACCESS_SITE_SUPERVISOR = 3,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KWT_ACCESS_SITE_USER = 4,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KWT_ACCESS_SITE_USER_REMOVE_RETURN_ONLY = 5,
    }

    /// <summary>
    /// This is a semi auto-generated code file from a VisualStudio WCF reference using svcutil.exe. This has been altered to suit our needs.
    /// a VisualStudio WCF reference from C:\Program Files\MorseWatchman\WatchmanSuite\KeyWatcher Server\MW_AdminSys.WSDL using svcutil.exe&gt;
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="KeyAccessType", Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman")]
    public enum KeyAccessType : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SingleUserAccess = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DualUserAccess = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TripleUserAccess = 2,
    }

    /// <summary>
    /// This is a semi auto-generated code file from a VisualStudio WCF reference using svcutil.exe. This has been altered to suit our needs.
    /// a VisualStudio WCF reference from C:\Program Files\MorseWatchman\WatchmanSuite\KeyWatcher Server\MW_AdminSys.WSDL using svcutil.exe&gt;
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="KeyWatcherStatusCodes", Namespace="MorseWatchman")]
    public enum KeyWatcherStatusCodes : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KW_Status_Unknown = -1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KW_Status_Offline = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KW_Status_Online = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KW_Status_Requires_Synch = 2,
    }

    /// <summary>
    /// This is a semi auto-generated code file from a VisualStudio WCF reference using svcutil.exe. This has been altered to suit our needs.
    /// a VisualStudio WCF reference from C:\Program Files\MorseWatchman\WatchmanSuite\KeyWatcher Server\MW_AdminSys.WSDL using svcutil.exe&gt;
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_ConfigTypes", Namespace="MorseWatchman")]
    public enum MW_ConfigTypes : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eCONFIG_EMAIL = 1,
    }

    /// <summary>
    /// This is a semi auto-generated code file from a VisualStudio WCF reference using svcutil.exe. This has been altered to suit our needs.
    /// a VisualStudio WCF reference from C:\Program Files\MorseWatchman\WatchmanSuite\KeyWatcher Server\MW_AdminSys.WSDL using svcutil.exe&gt;
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_ContinueFindEnum", Namespace="MorseWatchman")]
    public enum MW_ContinueFindEnum : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTINUE_MORE = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTINUE_FINSIHED = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTINUE_FAILED = 2,
    }

    /// <summary>
    /// This is a semi auto-generated code file from a VisualStudio WCF reference using svcutil.exe. This has been altered to suit our needs.
    /// a VisualStudio WCF reference from C:\Program Files\MorseWatchman\WatchmanSuite\KeyWatcher Server\MW_AdminSys.WSDL using svcutil.exe&gt;
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_ContinueOperationEnum", Namespace="MorseWatchman")]
    public enum MW_ContinueOperationEnum : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eOPERATION_UNDEFINED_STATE = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eOPERATION_STARTED = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eOPERATION_IN_PROGRESS = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eOPERATION_COMPLETE = 3,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eOPERATION_FAILED = 4,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        eOPERATION_ID_NOT_FOUND = 5,
    }
}
