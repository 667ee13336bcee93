namespace KeyWatcherPlugin.KWAdminSite {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Key", Namespace="MorseWatchman")]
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_UserSiteAccessList", Namespace="MorseWatchman")]
    public class MW_UserSiteAccessList : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool KeyBankFeatureField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MultiUserFeatureField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool NoDoorFeatureField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool NonRandomFeatureField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKwAccessLevelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mPcAccessLevelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mSiteDescField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mSiteLocField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mSiteNameField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool KeyBankFeature {
            get {
                return this.KeyBankFeatureField;
            }
            set {
                if ((this.KeyBankFeatureField.Equals(value) != true)) {
                    this.KeyBankFeatureField = value;
                    this.RaisePropertyChanged("KeyBankFeature");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MultiUserFeature {
            get {
                return this.MultiUserFeatureField;
            }
            set {
                if ((this.MultiUserFeatureField.Equals(value) != true)) {
                    this.MultiUserFeatureField = value;
                    this.RaisePropertyChanged("MultiUserFeature");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NoDoorFeature {
            get {
                return this.NoDoorFeatureField;
            }
            set {
                if ((this.NoDoorFeatureField.Equals(value) != true)) {
                    this.NoDoorFeatureField = value;
                    this.RaisePropertyChanged("NoDoorFeature");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NonRandomFeature {
            get {
                return this.NonRandomFeatureField;
            }
            set {
                if ((this.NonRandomFeatureField.Equals(value) != true)) {
                    this.NonRandomFeatureField = value;
                    this.RaisePropertyChanged("NonRandomFeature");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKwAccessLevel {
            get {
                return this.mKwAccessLevelField;
            }
            set {
                if ((this.mKwAccessLevelField.Equals(value) != true)) {
                    this.mKwAccessLevelField = value;
                    this.RaisePropertyChanged("mKwAccessLevel");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mPcAccessLevel {
            get {
                return this.mPcAccessLevelField;
            }
            set {
                if ((this.mPcAccessLevelField.Equals(value) != true)) {
                    this.mPcAccessLevelField = value;
                    this.RaisePropertyChanged("mPcAccessLevel");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mSiteDesc {
            get {
                return this.mSiteDescField;
            }
            set {
                if ((object.ReferenceEquals(this.mSiteDescField, value) != true)) {
                    this.mSiteDescField = value;
                    this.RaisePropertyChanged("mSiteDesc");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mSiteLoc {
            get {
                return this.mSiteLocField;
            }
            set {
                if ((object.ReferenceEquals(this.mSiteLocField, value) != true)) {
                    this.mSiteLocField = value;
                    this.RaisePropertyChanged("mSiteLoc");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mSiteName {
            get {
                return this.mSiteNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mSiteNameField, value) != true)) {
                    this.mSiteNameField = value;
                    this.RaisePropertyChanged("mSiteName");
                }
            }
        }
    }
}
