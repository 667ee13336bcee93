namespace KeyWatcherPlugin.KWAdminSys
{
    [System.Serializable()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_FindIDInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_FindNameInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_FindByFieldInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_EnumAlarmEventList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_FindFldSearchTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_ContinueOperationEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueStatusEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_ContinueFindEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_SystemCollectionTypesEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MW_SiteCollectionTypesEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.KeyWatcherStatusCodes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_Permission))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_NotifyTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_Profile))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_SiteInitialConfiguration))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_Report))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_Note))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.TransactionObjectTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_NotifySimpleTrigger[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_NotifySimpleTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_Notification))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_OperationEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.SKRType_Remove))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.ReturnBoxSelectMethods))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.SKRType_Return))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCategories))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCodes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.KeyAccessType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.GrpReleaseType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.KWTAccessLevelType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.RemoveGUIMethods))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSite.MultiKeyLimitType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.CardAccessFormats))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_SystemConfig))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_String))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_ConfigTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_ConfigEmail))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_ConfigType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(int[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_DataContractCommon[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_TopSignature[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_TopSignature))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_Biometric))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_Alarm))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_Error))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_Department))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_KWServerDB))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_TimeRestriction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_SystemUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_KWServerSQLError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_KeyStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_KeyRingGroup))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_Operation")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_FindInfo))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_EnumEventList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.base_object))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_Group))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_EnumList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_DataContractCommon))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_KeyWatcherStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_Site))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_ReportingAuditRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_ReportingBasicRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_ScheduledReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_ReportingLiveRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_ReportingHistoryRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_Recurrence))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_Reservation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_Transaction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_UserSiteAccessList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_User))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_AuthenticationPolicy[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_KeyWatcher))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_KeyAuthorization))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_Key))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_AuthenticationPolicy))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_KWServerBusinessRuleError))]
    public class MW_Operation : KeyWatcherPlugin.KWAdminSys.MW_DataContractCommon
    {
        
        [System.Runtime.Serialization.OptionalField()]
        private int mOperCMDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private object mOperDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mOperIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mOperKWIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mOperNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mOperResultsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mOperSiteIDField;

        public MW_Operation()
        {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mOperCMD
        {
            get
            {
                return this.mOperCMDField;
            }
            set
            {
                if ((this.mOperCMDField.Equals(value) != true))
                {
                    this.mOperCMDField = value;
                    this.RaisePropertyChanged("mOperCMD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object mOperData
        {
            get
            {
                return this.mOperDataField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mOperDataField, value) != true))
                {
                    this.mOperDataField = value;
                    this.RaisePropertyChanged("mOperData");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mOperID
        {
            get
            {
                return this.mOperIDField;
            }
            set
            {
                if ((this.mOperIDField.Equals(value) != true))
                {
                    this.mOperIDField = value;
                    this.RaisePropertyChanged("mOperID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mOperKWID
        {
            get
            {
                return this.mOperKWIDField;
            }
            set
            {
                if ((this.mOperKWIDField.Equals(value) != true))
                {
                    this.mOperKWIDField = value;
                    this.RaisePropertyChanged("mOperKWID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mOperName
        {
            get
            {
                return this.mOperNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mOperNameField, value) != true))
                {
                    this.mOperNameField = value;
                    this.RaisePropertyChanged("mOperName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mOperResults
        {
            get
            {
                return this.mOperResultsField;
            }
            set
            {
                if ((this.mOperResultsField.Equals(value) != true))
                {
                    this.mOperResultsField = value;
                    this.RaisePropertyChanged("mOperResults");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mOperSiteID
        {
            get
            {
                return this.mOperSiteIDField;
            }
            set
            {
                if ((this.mOperSiteIDField.Equals(value) != true))
                {
                    this.mOperSiteIDField = value;
                    this.RaisePropertyChanged("mOperSiteID");
                }
            }
        }
    }
}
