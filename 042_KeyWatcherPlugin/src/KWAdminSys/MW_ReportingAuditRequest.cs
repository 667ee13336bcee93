namespace KeyWatcherPlugin.KWAdminSys
{
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_ReportingAuditRequest")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MW_ReportingAuditRequest : KeyWatcherPlugin.KWAdminSys.MW_ReportingBasicRequest
    {
        
        [System.Runtime.Serialization.OptionalField()]
        private int mDOWField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.DateTime mDailyEndTimeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.DateTime mDailyStartTimeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.DateTime mEndDateTimeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mPastPeriodField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mPastPeriodCntField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mReportTimeZoneIdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.DateTime mStartDateTimeField;

        public MW_ReportingAuditRequest()
        {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mDOW
        {
            get
            {
                return this.mDOWField;
            }
            set
            {
                if ((this.mDOWField.Equals(value) != true))
                {
                    this.mDOWField = value;
                    this.RaisePropertyChanged("mDOW");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mDailyEndTime
        {
            get
            {
                return this.mDailyEndTimeField;
            }
            set
            {
                if ((this.mDailyEndTimeField.Equals(value) != true))
                {
                    this.mDailyEndTimeField = value;
                    this.RaisePropertyChanged("mDailyEndTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mDailyStartTime
        {
            get
            {
                return this.mDailyStartTimeField;
            }
            set
            {
                if ((this.mDailyStartTimeField.Equals(value) != true))
                {
                    this.mDailyStartTimeField = value;
                    this.RaisePropertyChanged("mDailyStartTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mEndDateTime
        {
            get
            {
                return this.mEndDateTimeField;
            }
            set
            {
                if ((this.mEndDateTimeField.Equals(value) != true))
                {
                    this.mEndDateTimeField = value;
                    this.RaisePropertyChanged("mEndDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mPastPeriod
        {
            get
            {
                return this.mPastPeriodField;
            }
            set
            {
                if ((this.mPastPeriodField.Equals(value) != true))
                {
                    this.mPastPeriodField = value;
                    this.RaisePropertyChanged("mPastPeriod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mPastPeriodCnt
        {
            get
            {
                return this.mPastPeriodCntField;
            }
            set
            {
                if ((this.mPastPeriodCntField.Equals(value) != true))
                {
                    this.mPastPeriodCntField = value;
                    this.RaisePropertyChanged("mPastPeriodCnt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mReportTimeZoneId
        {
            get
            {
                return this.mReportTimeZoneIdField;
            }
            set
            {
                if ((object.ReferenceEquals(this.mReportTimeZoneIdField, value) != true))
                {
                    this.mReportTimeZoneIdField = value;
                    this.RaisePropertyChanged("mReportTimeZoneId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mStartDateTime
        {
            get
            {
                return this.mStartDateTimeField;
            }
            set
            {
                if ((this.mStartDateTimeField.Equals(value) != true))
                {
                    this.mStartDateTimeField = value;
                    this.RaisePropertyChanged("mStartDateTime");
                }
            }
        }
    }
}
