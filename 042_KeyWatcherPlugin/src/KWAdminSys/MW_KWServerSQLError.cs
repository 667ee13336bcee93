namespace KeyWatcherPlugin.KWAdminSys
{
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_KWServerSQLError")]
    public class MW_KWServerSQLError : KeyWatcherPlugin.KWAdminSys.MW_Error
    {        
        [System.Runtime.Serialization.OptionalField()]
        private string mElementNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mErrorCodeField;

        public MW_KWServerSQLError()
        {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mElementName
        {
            get
            {
                return this.mElementNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mElementNameField, value) != true))
                {
                    this.mElementNameField = value;
                    this.RaisePropertyChanged("mElementName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mErrorCode
        {
            get
            {
                return this.mErrorCodeField;
            }
            set
            {
                if ((this.mErrorCodeField.Equals(value) != true))
                {
                    this.mErrorCodeField = value;
                    this.RaisePropertyChanged("mErrorCode");
                }
            }
        }
    }
}
