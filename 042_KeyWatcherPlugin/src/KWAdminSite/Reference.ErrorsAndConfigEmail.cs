namespace KeyWatcherPlugin.KWAdminSite {
    using System.Runtime.Serialization;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_ConfigEmail", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_ConfigEmail : MW_ConfigType {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mAccountNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mAccountPasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mEmailHostNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mEmailTcpPortNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mEnableSSLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mFromAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mUseDefaultCredentialsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mAccountName {
            get {
                return this.mAccountNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mAccountNameField, value) != true)) {
                    this.mAccountNameField = value;
                    this.RaisePropertyChanged("mAccountName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mAccountPassword {
            get {
                return this.mAccountPasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.mAccountPasswordField, value) != true)) {
                    this.mAccountPasswordField = value;
                    this.RaisePropertyChanged("mAccountPassword");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mEmailHostName {
            get {
                return this.mEmailHostNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mEmailHostNameField, value) != true)) {
                    this.mEmailHostNameField = value;
                    this.RaisePropertyChanged("mEmailHostName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mEmailTcpPortNo {
            get {
                return this.mEmailTcpPortNoField;
            }
            set {
                if ((object.ReferenceEquals(this.mEmailTcpPortNoField, value) != true)) {
                    this.mEmailTcpPortNoField = value;
                    this.RaisePropertyChanged("mEmailTcpPortNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mEnableSSL {
            get {
                return this.mEnableSSLField;
            }
            set {
                if ((this.mEnableSSLField.Equals(value) != true)) {
                    this.mEnableSSLField = value;
                    this.RaisePropertyChanged("mEnableSSL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mFromAddress {
            get {
                return this.mFromAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.mFromAddressField, value) != true)) {
                    this.mFromAddressField = value;
                    this.RaisePropertyChanged("mFromAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mUseDefaultCredentials {
            get {
                return this.mUseDefaultCredentialsField;
            }
            set {
                if ((this.mUseDefaultCredentialsField.Equals(value) != true)) {
                    this.mUseDefaultCredentialsField = value;
                    this.RaisePropertyChanged("mUseDefaultCredentials");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_FormFieldMap", Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_FormFieldMap : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mActiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAttributesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mColNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mColNumField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mFieldNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mFieldTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mFormNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mSubFieldNameField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mActive {
            get {
                return this.mActiveField;
            }
            set {
                if ((this.mActiveField.Equals(value) != true)) {
                    this.mActiveField = value;
                    this.RaisePropertyChanged("mActive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mAttributes {
            get {
                return this.mAttributesField;
            }
            set {
                if ((this.mAttributesField.Equals(value) != true)) {
                    this.mAttributesField = value;
                    this.RaisePropertyChanged("mAttributes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mColName {
            get {
                return this.mColNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mColNameField, value) != true)) {
                    this.mColNameField = value;
                    this.RaisePropertyChanged("mColName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mColNum {
            get {
                return this.mColNumField;
            }
            set {
                if ((this.mColNumField.Equals(value) != true)) {
                    this.mColNumField = value;
                    this.RaisePropertyChanged("mColNum");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mFieldName {
            get {
                return this.mFieldNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mFieldNameField, value) != true)) {
                    this.mFieldNameField = value;
                    this.RaisePropertyChanged("mFieldName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mFieldType {
            get {
                return this.mFieldTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.mFieldTypeField, value) != true)) {
                    this.mFieldTypeField = value;
                    this.RaisePropertyChanged("mFieldType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mFormName {
            get {
                return this.mFormNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mFormNameField, value) != true)) {
                    this.mFormNameField = value;
                    this.RaisePropertyChanged("mFormName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mSubFieldName {
            get {
                return this.mSubFieldNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mSubFieldNameField, value) != true)) {
                    this.mSubFieldNameField = value;
                    this.RaisePropertyChanged("mSubFieldName");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Error", Namespace="MorseWatchman")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerSQLError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerBusinessRuleError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerDB))]
    [System.SerializableAttribute()]
    public class MW_Error : MW_DataContractCommon {
        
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
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_KWServerDB", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_KWServerDB : MW_Error {
        
        public MW_KWServerDB() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_KWServerSQLError", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_KWServerSQLError : MW_Error {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mElementNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mErrorCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mElementName {
            get {
                return this.mElementNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mElementNameField, value) != true)) {
                    this.mElementNameField = value;
                    this.RaisePropertyChanged("mElementName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mErrorCode {
            get {
                return this.mErrorCodeField;
            }
            set {
                if ((this.mErrorCodeField.Equals(value) != true)) {
                    this.mErrorCodeField = value;
                    this.RaisePropertyChanged("mErrorCode");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_KWServerBusinessRuleError", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_KWServerBusinessRuleError : MW_Error {
        
        public MW_KWServerBusinessRuleError() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_ReportingAuditRequest", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_ReportingAuditRequest : MW_ReportingBasicRequest {
        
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
}
