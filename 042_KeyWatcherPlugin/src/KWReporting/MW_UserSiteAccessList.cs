namespace KeyWatcherPlugin.KWReporting {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_UserSiteAccessList")]
    [System.SerializableAttribute()]
    public class MW_UserSiteAccessList : MW_DataContractCommon {
        [System.Runtime.Serialization.OptionalField()]
        private bool KeyBankFeatureField;

        [System.Runtime.Serialization.OptionalField()]
        private bool MultiUserFeatureField;

        [System.Runtime.Serialization.OptionalField()]
        private bool NoDoorFeatureField;

        [System.Runtime.Serialization.OptionalField()]
        private bool NonRandomFeatureField;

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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
