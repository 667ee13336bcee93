namespace KeyWatcherPlugin.KWAdminSys {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_FindIDInfo", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_FindIDInfo : MW_FindInfo {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mIDField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mID {
            get {
                return this.mIDField;
            }
            set {
                if ((this.mIDField.Equals(value) != true)) {
                    this.mIDField = value;
                    this.RaisePropertyChanged("mID");
                }
            }
        }
    }
}
