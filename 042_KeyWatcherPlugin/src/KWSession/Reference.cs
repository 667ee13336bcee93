#pragma warning disable 1591

namespace KeyWatcherPlugin.KWSession {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_SystemUser", Namespace="MorseWatchman")]
    public class MW_SystemUser : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mAddDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mBiometricDataPresentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mBiometricEnableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mCardAccessEnableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] mCardDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mCardDataPresentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCommentsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCountryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mDeleteDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mEmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mEmployeeIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mFNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mGlobalAdminField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mGlobalDisableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mGlobalStateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mJobDepartmentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mJobTitleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKWTUserIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKWTUserPINField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mLNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mPhone1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mPhone2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mPhone3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mPhoneticField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mSMSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mStateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mSystemLoginField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mSystemPWField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mTitleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mZipField;
        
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
        public string mAddress {
            get {
                return this.mAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.mAddressField, value) != true)) {
                    this.mAddressField = value;
                    this.RaisePropertyChanged("mAddress");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mBiometricDataPresent {
            get {
                return this.mBiometricDataPresentField;
            }
            set {
                if ((this.mBiometricDataPresentField.Equals(value) != true)) {
                    this.mBiometricDataPresentField = value;
                    this.RaisePropertyChanged("mBiometricDataPresent");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mBiometricEnable {
            get {
                return this.mBiometricEnableField;
            }
            set {
                if ((this.mBiometricEnableField.Equals(value) != true)) {
                    this.mBiometricEnableField = value;
                    this.RaisePropertyChanged("mBiometricEnable");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mCardAccessEnable {
            get {
                return this.mCardAccessEnableField;
            }
            set {
                if ((this.mCardAccessEnableField.Equals(value) != true)) {
                    this.mCardAccessEnableField = value;
                    this.RaisePropertyChanged("mCardAccessEnable");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mCardData {
            get {
                return this.mCardDataField;
            }
            set {
                if ((object.ReferenceEquals(this.mCardDataField, value) != true)) {
                    this.mCardDataField = value;
                    this.RaisePropertyChanged("mCardData");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mCardDataPresent {
            get {
                return this.mCardDataPresentField;
            }
            set {
                if ((this.mCardDataPresentField.Equals(value) != true)) {
                    this.mCardDataPresentField = value;
                    this.RaisePropertyChanged("mCardDataPresent");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mCity {
            get {
                return this.mCityField;
            }
            set {
                if ((object.ReferenceEquals(this.mCityField, value) != true)) {
                    this.mCityField = value;
                    this.RaisePropertyChanged("mCity");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mComments {
            get {
                return this.mCommentsField;
            }
            set {
                if ((object.ReferenceEquals(this.mCommentsField, value) != true)) {
                    this.mCommentsField = value;
                    this.RaisePropertyChanged("mComments");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mCountry {
            get {
                return this.mCountryField;
            }
            set {
                if ((object.ReferenceEquals(this.mCountryField, value) != true)) {
                    this.mCountryField = value;
                    this.RaisePropertyChanged("mCountry");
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
        public string mEmail {
            get {
                return this.mEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.mEmailField, value) != true)) {
                    this.mEmailField = value;
                    this.RaisePropertyChanged("mEmail");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mEmployeeID {
            get {
                return this.mEmployeeIDField;
            }
            set {
                if ((object.ReferenceEquals(this.mEmployeeIDField, value) != true)) {
                    this.mEmployeeIDField = value;
                    this.RaisePropertyChanged("mEmployeeID");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mGlobalAdmin {
            get {
                return this.mGlobalAdminField;
            }
            set {
                if ((this.mGlobalAdminField.Equals(value) != true)) {
                    this.mGlobalAdminField = value;
                    this.RaisePropertyChanged("mGlobalAdmin");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mGlobalDisable {
            get {
                return this.mGlobalDisableField;
            }
            set {
                if ((this.mGlobalDisableField.Equals(value) != true)) {
                    this.mGlobalDisableField = value;
                    this.RaisePropertyChanged("mGlobalDisable");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mGlobalState {
            get {
                return this.mGlobalStateField;
            }
            set {
                if ((this.mGlobalStateField.Equals(value) != true)) {
                    this.mGlobalStateField = value;
                    this.RaisePropertyChanged("mGlobalState");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mJobDepartment {
            get {
                return this.mJobDepartmentField;
            }
            set {
                if ((object.ReferenceEquals(this.mJobDepartmentField, value) != true)) {
                    this.mJobDepartmentField = value;
                    this.RaisePropertyChanged("mJobDepartment");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mJobTitle {
            get {
                return this.mJobTitleField;
            }
            set {
                if ((object.ReferenceEquals(this.mJobTitleField, value) != true)) {
                    this.mJobTitleField = value;
                    this.RaisePropertyChanged("mJobTitle");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKWTUserID {
            get {
                return this.mKWTUserIDField;
            }
            set {
                if ((this.mKWTUserIDField.Equals(value) != true)) {
                    this.mKWTUserIDField = value;
                    this.RaisePropertyChanged("mKWTUserID");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKWTUserPIN {
            get {
                return this.mKWTUserPINField;
            }
            set {
                if ((this.mKWTUserPINField.Equals(value) != true)) {
                    this.mKWTUserPINField = value;
                    this.RaisePropertyChanged("mKWTUserPIN");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mPhone1 {
            get {
                return this.mPhone1Field;
            }
            set {
                if ((object.ReferenceEquals(this.mPhone1Field, value) != true)) {
                    this.mPhone1Field = value;
                    this.RaisePropertyChanged("mPhone1");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mPhone2 {
            get {
                return this.mPhone2Field;
            }
            set {
                if ((object.ReferenceEquals(this.mPhone2Field, value) != true)) {
                    this.mPhone2Field = value;
                    this.RaisePropertyChanged("mPhone2");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mPhone3 {
            get {
                return this.mPhone3Field;
            }
            set {
                if ((object.ReferenceEquals(this.mPhone3Field, value) != true)) {
                    this.mPhone3Field = value;
                    this.RaisePropertyChanged("mPhone3");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mPhonetic {
            get {
                return this.mPhoneticField;
            }
            set {
                if ((object.ReferenceEquals(this.mPhoneticField, value) != true)) {
                    this.mPhoneticField = value;
                    this.RaisePropertyChanged("mPhonetic");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mSMS {
            get {
                return this.mSMSField;
            }
            set {
                if ((object.ReferenceEquals(this.mSMSField, value) != true)) {
                    this.mSMSField = value;
                    this.RaisePropertyChanged("mSMS");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mState {
            get {
                return this.mStateField;
            }
            set {
                if ((object.ReferenceEquals(this.mStateField, value) != true)) {
                    this.mStateField = value;
                    this.RaisePropertyChanged("mState");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mSystemLogin {
            get {
                return this.mSystemLoginField;
            }
            set {
                if ((object.ReferenceEquals(this.mSystemLoginField, value) != true)) {
                    this.mSystemLoginField = value;
                    this.RaisePropertyChanged("mSystemLogin");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mSystemPW {
            get {
                return this.mSystemPWField;
            }
            set {
                if ((object.ReferenceEquals(this.mSystemPWField, value) != true)) {
                    this.mSystemPWField = value;
                    this.RaisePropertyChanged("mSystemPW");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mTitle {
            get {
                return this.mTitleField;
            }
            set {
                if ((object.ReferenceEquals(this.mTitleField, value) != true)) {
                    this.mTitleField = value;
                    this.RaisePropertyChanged("mTitle");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mZip {
            get {
                return this.mZipField;
            }
            set {
                if ((object.ReferenceEquals(this.mZipField, value) != true)) {
                    this.mZipField = value;
                    this.RaisePropertyChanged("mZip");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_FindIDInfo", Namespace="MorseWatchman")]
    public class MW_FindIDInfo : MW_FindInfo {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mIDField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mID {
            get {
                return this.mIDField;
            }
            set {
                if ((this.mIDField.Equals(value) != true)) {
                    this.mIDField = value;
                    this.RaisePropertyChanged("mID");
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_FindInfo", Namespace="MorseWatchman")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FindIDInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FindNameInfo))]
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_FindNameInfo", Namespace="MorseWatchman")]
    public class MW_FindNameInfo : MW_FindInfo {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNameField;
        
        /// <remarks/>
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
}

#pragma warning restore 1591
