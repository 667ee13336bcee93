using DelegateBinding;

namespace KeyWatcherPlugin.KWAdminSys {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Transaction", Namespace="DalleTo")]
    [System.SerializableAttribute()]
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
                    this.RaisePropertyChanged(StringTable.GetString(27050));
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
                    this.RaisePropertyChanged(StringTable.GetString(30265));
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
                    this.RaisePropertyChanged(StringTable.GetString(30290));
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
                    this.RaisePropertyChanged(StringTable.GetString(30313));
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
                    this.RaisePropertyChanged(StringTable.GetString(30340));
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
                    this.RaisePropertyChanged(StringTable.GetString(30369));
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
                    this.RaisePropertyChanged(StringTable.GetString(30390));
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
                    this.RaisePropertyChanged(StringTable.GetString(27086));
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
                    this.RaisePropertyChanged(StringTable.GetString(27134));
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
                    this.RaisePropertyChanged(StringTable.GetString(30419));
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
                    this.RaisePropertyChanged(StringTable.GetString(30434));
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
                    this.RaisePropertyChanged(StringTable.GetString(30465));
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
                    this.RaisePropertyChanged(StringTable.GetString(27437));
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
                    this.RaisePropertyChanged(StringTable.GetString(30488));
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
                    this.RaisePropertyChanged(StringTable.GetString(30519));
                }
            }
        }
    }
}
