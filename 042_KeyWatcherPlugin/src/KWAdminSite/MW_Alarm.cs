namespace KeyWatcherPlugin.KWAdminSite {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Alarm", Namespace="DalleTo")]
    public class MW_Alarm : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAlarmCategoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAlarmCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mBoxIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mCancellableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCommentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKWHostNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKWIpAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKWNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSKRErrorCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSlotIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mUserFNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUserIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mUserLNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUserNoField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mAlarmCategory {
            get {
                return this.mAlarmCategoryField;
            }
            set {
                if ((this.mAlarmCategoryField.Equals(value) != true)) {
                    this.mAlarmCategoryField = value;
                    this.RaisePropertyChanged("mAlarmCategory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mAlarmCode {
            get {
                return this.mAlarmCodeField;
            }
            set {
                if ((this.mAlarmCodeField.Equals(value) != true)) {
                    this.mAlarmCodeField = value;
                    this.RaisePropertyChanged("mAlarmCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mBoxID {
            get {
                return this.mBoxIDField;
            }
            set {
                if ((this.mBoxIDField.Equals(value) != true)) {
                    this.mBoxIDField = value;
                    this.RaisePropertyChanged("mBoxID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mCancellable {
            get {
                return this.mCancellableField;
            }
            set {
                if ((this.mCancellableField.Equals(value) != true)) {
                    this.mCancellableField = value;
                    this.RaisePropertyChanged("mCancellable");
                }
            }
        }
        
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
        public System.DateTime mDateTime {
            get {
                return this.mDateTimeField;
            }
            set {
                if ((this.mDateTimeField.Equals(value) != true)) {
                    this.mDateTimeField = value;
                    this.RaisePropertyChanged("mDateTime");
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
        public int mSlotID {
            get {
                return this.mSlotIDField;
            }
            set {
                if ((this.mSlotIDField.Equals(value) != true)) {
                    this.mSlotIDField = value;
                    this.RaisePropertyChanged("mSlotID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mUserFName {
            get {
                return this.mUserFNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mUserFNameField, value) != true)) {
                    this.mUserFNameField = value;
                    this.RaisePropertyChanged("mUserFName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUserID {
            get {
                return this.mUserIDField;
            }
            set {
                if ((this.mUserIDField.Equals(value) != true)) {
                    this.mUserIDField = value;
                    this.RaisePropertyChanged("mUserID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mUserLName {
            get {
                return this.mUserLNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mUserLNameField, value) != true)) {
                    this.mUserLNameField = value;
                    this.RaisePropertyChanged("mUserLName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUserNo {
            get {
                return this.mUserNoField;
            }
            set {
                if ((this.mUserNoField.Equals(value) != true)) {
                    this.mUserNoField = value;
                    this.RaisePropertyChanged("mUserNo");
                }
            }
        }
    }
}
