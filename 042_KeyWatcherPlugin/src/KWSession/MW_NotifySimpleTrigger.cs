#pragma warning disable 1591

namespace KeyWatcherPlugin.KWSession {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_NotifySimpleTrigger")]
    public class MW_NotifySimpleTrigger : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mNotifyTypeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mNotifyValueField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mNotifyType {
            get {
                return this.mNotifyTypeField;
            }
            set {
                if ((this.mNotifyTypeField.Equals(value) != true)) {
                    this.mNotifyTypeField = value;
                    this.RaisePropertyChanged("mNotifyType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mNotifyValue {
            get {
                return this.mNotifyValueField;
            }
            set {
                if ((this.mNotifyValueField.Equals(value) != true)) {
                    this.mNotifyValueField = value;
                    this.RaisePropertyChanged("mNotifyValue");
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

#pragma warning restore 1591
