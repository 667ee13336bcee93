namespace KeyWatcherPlugin.KWReporting {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="base_object", Namespace="MorseWatchman")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_AuthenticationPolicy))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Site))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_User))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_ScheduledReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Recurrence))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Reservation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Report))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_SiteInitialConfiguration))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_UserSiteAccessList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransDBUpdate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransDBCreate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransDBDelete))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransUndefined))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransSystem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransAlarm))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_DataContractCommon))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Transaction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Group))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KeyWatcher))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_SystemUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KeyWatcherStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Key))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KeyAuthorization))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TimeRestriction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Department))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KeyRingGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Biometric))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KeyStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Alarm))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Profile))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KWServerDB))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Error))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransKey))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KWServerBusinessRuleError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KWServerSQLError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Vehicle))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Permission))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_NotifyTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Notification))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_VehicleKey))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Note))]
    public partial class base_object : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_DataContractCommon", Namespace="MorseWatchman")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Reservation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Recurrence))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_SiteInitialConfiguration))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Profile))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Report))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_User))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_UserSiteAccessList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_AuthenticationPolicy))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_ScheduledReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Site))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Permission))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KWServerDB))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Error))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KWServerSQLError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Alarm))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KWServerBusinessRuleError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Notification))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_NotifyTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Note))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Vehicle))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_VehicleKey))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Key))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransKey))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransUndefined))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransAlarm))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Group))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TimeRestriction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KeyAuthorization))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Department))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Biometric))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KeyStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransDBUpdate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KeyWatcher))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransDBCreate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KeyWatcherStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransDBDelete))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_SystemUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransSystem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_KeyRingGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_Transaction))]
    public partial class MW_DataContractCommon : base_object {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mIDField;
        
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Transaction", Namespace="MorseWatchman")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransDBUpdate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransKey))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransUndefined))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransDBCreate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransDBDelete))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransSystem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.MW_TransAlarm))]
    public partial class MW_Transaction : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCommentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mDateTimeKWTField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mEffectedIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mEffectedTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mEventCategoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mEventCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mEventSeverityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKWHostNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKWNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSiteIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mTransExtensionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mUser1FNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUser1IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUser1KWTUserIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mUser1LNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mComment {
            get {
                return this.mCommentField;
            }
            set {
                if ((object.ReferenceEquals(this.mCommentField, value) != true)) {
                    this.mCommentField = value;
                    this.RaisePropertyChanged("mComment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mDateTimeKWT {
            get {
                return this.mDateTimeKWTField;
            }
            set {
                if ((this.mDateTimeKWTField.Equals(value) != true)) {
                    this.mDateTimeKWTField = value;
                    this.RaisePropertyChanged("mDateTimeKWT");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mEffectedID {
            get {
                return this.mEffectedIDField;
            }
            set {
                if ((this.mEffectedIDField.Equals(value) != true)) {
                    this.mEffectedIDField = value;
                    this.RaisePropertyChanged("mEffectedID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mEffectedType {
            get {
                return this.mEffectedTypeField;
            }
            set {
                if ((this.mEffectedTypeField.Equals(value) != true)) {
                    this.mEffectedTypeField = value;
                    this.RaisePropertyChanged("mEffectedType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mEventCategory {
            get {
                return this.mEventCategoryField;
            }
            set {
                if ((this.mEventCategoryField.Equals(value) != true)) {
                    this.mEventCategoryField = value;
                    this.RaisePropertyChanged("mEventCategory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mEventCode {
            get {
                return this.mEventCodeField;
            }
            set {
                if ((this.mEventCodeField.Equals(value) != true)) {
                    this.mEventCodeField = value;
                    this.RaisePropertyChanged("mEventCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mEventSeverity {
            get {
                return this.mEventSeverityField;
            }
            set {
                if ((this.mEventSeverityField.Equals(value) != true)) {
                    this.mEventSeverityField = value;
                    this.RaisePropertyChanged("mEventSeverity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKWHostName {
            get {
                return this.mKWHostNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mKWHostNameField, value) != true)) {
                    this.mKWHostNameField = value;
                    this.RaisePropertyChanged("mKWHostName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKWName {
            get {
                return this.mKWNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mKWNameField, value) != true)) {
                    this.mKWNameField = value;
                    this.RaisePropertyChanged("mKWName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mSiteID {
            get {
                return this.mSiteIDField;
            }
            set {
                if ((this.mSiteIDField.Equals(value) != true)) {
                    this.mSiteIDField = value;
                    this.RaisePropertyChanged("mSiteID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mTransExtension {
            get {
                return this.mTransExtensionField;
            }
            set {
                if ((object.ReferenceEquals(this.mTransExtensionField, value) != true)) {
                    this.mTransExtensionField = value;
                    this.RaisePropertyChanged("mTransExtension");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mUser1FName {
            get {
                return this.mUser1FNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mUser1FNameField, value) != true)) {
                    this.mUser1FNameField = value;
                    this.RaisePropertyChanged("mUser1FName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUser1ID {
            get {
                return this.mUser1IDField;
            }
            set {
                if ((this.mUser1IDField.Equals(value) != true)) {
                    this.mUser1IDField = value;
                    this.RaisePropertyChanged("mUser1ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUser1KWTUserID {
            get {
                return this.mUser1KWTUserIDField;
            }
            set {
                if ((this.mUser1KWTUserIDField.Equals(value) != true)) {
                    this.mUser1KWTUserIDField = value;
                    this.RaisePropertyChanged("mUser1KWTUserID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mUser1LName {
            get {
                return this.mUser1LNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mUser1LNameField, value) != true)) {
                    this.mUser1LNameField = value;
                    this.RaisePropertyChanged("mUser1LName");
                }
            }
        }
    }
}
