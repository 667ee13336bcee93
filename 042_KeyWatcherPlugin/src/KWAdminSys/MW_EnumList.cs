namespace KeyWatcherPlugin.KWAdminSys
{
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_EnumList")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_EnumEventList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_EnumAlarmEventList))]
    public class MW_EnumList : MW_DataContractCommon
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mItemNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mItemName
        {
            get
            {
                return this.mItemNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mItemNameField, value) != true))
                {
                    this.mItemNameField = value;
                    this.RaisePropertyChanged("mItemName");
                }
            }
        }
    }
}
