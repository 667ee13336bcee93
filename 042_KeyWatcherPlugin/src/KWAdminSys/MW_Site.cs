using DelegateBinding;

namespace KeyWatcherPlugin.KWAdminSys {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Site", Namespace="DalleTo")]
    [System.SerializableAttribute()]
    public class MW_Site : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool KeyBankFeatureField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MultiUserFeatureField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool NoDoorFeatureField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool NonRandomFeatureField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mAddDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mDeleteDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mLocationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool KeyBankFeature {
            get {
                return this.KeyBankFeatureField;
            }
            set {
                if ((this.KeyBankFeatureField.Equals(value) != true)) {
                    this.KeyBankFeatureField = value;
                    this.RaisePropertyChanged(StringTable.GetString(28766));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MultiUserFeature {
            get {
                return this.MultiUserFeatureField;
            }
            set {
                if ((this.MultiUserFeatureField.Equals(value) != true)) {
                    this.MultiUserFeatureField = value;
                    this.RaisePropertyChanged(StringTable.GetString(28795));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NoDoorFeature {
            get {
                return this.NoDoorFeatureField;
            }
            set {
                if ((this.NoDoorFeatureField.Equals(value) != true)) {
                    this.NoDoorFeatureField = value;
                    this.RaisePropertyChanged(StringTable.GetString(28828));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NonRandomFeature {
            get {
                return this.NonRandomFeatureField;
            }
            set {
                if ((this.NonRandomFeatureField.Equals(value) != true)) {
                    this.NonRandomFeatureField = value;
                    this.RaisePropertyChanged(StringTable.GetString(28855));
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
                    this.RaisePropertyChanged(StringTable.GetString(28222));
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
                    this.RaisePropertyChanged(StringTable.GetString(28239));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mDescription {
            get {
                return this.mDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.mDescriptionField, value) != true)) {
                    this.mDescriptionField = value;
                    this.RaisePropertyChanged(StringTable.GetString(26607));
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
                    this.RaisePropertyChanged(StringTable.GetString(27717));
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
                    this.RaisePropertyChanged(StringTable.GetString(26321));
                }
            }
        }
    }
}
