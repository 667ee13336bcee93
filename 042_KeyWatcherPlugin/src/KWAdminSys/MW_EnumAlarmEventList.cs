namespace KeyWatcherPlugin.KWAdminSys
{
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_EnumAlarmEventList")]
    public class MW_EnumAlarmEventList : MW_EnumList
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAlarmCategoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAlarmFlagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAlarmToGenerateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] mAutoCancelEventsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mClientCancelFlagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mEventCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKWCancelFlagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mMustBeSameKWFlagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSysCancelFlagField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mAlarmCategory
        {
            get
            {
                return this.mAlarmCategoryField;
            }
            set
            {
                if ((this.mAlarmCategoryField.Equals(value) != true))
                {
                    this.mAlarmCategoryField = value;
                    this.RaisePropertyChanged("mAlarmCategory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mAlarmFlag
        {
            get
            {
                return this.mAlarmFlagField;
            }
            set
            {
                if ((this.mAlarmFlagField.Equals(value) != true))
                {
                    this.mAlarmFlagField = value;
                    this.RaisePropertyChanged("mAlarmFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mAlarmToGenerate
        {
            get
            {
                return this.mAlarmToGenerateField;
            }
            set
            {
                if ((this.mAlarmToGenerateField.Equals(value) != true))
                {
                    this.mAlarmToGenerateField = value;
                    this.RaisePropertyChanged("mAlarmToGenerate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mAutoCancelEvents
        {
            get
            {
                return this.mAutoCancelEventsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mAutoCancelEventsField, value) != true))
                {
                    this.mAutoCancelEventsField = value;
                    this.RaisePropertyChanged("mAutoCancelEvents");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mClientCancelFlag
        {
            get
            {
                return this.mClientCancelFlagField;
            }
            set
            {
                if ((this.mClientCancelFlagField.Equals(value) != true))
                {
                    this.mClientCancelFlagField = value;
                    this.RaisePropertyChanged("mClientCancelFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mEventCode
        {
            get
            {
                return this.mEventCodeField;
            }
            set
            {
                if ((this.mEventCodeField.Equals(value) != true))
                {
                    this.mEventCodeField = value;
                    this.RaisePropertyChanged("mEventCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKWCancelFlag
        {
            get
            {
                return this.mKWCancelFlagField;
            }
            set
            {
                if ((this.mKWCancelFlagField.Equals(value) != true))
                {
                    this.mKWCancelFlagField = value;
                    this.RaisePropertyChanged("mKWCancelFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mMustBeSameKWFlag
        {
            get
            {
                return this.mMustBeSameKWFlagField;
            }
            set
            {
                if ((this.mMustBeSameKWFlagField.Equals(value) != true))
                {
                    this.mMustBeSameKWFlagField = value;
                    this.RaisePropertyChanged("mMustBeSameKWFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mSysCancelFlag
        {
            get
            {
                return this.mSysCancelFlagField;
            }
            set
            {
                if ((this.mSysCancelFlagField.Equals(value) != true))
                {
                    this.mSysCancelFlagField = value;
                    this.RaisePropertyChanged("mSysCancelFlag");
                }
            }
        }
    }
}
