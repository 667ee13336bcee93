using DelegateBinding;

namespace KeyWatcherPlugin.KWAdminSys {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_ScheduledReport", Namespace="DalleTo")]
    [System.SerializableAttribute()]
    public class MW_ScheduledReport : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mBCCField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCCField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDisableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mOperationsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mPrinterQueueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] mRecipientIDsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mRecipientsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MW_Recurrence mRecurrenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mReportIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mSavePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mScheduledReportNoField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mBCC {
            get {
                return this.mBCCField;
            }
            set {
                if ((object.ReferenceEquals(this.mBCCField, value) != true)) {
                    this.mBCCField = value;
                    this.RaisePropertyChanged(StringTable.GetString(30542));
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
                    this.RaisePropertyChanged(StringTable.GetString(30551));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mDescription {
            get {
                return this.mDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.mDescriptionField, value) != true)) {
                    this.mDescriptionField = value;
                    this.RaisePropertyChanged(StringTable.GetString(26607));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mDisable {
            get {
                return this.mDisableField;
            }
            set {
                if ((this.mDisableField.Equals(value) != true)) {
                    this.mDisableField = value;
                    this.RaisePropertyChanged(StringTable.GetString(29394));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mOperations {
            get {
                return this.mOperationsField;
            }
            set {
                if ((this.mOperationsField.Equals(value) != true)) {
                    this.mOperationsField = value;
                    this.RaisePropertyChanged(StringTable.GetString(30558));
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
                    this.RaisePropertyChanged(StringTable.GetString(30581));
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
                    this.RaisePropertyChanged(StringTable.GetString(30608));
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
                    this.RaisePropertyChanged(StringTable.GetString(30635));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MW_Recurrence mRecurrence {
            get {
                return this.mRecurrenceField;
            }
            set {
                if ((object.ReferenceEquals(this.mRecurrenceField, value) != true)) {
                    this.mRecurrenceField = value;
                    this.RaisePropertyChanged(StringTable.GetString(30658));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mReportID {
            get {
                return this.mReportIDField;
            }
            set {
                if ((this.mReportIDField.Equals(value) != true)) {
                    this.mReportIDField = value;
                    this.RaisePropertyChanged(StringTable.GetString(30681));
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
                    this.RaisePropertyChanged(StringTable.GetString(30700));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mScheduledReportNo {
            get {
                return this.mScheduledReportNoField;
            }
            set {
                if ((this.mScheduledReportNoField.Equals(value) != true)) {
                    this.mScheduledReportNoField = value;
                    this.RaisePropertyChanged(StringTable.GetString(30719));
                }
            }
        }
    }
}
