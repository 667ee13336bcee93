namespace KeyWatcherPlugin.KWSession {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_Recurrence")]
    public class MW_Recurrence : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mCountDownField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDOWField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDayOfMonthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDayOfYearField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mDueDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mEndAfterOccurrencesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mEndDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mEndTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mMonthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mPatternField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mPatternCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mStartDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSubPatternField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mCountDown {
            get {
                return this.mCountDownField;
            }
            set {
                if ((this.mCountDownField.Equals(value) != true)) {
                    this.mCountDownField = value;
                    this.RaisePropertyChanged("mCountDown");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mDOW {
            get {
                return this.mDOWField;
            }
            set {
                if ((this.mDOWField.Equals(value) != true)) {
                    this.mDOWField = value;
                    this.RaisePropertyChanged("mDOW");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mDayOfMonth {
            get {
                return this.mDayOfMonthField;
            }
            set {
                if ((this.mDayOfMonthField.Equals(value) != true)) {
                    this.mDayOfMonthField = value;
                    this.RaisePropertyChanged("mDayOfMonth");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mDayOfYear {
            get {
                return this.mDayOfYearField;
            }
            set {
                if ((this.mDayOfYearField.Equals(value) != true)) {
                    this.mDayOfYearField = value;
                    this.RaisePropertyChanged("mDayOfYear");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mDueDateTime {
            get {
                return this.mDueDateTimeField;
            }
            set {
                if ((this.mDueDateTimeField.Equals(value) != true)) {
                    this.mDueDateTimeField = value;
                    this.RaisePropertyChanged("mDueDateTime");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mEndAfterOccurrences {
            get {
                return this.mEndAfterOccurrencesField;
            }
            set {
                if ((this.mEndAfterOccurrencesField.Equals(value) != true)) {
                    this.mEndAfterOccurrencesField = value;
                    this.RaisePropertyChanged("mEndAfterOccurrences");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mEndDateTime {
            get {
                return this.mEndDateTimeField;
            }
            set {
                if ((this.mEndDateTimeField.Equals(value) != true)) {
                    this.mEndDateTimeField = value;
                    this.RaisePropertyChanged("mEndDateTime");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mEndType {
            get {
                return this.mEndTypeField;
            }
            set {
                if ((this.mEndTypeField.Equals(value) != true)) {
                    this.mEndTypeField = value;
                    this.RaisePropertyChanged("mEndType");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mMonth {
            get {
                return this.mMonthField;
            }
            set {
                if ((this.mMonthField.Equals(value) != true)) {
                    this.mMonthField = value;
                    this.RaisePropertyChanged("mMonth");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mPattern {
            get {
                return this.mPatternField;
            }
            set {
                if ((this.mPatternField.Equals(value) != true)) {
                    this.mPatternField = value;
                    this.RaisePropertyChanged("mPattern");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mPatternCount {
            get {
                return this.mPatternCountField;
            }
            set {
                if ((this.mPatternCountField.Equals(value) != true)) {
                    this.mPatternCountField = value;
                    this.RaisePropertyChanged("mPatternCount");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mStartDateTime {
            get {
                return this.mStartDateTimeField;
            }
            set {
                if ((this.mStartDateTimeField.Equals(value) != true)) {
                    this.mStartDateTimeField = value;
                    this.RaisePropertyChanged("mStartDateTime");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mSubPattern {
            get {
                return this.mSubPatternField;
            }
            set {
                if ((this.mSubPatternField.Equals(value) != true)) {
                    this.mSubPatternField = value;
                    this.RaisePropertyChanged("mSubPattern");
                }
            }
        }
    }
}
