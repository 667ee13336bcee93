namespace KeyWatcherPlugin.KWReporting {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_KeyAuthorization", Namespace="DalleTo")]
    public class MW_KeyAuthorization : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mFNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mLNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mPhoneField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mFName {
            get {
                return this.mFNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mFNameField, value) != true)) {
                    this.mFNameField = value;
                    this.RaisePropertyChanged("mFName");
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
        public string mLName {
            get {
                return this.mLNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mLNameField, value) != true)) {
                    this.mLNameField = value;
                    this.RaisePropertyChanged("mLName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mPhone {
            get {
                return this.mPhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.mPhoneField, value) != true)) {
                    this.mPhoneField = value;
                    this.RaisePropertyChanged("mPhone");
                }
            }
        }
    }
}
