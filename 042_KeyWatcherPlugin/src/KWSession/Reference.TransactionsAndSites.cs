namespace KeyWatcherPlugin.KWSession
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_AuthenticationPolicy")]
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_Transaction")]
    public class MW_Transaction : MW_DataContractCommon {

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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_Site")]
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_ScheduledReport")]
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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mBCC {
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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mCC {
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
}
