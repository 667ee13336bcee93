namespace KeyWatcherPlugin.KWSession {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_Reservation")]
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
