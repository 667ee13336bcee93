namespace KeyWatcherPlugin.KWSession {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_SystemCollectionLimits", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(base_object))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Alarm))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_AuthenticationPolicy))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_AuthenticationPolicy[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Biometric))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ContinueFindEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ContinueStatusEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_DataContractCommon))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_DataContractCommon[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Department))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Error))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ErrorCategories))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ErrorCodes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FindIDInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FindInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FindNameInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Group))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_InterfaceVersion))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_InterfaceVersion[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Key))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyAuthorization))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyRingGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyWatcher))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyWatcherStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerBusinessRuleError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerDB))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerSQLError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Note))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Notification))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_NotifySimpleTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_NotifySimpleTrigger[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_NotifyTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Permission))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Profile))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Recurrence))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Report))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ReportingAuditRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ReportingBasicRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ReportingHistoryRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ReportingLiveRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_RptLive))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_RptLiveKeyStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_RptObjs))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Reservation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ScheduledReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Site))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_SiteInitialConfiguration))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_SystemStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_SystemUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TimeRestriction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Transaction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_User))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_UserSiteAccessList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReportAuditTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReportCategories))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReportLiveTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReportListTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_SessionCollectionTypesEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(int[]))]
    public class MW_SystemCollectionLimits : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int g_MAX_KW_IN_SITESField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int g_MAX_SITESField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int gc_MAX_DEPARTMENTSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object gc_MAX_DEPARTMENT_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int gc_MAX_GROUPSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object gc_MAX_GROUP_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int gc_MAX_GROUP_KEYSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int gc_MAX_KEYSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object gc_MAX_KEY_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int gc_MAX_KW_IN_SITESField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int gc_MAX_PERMISSIONSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object gc_MAX_PERMISSION_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int gc_MAX_PROFILESField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object gc_MAX_PROFILE_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object gc_MAX_RESERVATION_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int gc_MAX_SITESField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int gc_MAX_TIME_RESTRICTIONSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object gc_MAX_TIME_RESTRICTION_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int gc_MAX_USERSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object gc_MAX_USER_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object gc_MIN_DEPARTMENT_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object gc_MIN_GROUP_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object gc_MIN_KEY_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object gc_MIN_PERMISSION_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object gc_MIN_PROFILE_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object gc_MIN_RESERVATION_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object gc_MIN_TIME_RESTRICTION_IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object gc_MIN_USER_IDField;
        
        public MW_SystemCollectionLimits() {
        }
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int g_MAX_KW_IN_SITES {
            get {
                return this.g_MAX_KW_IN_SITESField;
            }
            set {
                if ((this.g_MAX_KW_IN_SITESField.Equals(value) != true)) {
                    this.g_MAX_KW_IN_SITESField = value;
                    this.RaisePropertyChanged("g_MAX_KW_IN_SITES");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int g_MAX_SITES {
            get {
                return this.g_MAX_SITESField;
            }
            set {
                if ((this.g_MAX_SITESField.Equals(value) != true)) {
                    this.g_MAX_SITESField = value;
                    this.RaisePropertyChanged("g_MAX_SITES");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int gc_MAX_DEPARTMENTS {
            get {
                return this.gc_MAX_DEPARTMENTSField;
            }
            set {
                if ((this.gc_MAX_DEPARTMENTSField.Equals(value) != true)) {
                    this.gc_MAX_DEPARTMENTSField = value;
                    this.RaisePropertyChanged("gc_MAX_DEPARTMENTS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object gc_MAX_DEPARTMENT_ID {
            get {
                return this.gc_MAX_DEPARTMENT_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.gc_MAX_DEPARTMENT_IDField, value) != true)) {
                    this.gc_MAX_DEPARTMENT_IDField = value;
                    this.RaisePropertyChanged("gc_MAX_DEPARTMENT_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int gc_MAX_GROUPS {
            get {
                return this.gc_MAX_GROUPSField;
            }
            set {
                if ((this.gc_MAX_GROUPSField.Equals(value) != true)) {
                    this.gc_MAX_GROUPSField = value;
                    this.RaisePropertyChanged("gc_MAX_GROUPS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object gc_MAX_GROUP_ID {
            get {
                return this.gc_MAX_GROUP_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.gc_MAX_GROUP_IDField, value) != true)) {
                    this.gc_MAX_GROUP_IDField = value;
                    this.RaisePropertyChanged("gc_MAX_GROUP_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int gc_MAX_GROUP_KEYS {
            get {
                return this.gc_MAX_GROUP_KEYSField;
            }
            set {
                if ((this.gc_MAX_GROUP_KEYSField.Equals(value) != true)) {
                    this.gc_MAX_GROUP_KEYSField = value;
                    this.RaisePropertyChanged("gc_MAX_GROUP_KEYS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int gc_MAX_KEYS {
            get {
                return this.gc_MAX_KEYSField;
            }
            set {
                if ((this.gc_MAX_KEYSField.Equals(value) != true)) {
                    this.gc_MAX_KEYSField = value;
                    this.RaisePropertyChanged("gc_MAX_KEYS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object gc_MAX_KEY_ID {
            get {
                return this.gc_MAX_KEY_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.gc_MAX_KEY_IDField, value) != true)) {
                    this.gc_MAX_KEY_IDField = value;
                    this.RaisePropertyChanged("gc_MAX_KEY_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int gc_MAX_KW_IN_SITES {
            get {
                return this.gc_MAX_KW_IN_SITESField;
            }
            set {
                if ((this.gc_MAX_KW_IN_SITESField.Equals(value) != true)) {
                    this.gc_MAX_KW_IN_SITESField = value;
                    this.RaisePropertyChanged("gc_MAX_KW_IN_SITES");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int gc_MAX_PERMISSIONS {
            get {
                return this.gc_MAX_PERMISSIONSField;
            }
            set {
                if ((this.gc_MAX_PERMISSIONSField.Equals(value) != true)) {
                    this.gc_MAX_PERMISSIONSField = value;
                    this.RaisePropertyChanged("gc_MAX_PERMISSIONS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object gc_MAX_PERMISSION_ID {
            get {
                return this.gc_MAX_PERMISSION_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.gc_MAX_PERMISSION_IDField, value) != true)) {
                    this.gc_MAX_PERMISSION_IDField = value;
                    this.RaisePropertyChanged("gc_MAX_PERMISSION_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int gc_MAX_PROFILES {
            get {
                return this.gc_MAX_PROFILESField;
            }
            set {
                if ((this.gc_MAX_PROFILESField.Equals(value) != true)) {
                    this.gc_MAX_PROFILESField = value;
                    this.RaisePropertyChanged("gc_MAX_PROFILES");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object gc_MAX_PROFILE_ID {
            get {
                return this.gc_MAX_PROFILE_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.gc_MAX_PROFILE_IDField, value) != true)) {
                    this.gc_MAX_PROFILE_IDField = value;
                    this.RaisePropertyChanged("gc_MAX_PROFILE_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object gc_MAX_RESERVATION_ID {
            get {
                return this.gc_MAX_RESERVATION_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.gc_MAX_RESERVATION_IDField, value) != true)) {
                    this.gc_MAX_RESERVATION_IDField = value;
                    this.RaisePropertyChanged("gc_MAX_RESERVATION_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int gc_MAX_SITES {
            get {
                return this.gc_MAX_SITESField;
            }
            set {
                if ((this.gc_MAX_SITESField.Equals(value) != true)) {
                    this.gc_MAX_SITESField = value;
                    this.RaisePropertyChanged("gc_MAX_SITES");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int gc_MAX_TIME_RESTRICTIONS {
            get {
                return this.gc_MAX_TIME_RESTRICTIONSField;
            }
            set {
                if ((this.gc_MAX_TIME_RESTRICTIONSField.Equals(value) != true)) {
                    this.gc_MAX_TIME_RESTRICTIONSField = value;
                    this.RaisePropertyChanged("gc_MAX_TIME_RESTRICTIONS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object gc_MAX_TIME_RESTRICTION_ID {
            get {
                return this.gc_MAX_TIME_RESTRICTION_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.gc_MAX_TIME_RESTRICTION_IDField, value) != true)) {
                    this.gc_MAX_TIME_RESTRICTION_IDField = value;
                    this.RaisePropertyChanged("gc_MAX_TIME_RESTRICTION_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int gc_MAX_USERS {
            get {
                return this.gc_MAX_USERSField;
            }
            set {
                if ((this.gc_MAX_USERSField.Equals(value) != true)) {
                    this.gc_MAX_USERSField = value;
                    this.RaisePropertyChanged("gc_MAX_USERS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object gc_MAX_USER_ID {
            get {
                return this.gc_MAX_USER_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.gc_MAX_USER_IDField, value) != true)) {
                    this.gc_MAX_USER_IDField = value;
                    this.RaisePropertyChanged("gc_MAX_USER_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object gc_MIN_DEPARTMENT_ID {
            get {
                return this.gc_MIN_DEPARTMENT_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.gc_MIN_DEPARTMENT_IDField, value) != true)) {
                    this.gc_MIN_DEPARTMENT_IDField = value;
                    this.RaisePropertyChanged("gc_MIN_DEPARTMENT_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object gc_MIN_GROUP_ID {
            get {
                return this.gc_MIN_GROUP_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.gc_MIN_GROUP_IDField, value) != true)) {
                    this.gc_MIN_GROUP_IDField = value;
                    this.RaisePropertyChanged("gc_MIN_GROUP_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object gc_MIN_KEY_ID {
            get {
                return this.gc_MIN_KEY_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.gc_MIN_KEY_IDField, value) != true)) {
                    this.gc_MIN_KEY_IDField = value;
                    this.RaisePropertyChanged("gc_MIN_KEY_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object gc_MIN_PERMISSION_ID {
            get {
                return this.gc_MIN_PERMISSION_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.gc_MIN_PERMISSION_IDField, value) != true)) {
                    this.gc_MIN_PERMISSION_IDField = value;
                    this.RaisePropertyChanged("gc_MIN_PERMISSION_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object gc_MIN_PROFILE_ID {
            get {
                return this.gc_MIN_PROFILE_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.gc_MIN_PROFILE_IDField, value) != true)) {
                    this.gc_MIN_PROFILE_IDField = value;
                    this.RaisePropertyChanged("gc_MIN_PROFILE_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object gc_MIN_RESERVATION_ID {
            get {
                return this.gc_MIN_RESERVATION_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.gc_MIN_RESERVATION_IDField, value) != true)) {
                    this.gc_MIN_RESERVATION_IDField = value;
                    this.RaisePropertyChanged("gc_MIN_RESERVATION_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object gc_MIN_TIME_RESTRICTION_ID {
            get {
                return this.gc_MIN_TIME_RESTRICTION_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.gc_MIN_TIME_RESTRICTION_IDField, value) != true)) {
                    this.gc_MIN_TIME_RESTRICTION_IDField = value;
                    this.RaisePropertyChanged("gc_MIN_TIME_RESTRICTION_ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object gc_MIN_USER_ID {
            get {
                return this.gc_MIN_USER_IDField;
            }
            set {
                if ((object.ReferenceEquals(this.gc_MIN_USER_IDField, value) != true)) {
                    this.gc_MIN_USER_IDField = value;
                    this.RaisePropertyChanged("gc_MIN_USER_ID");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
