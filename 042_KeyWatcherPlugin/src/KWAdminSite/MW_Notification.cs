namespace KeyWatcherPlugin.KWAdminSite {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_NotifyTrigger")]
    public class MW_NotifyTrigger : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNotifyIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNotifyTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNotifyValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mNotifyID {
            get {
                return this.mNotifyIDField;
            }
            set {
                if ((this.mNotifyIDField.Equals(value) != true)) {
                    this.mNotifyIDField = value;
                    this.RaisePropertyChanged("mNotifyID");
                }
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_Notification")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_IntegrationNotification))]
    public class MW_Notification : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mBCCField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCCField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mDisableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MW_NotifySimpleTrigger[] mListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mListSizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mMsmqQueueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNotifyNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNotifyNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNotifyPropertyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNotifyTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNotifyViewField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mOperationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mPrinterQueueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] mRecipientIDsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mRecipientsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] mSMSRecipientIDsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mSavePathField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mBCC {
            get {
                return this.mBCCField;
            }
            set {
                if ((object.ReferenceEquals(this.mBCCField, value) != true)) {
                    this.mBCCField = value;
                    this.RaisePropertyChanged("mBCC");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mCC {
            get {
                return this.mCCField;
            }
            set {
                if ((object.ReferenceEquals(this.mCCField, value) != true)) {
                    this.mCCField = value;
                    this.RaisePropertyChanged("mCC");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mDisable {
            get {
                return this.mDisableField;
            }
            set {
                if ((this.mDisableField.Equals(value) != true)) {
                    this.mDisableField = value;
                    this.RaisePropertyChanged("mDisable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MW_NotifySimpleTrigger[] mList {
            get {
                return this.mListField;
            }
            set {
                if ((object.ReferenceEquals(this.mListField, value) != true)) {
                    this.mListField = value;
                    this.RaisePropertyChanged("mList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mListSize {
            get {
                return this.mListSizeField;
            }
            set {
                if ((this.mListSizeField.Equals(value) != true)) {
                    this.mListSizeField = value;
                    this.RaisePropertyChanged("mListSize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mMsmqQueue {
            get {
                return this.mMsmqQueueField;
            }
            set {
                if ((object.ReferenceEquals(this.mMsmqQueueField, value) != true)) {
                    this.mMsmqQueueField = value;
                    this.RaisePropertyChanged("mMsmqQueue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mNotifyName {
            get {
                return this.mNotifyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mNotifyNameField, value) != true)) {
                    this.mNotifyNameField = value;
                    this.RaisePropertyChanged("mNotifyName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mNotifyNo {
            get {
                return this.mNotifyNoField;
            }
            set {
                if ((this.mNotifyNoField.Equals(value) != true)) {
                    this.mNotifyNoField = value;
                    this.RaisePropertyChanged("mNotifyNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mNotifyProperty {
            get {
                return this.mNotifyPropertyField;
            }
            set {
                if ((this.mNotifyPropertyField.Equals(value) != true)) {
                    this.mNotifyPropertyField = value;
                    this.RaisePropertyChanged("mNotifyProperty");
                }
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
        public int mNotifyView {
            get {
                return this.mNotifyViewField;
            }
            set {
                if ((this.mNotifyViewField.Equals(value) != true)) {
                    this.mNotifyViewField = value;
                    this.RaisePropertyChanged("mNotifyView");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mOperation {
            get {
                return this.mOperationField;
            }
            set {
                if ((this.mOperationField.Equals(value) != true)) {
                    this.mOperationField = value;
                    this.RaisePropertyChanged("mOperation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mPrinterQueue {
            get {
                return this.mPrinterQueueField;
            }
            set {
                if ((object.ReferenceEquals(this.mPrinterQueueField, value) != true)) {
                    this.mPrinterQueueField = value;
                    this.RaisePropertyChanged("mPrinterQueue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mRecipientIDs {
            get {
                return this.mRecipientIDsField;
            }
            set {
                if ((object.ReferenceEquals(this.mRecipientIDsField, value) != true)) {
                    this.mRecipientIDsField = value;
                    this.RaisePropertyChanged("mRecipientIDs");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mRecipients {
            get {
                return this.mRecipientsField;
            }
            set {
                if ((object.ReferenceEquals(this.mRecipientsField, value) != true)) {
                    this.mRecipientsField = value;
                    this.RaisePropertyChanged("mRecipients");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mSMSRecipientIDs {
            get {
                return this.mSMSRecipientIDsField;
            }
            set {
                if ((object.ReferenceEquals(this.mSMSRecipientIDsField, value) != true)) {
                    this.mSMSRecipientIDsField = value;
                    this.RaisePropertyChanged("mSMSRecipientIDs");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mSavePath {
            get {
                return this.mSavePathField;
            }
            set {
                if ((object.ReferenceEquals(this.mSavePathField, value) != true)) {
                    this.mSavePathField = value;
                    this.RaisePropertyChanged("mSavePath");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_IntegrationNotification")]
    public class MW_IntegrationNotification : MW_Notification {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_Note")]
    public class MW_Note : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mTextField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mText {
            get {
                return this.mTextField;
            }
            set {
                if ((object.ReferenceEquals(this.mTextField, value) != true)) {
                    this.mTextField = value;
                    this.RaisePropertyChanged("mText");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mType {
            get {
                return this.mTypeField;
            }
            set {
                if ((this.mTypeField.Equals(value) != true)) {
                    this.mTypeField = value;
                    this.RaisePropertyChanged("mType");
                }
            }
        }
    }
}
