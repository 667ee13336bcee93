/*
 * Holds one reservation record as a WCF data contract, carrying integer IDs and flags, a time
 * window, a duration, a name and an optional recurrence. DataContractSerializer reads and writes
 * the public properties, while the private backing fields carry the data for field-based
 * formatters. Each setter stores the value only when it differs from the current one and then
 * calls RaisePropertyChanged with the property's own name. The notification comes from the
 * inherited base type. No member here checks that the values are consistent with each other.
 */
namespace KeyWatcherPlugin.KWReporting
{
    /// <summary>
    /// The DebuggerStepThrough attribute makes the debugger step over these accessors. The
    /// Serializable attribute lets field-based formatters write the private fields, while
    /// DataContractSerializer uses only the DataMember properties.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_Reservation")]
    [global::System.SerializableAttribute()]
    public class MW_Reservation : MW_DataContractCommon
    {
        /// <summary>
        /// With OptionalField, a field-based stream that lacks this field still deserializes and
        /// leaves it at its default. For the fields here, that is 0 for ints, TimeSpan.Zero,
        /// DateTime.MinValue, or null for the string and recurrence.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mActiveField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mActiveItemField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAssetIDField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAttributesField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mDisableField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.TimeSpan mDurationField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mGroupIDField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyIDField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mProfileIDField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private MW_Recurrence mRecurrenceField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mResEndDateTimeField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime mResStartDateTimeField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mReservationNameField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUserIDField;

        /// <summary>
        /// DataMember has no Name or Order here, so the wire element is named after the property.
        /// Renaming a property breaks matching with the other endpoint. With no Order, the members
        /// are written alphabetically after the base type's members.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mActive
        {
            get
            {
                return this.mActiveField;
            }
            set
            {
                // Assigning the current value again changes nothing and raises no notification, so
                // listeners only hear about real changes.
                if ((this.mActiveField.Equals(value) != true))
                {
                    this.mActiveField = value;
                    this.RaisePropertyChanged("mActive");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mActiveItem
        {
            get
            {
                return this.mActiveItemField;
            }
            set
            {
                if ((this.mActiveItemField.Equals(value) != true))
                {
                    this.mActiveItemField = value;
                    this.RaisePropertyChanged("mActiveItem");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mAssetID
        {
            get
            {
                return this.mAssetIDField;
            }
            set
            {
                if ((this.mAssetIDField.Equals(value) != true))
                {
                    this.mAssetIDField = value;
                    this.RaisePropertyChanged("mAssetID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mAttributes
        {
            get
            {
                return this.mAttributesField;
            }
            set
            {
                if ((this.mAttributesField.Equals(value) != true))
                {
                    this.mAttributesField = value;
                    this.RaisePropertyChanged("mAttributes");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mDisable
        {
            get
            {
                return this.mDisableField;
            }
            set
            {
                if ((this.mDisableField.Equals(value) != true))
                {
                    this.mDisableField = value;
                    this.RaisePropertyChanged("mDisable");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan mDuration
        {
            get
            {
                return this.mDurationField;
            }
            set
            {
                // TimeSpan equality compares ticks, so a new TimeSpan with the same length counts
                // as unchanged.
                if ((this.mDurationField.Equals(value) != true))
                {
                    this.mDurationField = value;
                    this.RaisePropertyChanged("mDuration");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mGroupID
        {
            get
            {
                return this.mGroupIDField;
            }
            set
            {
                if ((this.mGroupIDField.Equals(value) != true))
                {
                    this.mGroupIDField = value;
                    this.RaisePropertyChanged("mGroupID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyID
        {
            get
            {
                return this.mKeyIDField;
            }
            set
            {
                if ((this.mKeyIDField.Equals(value) != true))
                {
                    this.mKeyIDField = value;
                    this.RaisePropertyChanged("mKeyID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mProfileID
        {
            get
            {
                return this.mProfileIDField;
            }
            set
            {
                if ((this.mProfileIDField.Equals(value) != true))
                {
                    this.mProfileIDField = value;
                    this.RaisePropertyChanged("mProfileID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public MW_Recurrence mRecurrence
        {
            get
            {
                return this.mRecurrenceField;
            }
            set
            {
                // The recurrence is compared by reference. Assigning another MW_Recurrence with
                // identical contents still stores it and notifies. Changing the existing object's
                // members through the getter raises nothing at this level.
                if ((object.ReferenceEquals(this.mRecurrenceField, value) != true))
                {
                    this.mRecurrenceField = value;
                    this.RaisePropertyChanged("mRecurrence");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mResEndDateTime
        {
            get
            {
                return this.mResEndDateTimeField;
            }
            set
            {
                // DateTime.Equals compares ticks only and ignores Kind. For example, if the stored
                // value has Kind Local and a Utc value with the same ticks is assigned, the setter
                // neither stores it nor notifies, so the old Kind remains.
                if ((this.mResEndDateTimeField.Equals(value) != true))
                {
                    this.mResEndDateTimeField = value;
                    this.RaisePropertyChanged("mResEndDateTime");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mResStartDateTime
        {
            get
            {
                return this.mResStartDateTimeField;
            }
            // Any value is accepted. Nothing here compares the start with mResEndDateTime or
            // mDuration, so callers must keep the window ordered themselves.
            set
            {
                if ((this.mResStartDateTimeField.Equals(value) != true))
                {
                    this.mResStartDateTimeField = value;
                    this.RaisePropertyChanged("mResStartDateTime");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string mReservationName
        {
            get
            {
                return this.mReservationNameField;
            }
            set
            {
                // Strings are compared by reference, not by text. Assigning a different string
                // instance with the same characters still stores it and raises a notification.
                // Assigning the same instance or null over null does not.
                if ((object.ReferenceEquals(this.mReservationNameField, value) != true))
                {
                    this.mReservationNameField = value;
                    this.RaisePropertyChanged("mReservationName");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mUserID
        {
            get
            {
                return this.mUserIDField;
            }
            set
            {
                // Like the other int members, mUserID reads as 0 when it has never been set or was
                // absent from the incoming data.
                if ((this.mUserIDField.Equals(value) != true))
                {
                    this.mUserIDField = value;
                    this.RaisePropertyChanged("mUserID");
                }
            }
        }
    }
}
