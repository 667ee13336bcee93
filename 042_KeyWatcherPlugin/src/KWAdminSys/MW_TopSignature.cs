namespace KeyWatcherPlugin.KWAdminSys {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_TopSignature", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_TopSignature : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mCollectionIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSignatureField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mCollectionID {
            get {
                return this.mCollectionIDField;
            }
            set {
                if ((this.mCollectionIDField.Equals(value) != true)) {
                    this.mCollectionIDField = value;
                    this.RaisePropertyChanged("mCollectionID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mSignature {
            get {
                return this.mSignatureField;
            }
            set {
                if ((this.mSignatureField.Equals(value) != true)) {
                    this.mSignatureField = value;
                    this.RaisePropertyChanged("mSignature");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
