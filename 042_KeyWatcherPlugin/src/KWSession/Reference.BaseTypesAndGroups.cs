namespace KeyWatcherPlugin.KWSession {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name="base_object", Namespace="MorseWatchman")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_SiteInitialConfiguration))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Report))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Profile))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Reservation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Site))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ScheduledReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Recurrence))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_InterfaceVersion))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_SystemUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_KWServerDB))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Note))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Permission))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_NotifyTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Notification))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_KWServerSQLError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Error))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_KWServerBusinessRuleError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Biometric))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Department))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_KeyRingGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Group))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_DataContractCommon))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_UserSiteAccessList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Key))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_KeyAuthorization))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Transaction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_AuthenticationPolicy))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_User))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_KeyWatcherStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Alarm))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_KeyStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_KeyWatcher))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_TimeRestriction))]
    public class base_object : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;
        
        public base_object() {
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler1 = this.propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler2;
                do {
                    PropertyChangedEventHandler2 = PropertyChangedEventHandler1;
                    System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(PropertyChangedEventHandler2, value)));
                    PropertyChangedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, PropertyChangedEventHandler3, PropertyChangedEventHandler2);
                }
                while ((object.ReferenceEquals(PropertyChangedEventHandler1, PropertyChangedEventHandler2) == false));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler1 = this.propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler2;
                do {
                    PropertyChangedEventHandler2 = PropertyChangedEventHandler1;
                    System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(PropertyChangedEventHandler2, value)));
                    PropertyChangedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, PropertyChangedEventHandler3, PropertyChangedEventHandler2);
                }
                while ((object.ReferenceEquals(PropertyChangedEventHandler1, PropertyChangedEventHandler2) == false));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler1 = this.propertyChangedHandler;
            if ((PropertyChangedEventHandler1 != null)) {
                PropertyChangedEventHandler1(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_DataContractCommon", Namespace="MorseWatchman")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_User))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_InterfaceVersion))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Transaction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_AuthenticationPolicy))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Key))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_SystemUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Note))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_KeyAuthorization))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_KeyWatcherStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Site))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Permission))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Profile))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Notification))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_NotifyTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Report))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Recurrence))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ScheduledReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_SiteInitialConfiguration))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Reservation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_UserSiteAccessList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Error))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_KWServerBusinessRuleError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_KWServerSQLError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_KeyRingGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Group))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_KWServerDB))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_TimeRestriction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_KeyWatcher))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_KeyStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Biometric))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Department))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_Alarm))]
    public class MW_DataContractCommon : KeyWatcherPlugin.KWSession.base_object {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mIDField;
        
        public MW_DataContractCommon() {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mID {
            get {
                return this.mIDField;
            }
            set {
                if ((this.mIDField.Equals(value) != true)) {
                    this.mIDField = value;
                    this.RaisePropertyChanged("mID");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Group", Namespace="MorseWatchman")]
    public class MW_Group : KeyWatcherPlugin.KWSession.MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDisplayOnKWTField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] mKeyListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNextReleaseKeyIndexField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mRelTypeField;
        
        public MW_Group() {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mDisplayOnKWT {
            get {
                return this.mDisplayOnKWTField;
            }
            set {
                if ((this.mDisplayOnKWTField.Equals(value) != true)) {
                    this.mDisplayOnKWTField = value;
                    this.RaisePropertyChanged("mDisplayOnKWT");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mKeyList {
            get {
                return this.mKeyListField;
            }
            set {
                if ((object.ReferenceEquals(this.mKeyListField, value) != true)) {
                    this.mKeyListField = value;
                    this.RaisePropertyChanged("mKeyList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mName {
            get {
                return this.mNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mNameField, value) != true)) {
                    this.mNameField = value;
                    this.RaisePropertyChanged("mName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mNextReleaseKeyIndex {
            get {
                return this.mNextReleaseKeyIndexField;
            }
            set {
                if ((this.mNextReleaseKeyIndexField.Equals(value) != true)) {
                    this.mNextReleaseKeyIndexField = value;
                    this.RaisePropertyChanged("mNextReleaseKeyIndex");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mRelType {
            get {
                return this.mRelTypeField;
            }
            set {
                if ((this.mRelTypeField.Equals(value) != true)) {
                    this.mRelTypeField = value;
                    this.RaisePropertyChanged("mRelType");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_KeyRingGroup", Namespace="MorseWatchman")]
    public class MW_KeyRingGroup : KeyWatcherPlugin.KWSession.MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKeyInRingDescField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKeyInRingNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyInRingNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKeyRingDescField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKeyRingNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyRingNoField;
        
        public MW_KeyRingGroup() {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyID {
            get {
                return this.mKeyIDField;
            }
            set {
                if ((this.mKeyIDField.Equals(value) != true)) {
                    this.mKeyIDField = value;
                    this.RaisePropertyChanged("mKeyID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKeyInRingDesc {
            get {
                return this.mKeyInRingDescField;
            }
            set {
                if ((object.ReferenceEquals(this.mKeyInRingDescField, value) != true)) {
                    this.mKeyInRingDescField = value;
                    this.RaisePropertyChanged("mKeyInRingDesc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKeyInRingName {
            get {
                return this.mKeyInRingNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mKeyInRingNameField, value) != true)) {
                    this.mKeyInRingNameField = value;
                    this.RaisePropertyChanged("mKeyInRingName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyInRingNo {
            get {
                return this.mKeyInRingNoField;
            }
            set {
                if ((this.mKeyInRingNoField.Equals(value) != true)) {
                    this.mKeyInRingNoField = value;
                    this.RaisePropertyChanged("mKeyInRingNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKeyRingDesc {
            get {
                return this.mKeyRingDescField;
            }
            set {
                if ((object.ReferenceEquals(this.mKeyRingDescField, value) != true)) {
                    this.mKeyRingDescField = value;
                    this.RaisePropertyChanged("mKeyRingDesc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKeyRingName {
            get {
                return this.mKeyRingNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mKeyRingNameField, value) != true)) {
                    this.mKeyRingNameField = value;
                    this.RaisePropertyChanged("mKeyRingName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyRingNo {
            get {
                return this.mKeyRingNoField;
            }
            set {
                if ((this.mKeyRingNoField.Equals(value) != true)) {
                    this.mKeyRingNoField = value;
                    this.RaisePropertyChanged("mKeyRingNo");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Error", Namespace="MorseWatchman")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_KWServerDB))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_KWServerBusinessRuleError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_KWServerSQLError))]
    public class MW_Error : KeyWatcherPlugin.KWSession.MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mCategoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mCollectionTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mExceptionNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mRemainingErrorCntField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mStackTraceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSubNumberField;
        
        public MW_Error() {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mCategory {
            get {
                return this.mCategoryField;
            }
            set {
                if ((this.mCategoryField.Equals(value) != true)) {
                    this.mCategoryField = value;
                    this.RaisePropertyChanged("mCategory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mCollectionType {
            get {
                return this.mCollectionTypeField;
            }
            set {
                if ((this.mCollectionTypeField.Equals(value) != true)) {
                    this.mCollectionTypeField = value;
                    this.RaisePropertyChanged("mCollectionType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mDescription {
            get {
                return this.mDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.mDescriptionField, value) != true)) {
                    this.mDescriptionField = value;
                    this.RaisePropertyChanged("mDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mExceptionName {
            get {
                return this.mExceptionNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mExceptionNameField, value) != true)) {
                    this.mExceptionNameField = value;
                    this.RaisePropertyChanged("mExceptionName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mNumber {
            get {
                return this.mNumberField;
            }
            set {
                if ((this.mNumberField.Equals(value) != true)) {
                    this.mNumberField = value;
                    this.RaisePropertyChanged("mNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mRemainingErrorCnt {
            get {
                return this.mRemainingErrorCntField;
            }
            set {
                if ((this.mRemainingErrorCntField.Equals(value) != true)) {
                    this.mRemainingErrorCntField = value;
                    this.RaisePropertyChanged("mRemainingErrorCnt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mStackTrace {
            get {
                return this.mStackTraceField;
            }
            set {
                if ((object.ReferenceEquals(this.mStackTraceField, value) != true)) {
                    this.mStackTraceField = value;
                    this.RaisePropertyChanged("mStackTrace");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mSubNumber {
            get {
                return this.mSubNumberField;
            }
            set {
                if ((this.mSubNumberField.Equals(value) != true)) {
                    this.mSubNumberField = value;
                    this.RaisePropertyChanged("mSubNumber");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_KWServerDB", Namespace="MorseWatchman")]
    public class MW_KWServerDB : KeyWatcherPlugin.KWSession.MW_Error {
        
        public MW_KWServerDB() {
        }
    }
}
