namespace KeyWatcherPlugin.KWAdminSys {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_Profile")]
    public class MW_Profile : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAttributesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MW_AuthenticationPolicy[] mAuthPoliciesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDeptIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mEmerRelEnableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mInstantKeyRelEnableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKWTUserAccLevelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeySelectionMethodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mMultiKeyCtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] mPermissionListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mPermissionsRequiredField;
        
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_Permission")]
    public class MW_Permission : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDOWField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyOrGroupField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyOrGroupIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mTimeRestIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUserOrProfileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUserOrProfileIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mDOW")]
        public int DaysOfWeek {
            get {
                return this.mDOWField;
            }
            set {
                if ((this.mDOWField.Equals(value) != true)) {
                    this.mDOWField = value;
                    this.RaisePropertyChanged("DaysOfWeek");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyOrGroup {
            get {
                return this.mKeyOrGroupField;
            }
            set {
                if ((this.mKeyOrGroupField.Equals(value) != true)) {
                    this.mKeyOrGroupField = value;
                    this.RaisePropertyChanged("mKeyOrGroup");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyOrGroupID {
            get {
                return this.mKeyOrGroupIDField;
            }
            set {
                if ((this.mKeyOrGroupIDField.Equals(value) != true)) {
                    this.mKeyOrGroupIDField = value;
                    this.RaisePropertyChanged("mKeyOrGroupID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mTimeRestID {
            get {
                return this.mTimeRestIDField;
            }
            set {
                if ((this.mTimeRestIDField.Equals(value) != true)) {
                    this.mTimeRestIDField = value;
                    this.RaisePropertyChanged("mTimeRestID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUserOrProfile {
            get {
                return this.mUserOrProfileField;
            }
            set {
                if ((this.mUserOrProfileField.Equals(value) != true)) {
                    this.mUserOrProfileField = value;
                    this.RaisePropertyChanged("mUserOrProfile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUserOrProfileID {
            get {
                return this.mUserOrProfileIDField;
            }
            set {
                if ((this.mUserOrProfileIDField.Equals(value) != true)) {
                    this.mUserOrProfileIDField = value;
                    this.RaisePropertyChanged("mUserOrProfileID");
                }
            }
        }
    }
    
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
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mBCC")]
        public string BccAddresses {
            get {
                return this.mBCCField;
            }
            set {
                if ((object.ReferenceEquals(this.mBCCField, value) != true)) {
                    this.mBCCField = value;
                    this.RaisePropertyChanged("BccAddresses");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="mCC")]
        public string CcAddresses {
            get {
                return this.mCCField;
            }
            set {
                if ((object.ReferenceEquals(this.mCCField, value) != true)) {
                    this.mCCField = value;
                    this.RaisePropertyChanged("CcAddresses");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_ConfigType")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_ConfigEmail))]
    public class MW_ConfigType : MW_DataContractCommon {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_ConfigEmail")]
    public class MW_ConfigEmail : MW_ConfigType {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mAccountNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mAccountPasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mEmailHostNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mEmailTcpPortNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mEnableSSLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mFromAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mUseDefaultCredentialsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mAccountName {
            get {
                return this.mAccountNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mAccountNameField, value) != true)) {
                    this.mAccountNameField = value;
                    this.RaisePropertyChanged("mAccountName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mAccountPassword {
            get {
                return this.mAccountPasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.mAccountPasswordField, value) != true)) {
                    this.mAccountPasswordField = value;
                    this.RaisePropertyChanged("mAccountPassword");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mEmailHostName {
            get {
                return this.mEmailHostNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mEmailHostNameField, value) != true)) {
                    this.mEmailHostNameField = value;
                    this.RaisePropertyChanged("mEmailHostName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mEmailTcpPortNo {
            get {
                return this.mEmailTcpPortNoField;
            }
            set {
                if ((object.ReferenceEquals(this.mEmailTcpPortNoField, value) != true)) {
                    this.mEmailTcpPortNoField = value;
                    this.RaisePropertyChanged("mEmailTcpPortNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mEnableSSL {
            get {
                return this.mEnableSSLField;
            }
            set {
                if ((this.mEnableSSLField.Equals(value) != true)) {
                    this.mEnableSSLField = value;
                    this.RaisePropertyChanged("mEnableSSL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mFromAddress {
            get {
                return this.mFromAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.mFromAddressField, value) != true)) {
                    this.mFromAddressField = value;
                    this.RaisePropertyChanged("mFromAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mUseDefaultCredentials {
            get {
                return this.mUseDefaultCredentialsField;
            }
            set {
                if ((this.mUseDefaultCredentialsField.Equals(value) != true)) {
                    this.mUseDefaultCredentialsField = value;
                    this.RaisePropertyChanged("mUseDefaultCredentials");
                }
            }
        }
    }
}
