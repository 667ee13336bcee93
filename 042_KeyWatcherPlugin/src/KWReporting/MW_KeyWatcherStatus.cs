namespace KeyWatcherPlugin.KWReporting {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_KeyWatcherStatus", Namespace="DalleTo")]
    public class MW_KeyWatcherStatus : MW_KeyWatcher {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.TimeSpan mElapsedTimeSinceStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.TimeSpan mElapsedTimeSinceSuccessfulSynchDBField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.TimeSpan mElapsedTimeSinceSynchDBStartField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mLastColdBootField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mLastStatusRecievedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mLastSuccessfulSynchDBField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mLastSynchDBStartField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mOnLineField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan mElapsedTimeSinceStatus {
            get {
                return this.mElapsedTimeSinceStatusField;
            }
            set {
                if ((this.mElapsedTimeSinceStatusField.Equals(value) != true)) {
                    this.mElapsedTimeSinceStatusField = value;
                    this.RaisePropertyChanged("mElapsedTimeSinceStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan mElapsedTimeSinceSuccessfulSynchDB {
            get {
                return this.mElapsedTimeSinceSuccessfulSynchDBField;
            }
            set {
                if ((this.mElapsedTimeSinceSuccessfulSynchDBField.Equals(value) != true)) {
                    this.mElapsedTimeSinceSuccessfulSynchDBField = value;
                    this.RaisePropertyChanged("mElapsedTimeSinceSuccessfulSynchDB");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan mElapsedTimeSinceSynchDBStart {
            get {
                return this.mElapsedTimeSinceSynchDBStartField;
            }
            set {
                if ((this.mElapsedTimeSinceSynchDBStartField.Equals(value) != true)) {
                    this.mElapsedTimeSinceSynchDBStartField = value;
                    this.RaisePropertyChanged("mElapsedTimeSinceSynchDBStart");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mLastColdBoot {
            get {
                return this.mLastColdBootField;
            }
            set {
                if ((this.mLastColdBootField.Equals(value) != true)) {
                    this.mLastColdBootField = value;
                    this.RaisePropertyChanged("mLastColdBoot");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mLastStatusRecieved {
            get {
                return this.mLastStatusRecievedField;
            }
            set {
                if ((this.mLastStatusRecievedField.Equals(value) != true)) {
                    this.mLastStatusRecievedField = value;
                    this.RaisePropertyChanged("mLastStatusRecieved");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mLastSuccessfulSynchDB {
            get {
                return this.mLastSuccessfulSynchDBField;
            }
            set {
                if ((this.mLastSuccessfulSynchDBField.Equals(value) != true)) {
                    this.mLastSuccessfulSynchDBField = value;
                    this.RaisePropertyChanged("mLastSuccessfulSynchDB");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mLastSynchDBStart {
            get {
                return this.mLastSynchDBStartField;
            }
            set {
                if ((this.mLastSynchDBStartField.Equals(value) != true)) {
                    this.mLastSynchDBStartField = value;
                    this.RaisePropertyChanged("mLastSynchDBStart");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mOnLine {
            get {
                return this.mOnLineField;
            }
            set {
                if ((this.mOnLineField.Equals(value) != true)) {
                    this.mOnLineField = value;
                    this.RaisePropertyChanged("mOnLine");
                }
            }
        }
    }
}
