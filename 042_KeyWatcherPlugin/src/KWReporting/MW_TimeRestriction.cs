namespace KeyWatcherPlugin.KWReporting
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "MorseWatchman", Name = "MW_TimeRestriction")]
    public class MW_TimeRestriction : MW_DataContractCommon
    {

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mDurationFlagField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDurationHrField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDurationMinField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mEndHrField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mEndMinField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mStartHrField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mStartMinField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mTimeLimitMinField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mDurationFlag
        {
            get
            {
                return this.mDurationFlagField;
            }
            set
            {
                if ((this.mDurationFlagField.Equals(value) != true))
                {
                    this.mDurationFlagField = value;
                    this.RaisePropertyChanged("mDurationFlag");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mDurationHr
        {
            get
            {
                return this.mDurationHrField;
            }
            set
            {
                if ((this.mDurationHrField.Equals(value) != true))
                {
                    this.mDurationHrField = value;
                    this.RaisePropertyChanged("mDurationHr");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mDurationMin
        {
            get
            {
                return this.mDurationMinField;
            }
            set
            {
                if ((this.mDurationMinField.Equals(value) != true))
                {
                    this.mDurationMinField = value;
                    this.RaisePropertyChanged("mDurationMin");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mEndHr
        {
            get
            {
                return this.mEndHrField;
            }
            set
            {
                if ((this.mEndHrField.Equals(value) != true))
                {
                    this.mEndHrField = value;
                    this.RaisePropertyChanged("mEndHr");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mEndMin
        {
            get
            {
                return this.mEndMinField;
            }
            set
            {
                if ((this.mEndMinField.Equals(value) != true))
                {
                    this.mEndMinField = value;
                    this.RaisePropertyChanged("mEndMin");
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
        public int mStartHr
        {
            get
            {
                return this.mStartHrField;
            }
            set
            {
                if ((this.mStartHrField.Equals(value) != true))
                {
                    this.mStartHrField = value;
                    this.RaisePropertyChanged("mStartHr");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mStartMin
        {
            get
            {
                return this.mStartMinField;
            }
            set
            {
                if ((this.mStartMinField.Equals(value) != true))
                {
                    this.mStartMinField = value;
                    this.RaisePropertyChanged("mStartMin");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mTimeLimitMin
        {
            get
            {
                return this.mTimeLimitMinField;
            }
            set
            {
                if ((this.mTimeLimitMinField.Equals(value) != true))
                {
                    this.mTimeLimitMinField = value;
                    this.RaisePropertyChanged("mTimeLimitMin");
                }
            }
        }
    }
}
