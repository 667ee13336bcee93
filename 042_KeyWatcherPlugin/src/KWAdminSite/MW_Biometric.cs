namespace KeyWatcherPlugin.KWAdminSite {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Biometric", Namespace="DalleTo")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Vehicle))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.KWAlarmCategories))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TransSystem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KeyEx))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.ReturnBoxSelectMethods))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.RemoveGUIMethods))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.SKRType_Remove))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_AuthTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Note))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.SKRType_Return))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.GrpReleaseType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueFindEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_VehicleKey))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.KeyAccessType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MultiKeyLimitType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.ClientAccessLevelType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.KWTAccessLevelType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TopSignature))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_DataContractCommon[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(int[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_SiteCollectionTypesEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TopSignature[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigMultiInteger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigMultiString))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigString))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.CardAccessFormats))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCategories))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigEmail))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_FindByFieldInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_EnumAlarmEventList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_EnumList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_FindNameInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_FindIDInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_FindInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_EnumEventList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigInteger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigLong))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueStatusEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.KeyWatcherStatusCodes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.TransactionObjectTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigBoolean))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCodes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotificationViews))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotificationTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_IntegrationNotification))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigItemTypesEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_EffectiveStatesEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotificationOperations))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TransKey))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Field[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TransDBUpdate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TransAlarm))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TransDBCreate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TransDBDelete))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Field))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.ConfigCodes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.GUIBehaviorTargetStates))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ScheduledReportOperationFlags))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReservationActiveItemTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.KeyCheckTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_FormFieldMap))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotificationTriggerTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_RecurrenceEndTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.KWNoteTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.KWAlarmTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigSiteEmail))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_RecurrenceSubPatterns))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_RecurrencePatterns))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.RequestPeriods))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReportingBasicRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KeyWatcherStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReportingAuditRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_TimeRestriction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Transaction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Site))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Department))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Error))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Alarm))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ScheduledReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KWServerDB))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KeyWatcher))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KeyAuthorization))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_SystemUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KeyStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KWServerSQLError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Key))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_AuthenticationPolicy))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KWServerBusinessRuleError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_AuthenticationPolicy[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_UserSiteAccessList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_User))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_KeyRingGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotifyTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Permission))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotifySimpleTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Reservation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Notification))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Profile))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReservationActiveTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Report))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_SiteInitialConfiguration))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReportingLiveRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReportingHistoryRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_DataContractCommon))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Config))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.base_object))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Group))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotifySimpleTrigger[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigBinary))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_Recurrence))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigItemTypeAttribsEnum))]
    public class MW_Biometric : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] abFingerprintTemplate1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] abFingerprintTemplate2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool blTemplatesAddedLocallyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object[] mBlobField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] abFingerprintTemplate1 {
            get {
                return this.abFingerprintTemplate1Field;
            }
            set {
                if ((object.ReferenceEquals(this.abFingerprintTemplate1Field, value) != true)) {
                    this.abFingerprintTemplate1Field = value;
                    this.RaisePropertyChanged("abFingerprintTemplate1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] abFingerprintTemplate2 {
            get {
                return this.abFingerprintTemplate2Field;
            }
            set {
                if ((object.ReferenceEquals(this.abFingerprintTemplate2Field, value) != true)) {
                    this.abFingerprintTemplate2Field = value;
                    this.RaisePropertyChanged("abFingerprintTemplate2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool blTemplatesAddedLocally {
            get {
                return this.blTemplatesAddedLocallyField;
            }
            set {
                if ((this.blTemplatesAddedLocallyField.Equals(value) != true)) {
                    this.blTemplatesAddedLocallyField = value;
                    this.RaisePropertyChanged("blTemplatesAddedLocally");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object[] mBlob {
            get {
                return this.mBlobField;
            }
            set {
                if ((object.ReferenceEquals(this.mBlobField, value) != true)) {
                    this.mBlobField = value;
                    this.RaisePropertyChanged("mBlob");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mType {
            get {
                return this.mTypeField;
            }
            set {
                if ((this.mTypeField.Equals(value) != true)) {
                    this.mTypeField = value;
                    this.RaisePropertyChanged("mType");
                }
            }
        }
    }
}
