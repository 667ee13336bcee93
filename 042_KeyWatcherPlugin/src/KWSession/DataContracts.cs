using DelegateBinding;

namespace KeyWatcherPlugin.KWSession
{
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "MorseWatchman", Name = "MW_Profile")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public class MW_Profile : MW_DataContractCommon
    {
        [System.Runtime.Serialization.OptionalField]
        private int mAttributesField;

        [System.Runtime.Serialization.OptionalField]
        private MW_AuthenticationPolicy[] mAuthPoliciesField;

        [System.Runtime.Serialization.OptionalField]
        private int mDeptIDField;

        [System.Runtime.Serialization.OptionalField]
        private bool mEmerRelEnableField;

        [System.Runtime.Serialization.OptionalField]
        private bool mInstantKeyRelEnableField;

        [System.Runtime.Serialization.OptionalField]
        private int mKWTUserAccLevelField;

        [System.Runtime.Serialization.OptionalField]
        private int mKeySelectionMethodField;

        [System.Runtime.Serialization.OptionalField]
        private int mMultiKeyCtField;

        [System.Runtime.Serialization.OptionalField]
        private string mNameField;

        [System.Runtime.Serialization.OptionalField]
        private int[] mPermissionListField;

        [System.Runtime.Serialization.OptionalField]
        private bool mPermissionsRequiredField;

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mAttributes
        {
            get { return this.mAttributesField; }
            set
            {
                if (this.mAttributesField.Equals(value) != true)
                {
                    this.mAttributesField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(29018));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public MW_AuthenticationPolicy[] mAuthPolicies
        {
            get { return this.mAuthPoliciesField; }
            set
            {
                if (object.ReferenceEquals(this.mAuthPoliciesField, value) != true)
                {
                    this.mAuthPoliciesField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(29041));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mDeptID
        {
            get { return this.mDeptIDField; }
            set
            {
                if (this.mDeptIDField.Equals(value) != true)
                {
                    this.mDeptIDField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(29379));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public bool mEmerRelEnable
        {
            get { return this.mEmerRelEnableField; }
            set
            {
                if (this.mEmerRelEnableField.Equals(value) != true)
                {
                    this.mEmerRelEnableField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(29424));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public bool mInstantKeyRelEnable
        {
            get { return this.mInstantKeyRelEnableField; }
            set
            {
                if (this.mInstantKeyRelEnableField.Equals(value) != true)
                {
                    this.mInstantKeyRelEnableField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(29555));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mKWTUserAccLevel
        {
            get { return this.mKWTUserAccLevelField; }
            set
            {
                if (this.mKWTUserAccLevelField.Equals(value) != true)
                {
                    this.mKWTUserAccLevelField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(29644));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mKeySelectionMethod
        {
            get { return this.mKeySelectionMethodField; }
            set
            {
                if (this.mKeySelectionMethodField.Equals(value) != true)
                {
                    this.mKeySelectionMethodField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(29721));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mMultiKeyCt
        {
            get { return this.mMultiKeyCtField; }
            set
            {
                if (this.mMultiKeyCtField.Equals(value) != true)
                {
                    this.mMultiKeyCtField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(29760));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mName
        {
            get { return this.mNameField; }
            set
            {
                if (object.ReferenceEquals(this.mNameField, value) != true)
                {
                    this.mNameField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(26321));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int[] mPermissionList
        {
            get { return this.mPermissionListField; }
            set
            {
                if (object.ReferenceEquals(this.mPermissionListField, value) != true)
                {
                    this.mPermissionListField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(29857));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public bool mPermissionsRequired
        {
            get { return this.mPermissionsRequiredField; }
            set
            {
                if (this.mPermissionsRequiredField.Equals(value) != true)
                {
                    this.mPermissionsRequiredField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(29888));
                }
            }
        }
    }

    [System.Serializable]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "MorseWatchman", Name = "MW_Permission")]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public class MW_Permission : MW_DataContractCommon
    {
        [System.Runtime.Serialization.OptionalField]
        private int mDOWField;

        [System.Runtime.Serialization.OptionalField]
        private int mKeyOrGroupField;

        [System.Runtime.Serialization.OptionalField]
        private int mKeyOrGroupIDField;

        [System.Runtime.Serialization.OptionalField]
        private int mTimeRestIDField;

        [System.Runtime.Serialization.OptionalField]
        private int mUserOrProfileField;

        [System.Runtime.Serialization.OptionalField]
        private int mUserOrProfileIDField;

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mDOW
        {
            get { return this.mDOWField; }
            set
            {
                if (this.mDOWField.Equals(value) != true)
                {
                    this.mDOWField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(30777));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mKeyOrGroup
        {
            get { return this.mKeyOrGroupField; }
            set
            {
                if (this.mKeyOrGroupField.Equals(value) != true)
                {
                    this.mKeyOrGroupField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(32853));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mKeyOrGroupID
        {
            get { return this.mKeyOrGroupIDField; }
            set
            {
                if (this.mKeyOrGroupIDField.Equals(value) != true)
                {
                    this.mKeyOrGroupIDField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(32876));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mTimeRestID
        {
            get { return this.mTimeRestIDField; }
            set
            {
                if (this.mTimeRestIDField.Equals(value) != true)
                {
                    this.mTimeRestIDField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(32903));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mUserOrProfile
        {
            get { return this.mUserOrProfileField; }
            set
            {
                if (this.mUserOrProfileField.Equals(value) != true)
                {
                    this.mUserOrProfileField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(32926));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mUserOrProfileID
        {
            get { return this.mUserOrProfileIDField; }
            set
            {
                if (this.mUserOrProfileIDField.Equals(value) != true)
                {
                    this.mUserOrProfileIDField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(32955));
                }
            }
        }
    }

    [System.Serializable]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "MorseWatchman", Name = "MW_NotifyTrigger")]
    public class MW_NotifyTrigger : MW_DataContractCommon
    {
        [System.Runtime.Serialization.OptionalField]
        private int mNotifyIDField;

        [System.Runtime.Serialization.OptionalField]
        private int mNotifyTypeField;

        [System.Runtime.Serialization.OptionalField]
        private int mNotifyValueField;

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mNotifyID
        {
            get { return this.mNotifyIDField; }
            set
            {
                if (this.mNotifyIDField.Equals(value) != true)
                {
                    this.mNotifyIDField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(28668));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mNotifyType
        {
            get { return this.mNotifyTypeField; }
            set
            {
                if (this.mNotifyTypeField.Equals(value) != true)
                {
                    this.mNotifyTypeField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(32988));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mNotifyValue
        {
            get { return this.mNotifyValueField; }
            set
            {
                if (this.mNotifyValueField.Equals(value) != true)
                {
                    this.mNotifyValueField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(33011));
                }
            }
        }
    }

    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "MorseWatchman", Name = "MW_Notification")]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough]
    public class MW_Notification : MW_DataContractCommon
    {
        [System.Runtime.Serialization.OptionalField]
        private string mBCCField;

        [System.Runtime.Serialization.OptionalField]
        private string mCCField;

        [System.Runtime.Serialization.OptionalField]
        private bool mDisableField;

        [System.Runtime.Serialization.OptionalField]
        private MW_NotifySimpleTrigger[] mListField;

        [System.Runtime.Serialization.OptionalField]
        private int mListSizeField;

        [System.Runtime.Serialization.OptionalField]
        private string mMsmqQueueField;

        [System.Runtime.Serialization.OptionalField]
        private string mNotifyNameField;

        [System.Runtime.Serialization.OptionalField]
        private int mNotifyNoField;

        [System.Runtime.Serialization.OptionalField]
        private int mNotifyPropertyField;

        [System.Runtime.Serialization.OptionalField]
        private int mNotifyTypeField;

        [System.Runtime.Serialization.OptionalField]
        private int mNotifyViewField;

        [System.Runtime.Serialization.OptionalField]
        private int mOperationField;

        [System.Runtime.Serialization.OptionalField]
        private string mPrinterQueueField;

        [System.Runtime.Serialization.OptionalField]
        private int[] mRecipientIDsField;

        [System.Runtime.Serialization.OptionalField]
        private string mRecipientsField;

        [System.Runtime.Serialization.OptionalField]
        private int[] mSMSRecipientIDsField;

        [System.Runtime.Serialization.OptionalField]
        private string mSavePathField;

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mBCC
        {
            get { return this.mBCCField; }
            set
            {
                if (object.ReferenceEquals(this.mBCCField, value) != true)
                {
                    this.mBCCField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(30542));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mCC
        {
            get { return this.mCCField; }
            set
            {
                if (object.ReferenceEquals(this.mCCField, value) != true)
                {
                    this.mCCField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(30551));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public bool mDisable
        {
            get { return this.mDisableField; }
            set
            {
                if (this.mDisableField.Equals(value) != true)
                {
                    this.mDisableField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(29394));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public MW_NotifySimpleTrigger[] mList
        {
            get { return this.mListField; }
            set
            {
                if (object.ReferenceEquals(this.mListField, value) != true)
                {
                    this.mListField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(33036));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mListSize
        {
            get { return this.mListSizeField; }
            set
            {
                if (this.mListSizeField.Equals(value) != true)
                {
                    this.mListSizeField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(33047));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mMsmqQueue
        {
            get { return this.mMsmqQueueField; }
            set
            {
                if (object.ReferenceEquals(this.mMsmqQueueField, value) != true)
                {
                    this.mMsmqQueueField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(33066));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mNotifyName
        {
            get { return this.mNotifyNameField; }
            set
            {
                if (object.ReferenceEquals(this.mNotifyNameField, value) != true)
                {
                    this.mNotifyNameField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(33087));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mNotifyNo
        {
            get { return this.mNotifyNoField; }
            set
            {
                if (this.mNotifyNoField.Equals(value) != true)
                {
                    this.mNotifyNoField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(33110));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mNotifyProperty
        {
            get { return this.mNotifyPropertyField; }
            set
            {
                if (this.mNotifyPropertyField.Equals(value) != true)
                {
                    this.mNotifyPropertyField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(33129));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mNotifyType
        {
            get { return this.mNotifyTypeField; }
            set
            {
                if (this.mNotifyTypeField.Equals(value) != true)
                {
                    this.mNotifyTypeField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(32988));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mNotifyView
        {
            get { return this.mNotifyViewField; }
            set
            {
                if (this.mNotifyViewField.Equals(value) != true)
                {
                    this.mNotifyViewField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(33160));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mOperation
        {
            get { return this.mOperationField; }
            set
            {
                if (this.mOperationField.Equals(value) != true)
                {
                    this.mOperationField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(33183));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mPrinterQueue
        {
            get { return this.mPrinterQueueField; }
            set
            {
                if (object.ReferenceEquals(this.mPrinterQueueField, value) != true)
                {
                    this.mPrinterQueueField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(30581));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int[] mRecipientIDs
        {
            get { return this.mRecipientIDsField; }
            set
            {
                if (object.ReferenceEquals(this.mRecipientIDsField, value) != true)
                {
                    this.mRecipientIDsField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(30608));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mRecipients
        {
            get { return this.mRecipientsField; }
            set
            {
                if (object.ReferenceEquals(this.mRecipientsField, value) != true)
                {
                    this.mRecipientsField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(30635));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int[] mSMSRecipientIDs
        {
            get { return this.mSMSRecipientIDsField; }
            set
            {
                if (object.ReferenceEquals(this.mSMSRecipientIDsField, value) != true)
                {
                    this.mSMSRecipientIDsField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(33204));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mSavePath
        {
            get { return this.mSavePathField; }
            set
            {
                if (object.ReferenceEquals(this.mSavePathField, value) != true)
                {
                    this.mSavePathField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(30700));
                }
            }
        }
    }

    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "MorseWatchman", Name = "MW_Note")]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough]
    public class MW_Note : MW_DataContractCommon
    {
        [System.Runtime.Serialization.OptionalField]
        private string mTextField;

        [System.Runtime.Serialization.OptionalField]
        private int mTypeField;

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mText
        {
            get { return this.mTextField; }
            set
            {
                if (object.ReferenceEquals(this.mTextField, value) != true)
                {
                    this.mTextField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(33237));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mType
        {
            get { return this.mTypeField; }
            set
            {
                if (this.mTypeField.Equals(value) != true)
                {
                    this.mTypeField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(26951));
                }
            }
        }
    }

    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "MorseWatchman", Name = "MW_InterfaceVersion")]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough]
    public class MW_InterfaceVersion : MW_DataContractCommon
    {
        private int mBuildNumberField;

        [System.Runtime.Serialization.OptionalField]
        private int mMajorField;

        private int mMinorField;

        private int mRevisionField;

        [System.Runtime.Serialization.OptionalField]
        private string mServiceNameField;

        [System.Runtime.Serialization.OptionalField]
        private string mVersionStringField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public int mBuildNumber
        {
            get { return this.mBuildNumberField; }
            set
            {
                if (this.mBuildNumberField.Equals(value) != true)
                {
                    this.mBuildNumberField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(33248));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int mMajor
        {
            get { return this.mMajorField; }
            set
            {
                if (this.mMajorField.Equals(value) != true)
                {
                    this.mMajorField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(33273));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public int mMinor
        {
            get { return this.mMinorField; }
            set
            {
                if (this.mMinorField.Equals(value) != true)
                {
                    this.mMinorField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(33286));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public int mRevision
        {
            get { return this.mRevisionField; }
            set
            {
                if (this.mRevisionField.Equals(value) != true)
                {
                    this.mRevisionField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(33299));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mServiceName
        {
            get { return this.mServiceNameField; }
            set
            {
                if (object.ReferenceEquals(this.mServiceNameField, value) != true)
                {
                    this.mServiceNameField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(33318));
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string mVersionString
        {
            get { return this.mVersionStringField; }
            set
            {
                if (object.ReferenceEquals(this.mVersionStringField, value) != true)
                {
                    this.mVersionStringField = value;
                    StaticHolder079.RaisePropertyChanged(this, StringTable.GetString(33343));
                }
            }
        }
    }
}
