using DelegateBinding;

namespace KeyWatcherPlugin.KWAdminSys {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_AuthenticationPolicy", Namespace="DalleTo")]
    [System.SerializableAttribute()]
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
                    this.RaisePropertyChanged(StringTable.GetString(29018));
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
                    this.RaisePropertyChanged(StringTable.GetString(30200));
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
                    this.RaisePropertyChanged(StringTable.GetString(30219));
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
                    this.RaisePropertyChanged(StringTable.GetString(30246));
                }
            }
        }
    }
}
