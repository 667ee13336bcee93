namespace KeyWatcherPlugin.KWReporting {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_FindInfo", Namespace="MorseWatchman")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FindNameInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FindIDInfo))]
    public class MW_FindInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAsynchField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mContinueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mFoundCntField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mRecordSetLimitField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mAsynch {
            get {
                return this.mAsynchField;
            }
            set {
                if ((this.mAsynchField.Equals(value) != true)) {
                    this.mAsynchField = value;
                    this.RaisePropertyChanged("mAsynch");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mContinue {
            get {
                return this.mContinueField;
            }
            set {
                if ((this.mContinueField.Equals(value) != true)) {
                    this.mContinueField = value;
                    this.RaisePropertyChanged("mContinue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mFoundCnt {
            get {
                return this.mFoundCntField;
            }
            set {
                if ((this.mFoundCntField.Equals(value) != true)) {
                    this.mFoundCntField = value;
                    this.RaisePropertyChanged("mFoundCnt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mRecordSetLimit {
            get {
                return this.mRecordSetLimitField;
            }
            set {
                if ((this.mRecordSetLimitField.Equals(value) != true)) {
                    this.mRecordSetLimitField = value;
                    this.RaisePropertyChanged("mRecordSetLimit");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_FindNameInfo", Namespace="MorseWatchman")]
    public class MW_FindNameInfo : MW_FindInfo {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNameField;
        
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_RptObjs", Namespace="MorseWatchman")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_RptLive))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_RptLiveKeyStatus))]
    public class MW_RptObjs : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int EventCategoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int EventCodeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EventCategory {
            get {
                return this.EventCategoryField;
            }
            set {
                if ((this.EventCategoryField.Equals(value) != true)) {
                    this.EventCategoryField = value;
                    this.RaisePropertyChanged("EventCategory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EventCode {
            get {
                return this.EventCodeField;
            }
            set {
                if ((this.EventCodeField.Equals(value) != true)) {
                    this.EventCodeField = value;
                    this.RaisePropertyChanged("EventCode");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_RptLiveKeyStatus", Namespace="MorseWatchman")]
    public class MW_RptLiveKeyStatus : MW_RptLive {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mDueDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mEventDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKWBoxNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKWHostNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKWIpAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKWSlotNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKeyWatcherNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mLastUpdatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mOverDueFlagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUser1IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUser2IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUser3IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUserDept1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUserDept2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUserDept3Field;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mDueDate {
            get {
                return this.mDueDateField;
            }
            set {
                if ((this.mDueDateField.Equals(value) != true)) {
                    this.mDueDateField = value;
                    this.RaisePropertyChanged("mDueDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mEventDate {
            get {
                return this.mEventDateField;
            }
            set {
                if ((this.mEventDateField.Equals(value) != true)) {
                    this.mEventDateField = value;
                    this.RaisePropertyChanged("mEventDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKWBoxNo {
            get {
                return this.mKWBoxNoField;
            }
            set {
                if ((this.mKWBoxNoField.Equals(value) != true)) {
                    this.mKWBoxNoField = value;
                    this.RaisePropertyChanged("mKWBoxNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKWHostName {
            get {
                return this.mKWHostNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mKWHostNameField, value) != true)) {
                    this.mKWHostNameField = value;
                    this.RaisePropertyChanged("mKWHostName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKWIpAddress {
            get {
                return this.mKWIpAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.mKWIpAddressField, value) != true)) {
                    this.mKWIpAddressField = value;
                    this.RaisePropertyChanged("mKWIpAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKWSlotNo {
            get {
                return this.mKWSlotNoField;
            }
            set {
                if ((this.mKWSlotNoField.Equals(value) != true)) {
                    this.mKWSlotNoField = value;
                    this.RaisePropertyChanged("mKWSlotNo");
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
        public int mKeyNo {
            get {
                return this.mKeyNoField;
            }
            set {
                if ((this.mKeyNoField.Equals(value) != true)) {
                    this.mKeyNoField = value;
                    this.RaisePropertyChanged("mKeyNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKeyWatcherName {
            get {
                return this.mKeyWatcherNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mKeyWatcherNameField, value) != true)) {
                    this.mKeyWatcherNameField = value;
                    this.RaisePropertyChanged("mKeyWatcherName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mLastUpdated {
            get {
                return this.mLastUpdatedField;
            }
            set {
                if ((this.mLastUpdatedField.Equals(value) != true)) {
                    this.mLastUpdatedField = value;
                    this.RaisePropertyChanged("mLastUpdated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mOverDueFlag {
            get {
                return this.mOverDueFlagField;
            }
            set {
                if ((this.mOverDueFlagField.Equals(value) != true)) {
                    this.mOverDueFlagField = value;
                    this.RaisePropertyChanged("mOverDueFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mStatus {
            get {
                return this.mStatusField;
            }
            set {
                if ((this.mStatusField.Equals(value) != true)) {
                    this.mStatusField = value;
                    this.RaisePropertyChanged("mStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUser1ID {
            get {
                return this.mUser1IDField;
            }
            set {
                if ((this.mUser1IDField.Equals(value) != true)) {
                    this.mUser1IDField = value;
                    this.RaisePropertyChanged("mUser1ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUser2ID {
            get {
                return this.mUser2IDField;
            }
            set {
                if ((this.mUser2IDField.Equals(value) != true)) {
                    this.mUser2IDField = value;
                    this.RaisePropertyChanged("mUser2ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUser3ID {
            get {
                return this.mUser3IDField;
            }
            set {
                if ((this.mUser3IDField.Equals(value) != true)) {
                    this.mUser3IDField = value;
                    this.RaisePropertyChanged("mUser3ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUserDept1 {
            get {
                return this.mUserDept1Field;
            }
            set {
                if ((this.mUserDept1Field.Equals(value) != true)) {
                    this.mUserDept1Field = value;
                    this.RaisePropertyChanged("mUserDept1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUserDept2 {
            get {
                return this.mUserDept2Field;
            }
            set {
                if ((this.mUserDept2Field.Equals(value) != true)) {
                    this.mUserDept2Field = value;
                    this.RaisePropertyChanged("mUserDept2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUserDept3 {
            get {
                return this.mUserDept3Field;
            }
            set {
                if ((this.mUserDept3Field.Equals(value) != true)) {
                    this.mUserDept3Field = value;
                    this.RaisePropertyChanged("mUserDept3");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_RptLive", Namespace="MorseWatchman")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_RptLiveKeyStatus))]
    public class MW_RptLive : MW_RptObjs {
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MW_KWSReportingClient : System.ServiceModel.ClientBase<IMW_KWSReporting>, IMW_KWSReporting {
        
        public MW_KWSReportingClient() {
        }
        
        public MW_KWSReportingClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MW_KWSReportingClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MW_KWSReportingClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MW_KWSReportingClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool InitiateConnection(string iToken) {
            return base.Channel.InitiateConnection(iToken);
        }
        
        public void TerminateConnection(string iToken) {
            base.Channel.TerminateConnection(iToken);
        }
        
        public void KeepAlive() {
            base.Channel.KeepAlive();
        }
        
        public MW_Error GetLastError() {
            return base.Channel.GetLastError();
        }
        
        public bool StartReportRequest(MW_ReportingBasicRequest iRptRequest) {
            return base.Channel.StartReportRequest(iRptRequest);
        }
        
        public int ContinueReportRequest(ref int iCount, ref object[] iRecords) {
            return base.Channel.ContinueReportRequest(ref iCount, ref iRecords);
        }
        
        public bool StopReportRequest() {
            return base.Channel.StopReportRequest();
        }
        
        public object Find(int iSiteID, int iCollectionType, ref object iFindInfo) {
            return base.Channel.Find(iSiteID, iCollectionType, ref iFindInfo);
        }
        
        public int ContinueFind(int iCount, ref object[] iList) {
            return base.Channel.ContinueFind(iCount, ref iList);
        }
        
        public bool StopFind() {
            return base.Channel.StopFind();
        }
        
        public int GetTransactionStartKey(int iSiteID) {
            return base.Channel.GetTransactionStartKey(iSiteID);
        }
        
        public MW_Transaction[] GetTransactions(int iSiteID, int iLastID, int iCountRequested) {
            return base.Channel.GetTransactions(iSiteID, iLastID, iCountRequested);
        }
    }
}
