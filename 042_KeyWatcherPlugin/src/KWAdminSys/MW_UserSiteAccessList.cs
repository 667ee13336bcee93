namespace KeyWatcherPlugin.KWAdminSys {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_UserSiteAccessList", Namespace="MorseWatchman")]
    public class MW_UserSiteAccessList : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalField()]
        private bool keyBankFeatureField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool multiUserFeatureField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool noDoorFeatureField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool nonRandomFeatureField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKwAccessLevelField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mPcAccessLevelField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mSiteDescField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mSiteLocField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mSiteNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool KeyBankFeature {
            get {
                return this.keyBankFeatureField;
            }
            set {
                if ((this.keyBankFeatureField.Equals(value) != true)) {
                    this.keyBankFeatureField = value;
                    this.RaisePropertyChanged("KeyBankFeature");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MultiUserFeature {
            get {
                return this.multiUserFeatureField;
            }
            set {
                if ((this.multiUserFeatureField.Equals(value) != true)) {
                    this.multiUserFeatureField = value;
                    this.RaisePropertyChanged("MultiUserFeature");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NoDoorFeature {
            get {
                return this.noDoorFeatureField;
            }
            set {
                if ((this.noDoorFeatureField.Equals(value) != true)) {
                    this.noDoorFeatureField = value;
                    this.RaisePropertyChanged("NoDoorFeature");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NonRandomFeature {
            get {
                return this.nonRandomFeatureField;
            }
            set {
                if ((this.nonRandomFeatureField.Equals(value) != true)) {
                    this.nonRandomFeatureField = value;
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
