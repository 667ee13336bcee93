namespace KeyWatcherPlugin.KWAdminSite {
    using System.Runtime.Serialization;
    
    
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mDOW {
            get {
                return this.mDOWField;
            }
            set {
                if ((this.mDOWField.Equals(value) != true)) {
                    this.mDOWField = value;
                    this.RaisePropertyChanged("mDOW");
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
}
