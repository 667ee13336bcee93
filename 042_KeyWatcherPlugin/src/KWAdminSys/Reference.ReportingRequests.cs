namespace KeyWatcherPlugin.KWAdminSys
{
    using System;

    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_ReportingBasicRequest")]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ReportingAuditRequest))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ReportingLiveRequest))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ReportingHistoryRequest))]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    public class MW_ReportingBasicRequest : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {

        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCategoryListField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCreatedByUserField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mDeptListField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mEventListField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mFilterListField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mIDField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKeyIDListField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKeyNoListField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNameField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNoteNoListField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mOrderByListField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mProfileListField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mRecordLimitField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mReportCategoryField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mReportSubCategoryField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mSelectListField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSiteIDField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mUserAccListField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mUserIDListField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mUserKWIDListField;

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        /// <summary>
        ///     Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_ReportingLiveRequest")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MW_ReportingLiveRequest : MW_ReportingBasicRequest {
    }

    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_ReportingHistoryRequest")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    public class MW_ReportingHistoryRequest : MW_ReportingBasicRequest {

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDOWField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mDailyEndTimeField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mDailyStartTimeField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mEndDateTimeField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mPastPeriodField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mPastPeriodCntField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mReportTimeZoneIdField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mStartDateTimeField;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_NotifySimpleTrigger")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    public class MW_NotifySimpleTrigger : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {

        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNotifyTypeField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNotifyValueField;

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        /// <summary>
        ///     Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_FindByFieldInfo")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    public class MW_FindByFieldInfo : MW_FindInfo {

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mFldNameField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mFldSearchTypeField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mFldSearchValueField;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mFldName {
            get {
                return this.mFldNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mFldNameField, value) != true)) {
                    this.mFldNameField = value;
                    this.RaisePropertyChanged("mFldName");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mFldSearchType {
            get {
                return this.mFldSearchTypeField;
            }
            set {
                if ((this.mFldSearchTypeField.Equals(value) != true)) {
                    this.mFldSearchTypeField = value;
                    this.RaisePropertyChanged("mFldSearchType");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mFldSearchValue {
            get {
                return this.mFldSearchValueField;
            }
            set {
                if ((object.ReferenceEquals(this.mFldSearchValueField, value) != true)) {
                    this.mFldSearchValueField = value;
                    this.RaisePropertyChanged("mFldSearchValue");
                }
            }
        }
    }

    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_FindInfo")]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FindIDInfo))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FindByFieldInfo))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FindNameInfo))]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    public class MW_FindInfo : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {

        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAsynchField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mContinueField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mFoundCntField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mRecordSetLimitField;

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mAsynch {
            get {
                return this.mAsynchField;
            }
            set {
                if ((this.mAsynchField.Equals(value) != true)) {
                    this.mAsynchField = value;
                    this.RaisePropertyChanged("mAsynch");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mContinue {
            get {
                return this.mContinueField;
            }
            set {
                if ((this.mContinueField.Equals(value) != true)) {
                    this.mContinueField = value;
                    this.RaisePropertyChanged("mContinue");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mFoundCnt {
            get {
                return this.mFoundCntField;
            }
            set {
                if ((this.mFoundCntField.Equals(value) != true)) {
                    this.mFoundCntField = value;
                    this.RaisePropertyChanged("mFoundCnt");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mRecordSetLimit {
            get {
                return this.mRecordSetLimitField;
            }
            set {
                if ((this.mRecordSetLimitField.Equals(value) != true)) {
                    this.mRecordSetLimitField = value;
                    this.RaisePropertyChanged("mRecordSetLimit");
                }
            }
        }

        /// <summary>
        ///     Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
