namespace KeyWatcherPlugin.KWReporting {
    using System.Runtime.Serialization;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_TransKey", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_TransKey : MW_Transaction {
        
        [System.Runtime.Serialization.OptionalField()]
        private int mBoxNoField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.DateTime mKeyDueDateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKeyIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mKeyNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKeyNoField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mNoteField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mNoteCommentField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mSKRErrorCodeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mSlotNoField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mUser2FNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mUser2IDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mUser2KWTUserIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mUser2LNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mUser3FNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mUser3IDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mUser3KWTUserIDField;
        
        [System.Runtime.Serialization.OptionalField()]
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_TransDBUpdate", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_TransDBUpdate : MW_Transaction {
        
        [System.Runtime.Serialization.OptionalField()]
        private string mFieldNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mFieldNoField;
        
        [System.Runtime.Serialization.OptionalField()]
        private MW_Field[] mFieldsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mNewValueField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mOriginalValueField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mRecordIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mRecordNoField;
        
        [System.Runtime.Serialization.OptionalField()]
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_TransDBDelete", Namespace="MorseWatchman")]
    public class MW_TransDBDelete : MW_Transaction {
        
        [System.Runtime.Serialization.OptionalField()]
        private MW_Field[] mFieldsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mRecordIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mRecordNoField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mdbSelectField;
        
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_TransDBCreate", Namespace="MorseWatchman")]
    public class MW_TransDBCreate : MW_Transaction {
        
        [System.Runtime.Serialization.OptionalField()]
        private MW_Field[] mFieldsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mRecordIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mRecordNoField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mdbSelectField;
        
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Group", Namespace="MorseWatchman")]
    public class MW_Group : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalField()]
        private int mDisplayOnKWTField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int[] mKeyListField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mNextReleaseKeyIndexField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mRelTypeField;
        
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
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_KeyRingGroup", Namespace="MorseWatchman")]
    public class MW_KeyRingGroup : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKeyIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mKeyInRingDescField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mKeyInRingNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKeyInRingNoField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mKeyRingDescField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mKeyRingNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKeyRingNoField;
        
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
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Department", Namespace="MorseWatchman")]
    public class MW_Department : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalField()]
        private string mDescriptionField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mNameField;
        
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
}
