namespace KeyWatcherPlugin.KWSession {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_KeyWatcherStatus")]
    [System.SerializableAttribute()]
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_KeyAuthorization")]
    public class MW_KeyAuthorization : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mFNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mLNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mPhoneField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mFName {
            get {
                return this.mFNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mFNameField, value) != true)) {
                    this.mFNameField = value;
                    this.RaisePropertyChanged("mFName");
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
        public string mLName {
            get {
                return this.mLNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mLNameField, value) != true)) {
                    this.mLNameField = value;
                    this.RaisePropertyChanged("mLName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mPhone {
            get {
                return this.mPhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.mPhoneField, value) != true)) {
                    this.mPhoneField = value;
                    this.RaisePropertyChanged("mPhone");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_Key")]
    public class MW_Key : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] abDallasSNField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int bDallasFamilyCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int iBoxIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int iSlotIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mAddDateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mDeleteDateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mDisabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyCheckTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyI1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyI10Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyI11Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyI12Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyI13Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyI14Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyI15Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyI2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyI3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyI4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyI5Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyI6Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyI7Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyI8Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyI9Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKeyNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyRemoveAccessField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyReturnAccessField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mNoteRemoveEnableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mNoteReturnEnableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNotifyIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSKRemoveModeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSKReturnModeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string strKWTDeviceField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] abDallasSN {
            get {
                return this.abDallasSNField;
            }
            set {
                if ((object.ReferenceEquals(this.abDallasSNField, value) != true)) {
                    this.abDallasSNField = value;
                    this.RaisePropertyChanged("abDallasSN");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int bDallasFamilyCode {
            get {
                return this.bDallasFamilyCodeField;
            }
            set {
                if ((this.bDallasFamilyCodeField.Equals(value) != true)) {
                    this.bDallasFamilyCodeField = value;
                    this.RaisePropertyChanged("bDallasFamilyCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iBoxID {
            get {
                return this.iBoxIDField;
            }
            set {
                if ((this.iBoxIDField.Equals(value) != true)) {
                    this.iBoxIDField = value;
                    this.RaisePropertyChanged("iBoxID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int iSlotID {
            get {
                return this.iSlotIDField;
            }
            set {
                if ((this.iSlotIDField.Equals(value) != true)) {
                    this.iSlotIDField = value;
                    this.RaisePropertyChanged("iSlotID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mAddDate {
            get {
                return this.mAddDateField;
            }
            set {
                if ((this.mAddDateField.Equals(value) != true)) {
                    this.mAddDateField = value;
                    this.RaisePropertyChanged("mAddDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mDeleteDate {
            get {
                return this.mDeleteDateField;
            }
            set {
                if ((this.mDeleteDateField.Equals(value) != true)) {
                    this.mDeleteDateField = value;
                    this.RaisePropertyChanged("mDeleteDate");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mDisabled {
            get {
                return this.mDisabledField;
            }
            set {
                if ((this.mDisabledField.Equals(value) != true)) {
                    this.mDisabledField = value;
                    this.RaisePropertyChanged("mDisabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyCheckType {
            get {
                return this.mKeyCheckTypeField;
            }
            set {
                if ((this.mKeyCheckTypeField.Equals(value) != true)) {
                    this.mKeyCheckTypeField = value;
                    this.RaisePropertyChanged("mKeyCheckType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyI1 {
            get {
                return this.mKeyI1Field;
            }
            set {
                if ((this.mKeyI1Field.Equals(value) != true)) {
                    this.mKeyI1Field = value;
                    this.RaisePropertyChanged("mKeyI1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyI10 {
            get {
                return this.mKeyI10Field;
            }
            set {
                if ((this.mKeyI10Field.Equals(value) != true)) {
                    this.mKeyI10Field = value;
                    this.RaisePropertyChanged("mKeyI10");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyI11 {
            get {
                return this.mKeyI11Field;
            }
            set {
                if ((this.mKeyI11Field.Equals(value) != true)) {
                    this.mKeyI11Field = value;
                    this.RaisePropertyChanged("mKeyI11");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyI12 {
            get {
                return this.mKeyI12Field;
            }
            set {
                if ((this.mKeyI12Field.Equals(value) != true)) {
                    this.mKeyI12Field = value;
                    this.RaisePropertyChanged("mKeyI12");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyI13 {
            get {
                return this.mKeyI13Field;
            }
            set {
                if ((this.mKeyI13Field.Equals(value) != true)) {
                    this.mKeyI13Field = value;
                    this.RaisePropertyChanged("mKeyI13");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyI14 {
            get {
                return this.mKeyI14Field;
            }
            set {
                if ((this.mKeyI14Field.Equals(value) != true)) {
                    this.mKeyI14Field = value;
                    this.RaisePropertyChanged("mKeyI14");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyI15 {
            get {
                return this.mKeyI15Field;
            }
            set {
                if ((this.mKeyI15Field.Equals(value) != true)) {
                    this.mKeyI15Field = value;
                    this.RaisePropertyChanged("mKeyI15");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyI2 {
            get {
                return this.mKeyI2Field;
            }
            set {
                if ((this.mKeyI2Field.Equals(value) != true)) {
                    this.mKeyI2Field = value;
                    this.RaisePropertyChanged("mKeyI2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyI3 {
            get {
                return this.mKeyI3Field;
            }
            set {
                if ((this.mKeyI3Field.Equals(value) != true)) {
                    this.mKeyI3Field = value;
                    this.RaisePropertyChanged("mKeyI3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyI4 {
            get {
                return this.mKeyI4Field;
            }
            set {
                if ((this.mKeyI4Field.Equals(value) != true)) {
                    this.mKeyI4Field = value;
                    this.RaisePropertyChanged("mKeyI4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyI5 {
            get {
                return this.mKeyI5Field;
            }
            set {
                if ((this.mKeyI5Field.Equals(value) != true)) {
                    this.mKeyI5Field = value;
                    this.RaisePropertyChanged("mKeyI5");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyI6 {
            get {
                return this.mKeyI6Field;
            }
            set {
                if ((this.mKeyI6Field.Equals(value) != true)) {
                    this.mKeyI6Field = value;
                    this.RaisePropertyChanged("mKeyI6");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyI7 {
            get {
                return this.mKeyI7Field;
            }
            set {
                if ((this.mKeyI7Field.Equals(value) != true)) {
                    this.mKeyI7Field = value;
                    this.RaisePropertyChanged("mKeyI7");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyI8 {
            get {
                return this.mKeyI8Field;
            }
            set {
                if ((this.mKeyI8Field.Equals(value) != true)) {
                    this.mKeyI8Field = value;
                    this.RaisePropertyChanged("mKeyI8");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyI9 {
            get {
                return this.mKeyI9Field;
            }
            set {
                if ((this.mKeyI9Field.Equals(value) != true)) {
                    this.mKeyI9Field = value;
                    this.RaisePropertyChanged("mKeyI9");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKeyName {
            get {
                return this.mKeyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mKeyNameField, value) != true)) {
                    this.mKeyNameField = value;
                    this.RaisePropertyChanged("mKeyName");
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
        public int mKeyRemoveAccess {
            get {
                return this.mKeyRemoveAccessField;
            }
            set {
                if ((this.mKeyRemoveAccessField.Equals(value) != true)) {
                    this.mKeyRemoveAccessField = value;
                    this.RaisePropertyChanged("mKeyRemoveAccess");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyReturnAccess {
            get {
                return this.mKeyReturnAccessField;
            }
            set {
                if ((this.mKeyReturnAccessField.Equals(value) != true)) {
                    this.mKeyReturnAccessField = value;
                    this.RaisePropertyChanged("mKeyReturnAccess");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mNoteRemoveEnable {
            get {
                return this.mNoteRemoveEnableField;
            }
            set {
                if ((this.mNoteRemoveEnableField.Equals(value) != true)) {
                    this.mNoteRemoveEnableField = value;
                    this.RaisePropertyChanged("mNoteRemoveEnable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mNoteReturnEnable {
            get {
                return this.mNoteReturnEnableField;
            }
            set {
                if ((this.mNoteReturnEnableField.Equals(value) != true)) {
                    this.mNoteReturnEnableField = value;
                    this.RaisePropertyChanged("mNoteReturnEnable");
                }
            }
        }
        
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
        public int mSKRemoveMode {
            get {
                return this.mSKRemoveModeField;
            }
            set {
                if ((this.mSKRemoveModeField.Equals(value) != true)) {
                    this.mSKRemoveModeField = value;
                    this.RaisePropertyChanged("mSKRemoveMode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mSKReturnMode {
            get {
                return this.mSKReturnModeField;
            }
            set {
                if ((this.mSKReturnModeField.Equals(value) != true)) {
                    this.mSKReturnModeField = value;
                    this.RaisePropertyChanged("mSKReturnMode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strKWTDevice {
            get {
                return this.strKWTDeviceField;
            }
            set {
                if ((object.ReferenceEquals(this.strKWTDeviceField, value) != true)) {
                    this.strKWTDeviceField = value;
                    this.RaisePropertyChanged("strKWTDevice");
                }
            }
        }
    }
}
