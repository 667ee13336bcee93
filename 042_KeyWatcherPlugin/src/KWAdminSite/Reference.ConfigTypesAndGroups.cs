namespace KeyWatcherPlugin.KWAdminSite {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_ConfigSiteEmail")]
    [System.SerializableAttribute()]
    public class MW_ConfigSiteEmail : MW_Config {
        
        [System.Runtime.Serialization.OptionalField()]
        private string mAccountNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mAccountPasswordField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mEmailHostNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mEmailTcpPortNoField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mEnableSSLField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mFromAddressField;
        
        [System.Runtime.Serialization.OptionalField()]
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_ConfigString")]
    [System.SerializableAttribute()]
    public class MW_ConfigString : MW_Config {
        
        [System.Runtime.Serialization.OptionalField()]
        private string mItemDefaultField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mItemMaxField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mItemMinField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mItemValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mItemDefault {
            get {
                return this.mItemDefaultField;
            }
            set {
                if ((object.ReferenceEquals(this.mItemDefaultField, value) != true)) {
                    this.mItemDefaultField = value;
                    this.RaisePropertyChanged("mItemDefault");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mItemMax {
            get {
                return this.mItemMaxField;
            }
            set {
                if ((this.mItemMaxField.Equals(value) != true)) {
                    this.mItemMaxField = value;
                    this.RaisePropertyChanged("mItemMax");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mItemMin {
            get {
                return this.mItemMinField;
            }
            set {
                if ((this.mItemMinField.Equals(value) != true)) {
                    this.mItemMinField = value;
                    this.RaisePropertyChanged("mItemMin");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mItemValue {
            get {
                return this.mItemValueField;
            }
            set {
                if ((object.ReferenceEquals(this.mItemValueField, value) != true)) {
                    this.mItemValueField = value;
                    this.RaisePropertyChanged("mItemValue");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_ConfigMultiString")]
    [System.SerializableAttribute()]
    public class MW_ConfigMultiString : MW_Config {
        
        [System.Runtime.Serialization.OptionalField()]
        private string[] mItemDefaultField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string[] mItemValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] mItemDefault {
            get {
                return this.mItemDefaultField;
            }
            set {
                if ((object.ReferenceEquals(this.mItemDefaultField, value) != true)) {
                    this.mItemDefaultField = value;
                    this.RaisePropertyChanged("mItemDefault");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] mItemValue {
            get {
                return this.mItemValueField;
            }
            set {
                if ((object.ReferenceEquals(this.mItemValueField, value) != true)) {
                    this.mItemValueField = value;
                    this.RaisePropertyChanged("mItemValue");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_ConfigMultiInteger")]
    [System.SerializableAttribute()]
    public class MW_ConfigMultiInteger : MW_Config {
        
        [System.Runtime.Serialization.OptionalField()]
        private int[] mItemDefaultField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int[] mItemValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mItemDefault {
            get {
                return this.mItemDefaultField;
            }
            set {
                if ((object.ReferenceEquals(this.mItemDefaultField, value) != true)) {
                    this.mItemDefaultField = value;
                    this.RaisePropertyChanged("mItemDefault");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mItemValue {
            get {
                return this.mItemValueField;
            }
            set {
                if ((object.ReferenceEquals(this.mItemValueField, value) != true)) {
                    this.mItemValueField = value;
                    this.RaisePropertyChanged("mItemValue");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_ConfigLong")]
    [System.SerializableAttribute()]
    public class MW_ConfigLong : MW_Config {
        
        [System.Runtime.Serialization.OptionalField()]
        private long mItemDefaultField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long mItemMaxField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long mItemMinField;
        
        [System.Runtime.Serialization.OptionalField()]
        private long mItemValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long mItemDefault {
            get {
                return this.mItemDefaultField;
            }
            set {
                if ((this.mItemDefaultField.Equals(value) != true)) {
                    this.mItemDefaultField = value;
                    this.RaisePropertyChanged("mItemDefault");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long mItemMax {
            get {
                return this.mItemMaxField;
            }
            set {
                if ((this.mItemMaxField.Equals(value) != true)) {
                    this.mItemMaxField = value;
                    this.RaisePropertyChanged("mItemMax");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long mItemMin {
            get {
                return this.mItemMinField;
            }
            set {
                if ((this.mItemMinField.Equals(value) != true)) {
                    this.mItemMinField = value;
                    this.RaisePropertyChanged("mItemMin");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long mItemValue {
            get {
                return this.mItemValueField;
            }
            set {
                if ((this.mItemValueField.Equals(value) != true)) {
                    this.mItemValueField = value;
                    this.RaisePropertyChanged("mItemValue");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_ConfigInteger")]
    [System.SerializableAttribute()]
    public class MW_ConfigInteger : MW_Config {
        
        [System.Runtime.Serialization.OptionalField()]
        private int mItemDefaultField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mItemMaxField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mItemMinField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mItemValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mItemDefault {
            get {
                return this.mItemDefaultField;
            }
            set {
                if ((this.mItemDefaultField.Equals(value) != true)) {
                    this.mItemDefaultField = value;
                    this.RaisePropertyChanged("mItemDefault");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mItemMax {
            get {
                return this.mItemMaxField;
            }
            set {
                if ((this.mItemMaxField.Equals(value) != true)) {
                    this.mItemMaxField = value;
                    this.RaisePropertyChanged("mItemMax");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mItemMin {
            get {
                return this.mItemMinField;
            }
            set {
                if ((this.mItemMinField.Equals(value) != true)) {
                    this.mItemMinField = value;
                    this.RaisePropertyChanged("mItemMin");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mItemValue {
            get {
                return this.mItemValueField;
            }
            set {
                if ((this.mItemValueField.Equals(value) != true)) {
                    this.mItemValueField = value;
                    this.RaisePropertyChanged("mItemValue");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_ConfigBoolean")]
    [System.SerializableAttribute()]
    public class MW_ConfigBoolean : MW_Config {
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mItemDefaultField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mItemValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mItemDefault {
            get {
                return this.mItemDefaultField;
            }
            set {
                if ((this.mItemDefaultField.Equals(value) != true)) {
                    this.mItemDefaultField = value;
                    this.RaisePropertyChanged("mItemDefault");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mItemValue {
            get {
                return this.mItemValueField;
            }
            set {
                if ((this.mItemValueField.Equals(value) != true)) {
                    this.mItemValueField = value;
                    this.RaisePropertyChanged("mItemValue");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_Group")]
    [System.SerializableAttribute()]
    public class MW_Group : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalField()]
        private int mDisplayOnKWTField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int[] mKeyListField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mNextReleaseKeyIndexField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mRelTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mDisplayOnKWT {
            get {
                return this.mDisplayOnKWTField;
            }
            set {
                if ((this.mDisplayOnKWTField.Equals(value) != true)) {
                    this.mDisplayOnKWTField = value;
                    this.RaisePropertyChanged("mDisplayOnKWT");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mKeyList {
            get {
                return this.mKeyListField;
            }
            set {
                if ((object.ReferenceEquals(this.mKeyListField, value) != true)) {
                    this.mKeyListField = value;
                    this.RaisePropertyChanged("mKeyList");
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
        public int mNextReleaseKeyIndex {
            get {
                return this.mNextReleaseKeyIndexField;
            }
            set {
                if ((this.mNextReleaseKeyIndexField.Equals(value) != true)) {
                    this.mNextReleaseKeyIndexField = value;
                    this.RaisePropertyChanged("mNextReleaseKeyIndex");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mRelType {
            get {
                return this.mRelTypeField;
            }
            set {
                if ((this.mRelTypeField.Equals(value) != true)) {
                    this.mRelTypeField = value;
                    this.RaisePropertyChanged("mRelType");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_KeyRingGroup")]
    [System.SerializableAttribute()]
    public class MW_KeyRingGroup : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKeyIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mKeyInRingDescField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mKeyInRingNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKeyInRingNoField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mKeyRingDescField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mKeyRingNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKeyRingNoField;
        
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
        public string mKeyInRingDesc {
            get {
                return this.mKeyInRingDescField;
            }
            set {
                if ((object.ReferenceEquals(this.mKeyInRingDescField, value) != true)) {
                    this.mKeyInRingDescField = value;
                    this.RaisePropertyChanged("mKeyInRingDesc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKeyInRingName {
            get {
                return this.mKeyInRingNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mKeyInRingNameField, value) != true)) {
                    this.mKeyInRingNameField = value;
                    this.RaisePropertyChanged("mKeyInRingName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyInRingNo {
            get {
                return this.mKeyInRingNoField;
            }
            set {
                if ((this.mKeyInRingNoField.Equals(value) != true)) {
                    this.mKeyInRingNoField = value;
                    this.RaisePropertyChanged("mKeyInRingNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKeyRingDesc {
            get {
                return this.mKeyRingDescField;
            }
            set {
                if ((object.ReferenceEquals(this.mKeyRingDescField, value) != true)) {
                    this.mKeyRingDescField = value;
                    this.RaisePropertyChanged("mKeyRingDesc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKeyRingName {
            get {
                return this.mKeyRingNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mKeyRingNameField, value) != true)) {
                    this.mKeyRingNameField = value;
                    this.RaisePropertyChanged("mKeyRingName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyRingNo {
            get {
                return this.mKeyRingNoField;
            }
            set {
                if ((this.mKeyRingNoField.Equals(value) != true)) {
                    this.mKeyRingNoField = value;
                    this.RaisePropertyChanged("mKeyRingNo");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_Department")]
    [System.SerializableAttribute()]
    public class MW_Department : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalField()]
        private string mDescriptionField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mNameField;
        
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
