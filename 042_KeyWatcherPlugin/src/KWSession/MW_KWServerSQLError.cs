namespace KeyWatcherPlugin.KWSession {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_KWServerSQLError")]
    [System.SerializableAttribute()]
    public class MW_KWServerSQLError : MW_Error {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mElementNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mErrorCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mElementName {
            get {
                return this.mElementNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mElementNameField, value) != true)) {
                    this.mElementNameField = value;
                    DelegateBinding.StaticHolder079.RaisePropertyChanged(this, DelegateBinding.StringTable.GetString(26757));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mErrorCode {
            get {
                return this.mErrorCodeField;
            }
            set {
                if ((this.mErrorCodeField.Equals(value) != true)) {
                    this.mErrorCodeField = value;
                    DelegateBinding.StaticHolder079.RaisePropertyChanged(this, DelegateBinding.StringTable.GetString(26782));
                }
            }
        }
    }
}
