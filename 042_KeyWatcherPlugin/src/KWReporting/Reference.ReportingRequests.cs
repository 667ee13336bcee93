namespace KeyWatcherPlugin.KWReporting {
    using System.Runtime.Serialization;
    using System;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [KnownType(typeof(MW_ReportingAuditRequest))]
    [KnownType(typeof(MW_ReportingLiveRequest))]
    [KnownType(typeof(MW_ReportingHistoryRequest))]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_ReportingBasicRequest", Namespace="MorseWatchman")]
    public class MW_ReportingBasicRequest : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCategoryListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCreatedByUserField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mDeptListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mEventListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mFilterListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKeyIDListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKeyNoListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNoteNoListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mOrderByListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mProfileListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mRecordLimitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mReportCategoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mReportSubCategoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mSelectListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSiteIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mUserAccListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mUserIDListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mUserKWIDListField;
        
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
        public string mCategoryList {
            get {
                return this.mCategoryListField;
            }
            set {
                if ((object.ReferenceEquals(this.mCategoryListField, value) != true)) {
                    this.mCategoryListField = value;
                    this.RaisePropertyChanged("mCategoryList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mCreatedByUser {
            get {
                return this.mCreatedByUserField;
            }
            set {
                if ((object.ReferenceEquals(this.mCreatedByUserField, value) != true)) {
                    this.mCreatedByUserField = value;
                    this.RaisePropertyChanged("mCreatedByUser");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mDeptList {
            get {
                return this.mDeptListField;
            }
            set {
                if ((object.ReferenceEquals(this.mDeptListField, value) != true)) {
                    this.mDeptListField = value;
                    this.RaisePropertyChanged("mDeptList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mEventList {
            get {
                return this.mEventListField;
            }
            set {
                if ((object.ReferenceEquals(this.mEventListField, value) != true)) {
                    this.mEventListField = value;
                    this.RaisePropertyChanged("mEventList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mFilterList {
            get {
                return this.mFilterListField;
            }
            set {
                if ((object.ReferenceEquals(this.mFilterListField, value) != true)) {
                    this.mFilterListField = value;
                    this.RaisePropertyChanged("mFilterList");
                }
            }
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKeyIDList {
            get {
                return this.mKeyIDListField;
            }
            set {
                if ((object.ReferenceEquals(this.mKeyIDListField, value) != true)) {
                    this.mKeyIDListField = value;
                    this.RaisePropertyChanged("mKeyIDList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKeyNoList {
            get {
                return this.mKeyNoListField;
            }
            set {
                if ((object.ReferenceEquals(this.mKeyNoListField, value) != true)) {
                    this.mKeyNoListField = value;
                    this.RaisePropertyChanged("mKeyNoList");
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
        public string mNoteNoList {
            get {
                return this.mNoteNoListField;
            }
            set {
                if ((object.ReferenceEquals(this.mNoteNoListField, value) != true)) {
                    this.mNoteNoListField = value;
                    this.RaisePropertyChanged("mNoteNoList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mOrderByList {
            get {
                return this.mOrderByListField;
            }
            set {
                if ((object.ReferenceEquals(this.mOrderByListField, value) != true)) {
                    this.mOrderByListField = value;
                    this.RaisePropertyChanged("mOrderByList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mProfileList {
            get {
                return this.mProfileListField;
            }
            set {
                if ((object.ReferenceEquals(this.mProfileListField, value) != true)) {
                    this.mProfileListField = value;
                    this.RaisePropertyChanged("mProfileList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mRecordLimit {
            get {
                return this.mRecordLimitField;
            }
            set {
                if ((this.mRecordLimitField.Equals(value) != true)) {
                    this.mRecordLimitField = value;
                    this.RaisePropertyChanged("mRecordLimit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mReportCategory {
            get {
                return this.mReportCategoryField;
            }
            set {
                if ((this.mReportCategoryField.Equals(value) != true)) {
                    this.mReportCategoryField = value;
                    this.RaisePropertyChanged("mReportCategory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mReportSubCategory {
            get {
                return this.mReportSubCategoryField;
            }
            set {
                if ((this.mReportSubCategoryField.Equals(value) != true)) {
                    this.mReportSubCategoryField = value;
                    this.RaisePropertyChanged("mReportSubCategory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mSelectList {
            get {
                return this.mSelectListField;
            }
            set {
                if ((object.ReferenceEquals(this.mSelectListField, value) != true)) {
                    this.mSelectListField = value;
                    this.RaisePropertyChanged("mSelectList");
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
        public string mUserAccList {
            get {
                return this.mUserAccListField;
            }
            set {
                if ((object.ReferenceEquals(this.mUserAccListField, value) != true)) {
                    this.mUserAccListField = value;
                    this.RaisePropertyChanged("mUserAccList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mUserIDList {
            get {
                return this.mUserIDListField;
            }
            set {
                if ((object.ReferenceEquals(this.mUserIDListField, value) != true)) {
                    this.mUserIDListField = value;
                    this.RaisePropertyChanged("mUserIDList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mUserKWIDList {
            get {
                return this.mUserKWIDListField;
            }
            set {
                if ((object.ReferenceEquals(this.mUserKWIDListField, value) != true)) {
                    this.mUserKWIDListField = value;
                    this.RaisePropertyChanged("mUserKWIDList");
                }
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
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_ReportingLiveRequest", Namespace="MorseWatchman")]
    public class MW_ReportingLiveRequest : KeyWatcherPlugin.KWReporting.MW_ReportingBasicRequest {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_ReportingHistoryRequest", Namespace="MorseWatchman")]
    public class MW_ReportingHistoryRequest : KeyWatcherPlugin.KWReporting.MW_ReportingBasicRequest {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDOWField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mDailyEndTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mDailyStartTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mEndDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mPastPeriodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mPastPeriodCntField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mReportTimeZoneIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mStartDateTimeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mDOW {
            get {
                return this.mDOWField;
            }
            set {
                if ((this.mDOWField.Equals(value) != true)) {
                    this.mDOWField = value;
                    this.RaisePropertyChanged("mDOW");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mDailyEndTime {
            get {
                return this.mDailyEndTimeField;
            }
            set {
                if ((this.mDailyEndTimeField.Equals(value) != true)) {
                    this.mDailyEndTimeField = value;
                    this.RaisePropertyChanged("mDailyEndTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mDailyStartTime {
            get {
                return this.mDailyStartTimeField;
            }
            set {
                if ((this.mDailyStartTimeField.Equals(value) != true)) {
                    this.mDailyStartTimeField = value;
                    this.RaisePropertyChanged("mDailyStartTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mEndDateTime {
            get {
                return this.mEndDateTimeField;
            }
            set {
                if ((this.mEndDateTimeField.Equals(value) != true)) {
                    this.mEndDateTimeField = value;
                    this.RaisePropertyChanged("mEndDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mPastPeriod {
            get {
                return this.mPastPeriodField;
            }
            set {
                if ((this.mPastPeriodField.Equals(value) != true)) {
                    this.mPastPeriodField = value;
                    this.RaisePropertyChanged("mPastPeriod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mPastPeriodCnt {
            get {
                return this.mPastPeriodCntField;
            }
            set {
                if ((this.mPastPeriodCntField.Equals(value) != true)) {
                    this.mPastPeriodCntField = value;
                    this.RaisePropertyChanged("mPastPeriodCnt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mReportTimeZoneId {
            get {
                return this.mReportTimeZoneIdField;
            }
            set {
                if ((object.ReferenceEquals(this.mReportTimeZoneIdField, value) != true)) {
                    this.mReportTimeZoneIdField = value;
                    this.RaisePropertyChanged("mReportTimeZoneId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mStartDateTime {
            get {
                return this.mStartDateTimeField;
            }
            set {
                if ((this.mStartDateTimeField.Equals(value) != true)) {
                    this.mStartDateTimeField = value;
                    this.RaisePropertyChanged("mStartDateTime");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_NotifySimpleTrigger", Namespace="MorseWatchman")]
    public class MW_NotifySimpleTrigger : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNotifyTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNotifyValueField;
        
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
        public int mNotifyType {
            get {
                return this.mNotifyTypeField;
            }
            set {
                if ((this.mNotifyTypeField.Equals(value) != true)) {
                    this.mNotifyTypeField = value;
                    this.RaisePropertyChanged("mNotifyType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mNotifyValue {
            get {
                return this.mNotifyValueField;
            }
            set {
                if ((this.mNotifyValueField.Equals(value) != true)) {
                    this.mNotifyValueField = value;
                    this.RaisePropertyChanged("mNotifyValue");
                }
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
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_FilterList", Namespace="MorseWatchman")]
    public class MW_FilterList : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MW_FilterSimple[] mSimpleField;
        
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
        public MW_FilterSimple[] mSimple {
            get {
                return this.mSimpleField;
            }
            set {
                if ((object.ReferenceEquals(this.mSimpleField, value) != true)) {
                    this.mSimpleField = value;
                    this.RaisePropertyChanged("mSimple");
                }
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
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_FindIDInfo", Namespace="MorseWatchman")]
    public class MW_FindIDInfo : KeyWatcherPlugin.KWReporting.MW_FindInfo {
        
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
}
