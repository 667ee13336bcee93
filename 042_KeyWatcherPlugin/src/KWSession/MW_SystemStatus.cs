#pragma warning disable 1591

namespace KeyWatcherPlugin.KWSession {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_SystemStatus")]
    public class MW_SystemStatus : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mExceptionOccurredField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int[] mExpiredLicsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mNoCPUsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mNoClientsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mPercentDiskAvailField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mSessionErrorCntField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mStatusMsgField;
        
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
        public bool mExceptionOccurred {
            get {
                return this.mExceptionOccurredField;
            }
            set {
                if ((this.mExceptionOccurredField.Equals(value) != true)) {
                    this.mExceptionOccurredField = value;
                    this.RaisePropertyChanged("mExceptionOccurred");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mExpiredLics {
            get {
                return this.mExpiredLicsField;
            }
            set {
                if ((object.ReferenceEquals(this.mExpiredLicsField, value) != true)) {
                    this.mExpiredLicsField = value;
                    this.RaisePropertyChanged("mExpiredLics");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mNoCPUs {
            get {
                return this.mNoCPUsField;
            }
            set {
                if ((this.mNoCPUsField.Equals(value) != true)) {
                    this.mNoCPUsField = value;
                    this.RaisePropertyChanged("mNoCPUs");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mNoClients {
            get {
                return this.mNoClientsField;
            }
            set {
                if ((this.mNoClientsField.Equals(value) != true)) {
                    this.mNoClientsField = value;
                    this.RaisePropertyChanged("mNoClients");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mPercentDiskAvail {
            get {
                return this.mPercentDiskAvailField;
            }
            set {
                if ((this.mPercentDiskAvailField.Equals(value) != true)) {
                    this.mPercentDiskAvailField = value;
                    this.RaisePropertyChanged("mPercentDiskAvail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mSessionErrorCnt {
            get {
                return this.mSessionErrorCntField;
            }
            set {
                if ((this.mSessionErrorCntField.Equals(value) != true)) {
                    this.mSessionErrorCntField = value;
                    this.RaisePropertyChanged("mSessionErrorCnt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mStatusMsg {
            get {
                return this.mStatusMsgField;
            }
            set {
                if ((object.ReferenceEquals(this.mStatusMsgField, value) != true)) {
                    this.mStatusMsgField = value;
                    this.RaisePropertyChanged("mStatusMsg");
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
