namespace KeyWatcherPlugin.KWAdminSys
{
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_KeyRingGroup")]
    public class MW_KeyRingGroup : MW_DataContractCommon
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKeyInRingDescField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKeyInRingNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyInRingNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKeyRingDescField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKeyRingNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyRingNoField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyID
        {
            get
            {
                return this.mKeyIDField;
            }
            set
            {
                if ((this.mKeyIDField.Equals(value) != true))
                {
                    this.mKeyIDField = value;
                    this.RaisePropertyChanged("mKeyID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKeyInRingDesc
        {
            get
            {
                return this.mKeyInRingDescField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mKeyInRingDescField, value) != true))
                {
                    this.mKeyInRingDescField = value;
                    this.RaisePropertyChanged("mKeyInRingDesc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKeyInRingName
        {
            get
            {
                return this.mKeyInRingNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mKeyInRingNameField, value) != true))
                {
                    this.mKeyInRingNameField = value;
                    this.RaisePropertyChanged("mKeyInRingName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyInRingNo
        {
            get
            {
                return this.mKeyInRingNoField;
            }
            set
            {
                if ((this.mKeyInRingNoField.Equals(value) != true))
                {
                    this.mKeyInRingNoField = value;
                    this.RaisePropertyChanged("mKeyInRingNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKeyRingDesc
        {
            get
            {
                return this.mKeyRingDescField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mKeyRingDescField, value) != true))
                {
                    this.mKeyRingDescField = value;
                    this.RaisePropertyChanged("mKeyRingDesc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKeyRingName
        {
            get
            {
                return this.mKeyRingNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mKeyRingNameField, value) != true))
                {
                    this.mKeyRingNameField = value;
                    this.RaisePropertyChanged("mKeyRingName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyRingNo
        {
            get
            {
                return this.mKeyRingNoField;
            }
            set
            {
                if ((this.mKeyRingNoField.Equals(value) != true))
                {
                    this.mKeyRingNoField = value;
                    this.RaisePropertyChanged("mKeyRingNo");
                }
            }
        }
    }
}
