namespace KeyWatcherPlugin.KWAdminSite {
    using System.Runtime.Serialization;
    using System;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_AuthenticationPolicy", Namespace="MorseWatchman")]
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
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Transaction", Namespace="MorseWatchman")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransAlarm))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransDBCreate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransDBDelete))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransDBUpdate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransKey))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransSystem))]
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
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_TransSystem", Namespace="MorseWatchman")]
    public class MW_TransSystem : MW_Transaction {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mBoxNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNoteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNoteCommentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSKRErrorCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSlotNoField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mBoxNo {
            get {
                return this.mBoxNoField;
            }
            set {
                if ((this.mBoxNoField.Equals(value) != true)) {
                    this.mBoxNoField = value;
                    this.RaisePropertyChanged("mBoxNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mNote {
            get {
                return this.mNoteField;
            }
            set {
                if ((object.ReferenceEquals(this.mNoteField, value) != true)) {
                    this.mNoteField = value;
                    this.RaisePropertyChanged("mNote");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mNoteComment {
            get {
                return this.mNoteCommentField;
            }
            set {
                if ((object.ReferenceEquals(this.mNoteCommentField, value) != true)) {
                    this.mNoteCommentField = value;
                    this.RaisePropertyChanged("mNoteComment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mSKRErrorCode {
            get {
                return this.mSKRErrorCodeField;
            }
            set {
                if ((this.mSKRErrorCodeField.Equals(value) != true)) {
                    this.mSKRErrorCodeField = value;
                    this.RaisePropertyChanged("mSKRErrorCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mSlotNo {
            get {
                return this.mSlotNoField;
            }
            set {
                if ((this.mSlotNoField.Equals(value) != true)) {
                    this.mSlotNoField = value;
                    this.RaisePropertyChanged("mSlotNo");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_TransAlarm", Namespace="MorseWatchman")]
    public class MW_TransAlarm : MW_Transaction {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mBoxNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mKeyDueDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKeyNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNoteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNoteCommentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSKRErrorCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSlotNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mUser2FNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUser2IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUser2KWTUserIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mUser2LNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mUser3FNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUser3IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUser3KWTUserIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mUser3LNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mBoxNo {
            get {
                return this.mBoxNoField;
            }
            set {
                if ((this.mBoxNoField.Equals(value) != true)) {
                    this.mBoxNoField = value;
                    this.RaisePropertyChanged("mBoxNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mKeyDueDate {
            get {
                return this.mKeyDueDateField;
            }
            set {
                if ((this.mKeyDueDateField.Equals(value) != true)) {
                    this.mKeyDueDateField = value;
                    this.RaisePropertyChanged("mKeyDueDate");
                }
            }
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
        public string mKeyName {
            get {
                return this.mKeyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mKeyNameField, value) != true)) {
                    this.mKeyNameField = value;
                    this.RaisePropertyChanged("mKeyName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyNo {
            get {
                return this.mKeyNoField;
            }
            set {
                if ((this.mKeyNoField.Equals(value) != true)) {
                    this.mKeyNoField = value;
                    this.RaisePropertyChanged("mKeyNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mNote {
            get {
                return this.mNoteField;
            }
            set {
                if ((object.ReferenceEquals(this.mNoteField, value) != true)) {
                    this.mNoteField = value;
                    this.RaisePropertyChanged("mNote");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mNoteComment {
            get {
                return this.mNoteCommentField;
            }
            set {
                if ((object.ReferenceEquals(this.mNoteCommentField, value) != true)) {
                    this.mNoteCommentField = value;
                    this.RaisePropertyChanged("mNoteComment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mSKRErrorCode {
            get {
                return this.mSKRErrorCodeField;
            }
            set {
                if ((this.mSKRErrorCodeField.Equals(value) != true)) {
                    this.mSKRErrorCodeField = value;
                    this.RaisePropertyChanged("mSKRErrorCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mSlotNo {
            get {
                return this.mSlotNoField;
            }
            set {
                if ((this.mSlotNoField.Equals(value) != true)) {
                    this.mSlotNoField = value;
                    this.RaisePropertyChanged("mSlotNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mUser2FName {
            get {
                return this.mUser2FNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mUser2FNameField, value) != true)) {
                    this.mUser2FNameField = value;
                    this.RaisePropertyChanged("mUser2FName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUser2ID {
            get {
                return this.mUser2IDField;
            }
            set {
                if ((this.mUser2IDField.Equals(value) != true)) {
                    this.mUser2IDField = value;
                    this.RaisePropertyChanged("mUser2ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUser2KWTUserID {
            get {
                return this.mUser2KWTUserIDField;
            }
            set {
                if ((this.mUser2KWTUserIDField.Equals(value) != true)) {
                    this.mUser2KWTUserIDField = value;
                    this.RaisePropertyChanged("mUser2KWTUserID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mUser2LName {
            get {
                return this.mUser2LNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mUser2LNameField, value) != true)) {
                    this.mUser2LNameField = value;
                    this.RaisePropertyChanged("mUser2LName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mUser3FName {
            get {
                return this.mUser3FNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mUser3FNameField, value) != true)) {
                    this.mUser3FNameField = value;
                    this.RaisePropertyChanged("mUser3FName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUser3ID {
            get {
                return this.mUser3IDField;
            }
            set {
                if ((this.mUser3IDField.Equals(value) != true)) {
                    this.mUser3IDField = value;
                    this.RaisePropertyChanged("mUser3ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUser3KWTUserID {
            get {
                return this.mUser3KWTUserIDField;
            }
            set {
                if ((this.mUser3KWTUserIDField.Equals(value) != true)) {
                    this.mUser3KWTUserIDField = value;
                    this.RaisePropertyChanged("mUser3KWTUserID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mUser3LName {
            get {
                return this.mUser3LNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mUser3LNameField, value) != true)) {
                    this.mUser3LNameField = value;
                    this.RaisePropertyChanged("mUser3LName");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_TransDBUpdate", Namespace="MorseWatchman")]
    public class MW_TransDBUpdate : MW_Transaction {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mFieldNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mFieldNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MW_Field[] mFieldsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNewValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mOriginalValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mRecordIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mRecordNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mdbSelectField;
        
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
        public string mFieldNo {
            get {
                return this.mFieldNoField;
            }
            set {
                if ((object.ReferenceEquals(this.mFieldNoField, value) != true)) {
                    this.mFieldNoField = value;
                    this.RaisePropertyChanged("mFieldNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MW_Field[] mFields {
            get {
                return this.mFieldsField;
            }
            set {
                if ((object.ReferenceEquals(this.mFieldsField, value) != true)) {
                    this.mFieldsField = value;
                    this.RaisePropertyChanged("mFields");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mNewValue {
            get {
                return this.mNewValueField;
            }
            set {
                if ((object.ReferenceEquals(this.mNewValueField, value) != true)) {
                    this.mNewValueField = value;
                    this.RaisePropertyChanged("mNewValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mOriginalValue {
            get {
                return this.mOriginalValueField;
            }
            set {
                if ((object.ReferenceEquals(this.mOriginalValueField, value) != true)) {
                    this.mOriginalValueField = value;
                    this.RaisePropertyChanged("mOriginalValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mRecordID {
            get {
                return this.mRecordIDField;
            }
            set {
                if ((this.mRecordIDField.Equals(value) != true)) {
                    this.mRecordIDField = value;
                    this.RaisePropertyChanged("mRecordID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mRecordNo {
            get {
                return this.mRecordNoField;
            }
            set {
                if ((this.mRecordNoField.Equals(value) != true)) {
                    this.mRecordNoField = value;
                    this.RaisePropertyChanged("mRecordNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mdbSelect {
            get {
                return this.mdbSelectField;
            }
            set {
                if ((this.mdbSelectField.Equals(value) != true)) {
                    this.mdbSelectField = value;
                    this.RaisePropertyChanged("mdbSelect");
                }
            }
        }
    }
}
