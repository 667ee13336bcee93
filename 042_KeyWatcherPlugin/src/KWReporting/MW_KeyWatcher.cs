namespace KeyWatcherPlugin.KWReporting
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "MorseWatchman", Name = "MW_KeyWatcher")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyWatcherStatus))]
    public class MW_KeyWatcher : MW_DataContractCommon
    {

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mDescriptionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKWHostNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mKWIpAddressField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mLocationField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mSerialNumberField;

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
        public string mKWHostName
        {
            get
            {
                return this.mKWHostNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mKWHostNameField, value) != true))
                {
                    this.mKWHostNameField = value;
                    this.RaisePropertyChanged("mKWHostName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKWIpAddress
        {
            get
            {
                return this.mKWIpAddressField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mKWIpAddressField, value) != true))
                {
                    this.mKWIpAddressField = value;
                    this.RaisePropertyChanged("mKWIpAddress");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mLocation
        {
            get
            {
                return this.mLocationField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mLocationField, value) != true))
                {
                    this.mLocationField = value;
                    this.RaisePropertyChanged("mLocation");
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
        public string mSerialNumber
        {
            get
            {
                return this.mSerialNumberField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mSerialNumberField, value) != true))
                {
                    this.mSerialNumberField = value;
                    this.RaisePropertyChanged("mSerialNumber");
                }
            }
        }
    }
}
