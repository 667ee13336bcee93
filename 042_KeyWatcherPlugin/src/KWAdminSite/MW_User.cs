namespace KeyWatcherPlugin.KWAdminSite
{
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_User")]
    public class MW_User : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalField()]
        private System.DateTime mAddDateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mAddressField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mAttributesField;
        
        [System.Runtime.Serialization.OptionalField()]
        private MW_AuthenticationPolicy[] mAuthPoliciesField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mAutoEnableField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.DateTime mAutoEnableEndDateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.DateTime mAutoEnableStartDateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mBiometricDataPresentField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mBiometricEnableField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mCardAccessEnableField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int[] mCardDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mCardDataPresentField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mCityField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mCommentsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mCountryField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.DateTime mDeleteDateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mDeptIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mDisableField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mEmailField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mEmerRelEnableField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mEmployeeIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mFNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mGlobalAdminField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mGlobalDisableField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mGlobalStateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mInstantKeyRelEnableField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mJobDepartmentField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mJobTitleField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKWTUserAccLevelField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKWTUserIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKWTUserPINField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKeySelectionMethodField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mLNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mMultiKeyCtField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mNotifyIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mOneTimeUserActiveField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mOneTimeUserEnableField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int[] mPermissionListField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mPermissionsRequiredField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mPhone1Field;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mPhone2Field;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mPhone3Field;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mPhoneticField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mProfileIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mSMSField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.DateTime mSiteAddDateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.DateTime mSiteDeleteDateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mStateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mSystemAccLevelField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mSystemLoginField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mSystemPWField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mTitleField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mZipField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int msuIDField;
        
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
        public int mAttributes {
            get {
                return this.mAttributesField;
            }
            set {
                if ((this.mAttributesField.Equals(value) != true)) {
                    this.mAttributesField = value;
                    this.RaisePropertyChanged("mAttributes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MW_AuthenticationPolicy[] mAuthPolicies {
            get {
                return this.mAuthPoliciesField;
            }
            set {
                if ((object.ReferenceEquals(this.mAuthPoliciesField, value) != true)) {
                    this.mAuthPoliciesField = value;
                    this.RaisePropertyChanged("mAuthPolicies");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mAutoEnable {
            get {
                return this.mAutoEnableField;
            }
            set {
                if ((this.mAutoEnableField.Equals(value) != true)) {
                    this.mAutoEnableField = value;
                    this.RaisePropertyChanged("mAutoEnable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mAutoEnableEndDate {
            get {
                return this.mAutoEnableEndDateField;
            }
            set {
                if ((this.mAutoEnableEndDateField.Equals(value) != true)) {
                    this.mAutoEnableEndDateField = value;
                    this.RaisePropertyChanged("mAutoEnableEndDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mAutoEnableStartDate {
            get {
                return this.mAutoEnableStartDateField;
            }
            set {
                if ((this.mAutoEnableStartDateField.Equals(value) != true)) {
                    this.mAutoEnableStartDateField = value;
                    this.RaisePropertyChanged("mAutoEnableStartDate");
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
        public int mDeptID {
            get {
                return this.mDeptIDField;
            }
            set {
                if ((this.mDeptIDField.Equals(value) != true)) {
                    this.mDeptIDField = value;
                    this.RaisePropertyChanged("mDeptID");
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
        public bool mEmerRelEnable {
            get {
                return this.mEmerRelEnableField;
            }
            set {
                if ((this.mEmerRelEnableField.Equals(value) != true)) {
                    this.mEmerRelEnableField = value;
                    this.RaisePropertyChanged("mEmerRelEnable");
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
        public bool mInstantKeyRelEnable {
            get {
                return this.mInstantKeyRelEnableField;
            }
            set {
                if ((this.mInstantKeyRelEnableField.Equals(value) != true)) {
                    this.mInstantKeyRelEnableField = value;
                    this.RaisePropertyChanged("mInstantKeyRelEnable");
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
        public int mKWTUserAccLevel {
            get {
                return this.mKWTUserAccLevelField;
            }
            set {
                if ((this.mKWTUserAccLevelField.Equals(value) != true)) {
                    this.mKWTUserAccLevelField = value;
                    this.RaisePropertyChanged("mKWTUserAccLevel");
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
        public int mKeySelectionMethod {
            get {
                return this.mKeySelectionMethodField;
            }
            set {
                if ((this.mKeySelectionMethodField.Equals(value) != true)) {
                    this.mKeySelectionMethodField = value;
                    this.RaisePropertyChanged("mKeySelectionMethod");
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
        public int mMultiKeyCt {
            get {
                return this.mMultiKeyCtField;
            }
            set {
                if ((this.mMultiKeyCtField.Equals(value) != true)) {
                    this.mMultiKeyCtField = value;
                    this.RaisePropertyChanged("mMultiKeyCt");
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
        public bool mOneTimeUserActive {
            get {
                return this.mOneTimeUserActiveField;
            }
            set {
                if ((this.mOneTimeUserActiveField.Equals(value) != true)) {
                    this.mOneTimeUserActiveField = value;
                    this.RaisePropertyChanged("mOneTimeUserActive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mOneTimeUserEnable {
            get {
                return this.mOneTimeUserEnableField;
            }
            set {
                if ((this.mOneTimeUserEnableField.Equals(value) != true)) {
                    this.mOneTimeUserEnableField = value;
                    this.RaisePropertyChanged("mOneTimeUserEnable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mPermissionList {
            get {
                return this.mPermissionListField;
            }
            set {
                if ((object.ReferenceEquals(this.mPermissionListField, value) != true)) {
                    this.mPermissionListField = value;
                    this.RaisePropertyChanged("mPermissionList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mPermissionsRequired {
            get {
                return this.mPermissionsRequiredField;
            }
            set {
                if ((this.mPermissionsRequiredField.Equals(value) != true)) {
                    this.mPermissionsRequiredField = value;
                    this.RaisePropertyChanged("mPermissionsRequired");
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
        public int mProfileID {
            get {
                return this.mProfileIDField;
            }
            set {
                if ((this.mProfileIDField.Equals(value) != true)) {
                    this.mProfileIDField = value;
                    this.RaisePropertyChanged("mProfileID");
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
        public System.DateTime mSiteAddDate {
            get {
                return this.mSiteAddDateField;
            }
            set {
                if ((this.mSiteAddDateField.Equals(value) != true)) {
                    this.mSiteAddDateField = value;
                    this.RaisePropertyChanged("mSiteAddDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mSiteDeleteDate {
            get {
                return this.mSiteDeleteDateField;
            }
            set {
                if ((this.mSiteDeleteDateField.Equals(value) != true)) {
                    this.mSiteDeleteDateField = value;
                    this.RaisePropertyChanged("mSiteDeleteDate");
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
        public int mSystemAccLevel {
            get {
                return this.mSystemAccLevelField;
            }
            set {
                if ((this.mSystemAccLevelField.Equals(value) != true)) {
                    this.mSystemAccLevelField = value;
                    this.RaisePropertyChanged("mSystemAccLevel");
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
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="msuID")]
        public int SuID {
            get {
                return this.msuIDField;
            }
            set {
                if ((this.msuIDField.Equals(value) != true)) {
                    this.msuIDField = value;
                    this.RaisePropertyChanged("msuID");
                }
            }
        }
    }
}
