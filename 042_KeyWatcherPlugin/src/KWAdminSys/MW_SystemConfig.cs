namespace KeyWatcherPlugin.KWAdminSys
{
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_SystemConfig")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MW_SystemConfig : KeyWatcherPlugin.KWAdminSys.MW_DataContractCommon
    {
        [System.Runtime.Serialization.OptionalField()]
        private string mConfigObjField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mDescriptionField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mTypeField;

        public MW_SystemConfig()
        {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mConfigObj
        {
            get
            {
                return this.mConfigObjField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mConfigObjField, value) != true))
                {
                    this.mConfigObjField = value;
                    this.RaisePropertyChanged("mConfigObj");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mDescription
        {
            get
            {
                return this.mDescriptionField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mDescriptionField, value) != true))
                {
                    this.mDescriptionField = value;
                    this.RaisePropertyChanged("mDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mName
        {
            get
            {
                return this.mNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mNameField, value) != true))
                {
                    this.mNameField = value;
                    this.RaisePropertyChanged("mName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mType
        {
            get
            {
                return this.mTypeField;
            }
            set
            {
                if ((this.mTypeField.Equals(value) != true))
                {
                    this.mTypeField = value;
                    this.RaisePropertyChanged("mType");
                }
            }
        }
    }
}
