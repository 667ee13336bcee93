namespace KeyWatcherPlugin.KWAdminSite {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Recurrence", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Reservation", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_Reservation : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mActiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mActiveItemField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAssetIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAttributesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDisableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.TimeSpan mDurationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mGroupIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mProfileIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MW_Recurrence mRecurrenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mResEndDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mResStartDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mReservationNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUserIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mActive {
            get {
                return this.mActiveField;
            }
            set {
                if ((this.mActiveField.Equals(value) != true)) {
                    this.mActiveField = value;
                    this.RaisePropertyChanged("mActive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mActiveItem {
            get {
                return this.mActiveItemField;
            }
            set {
                if ((this.mActiveItemField.Equals(value) != true)) {
                    this.mActiveItemField = value;
                    this.RaisePropertyChanged("mActiveItem");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mAssetID {
            get {
                return this.mAssetIDField;
            }
            set {
                if ((this.mAssetIDField.Equals(value) != true)) {
                    this.mAssetIDField = value;
                    this.RaisePropertyChanged("mAssetID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mAttributes {
            get {
                return this.mAttributesField;
            }
            set {
                if ((this.mAttributesField.Equals(value) != true)) {
                    this.mAttributesField = value;
                    this.RaisePropertyChanged("mAttributes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mDisable {
            get {
                return this.mDisableField;
            }
            set {
                if ((this.mDisableField.Equals(value) != true)) {
                    this.mDisableField = value;
                    this.RaisePropertyChanged("mDisable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan mDuration {
            get {
                return this.mDurationField;
            }
            set {
                if ((this.mDurationField.Equals(value) != true)) {
                    this.mDurationField = value;
                    this.RaisePropertyChanged("mDuration");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mGroupID {
            get {
                return this.mGroupIDField;
            }
            set {
                if ((this.mGroupIDField.Equals(value) != true)) {
                    this.mGroupIDField = value;
                    this.RaisePropertyChanged("mGroupID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyID {
            get {
                return this.mKeyIDField;
            }
            set {
                if ((this.mKeyIDField.Equals(value) != true)) {
                    this.mKeyIDField = value;
                    this.RaisePropertyChanged("mKeyID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mProfileID {
            get {
                return this.mProfileIDField;
            }
            set {
                if ((this.mProfileIDField.Equals(value) != true)) {
                    this.mProfileIDField = value;
                    this.RaisePropertyChanged("mProfileID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MW_Recurrence mRecurrence {
            get {
                return this.mRecurrenceField;
            }
            set {
                if ((object.ReferenceEquals(this.mRecurrenceField, value) != true)) {
                    this.mRecurrenceField = value;
                    this.RaisePropertyChanged("mRecurrence");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mResEndDateTime {
            get {
                return this.mResEndDateTimeField;
            }
            set {
                if ((this.mResEndDateTimeField.Equals(value) != true)) {
                    this.mResEndDateTimeField = value;
                    this.RaisePropertyChanged("mResEndDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mResStartDateTime {
            get {
                return this.mResStartDateTimeField;
            }
            set {
                if ((this.mResStartDateTimeField.Equals(value) != true)) {
                    this.mResStartDateTimeField = value;
                    this.RaisePropertyChanged("mResStartDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mReservationName {
            get {
                return this.mReservationNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mReservationNameField, value) != true)) {
                    this.mReservationNameField = value;
                    this.RaisePropertyChanged("mReservationName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUserID {
            get {
                return this.mUserIDField;
            }
            set {
                if ((this.mUserIDField.Equals(value) != true)) {
                    this.mUserIDField = value;
                    this.RaisePropertyChanged("mUserID");
                }
            }
        }
    }
}
