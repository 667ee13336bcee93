namespace KeyWatcherPlugin.KWAdminSys
{
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_String")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class MW_String : KeyWatcherPlugin.KWAdminSys.MW_DataContractCommon
    {
        [System.Runtime.Serialization.OptionalField()]
        private string mStringField;

        public MW_String()
        {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mString
        {
            get
            {
                return this.mStringField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mStringField, value) != true))
                {
                    this.mStringField = value;
                    this.RaisePropertyChanged("mString");
                }
            }
        }
    }
}
