namespace KeyWatcherPlugin.KWAdminSys
{
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_Group")]
    public class MW_Group : MW_DataContractCommon
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDisplayOnKWTField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] mKeyListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNextReleaseKeyIndexField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mRelTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mDisplayOnKWT
        {
            get
            {
                return this.mDisplayOnKWTField;
            }
            set
            {
                if ((this.mDisplayOnKWTField.Equals(value) != true))
                {
                    this.mDisplayOnKWTField = value;
                    this.RaisePropertyChanged("mDisplayOnKWT");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mKeyList
        {
            get
            {
                return this.mKeyListField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mKeyListField, value) != true))
                {
                    this.mKeyListField = value;
                    this.RaisePropertyChanged("mKeyList");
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
        public int mNextReleaseKeyIndex
        {
            get
            {
                return this.mNextReleaseKeyIndexField;
            }
            set
            {
                if ((this.mNextReleaseKeyIndexField.Equals(value) != true))
                {
                    this.mNextReleaseKeyIndexField = value;
                    this.RaisePropertyChanged("mNextReleaseKeyIndex");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mRelType
        {
            get
            {
                return this.mRelTypeField;
            }
            set
            {
                if ((this.mRelTypeField.Equals(value) != true))
                {
                    this.mRelTypeField = value;
                    this.RaisePropertyChanged("mRelType");
                }
            }
        }
    }
}
