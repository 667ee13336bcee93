namespace KeyWatcherPlugin.KWAdminSys
{
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_Error")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_KWServerSQLError))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_KWServerBusinessRuleError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWAdminSys.MW_KWServerDB))]
    public class MW_Error : KeyWatcherPlugin.KWAdminSys.MW_DataContractCommon
    {
        
        [System.Runtime.Serialization.OptionalField()]
        private int mCategoryField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mCollectionTypeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mDescriptionField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mExceptionNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mNumberField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mRemainingErrorCntField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mStackTraceField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mSubNumberField;

        public MW_Error()
        {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mCategory
        {
            get
            {
                return this.mCategoryField;
            }
            set
            {
                if ((this.mCategoryField.Equals(value) != true))
                {
                    this.mCategoryField = value;
                    this.RaisePropertyChanged("mCategory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mCollectionType
        {
            get
            {
                return this.mCollectionTypeField;
            }
            set
            {
                if ((this.mCollectionTypeField.Equals(value) != true))
                {
                    this.mCollectionTypeField = value;
                    this.RaisePropertyChanged("mCollectionType");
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
        public string mExceptionName
        {
            get
            {
                return this.mExceptionNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mExceptionNameField, value) != true))
                {
                    this.mExceptionNameField = value;
                    this.RaisePropertyChanged("mExceptionName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mNumber
        {
            get
            {
                return this.mNumberField;
            }
            set
            {
                if ((this.mNumberField.Equals(value) != true))
                {
                    this.mNumberField = value;
                    this.RaisePropertyChanged("mNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mRemainingErrorCnt
        {
            get
            {
                return this.mRemainingErrorCntField;
            }
            set
            {
                if ((this.mRemainingErrorCntField.Equals(value) != true))
                {
                    this.mRemainingErrorCntField = value;
                    this.RaisePropertyChanged("mRemainingErrorCnt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mStackTrace
        {
            get
            {
                return this.mStackTraceField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mStackTraceField, value) != true))
                {
                    this.mStackTraceField = value;
                    this.RaisePropertyChanged("mStackTrace");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mSubNumber
        {
            get
            {
                return this.mSubNumberField;
            }
            set
            {
                if ((this.mSubNumberField.Equals(value) != true))
                {
                    this.mSubNumberField = value;
                    this.RaisePropertyChanged("mSubNumber");
                }
            }
        }
    }
}
