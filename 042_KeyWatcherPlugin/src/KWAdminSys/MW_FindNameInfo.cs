namespace KeyWatcherPlugin.KWAdminSys {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_FindNameInfo", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_FindNameInfo : MW_FindInfo {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNameField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
