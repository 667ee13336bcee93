namespace KeyWatcherPlugin.KWAdminSys
{
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_EnumEventList")]
    public class MW_EnumEventList : MW_EnumList
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mEventCategoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mTransRecTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mEventCategory
        {
            get
            {
                return this.mEventCategoryField;
            }
            set
            {
                if ((this.mEventCategoryField.Equals(value) != true))
                {
                    this.mEventCategoryField = value;
                    this.RaisePropertyChanged("mEventCategory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mTransRecType
        {
            get
            {
                return this.mTransRecTypeField;
            }
            set
            {
                if ((this.mTransRecTypeField.Equals(value) != true))
                {
                    this.mTransRecTypeField = value;
                    this.RaisePropertyChanged("mTransRecType");
                }
            }
        }
    }
}
