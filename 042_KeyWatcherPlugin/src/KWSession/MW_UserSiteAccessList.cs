namespace KeyWatcherPlugin.KWSession {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_UserSiteAccessList")]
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
