namespace KeyWatcherPlugin.KWAdminSite {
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
}
