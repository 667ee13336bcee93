namespace KeyWatcherPlugin.KWAdminSite {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_KeyStatus", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_KeyStatus : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mDueDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKWBoxNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKWHostNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKWSlotNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKeyWatcherNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mOverDueFlagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mStickyOverDueFlagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUser1IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUser2IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUser3IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUserDept1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUserDept2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUserDept3Field;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mDueDate {
            get {
                return this.mDueDateField;
            }
            set {
                if ((this.mDueDateField.Equals(value) != true)) {
                    this.mDueDateField = value;
                    this.RaisePropertyChanged("mDueDate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mKWBoxNo {
            get {
                return this.mKWBoxNoField;
            }
            set {
                if ((this.mKWBoxNoField.Equals(value) != true)) {
                    this.mKWBoxNoField = value;
                    this.RaisePropertyChanged("mKWBoxNo");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mKWSlotNo {
            get {
                return this.mKWSlotNoField;
            }
            set {
                if ((this.mKWSlotNoField.Equals(value) != true)) {
                    this.mKWSlotNoField = value;
                    this.RaisePropertyChanged("mKWSlotNo");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mKeyWatcherName {
            get {
                return this.mKeyWatcherNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mKeyWatcherNameField, value) != true)) {
                    this.mKeyWatcherNameField = value;
                    this.RaisePropertyChanged("mKeyWatcherName");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool mOverDueFlag {
            get {
                return this.mOverDueFlagField;
            }
            set {
                if ((this.mOverDueFlagField.Equals(value) != true)) {
                    this.mOverDueFlagField = value;
                    this.RaisePropertyChanged("mOverDueFlag");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mStatus {
            get {
                return this.mStatusField;
            }
            set {
                if ((this.mStatusField.Equals(value) != true)) {
                    this.mStatusField = value;
                    this.RaisePropertyChanged("mStatus");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool mStickyOverDueFlag {
            get {
                return this.mStickyOverDueFlagField;
            }
            set {
                if ((this.mStickyOverDueFlagField.Equals(value) != true)) {
                    this.mStickyOverDueFlagField = value;
                    this.RaisePropertyChanged("mStickyOverDueFlag");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mUserDept1 {
            get {
                return this.mUserDept1Field;
            }
            set {
                if ((this.mUserDept1Field.Equals(value) != true)) {
                    this.mUserDept1Field = value;
                    this.RaisePropertyChanged("mUserDept1");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mUserDept2 {
            get {
                return this.mUserDept2Field;
            }
            set {
                if ((this.mUserDept2Field.Equals(value) != true)) {
                    this.mUserDept2Field = value;
                    this.RaisePropertyChanged("mUserDept2");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mUserDept3 {
            get {
                return this.mUserDept3Field;
            }
            set {
                if ((this.mUserDept3Field.Equals(value) != true)) {
                    this.mUserDept3Field = value;
                    this.RaisePropertyChanged("mUserDept3");
                }
            }
        }
    }
}
