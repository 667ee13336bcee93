namespace KeyWatcherPlugin.KWAdminSite {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "MorseWatchman", Name = "MW_TransDBDelete")]
    [System.Diagnostics.DebuggerStepThrough]
    public class MW_TransDBDelete : MW_Transaction {
        [System.Runtime.Serialization.OptionalField]
        private MW_Field[] mFieldsField;
        [System.Runtime.Serialization.OptionalField]
        private int mRecordIDField;
        [System.Runtime.Serialization.OptionalField]
        private int mRecordNoField;
        [System.Runtime.Serialization.OptionalField]
        private int mdbSelectField;

        public MW_TransDBDelete() {
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public MW_Field[] mFields {
            get {
                return mFieldsField;
            }
            set {
                if (mFieldsField != value) {
                    mFieldsField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35568));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mRecordID {
            get {
                return mRecordIDField;
            }
            set {
                if (!mRecordIDField.Equals(value)) {
                    mRecordIDField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35631));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mRecordNo {
            get {
                return mRecordNoField;
            }
            set {
                if (!mRecordNoField.Equals(value)) {
                    mRecordNoField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35650));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mdbSelect {
            get {
                return mdbSelectField;
            }
            set {
                if (!mdbSelectField.Equals(value)) {
                    mdbSelectField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35669));
                }
            }
        }
    }
    
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "MorseWatchman", Name = "MW_TransDBCreate")]
    [System.Diagnostics.DebuggerStepThrough]
    public class MW_TransDBCreate : MW_Transaction {
        [System.Runtime.Serialization.OptionalField]
        private MW_Field[] mFieldsField;
        [System.Runtime.Serialization.OptionalField]
        private int mRecordIDField;
        [System.Runtime.Serialization.OptionalField]
        private int mRecordNoField;
        [System.Runtime.Serialization.OptionalField]
        private int mdbSelectField;

        public MW_TransDBCreate() {
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public MW_Field[] mFields {
            get {
                return mFieldsField;
            }
            set {
                if (mFieldsField != value) {
                    mFieldsField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35568));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mRecordID {
            get {
                return mRecordIDField;
            }
            set {
                if (!mRecordIDField.Equals(value)) {
                    mRecordIDField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35631));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mRecordNo {
            get {
                return mRecordNoField;
            }
            set {
                if (!mRecordNoField.Equals(value)) {
                    mRecordNoField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35650));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mdbSelect {
            get {
                return mdbSelectField;
            }
            set {
                if (!mdbSelectField.Equals(value)) {
                    mdbSelectField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35669));
                }
            }
        }
    }
    
    [System.Serializable]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "MorseWatchman", Name = "MW_TransKey")]
    public class MW_TransKey : MW_Transaction {
        [System.Runtime.Serialization.OptionalField]
        private int mBoxNoField;
        [System.Runtime.Serialization.OptionalField]
        private System.DateTime mKeyDueDateField;
        [System.Runtime.Serialization.OptionalField]
        private int mKeyIDField;
        [System.Runtime.Serialization.OptionalField]
        private string mKeyNameField;
        [System.Runtime.Serialization.OptionalField]
        private int mKeyNoField;
        [System.Runtime.Serialization.OptionalField]
        private string mNoteField;
        [System.Runtime.Serialization.OptionalField]
        private string mNoteCommentField;
        [System.Runtime.Serialization.OptionalField]
        private int mSKRErrorCodeField;
        [System.Runtime.Serialization.OptionalField]
        private int mSlotNoField;
        [System.Runtime.Serialization.OptionalField]
        private string mUser2FNameField;
        [System.Runtime.Serialization.OptionalField]
        private int mUser2IDField;
        [System.Runtime.Serialization.OptionalField]
        private int mUser2KWTUserIDField;
        [System.Runtime.Serialization.OptionalField]
        private string mUser2LNameField;
        [System.Runtime.Serialization.OptionalField]
        private string mUser3FNameField;
        [System.Runtime.Serialization.OptionalField]
        private int mUser3IDField;
        [System.Runtime.Serialization.OptionalField]
        private int mUser3KWTUserIDField;
        [System.Runtime.Serialization.OptionalField]
        private string mUser3LNameField;

        public MW_TransKey() {
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mBoxNo {
            get {
                return mBoxNoField;
            }
            set {
                if (!mBoxNoField.Equals(value)) {
                    mBoxNoField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35289));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public System.DateTime mKeyDueDate {
            get {
                return mKeyDueDateField;
            }
            set {
                if (!mKeyDueDateField.Equals(value)) {
                    mKeyDueDateField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35302));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mKeyID {
            get {
                return mKeyIDField;
            }
            set {
                if (!mKeyIDField.Equals(value)) {
                    mKeyIDField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(26390));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mKeyName {
            get {
                return mKeyNameField;
            }
            set {
                if ((object)mKeyNameField != (object)value) {
                    mKeyNameField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(28515));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mKeyNo {
            get {
                return mKeyNoField;
            }
            set {
                if (!mKeyNoField.Equals(value)) {
                    mKeyNoField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(27149));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mNote {
            get {
                return mNoteField;
            }
            set {
                if ((object)mNoteField != (object)value) {
                    mNoteField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35325));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mNoteComment {
            get {
                return mNoteCommentField;
            }
            set {
                if ((object)mNoteCommentField != (object)value) {
                    mNoteCommentField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35336));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mSKRErrorCode {
            get {
                return mSKRErrorCodeField;
            }
            set {
                if (!mSKRErrorCodeField.Equals(value)) {
                    mSKRErrorCodeField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(27162));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mSlotNo {
            get {
                return mSlotNoField;
            }
            set {
                if (!mSlotNoField.Equals(value)) {
                    mSlotNoField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35361));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mUser2FName {
            get {
                return mUser2FNameField;
            }
            set {
                if ((object)mUser2FNameField != (object)value) {
                    mUser2FNameField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35376));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mUser2ID {
            get {
                return mUser2IDField;
            }
            set {
                if (!mUser2IDField.Equals(value)) {
                    mUser2IDField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(27454));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mUser2KWTUserID {
            get {
                return mUser2KWTUserIDField;
            }
            set {
                if (!mUser2KWTUserIDField.Equals(value)) {
                    mUser2KWTUserIDField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35399));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mUser2LName {
            get {
                return mUser2LNameField;
            }
            set {
                if ((object)mUser2LNameField != (object)value) {
                    mUser2LNameField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35430));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mUser3FName {
            get {
                return mUser3FNameField;
            }
            set {
                if ((object)mUser3FNameField != (object)value) {
                    mUser3FNameField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35453));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mUser3ID {
            get {
                return mUser3IDField;
            }
            set {
                if (!mUser3IDField.Equals(value)) {
                    mUser3IDField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(27471));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mUser3KWTUserID {
            get {
                return mUser3KWTUserIDField;
            }
            set {
                if (!mUser3KWTUserIDField.Equals(value)) {
                    mUser3KWTUserIDField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35476));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mUser3LName {
            get {
                return mUser3LNameField;
            }
            set {
                if ((object)mUser3LNameField != (object)value) {
                    mUser3LNameField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(35507));
                }
            }
        }
    }
    
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "MorseWatchman", Name = "MW_Site")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public class MW_Site : MW_DataContractCommon {
        [System.Runtime.Serialization.OptionalField]
        private bool KeyBankFeatureField;
        [System.Runtime.Serialization.OptionalField]
        private bool MultiUserFeatureField;
        [System.Runtime.Serialization.OptionalField]
        private bool NoDoorFeatureField;
        [System.Runtime.Serialization.OptionalField]
        private bool NonRandomFeatureField;
        [System.Runtime.Serialization.OptionalField]
        private System.DateTime mAddDateField;
        [System.Runtime.Serialization.OptionalField]
        private System.DateTime mDeleteDateField;
        [System.Runtime.Serialization.OptionalField]
        private string mDescriptionField;
        [System.Runtime.Serialization.OptionalField]
        private string mLocationField;
        [System.Runtime.Serialization.OptionalField]
        private string mNameField;

        public MW_Site() {
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public bool KeyBankFeature {
            get {
                return KeyBankFeatureField;
            }
            set {
                if (!KeyBankFeatureField.Equals(value)) {
                    KeyBankFeatureField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(28766));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public bool MultiUserFeature {
            get {
                return MultiUserFeatureField;
            }
            set {
                if (!MultiUserFeatureField.Equals(value)) {
                    MultiUserFeatureField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(28795));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public bool NoDoorFeature {
            get {
                return NoDoorFeatureField;
            }
            set {
                if (!NoDoorFeatureField.Equals(value)) {
                    NoDoorFeatureField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(28828));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public bool NonRandomFeature {
            get {
                return NonRandomFeatureField;
            }
            set {
                if (!NonRandomFeatureField.Equals(value)) {
                    NonRandomFeatureField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(28855));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public System.DateTime mAddDate {
            get {
                return mAddDateField;
            }
            set {
                if (!mAddDateField.Equals(value)) {
                    mAddDateField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(28222));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public System.DateTime mDeleteDate {
            get {
                return mDeleteDateField;
            }
            set {
                if (!mDeleteDateField.Equals(value)) {
                    mDeleteDateField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(28239));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mDescription {
            get {
                return mDescriptionField;
            }
            set {
                if ((object)mDescriptionField != (object)value) {
                    mDescriptionField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(26607));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mLocation {
            get {
                return mLocationField;
            }
            set {
                if ((object)mLocationField != (object)value) {
                    mLocationField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(27717));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mName {
            get {
                return mNameField;
            }
            set {
                if ((object)mNameField != (object)value) {
                    mNameField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(26321));
                }
            }
        }
    }

    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "MorseWatchman", Name = "MW_ScheduledReport")]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough]
    public class MW_ScheduledReport : MW_DataContractCommon {
        [System.Runtime.Serialization.OptionalField]
        private string mBCCField;
        [System.Runtime.Serialization.OptionalField]
        private string mCCField;
        [System.Runtime.Serialization.OptionalField]
        private string mDescriptionField;
        [System.Runtime.Serialization.OptionalField]
        private int mDisableField;
        [System.Runtime.Serialization.OptionalField]
        private int mOperationsField;
        [System.Runtime.Serialization.OptionalField]
        private string mPrinterQueueField;
        [System.Runtime.Serialization.OptionalField]
        private int[] mRecipientIDsField;
        [System.Runtime.Serialization.OptionalField]
        private string mRecipientsField;
        [System.Runtime.Serialization.OptionalField]
        private MW_Recurrence mRecurrenceField;
        [System.Runtime.Serialization.OptionalField]
        private int mReportIDField;
        [System.Runtime.Serialization.OptionalField]
        private string mSavePathField;
        [System.Runtime.Serialization.OptionalField]
        private int mScheduledReportNoField;

        public MW_ScheduledReport() {
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mBCC {
            get {
                return mBCCField;
            }
            set {
                if ((object)mBCCField != (object)value) {
                    mBCCField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(30542));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mCC {
            get {
                return mCCField;
            }
            set {
                if ((object)mCCField != (object)value) {
                    mCCField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(30551));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mDescription {
            get {
                return mDescriptionField;
            }
            set {
                if ((object)mDescriptionField != (object)value) {
                    mDescriptionField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(26607));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mDisable {
            get {
                return mDisableField;
            }
            set {
                if (!mDisableField.Equals(value)) {
                    mDisableField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(29394));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mOperations {
            get {
                return mOperationsField;
            }
            set {
                if (!mOperationsField.Equals(value)) {
                    mOperationsField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(30558));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mPrinterQueue {
            get {
                return mPrinterQueueField;
            }
            set {
                if ((object)mPrinterQueueField != (object)value) {
                    mPrinterQueueField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(30581));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int[] mRecipientIDs {
            get {
                return mRecipientIDsField;
            }
            set {
                if (mRecipientIDsField != value) {
                    mRecipientIDsField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(30608));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mRecipients {
            get {
                return mRecipientsField;
            }
            set {
                if ((object)mRecipientsField != (object)value) {
                    mRecipientsField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(30635));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public MW_Recurrence mRecurrence {
            get {
                return mRecurrenceField;
            }
            set {
                if ((object)mRecurrenceField != (object)value) {
                    mRecurrenceField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(30658));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mReportID {
            get {
                return mReportIDField;
            }
            set {
                if (!mReportIDField.Equals(value)) {
                    mReportIDField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(30681));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mSavePath {
            get {
                return mSavePathField;
            }
            set {
                if ((object)mSavePathField != (object)value) {
                    mSavePathField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(30700));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mScheduledReportNo {
            get {
                return mScheduledReportNoField;
            }
            set {
                if (!mScheduledReportNoField.Equals(value)) {
                    mScheduledReportNoField = value;
                    AppServices.ChangeNotifier.RaisePropertyChanged(this, AppServices.TextLookup.GetText(30719));
                }
            }
        }
    }

}
