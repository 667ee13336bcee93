namespace KeyWatcherPlugin.KWSession {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_User")]
    public class MW_User : MW_DataContractCommon
    {

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mAddDateField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mAddressField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAttributesField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private MW_AuthenticationPolicy[] mAuthPoliciesField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mAutoEnableField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mAutoEnableEndDateField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mAutoEnableStartDateField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mBiometricDataPresentField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mBiometricEnableField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mCardAccessEnableField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] mCardDataField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mCardDataPresentField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCityField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCommentsField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCountryField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mDeleteDateField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDeptIDField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mDisableField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mEmailField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mEmerRelEnableField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mEmployeeIDField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mFNameField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mGlobalAdminField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mGlobalDisableField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mGlobalStateField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mInstantKeyRelEnableField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mJobDepartmentField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mJobTitleField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKWTUserAccLevelField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKWTUserIDField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKWTUserPINField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeySelectionMethodField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mLNameField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mMultiKeyCtField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNotifyIDField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mOneTimeUserActiveField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mOneTimeUserEnableField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] mPermissionListField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mPermissionsRequiredField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mPhone1Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mPhone2Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mPhone3Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mPhoneticField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mProfileIDField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mSMSField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mSiteAddDateField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mSiteDeleteDateField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mStateField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSystemAccLevelField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mSystemLoginField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mSystemPWField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mTitleField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mZipField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int msuIDField;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mAddDate
        {
            get
            {
                return this.mAddDateField;
            }
            set
            {
                if ((mAddDateField.Equals(value) != true))
                {
                    this.mAddDateField = value;
                    this.RaisePropertyChanged("mAddDate");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mAddress
        {
            get
            {
                return this.mAddressField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mAddressField, value) != true))
                {
                    this.mAddressField = value;
                    this.RaisePropertyChanged("mAddress");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mAttributes
        {
            get
            {
                return this.mAttributesField;
            }
            set
            {
                if ((mAttributesField.Equals(value) != true))
                {
                    this.mAttributesField = value;
                    this.RaisePropertyChanged("mAttributes");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public MW_AuthenticationPolicy[] mAuthPolicies
        {
            get
            {
                return this.mAuthPoliciesField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mAuthPoliciesField, value) != true))
                {
                    this.mAuthPoliciesField = value;
                    this.RaisePropertyChanged("mAuthPolicies");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool mAutoEnable
        {
            get
            {
                return this.mAutoEnableField;
            }
            set
            {
                if ((mAutoEnableField.Equals(value) != true))
                {
                    this.mAutoEnableField = value;
                    this.RaisePropertyChanged("mAutoEnable");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mAutoEnableEndDate
        {
            get
            {
                return this.mAutoEnableEndDateField;
            }
            set
            {
                if ((mAutoEnableEndDateField.Equals(value) != true))
                {
                    this.mAutoEnableEndDateField = value;
                    this.RaisePropertyChanged("mAutoEnableEndDate");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mAutoEnableStartDate
        {
            get
            {
                return this.mAutoEnableStartDateField;
            }
            set
            {
                if ((mAutoEnableStartDateField.Equals(value) != true))
                {
                    this.mAutoEnableStartDateField = value;
                    this.RaisePropertyChanged("mAutoEnableStartDate");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool mBiometricDataPresent
        {
            get
            {
                return this.mBiometricDataPresentField;
            }
            set
            {
                if ((mBiometricDataPresentField.Equals(value) != true))
                {
                    this.mBiometricDataPresentField = value;
                    this.RaisePropertyChanged("mBiometricDataPresent");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool mBiometricEnable
        {
            get
            {
                return this.mBiometricEnableField;
            }
            set
            {
                if ((mBiometricEnableField.Equals(value) != true))
                {
                    this.mBiometricEnableField = value;
                    this.RaisePropertyChanged("mBiometricEnable");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool mCardAccessEnable
        {
            get
            {
                return this.mCardAccessEnableField;
            }
            set
            {
                if ((mCardAccessEnableField.Equals(value) != true))
                {
                    this.mCardAccessEnableField = value;
                    this.RaisePropertyChanged("mCardAccessEnable");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mCardData
        {
            get
            {
                return this.mCardDataField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mCardDataField, value) != true))
                {
                    this.mCardDataField = value;
                    this.RaisePropertyChanged("mCardData");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool mCardDataPresent
        {
            get
            {
                return this.mCardDataPresentField;
            }
            set
            {
                if ((mCardDataPresentField.Equals(value) != true))
                {
                    this.mCardDataPresentField = value;
                    this.RaisePropertyChanged("mCardDataPresent");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mCity
        {
            get
            {
                return this.mCityField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mCityField, value) != true))
                {
                    this.mCityField = value;
                    this.RaisePropertyChanged("mCity");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mComments
        {
            get
            {
                return this.mCommentsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mCommentsField, value) != true))
                {
                    this.mCommentsField = value;
                    this.RaisePropertyChanged("mComments");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mCountry
        {
            get
            {
                return this.mCountryField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mCountryField, value) != true))
                {
                    this.mCountryField = value;
                    this.RaisePropertyChanged("mCountry");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mDeleteDate
        {
            get
            {
                return this.mDeleteDateField;
            }
            set
            {
                if ((mDeleteDateField.Equals(value) != true))
                {
                    this.mDeleteDateField = value;
                    this.RaisePropertyChanged("mDeleteDate");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mDeptID
        {
            get
            {
                return this.mDeptIDField;
            }
            set
            {
                if ((mDeptIDField.Equals(value) != true))
                {
                    this.mDeptIDField = value;
                    this.RaisePropertyChanged("mDeptID");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool mDisable
        {
            get
            {
                return this.mDisableField;
            }
            set
            {
                if ((mDisableField.Equals(value) != true))
                {
                    this.mDisableField = value;
                    this.RaisePropertyChanged("mDisable");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mEmail
        {
            get
            {
                return this.mEmailField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mEmailField, value) != true))
                {
                    this.mEmailField = value;
                    this.RaisePropertyChanged("mEmail");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool mEmerRelEnable
        {
            get
            {
                return this.mEmerRelEnableField;
            }
            set
            {
                if ((mEmerRelEnableField.Equals(value) != true))
                {
                    this.mEmerRelEnableField = value;
                    this.RaisePropertyChanged("mEmerRelEnable");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mEmployeeID
        {
            get
            {
                return this.mEmployeeIDField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mEmployeeIDField, value) != true))
                {
                    this.mEmployeeIDField = value;
                    this.RaisePropertyChanged("mEmployeeID");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mFName
        {
            get
            {
                return this.mFNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mFNameField, value) != true))
                {
                    this.mFNameField = value;
                    this.RaisePropertyChanged("mFName");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mGlobalAdmin
        {
            get
            {
                return this.mGlobalAdminField;
            }
            set
            {
                if ((mGlobalAdminField.Equals(value) != true))
                {
                    this.mGlobalAdminField = value;
                    this.RaisePropertyChanged("mGlobalAdmin");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool mGlobalDisable
        {
            get
            {
                return this.mGlobalDisableField;
            }
            set
            {
                if ((mGlobalDisableField.Equals(value) != true))
                {
                    this.mGlobalDisableField = value;
                    this.RaisePropertyChanged("mGlobalDisable");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mGlobalState
        {
            get
            {
                return this.mGlobalStateField;
            }
            set
            {
                if ((mGlobalStateField.Equals(value) != true))
                {
                    this.mGlobalStateField = value;
                    this.RaisePropertyChanged("mGlobalState");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool mInstantKeyRelEnable
        {
            get
            {
                return this.mInstantKeyRelEnableField;
            }
            set
            {
                if ((mInstantKeyRelEnableField.Equals(value) != true))
                {
                    this.mInstantKeyRelEnableField = value;
                    this.RaisePropertyChanged("mInstantKeyRelEnable");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mJobDepartment
        {
            get
            {
                return this.mJobDepartmentField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mJobDepartmentField, value) != true))
                {
                    this.mJobDepartmentField = value;
                    this.RaisePropertyChanged("mJobDepartment");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mJobTitle
        {
            get
            {
                return this.mJobTitleField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mJobTitleField, value) != true))
                {
                    this.mJobTitleField = value;
                    this.RaisePropertyChanged("mJobTitle");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mKWTUserAccLevel
        {
            get
            {
                return this.mKWTUserAccLevelField;
            }
            set
            {
                if ((mKWTUserAccLevelField.Equals(value) != true))
                {
                    this.mKWTUserAccLevelField = value;
                    this.RaisePropertyChanged("mKWTUserAccLevel");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mKWTUserID
        {
            get
            {
                return this.mKWTUserIDField;
            }
            set
            {
                if ((mKWTUserIDField.Equals(value) != true))
                {
                    this.mKWTUserIDField = value;
                    this.RaisePropertyChanged("mKWTUserID");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mKWTUserPIN
        {
            get
            {
                return this.mKWTUserPINField;
            }
            set
            {
                if ((mKWTUserPINField.Equals(value) != true))
                {
                    this.mKWTUserPINField = value;
                    this.RaisePropertyChanged("mKWTUserPIN");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeySelectionMethod
        {
            get
            {
                return this.mKeySelectionMethodField;
            }
            set
            {
                if ((mKeySelectionMethodField.Equals(value) != true))
                {
                    this.mKeySelectionMethodField = value;
                    this.RaisePropertyChanged("mKeySelectionMethod");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mLName
        {
            get
            {
                return this.mLNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mLNameField, value) != true))
                {
                    this.mLNameField = value;
                    this.RaisePropertyChanged("mLName");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mMultiKeyCt
        {
            get
            {
                return this.mMultiKeyCtField;
            }
            set
            {
                if ((mMultiKeyCtField.Equals(value) != true))
                {
                    this.mMultiKeyCtField = value;
                    this.RaisePropertyChanged("mMultiKeyCt");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mNotifyID
        {
            get
            {
                return this.mNotifyIDField;
            }
            set
            {
                if ((mNotifyIDField.Equals(value) != true))
                {
                    this.mNotifyIDField = value;
                    this.RaisePropertyChanged("mNotifyID");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool mOneTimeUserActive
        {
            get
            {
                return this.mOneTimeUserActiveField;
            }
            set
            {
                if ((mOneTimeUserActiveField.Equals(value) != true))
                {
                    this.mOneTimeUserActiveField = value;
                    this.RaisePropertyChanged("mOneTimeUserActive");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool mOneTimeUserEnable
        {
            get
            {
                return this.mOneTimeUserEnableField;
            }
            set
            {
                if ((mOneTimeUserEnableField.Equals(value) != true))
                {
                    this.mOneTimeUserEnableField = value;
                    this.RaisePropertyChanged("mOneTimeUserEnable");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mPermissionList
        {
            get
            {
                return this.mPermissionListField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mPermissionListField, value) != true))
                {
                    this.mPermissionListField = value;
                    this.RaisePropertyChanged("mPermissionList");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool mPermissionsRequired
        {
            get
            {
                return this.mPermissionsRequiredField;
            }
            set
            {
                if ((mPermissionsRequiredField.Equals(value) != true))
                {
                    this.mPermissionsRequiredField = value;
                    this.RaisePropertyChanged("mPermissionsRequired");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mPhone1
        {
            get
            {
                return this.mPhone1Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.mPhone1Field, value) != true))
                {
                    this.mPhone1Field = value;
                    this.RaisePropertyChanged("mPhone1");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mPhone2
        {
            get
            {
                return this.mPhone2Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.mPhone2Field, value) != true))
                {
                    this.mPhone2Field = value;
                    this.RaisePropertyChanged("mPhone2");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mPhone3
        {
            get
            {
                return this.mPhone3Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.mPhone3Field, value) != true))
                {
                    this.mPhone3Field = value;
                    this.RaisePropertyChanged("mPhone3");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mPhonetic
        {
            get
            {
                return this.mPhoneticField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mPhoneticField, value) != true))
                {
                    this.mPhoneticField = value;
                    this.RaisePropertyChanged("mPhonetic");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mProfileID
        {
            get
            {
                return this.mProfileIDField;
            }
            set
            {
                if ((mProfileIDField.Equals(value) != true))
                {
                    this.mProfileIDField = value;
                    this.RaisePropertyChanged("mProfileID");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mSMS
        {
            get
            {
                return this.mSMSField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mSMSField, value) != true))
                {
                    this.mSMSField = value;
                    this.RaisePropertyChanged("mSMS");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mSiteAddDate
        {
            get
            {
                return this.mSiteAddDateField;
            }
            set
            {
                if ((mSiteAddDateField.Equals(value) != true))
                {
                    this.mSiteAddDateField = value;
                    this.RaisePropertyChanged("mSiteAddDate");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mSiteDeleteDate
        {
            get
            {
                return this.mSiteDeleteDateField;
            }
            set
            {
                if ((mSiteDeleteDateField.Equals(value) != true))
                {
                    this.mSiteDeleteDateField = value;
                    this.RaisePropertyChanged("mSiteDeleteDate");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mState
        {
            get
            {
                return this.mStateField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mStateField, value) != true))
                {
                    this.mStateField = value;
                    this.RaisePropertyChanged("mState");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mSystemAccLevel
        {
            get
            {
                return this.mSystemAccLevelField;
            }
            set
            {
                if ((mSystemAccLevelField.Equals(value) != true))
                {
                    this.mSystemAccLevelField = value;
                    this.RaisePropertyChanged("mSystemAccLevel");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mSystemLogin
        {
            get
            {
                return this.mSystemLoginField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mSystemLoginField, value) != true))
                {
                    this.mSystemLoginField = value;
                    this.RaisePropertyChanged("mSystemLogin");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mSystemPW
        {
            get
            {
                return this.mSystemPWField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mSystemPWField, value) != true))
                {
                    this.mSystemPWField = value;
                    this.RaisePropertyChanged("mSystemPW");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mTitle
        {
            get
            {
                return this.mTitleField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mTitleField, value) != true))
                {
                    this.mTitleField = value;
                    this.RaisePropertyChanged("mTitle");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mZip
        {
            get
            {
                return this.mZipField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mZipField, value) != true))
                {
                    this.mZipField = value;
                    this.RaisePropertyChanged("mZip");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(Name = "msuID")]
        public int SuId
        {
            get
            {
                return this.msuIDField;
            }
            set
            {
                if ((msuIDField.Equals(value) != true))
                {
                    this.msuIDField = value;
                    this.RaisePropertyChanged("msuID");
                }
            }
        }
    }
}
