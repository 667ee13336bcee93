#pragma warning disable 1591

namespace KeyWatcherPlugin.KWAdminSite {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="MorseWatchman", ConfigurationName="KWAdminSite.IMW_KWSAdminSiteDatabase", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IMW_KWSAdminSiteDatabase {
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSiteDatabase/InitiateConnection", ReplyAction="MorseWatchman/IMW_KWSAdminSiteDatabase/InitiateConnectionResponse")]
        bool InitiateConnection(string iToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSiteDatabase/TerminateConnection", ReplyAction="MorseWatchman/IMW_KWSAdminSiteDatabase/TerminateConnectionResponse", IsInitiating=false, IsTerminating=true)]
        void TerminateConnection(string iToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSiteDatabase/KeepAlive", ReplyAction="MorseWatchman/IMW_KWSAdminSiteDatabase/KeepAliveResponse", IsInitiating=false)]
        void KeepAlive();
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSiteDatabase/GetLastError", ReplyAction="MorseWatchman/IMW_KWSAdminSiteDatabase/GetLastErrorResponse", IsInitiating=false)]
        MW_Error GetLastError();
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSiteDatabase/GetTopSignatures", ReplyAction="MorseWatchman/IMW_KWSAdminSiteDatabase/GetTopSignaturesResponse", IsInitiating=false)]
        MW_TopSignature[] GetTopSignatures(int iSiteID, int iCollectionType);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSiteDatabase/CancelAlarm", ReplyAction="MorseWatchman/IMW_KWSAdminSiteDatabase/CancelAlarmResponse", IsInitiating=false)]
        bool CancelAlarm(ref int iSiteID, ref MW_Alarm iAlarm);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSiteDatabase/StartGetList", ReplyAction="MorseWatchman/IMW_KWSAdminSiteDatabase/StartGetListResponse", IsInitiating=false)]
        bool StartGetList(int iSiteID, int iCollectionType, int iID);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSiteDatabase/ContinueGetList", ReplyAction="MorseWatchman/IMW_KWSAdminSiteDatabase/ContinueGetListResponse", IsInitiating=false)]
        int ContinueGetList(int iCount, ref MW_DataContractCommon[] iList);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSiteDatabase/StopGetList", ReplyAction="MorseWatchman/IMW_KWSAdminSiteDatabase/StopGetListResponse", IsInitiating=false)]
        bool StopGetList();
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSiteDatabase/Find", ReplyAction="MorseWatchman/IMW_KWSAdminSiteDatabase/FindResponse", IsInitiating=false)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigEmail))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigSiteEmail))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigMultiString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.ConfigCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_EffectiveStatesEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotificationOperations))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigItemTypesEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigMultiInteger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.KeyWatcherStatusCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_EnumEventList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_EnumList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.TransactionObjectTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigLong))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigInteger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigBoolean))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.SKRType_Return))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.SKRType_Remove))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.ReturnBoxSelectMethods))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.KWAlarmCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.RequestPeriods))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.KWNoteTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.KWAlarmTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.KeyAccessType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.GrpReleaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TimeRestriction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.KWTAccessLevelType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.RemoveGUIMethods))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MultiKeyLimitType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.ClientAccessLevelType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_RecurrencePatterns))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.KeyCheckTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_FormFieldMap))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.CardAccessFormats))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReservationActiveTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_RecurrenceEndTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_RecurrenceSubPatterns))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReservationActiveItemTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotificationTriggerTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.GUIBehaviorTargetStates))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ScheduledReportOperationFlags))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_UserSiteAccessList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_User))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_AuthenticationPolicy[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Key))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_SystemUser))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KeyWatcher))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KeyAuthorization))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReportingBasicRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KeyWatcherStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Site))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReportingAuditRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_AuthenticationPolicy))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KWServerBusinessRuleError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Transaction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_DataContractCommon))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.base_object))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Group))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Config))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigItemTypeAttribsEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigBinary))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Alarm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KWServerDB))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KWServerSQLError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Biometric))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KeyRingGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Error))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Department))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TransAlarm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TransDBUpdate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Field[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TransSystem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KeyEx))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_VehicleKey))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Vehicle))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_IntegrationNotification))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotificationTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotificationViews))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TransKey))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Field))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TransDBDelete))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TransDBCreate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_AuthTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReportingHistoryRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_SiteInitialConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Report))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReportingLiveRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ScheduledReport))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Recurrence))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Reservation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Notification))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotifySimpleTrigger[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Note))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotifySimpleTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Profile))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Permission))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotifyTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_FindInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(int[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_EnumAlarmEventList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_FindByFieldInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TopSignature[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TopSignature))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_DataContractCommon[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_SiteCollectionTypesEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueStatusEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_FindIDInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_FindNameInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueFindEnum))]
        object Find(int iSiteID, int iCollectionType, ref object iFindInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSiteDatabase/ContinueFind", ReplyAction="MorseWatchman/IMW_KWSAdminSiteDatabase/ContinueFindResponse", IsInitiating=false)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigEmail))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigSiteEmail))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigMultiString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.ConfigCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_EffectiveStatesEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotificationOperations))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigItemTypesEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigMultiInteger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.KeyWatcherStatusCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_EnumEventList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_EnumList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.TransactionObjectTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigLong))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigInteger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigBoolean))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.SKRType_Return))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.SKRType_Remove))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.ReturnBoxSelectMethods))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.KWAlarmCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.RequestPeriods))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.KWNoteTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.KWAlarmTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.KeyAccessType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.GrpReleaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TimeRestriction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.KWTAccessLevelType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.RemoveGUIMethods))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MultiKeyLimitType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.ClientAccessLevelType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_RecurrencePatterns))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCodes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.KeyCheckTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_FormFieldMap))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCategories))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.CardAccessFormats))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReservationActiveTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_RecurrenceEndTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_RecurrenceSubPatterns))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReservationActiveItemTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotificationTriggerTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.GUIBehaviorTargetStates))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ScheduledReportOperationFlags))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_UserSiteAccessList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_User))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_AuthenticationPolicy[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Key))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_SystemUser))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KeyWatcher))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KeyAuthorization))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReportingBasicRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KeyWatcherStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Site))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReportingAuditRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_AuthenticationPolicy))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KWServerBusinessRuleError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Transaction))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KeyStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_DataContractCommon))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.base_object))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Group))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Config))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigItemTypeAttribsEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigBinary))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Alarm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KWServerDB))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KWServerSQLError))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Biometric))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KeyRingGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Error))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Department))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TransAlarm))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TransDBUpdate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Field[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TransSystem))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KeyEx))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_VehicleKey))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Vehicle))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_IntegrationNotification))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotificationTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotificationViews))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TransKey))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Field))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TransDBDelete))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TransDBCreate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_AuthTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReportingHistoryRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_SiteInitialConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Report))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReportingLiveRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ScheduledReport))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Recurrence))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Reservation))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Notification))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotifySimpleTrigger[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Note))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotifySimpleTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Profile))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Permission))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotifyTrigger))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_FindInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(int[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_EnumAlarmEventList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_FindByFieldInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TopSignature[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TopSignature))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_DataContractCommon[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_SiteCollectionTypesEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueStatusEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_FindIDInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_FindNameInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueFindEnum))]
        int ContinueFind(int iCount, ref object[] iList);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSiteDatabase/StopFind", ReplyAction="MorseWatchman/IMW_KWSAdminSiteDatabase/StopFindResponse", IsInitiating=false)]
        bool StopFind();
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSiteDatabase/Add", ReplyAction="MorseWatchman/IMW_KWSAdminSiteDatabase/AddResponse", IsInitiating=false)]
        bool Add(int iSiteID, int iCollectionType, ref MW_DataContractCommon iRecord);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSiteDatabase/Update", ReplyAction="MorseWatchman/IMW_KWSAdminSiteDatabase/UpdateResponse", IsInitiating=false)]
        bool Update(int iSiteID, int iCollectionType, ref MW_DataContractCommon iRecord);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSiteDatabase/Delete", ReplyAction="MorseWatchman/IMW_KWSAdminSiteDatabase/DeleteResponse", IsInitiating=false)]
        bool Delete(int iSiteID, int iCollectionType, int iObjID);
        
        [System.ServiceModel.OperationContractAttribute(Action="MorseWatchman/IMW_KWSAdminSiteDatabase/RequestKeyWatcherSynch", ReplyAction="MorseWatchman/IMW_KWSAdminSiteDatabase/RequestKeyWatcherSynchResponse", IsInitiating=false)]
        int RequestKeyWatcherSynch(int iSiteID, int[] iKeyWatcherIDs);
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="KWAlarmCategories", Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman")]
    public enum KWAlarmCategories : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All_Alarms = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OverDueKey = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IllegalEntry = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProblemKey = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoorLeftOpen = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ACPowerLoss = 5,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ShortedKey = 6,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidKey = 7,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IllegalAccess = 8,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BoxPowerLoss = 9,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BoxBatteryProb = 10,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CommunicationsProblem = 11,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserAlarms = 12,
    }
}

#pragma warning restore 1591
