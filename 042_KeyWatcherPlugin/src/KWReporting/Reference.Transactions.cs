namespace KeyWatcherPlugin.KWReporting {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_TransAlarm")]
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
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_TransUndefined")]
    public class MW_TransUndefined : MW_Transaction {
        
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
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_TransSystem")]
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
}
