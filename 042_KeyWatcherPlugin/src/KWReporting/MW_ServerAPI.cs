namespace KeyWatcherPlugin.KWReporting {
    using System.Runtime.Serialization;
    /// <summary>
    /// Sites
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Site", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_Site : MW_DataContractCommon {
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool KeyBankFeatureField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MultiUserFeatureField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool NoDoorFeatureField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool NonRandomFeatureField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mAddDateField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mDeleteDateField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mDescriptionField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mLocationField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNameField;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool KeyBankFeature {
            get {
                return this.KeyBankFeatureField;
            }
            set {
                if ((this.KeyBankFeatureField.Equals(value) != true)) {
                    this.KeyBankFeatureField = value;
                    this.RaisePropertyChanged("KeyBankFeature");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MultiUserFeature {
            get {
                return this.MultiUserFeatureField;
            }
            set {
                if ((this.MultiUserFeatureField.Equals(value) != true)) {
                    this.MultiUserFeatureField = value;
                    this.RaisePropertyChanged("MultiUserFeature");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NoDoorFeature {
            get {
                return this.NoDoorFeatureField;
            }
            set {
                if ((this.NoDoorFeatureField.Equals(value) != true)) {
                    this.NoDoorFeatureField = value;
                    this.RaisePropertyChanged("NoDoorFeature");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NonRandomFeature {
            get {
                return this.NonRandomFeatureField;
            }
            set {
                if ((this.NonRandomFeatureField.Equals(value) != true)) {
                    this.NonRandomFeatureField = value;
                    this.RaisePropertyChanged("NonRandomFeature");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mAddDate {
            get {
                return this.mAddDateField;
            }
            set {
                if ((this.mAddDateField.Equals(value) != true)) {
                    this.mAddDateField = value;
                    this.RaisePropertyChanged("mAddDate");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mDeleteDate {
            get {
                return this.mDeleteDateField;
            }
            set {
                if ((this.mDeleteDateField.Equals(value) != true)) {
                    this.mDeleteDateField = value;
                    this.RaisePropertyChanged("mDeleteDate");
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
        public string mLocation {
            get {
                return this.mLocationField;
            }
            set {
                if ((object.ReferenceEquals(this.mLocationField, value) != true)) {
                    this.mLocationField = value;
                    this.RaisePropertyChanged("mLocation");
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
    }
    /// <summary>
    /// Schdule report
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_ScheduledReport", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_ScheduledReport : MW_DataContractCommon {
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mBCCField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCCField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mDescriptionField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDisableField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mOperationsField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mPrinterQueueField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] mRecipientIDsField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mRecipientsField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MW_Recurrence mRecurrenceField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mReportIDField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mSavePathField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mScheduledReportNoField;
        [System.Runtime.Serialization.DataMemberAttribute(Name="mBCC")]
        public string Bcc {
            get {
                return this.mBCCField;
            }
            set {
                if ((object.ReferenceEquals(this.mBCCField, value) != true)) {
                    this.mBCCField = value;
                    this.RaisePropertyChanged("mBCC");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute(Name="mCC")]
        public string Cc {
            get {
                return this.mCCField;
            }
            set {
                if ((object.ReferenceEquals(this.mCCField, value) != true)) {
                    this.mCCField = value;
                    this.RaisePropertyChanged("mCC");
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
        public int mDisable {
            get {
                return this.mDisableField;
            }
            set {
                if ((this.mDisableField.Equals(value) != true)) {
                    this.mDisableField = value;
                    this.RaisePropertyChanged("mDisable");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mOperations {
            get {
                return this.mOperationsField;
            }
            set {
                if ((this.mOperationsField.Equals(value) != true)) {
                    this.mOperationsField = value;
                    this.RaisePropertyChanged("mOperations");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mPrinterQueue {
            get {
                return this.mPrinterQueueField;
            }
            set {
                if ((object.ReferenceEquals(this.mPrinterQueueField, value) != true)) {
                    this.mPrinterQueueField = value;
                    this.RaisePropertyChanged("mPrinterQueue");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mRecipientIDs {
            get {
                return this.mRecipientIDsField;
            }
            set {
                if ((object.ReferenceEquals(this.mRecipientIDsField, value) != true)) {
                    this.mRecipientIDsField = value;
                    this.RaisePropertyChanged("mRecipientIDs");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mRecipients {
            get {
                return this.mRecipientsField;
            }
            set {
                if ((object.ReferenceEquals(this.mRecipientsField, value) != true)) {
                    this.mRecipientsField = value;
                    this.RaisePropertyChanged("mRecipients");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MW_Recurrence mRecurrence {
            get {
                return this.mRecurrenceField;
            }
            set {
                if ((object.ReferenceEquals(this.mRecurrenceField, value) != true)) {
                    this.mRecurrenceField = value;
                    this.RaisePropertyChanged("mRecurrence");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mReportID {
            get {
                return this.mReportIDField;
            }
            set {
                if ((this.mReportIDField.Equals(value) != true)) {
                    this.mReportIDField = value;
                    this.RaisePropertyChanged("mReportID");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mSavePath {
            get {
                return this.mSavePathField;
            }
            set {
                if ((object.ReferenceEquals(this.mSavePathField, value) != true)) {
                    this.mSavePathField = value;
                    this.RaisePropertyChanged("mSavePath");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mScheduledReportNo {
            get {
                return this.mScheduledReportNoField;
            }
            set {
                if ((this.mScheduledReportNoField.Equals(value) != true)) {
                    this.mScheduledReportNoField = value;
                    this.RaisePropertyChanged("mScheduledReportNo");
                }
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Recurrence", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_Recurrence : MW_DataContractCommon {
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mCountDownField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDOWField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDayOfMonthField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDayOfYearField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mDueDateTimeField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mEndAfterOccurrencesField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mEndDateTimeField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mEndTypeField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mMonthField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mPatternField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mPatternCountField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mStartDateTimeField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSubPatternField;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mCountDown {
            get {
                return this.mCountDownField;
            }
            set {
                if ((this.mCountDownField.Equals(value) != true)) {
                    this.mCountDownField = value;
                    this.RaisePropertyChanged("mCountDown");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute(Name="mDOW")]
        public int DayOfWeek {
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
        public int mDayOfMonth {
            get {
                return this.mDayOfMonthField;
            }
            set {
                if ((this.mDayOfMonthField.Equals(value) != true)) {
                    this.mDayOfMonthField = value;
                    this.RaisePropertyChanged("mDayOfMonth");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mDayOfYear {
            get {
                return this.mDayOfYearField;
            }
            set {
                if ((this.mDayOfYearField.Equals(value) != true)) {
                    this.mDayOfYearField = value;
                    this.RaisePropertyChanged("mDayOfYear");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mDueDateTime {
            get {
                return this.mDueDateTimeField;
            }
            set {
                if ((this.mDueDateTimeField.Equals(value) != true)) {
                    this.mDueDateTimeField = value;
                    this.RaisePropertyChanged("mDueDateTime");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mEndAfterOccurrences {
            get {
                return this.mEndAfterOccurrencesField;
            }
            set {
                if ((this.mEndAfterOccurrencesField.Equals(value) != true)) {
                    this.mEndAfterOccurrencesField = value;
                    this.RaisePropertyChanged("mEndAfterOccurrences");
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
        public int mEndType {
            get {
                return this.mEndTypeField;
            }
            set {
                if ((this.mEndTypeField.Equals(value) != true)) {
                    this.mEndTypeField = value;
                    this.RaisePropertyChanged("mEndType");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mMonth {
            get {
                return this.mMonthField;
            }
            set {
                if ((this.mMonthField.Equals(value) != true)) {
                    this.mMonthField = value;
                    this.RaisePropertyChanged("mMonth");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mPattern {
            get {
                return this.mPatternField;
            }
            set {
                if ((this.mPatternField.Equals(value) != true)) {
                    this.mPatternField = value;
                    this.RaisePropertyChanged("mPattern");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mPatternCount {
            get {
                return this.mPatternCountField;
            }
            set {
                if ((this.mPatternCountField.Equals(value) != true)) {
                    this.mPatternCountField = value;
                    this.RaisePropertyChanged("mPatternCount");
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
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mSubPattern {
            get {
                return this.mSubPatternField;
            }
            set {
                if ((this.mSubPatternField.Equals(value) != true)) {
                    this.mSubPatternField = value;
                    this.RaisePropertyChanged("mSubPattern");
                }
            }
        }
    }
    /// <summary>
    /// Authentication policies
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_AuthenticationPolicy", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_AuthenticationPolicy : MW_DataContractCommon {
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAttributesField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAuthTypeField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDefOperationField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mPriorityField;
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
        public int mAuthType {
            get {
                return this.mAuthTypeField;
            }
            set {
                if ((this.mAuthTypeField.Equals(value) != true)) {
                    this.mAuthTypeField = value;
                    this.RaisePropertyChanged("mAuthType");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mDefOperation {
            get {
                return this.mDefOperationField;
            }
            set {
                if ((this.mDefOperationField.Equals(value) != true)) {
                    this.mDefOperationField = value;
                    this.RaisePropertyChanged("mDefOperation");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mPriority {
            get {
                return this.mPriorityField;
            }
            set {
                if ((this.mPriorityField.Equals(value) != true)) {
                    this.mPriorityField = value;
                    this.RaisePropertyChanged("mPriority");
                }
            }
        }
    }
}
