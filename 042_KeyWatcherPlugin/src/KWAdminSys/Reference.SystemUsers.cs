namespace KeyWatcherPlugin.KWAdminSys {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_TimeRestriction", Namespace="MorseWatchman")]
    public class MW_TimeRestriction : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mDurationFlagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDurationHrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDurationMinField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mEndHrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mEndMinField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mStartHrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mStartMinField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mTimeLimitMinField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mDurationFlag {
            get {
                return this.mDurationFlagField;
            }
            set {
                if ((this.mDurationFlagField.Equals(value) != true)) {
                    this.mDurationFlagField = value;
                    this.RaisePropertyChanged("mDurationFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mDurationHr {
            get {
                return this.mDurationHrField;
            }
            set {
                if ((this.mDurationHrField.Equals(value) != true)) {
                    this.mDurationHrField = value;
                    this.RaisePropertyChanged("mDurationHr");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mDurationMin {
            get {
                return this.mDurationMinField;
            }
            set {
                if ((this.mDurationMinField.Equals(value) != true)) {
                    this.mDurationMinField = value;
                    this.RaisePropertyChanged("mDurationMin");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mEndHr {
            get {
                return this.mEndHrField;
            }
            set {
                if ((this.mEndHrField.Equals(value) != true)) {
                    this.mEndHrField = value;
                    this.RaisePropertyChanged("mEndHr");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mEndMin {
            get {
                return this.mEndMinField;
            }
            set {
                if ((this.mEndMinField.Equals(value) != true)) {
                    this.mEndMinField = value;
                    this.RaisePropertyChanged("mEndMin");
                }
            }
        }
        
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
        public int mStartHr {
            get {
                return this.mStartHrField;
            }
            set {
                if ((this.mStartHrField.Equals(value) != true)) {
                    this.mStartHrField = value;
                    this.RaisePropertyChanged("mStartHr");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mStartMin {
            get {
                return this.mStartMinField;
            }
            set {
                if ((this.mStartMinField.Equals(value) != true)) {
                    this.mStartMinField = value;
                    this.RaisePropertyChanged("mStartMin");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mTimeLimitMin {
            get {
                return this.mTimeLimitMinField;
            }
            set {
                if ((this.mTimeLimitMinField.Equals(value) != true)) {
                    this.mTimeLimitMinField = value;
                    this.RaisePropertyChanged("mTimeLimitMin");
                }
            }
        }
    }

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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_KeyWatcher", Namespace="MorseWatchman")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyWatcherStatus))]
    public class MW_KeyWatcher : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKWHostNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKWIpAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mLocationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mSerialNumberField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mDescription {
            get {
                return this.mDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.mDescriptionField, value) != true)) {
                    this.mDescriptionField = value;
                    this.RaisePropertyChanged("mDescription");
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
        public string mLocation {
            get {
                return this.mLocationField;
            }
            set {
                if ((object.ReferenceEquals(this.mLocationField, value) != true)) {
                    this.mLocationField = value;
                    this.RaisePropertyChanged("mLocation");
                }
            }
        }
        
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
        public string mSerialNumber {
            get {
                return this.mSerialNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.mSerialNumberField, value) != true)) {
                    this.mSerialNumberField = value;
                    this.RaisePropertyChanged("mSerialNumber");
                }
            }
        }
    }
}
