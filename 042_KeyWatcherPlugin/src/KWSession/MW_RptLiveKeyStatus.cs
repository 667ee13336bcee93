namespace KeyWatcherPlugin.KWSession {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_RptLiveKeyStatus")]
    [System.SerializableAttribute()]
    public class MW_RptLiveKeyStatus : KeyWatcherPlugin.KWSession.MW_RptLive {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mDueDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mEventDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKWBoxNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKWHostNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKWIpAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKWSlotNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKeyWatcherNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mLastUpdatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mOverDueFlagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mStatusField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mEventDate {
            get {
                return this.mEventDateField;
            }
            set {
                if ((this.mEventDateField.Equals(value) != true)) {
                    this.mEventDateField = value;
                    this.RaisePropertyChanged("mEventDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        public string mKWIpAddress {
            get {
                return this.mKWIpAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.mKWIpAddressField, value) != true)) {
                    this.mKWIpAddressField = value;
                    this.RaisePropertyChanged("mKWIpAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mLastUpdated {
            get {
                return this.mLastUpdatedField;
            }
            set {
                if ((this.mLastUpdatedField.Equals(value) != true)) {
                    this.mLastUpdatedField = value;
                    this.RaisePropertyChanged("mLastUpdated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
