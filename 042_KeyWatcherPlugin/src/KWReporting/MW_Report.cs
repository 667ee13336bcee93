namespace KeyWatcherPlugin.KWReporting {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_Report")]
    public class MW_Report : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MW_ReportingBasicRequest mReportRequestObjField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mThirdPartyExField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MW_ReportingBasicRequest mReportRequestObj {
            get {
                return this.mReportRequestObjField;
            }
            set {
                if ((object.ReferenceEquals(this.mReportRequestObjField, value) != true)) {
                    this.mReportRequestObjField = value;
                    this.RaisePropertyChanged("mReportRequestObj");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mThirdPartyEx {
            get {
                return this.mThirdPartyExField;
            }
            set {
                if ((object.ReferenceEquals(this.mThirdPartyExField, value) != true)) {
                    this.mThirdPartyExField = value;
                    this.RaisePropertyChanged("mThirdPartyEx");
                }
            }
        }
    }
}
