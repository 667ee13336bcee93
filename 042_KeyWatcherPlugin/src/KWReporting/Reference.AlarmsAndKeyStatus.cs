namespace KeyWatcherPlugin.KWReporting
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Biometric", Namespace="MorseWatchman")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TimeRestriction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_SystemUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ReportingBasicRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerSQLError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_AuthenticationPolicy))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_AuthenticationPolicy[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ReportingAuditRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerBusinessRuleError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_User))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyAuthorization))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyWatcher))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_UserSiteAccessList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Key))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_RptObjs))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_RptLive))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_RptLiveKeyStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(int[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Transaction[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransDBCreate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransDBUpdate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransKey))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransSystem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransDBDelete))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Field))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Field[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportAuditTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.KWEventCodes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KWEventCategories))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReportOrderByItems))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportLiveTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.ReportHistoryTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportCategories))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RequestPeriods))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCodes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCategories))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.ReportListTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SKRErrorCodes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SKRType_Remove))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SKRType_Return))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Profile))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Report))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_SiteInitialConfiguration))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_NotifySimpleTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_NotifyTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Permission))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ReportingHistoryRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ScheduledReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Site))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyWatcherStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ReportingLiveRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Reservation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Recurrence))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Notification))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FindIDInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueStatusEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWSession.MW_ContinueFindEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransUndefined))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FindNameInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FindInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(KeyWatcherPlugin.KWReporting.KeyStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_VehicleKey))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Note))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_NotifySimpleTrigger[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FilterSimple[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FilterList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Vehicle))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerDB))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FilterSimple))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransAlarm))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Transaction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_DataContractCommon))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Error))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Department))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Alarm))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(base_object))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Group))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyRingGroup))]
    public class MW_Biometric : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalField()]
        private byte[] abFingerprintTemplate1Field;
        
        [System.Runtime.Serialization.OptionalField()]
        private byte[] abFingerprintTemplate2Field;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool blTemplatesAddedLocallyField;
        
        [System.Runtime.Serialization.OptionalField()]
        private object[] mBlobField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] abFingerprintTemplate1 {
            get {
                return this.abFingerprintTemplate1Field;
            }
            set {
                if ((object.ReferenceEquals(this.abFingerprintTemplate1Field, value) != true)) {
                    this.abFingerprintTemplate1Field = value;
                    this.RaisePropertyChanged("abFingerprintTemplate1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] abFingerprintTemplate2 {
            get {
                return this.abFingerprintTemplate2Field;
            }
            set {
                if ((object.ReferenceEquals(this.abFingerprintTemplate2Field, value) != true)) {
                    this.abFingerprintTemplate2Field = value;
                    this.RaisePropertyChanged("abFingerprintTemplate2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool blTemplatesAddedLocally {
            get {
                return this.blTemplatesAddedLocallyField;
            }
            set {
                if ((this.blTemplatesAddedLocallyField.Equals(value) != true)) {
                    this.blTemplatesAddedLocallyField = value;
                    this.RaisePropertyChanged("blTemplatesAddedLocally");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public object[] mBlob {
            get {
                return this.mBlobField;
            }
            set {
                if ((object.ReferenceEquals(this.mBlobField, value) != true)) {
                    this.mBlobField = value;
                    this.RaisePropertyChanged("mBlob");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mType {
            get {
                return this.mTypeField;
            }
            set {
                if ((this.mTypeField.Equals(value) != true)) {
                    this.mTypeField = value;
                    this.RaisePropertyChanged("mType");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Alarm", Namespace="MorseWatchman")]
    public class MW_Alarm : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalField()]
        private int mAlarmCategoryField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mAlarmCodeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mBoxIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mCancellableField;

        [System.Runtime.Serialization.OptionalField()]
        private string mCommentField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.DateTime mDateTimeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mKWHostNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mKWIpAddressField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mKWNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKeyIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKeyNoField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mSKRErrorCodeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mSlotIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mUserFNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mUserIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mUserLNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mUserNoField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mAlarmCategory {
            get {
                return this.mAlarmCategoryField;
            }
            set {
                if ((this.mAlarmCategoryField.Equals(value) != true)) {
                    this.mAlarmCategoryField = value;
                    this.RaisePropertyChanged("mAlarmCategory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mAlarmCode {
            get {
                return this.mAlarmCodeField;
            }
            set {
                if ((this.mAlarmCodeField.Equals(value) != true)) {
                    this.mAlarmCodeField = value;
                    this.RaisePropertyChanged("mAlarmCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mBoxID {
            get {
                return this.mBoxIDField;
            }
            set {
                if ((this.mBoxIDField.Equals(value) != true)) {
                    this.mBoxIDField = value;
                    this.RaisePropertyChanged("mBoxID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mCancellable {
            get {
                return this.mCancellableField;
            }
            set {
                if ((this.mCancellableField.Equals(value) != true)) {
                    this.mCancellableField = value;
                    this.RaisePropertyChanged("mCancellable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mComment {
            get {
                return this.mCommentField;
            }
            set {
                if ((object.ReferenceEquals(this.mCommentField, value) != true)) {
                    this.mCommentField = value;
                    this.RaisePropertyChanged("mComment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mDateTime {
            get {
                return this.mDateTimeField;
            }
            set {
                if ((this.mDateTimeField.Equals(value) != true)) {
                    this.mDateTimeField = value;
                    this.RaisePropertyChanged("mDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKWHostName {
            get {
                return this.mKWHostNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mKWHostNameField, value) != true)) {
                    this.mKWHostNameField = value;
                    this.RaisePropertyChanged("mKWHostName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKWIpAddress {
            get {
                return this.mKWIpAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.mKWIpAddressField, value) != true)) {
                    this.mKWIpAddressField = value;
                    this.RaisePropertyChanged("mKWIpAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKWName {
            get {
                return this.mKWNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mKWNameField, value) != true)) {
                    this.mKWNameField = value;
                    this.RaisePropertyChanged("mKWName");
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
        public int mKeyNo {
            get {
                return this.mKeyNoField;
            }
            set {
                if ((this.mKeyNoField.Equals(value) != true)) {
                    this.mKeyNoField = value;
                    this.RaisePropertyChanged("mKeyNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mSKRErrorCode {
            get {
                return this.mSKRErrorCodeField;
            }
            set {
                if ((this.mSKRErrorCodeField.Equals(value) != true)) {
                    this.mSKRErrorCodeField = value;
                    this.RaisePropertyChanged("mSKRErrorCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mSlotID {
            get {
                return this.mSlotIDField;
            }
            set {
                if ((this.mSlotIDField.Equals(value) != true)) {
                    this.mSlotIDField = value;
                    this.RaisePropertyChanged("mSlotID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mUserFName {
            get {
                return this.mUserFNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mUserFNameField, value) != true)) {
                    this.mUserFNameField = value;
                    this.RaisePropertyChanged("mUserFName");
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mUserLName {
            get {
                return this.mUserLNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mUserLNameField, value) != true)) {
                    this.mUserLNameField = value;
                    this.RaisePropertyChanged("mUserLName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUserNo {
            get {
                return this.mUserNoField;
            }
            set {
                if ((this.mUserNoField.Equals(value) != true)) {
                    this.mUserNoField = value;
                    this.RaisePropertyChanged("mUserNo");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_KeyStatus", Namespace="MorseWatchman")]
    public class MW_KeyStatus : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalField()]
        private System.DateTime mDueDateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKWBoxNoField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mKWHostNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKWSlotNoField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mKeyWatcherNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mOverDueFlagField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mStatusField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mStickyOverDueFlagField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mUser1IDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mUser2IDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mUser3IDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mUserDept1Field;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mUserDept2Field;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mUserDept3Field;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime mDueDate {
            get {
                return this.mDueDateField;
            }
            set {
                if ((this.mDueDateField.Equals(value) != true)) {
                    this.mDueDateField = value;
                    this.RaisePropertyChanged("mDueDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKWBoxNo {
            get {
                return this.mKWBoxNoField;
            }
            set {
                if ((this.mKWBoxNoField.Equals(value) != true)) {
                    this.mKWBoxNoField = value;
                    this.RaisePropertyChanged("mKWBoxNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKWHostName {
            get {
                return this.mKWHostNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mKWHostNameField, value) != true)) {
                    this.mKWHostNameField = value;
                    this.RaisePropertyChanged("mKWHostName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKWSlotNo {
            get {
                return this.mKWSlotNoField;
            }
            set {
                if ((this.mKWSlotNoField.Equals(value) != true)) {
                    this.mKWSlotNoField = value;
                    this.RaisePropertyChanged("mKWSlotNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mKeyWatcherName {
            get {
                return this.mKeyWatcherNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mKeyWatcherNameField, value) != true)) {
                    this.mKeyWatcherNameField = value;
                    this.RaisePropertyChanged("mKeyWatcherName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mOverDueFlag {
            get {
                return this.mOverDueFlagField;
            }
            set {
                if ((this.mOverDueFlagField.Equals(value) != true)) {
                    this.mOverDueFlagField = value;
                    this.RaisePropertyChanged("mOverDueFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mStatus {
            get {
                return this.mStatusField;
            }
            set {
                if ((this.mStatusField.Equals(value) != true)) {
                    this.mStatusField = value;
                    this.RaisePropertyChanged("mStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mStickyOverDueFlag {
            get {
                return this.mStickyOverDueFlagField;
            }
            set {
                if ((this.mStickyOverDueFlagField.Equals(value) != true)) {
                    this.mStickyOverDueFlagField = value;
                    this.RaisePropertyChanged("mStickyOverDueFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUser1ID {
            get {
                return this.mUser1IDField;
            }
            set {
                if ((this.mUser1IDField.Equals(value) != true)) {
                    this.mUser1IDField = value;
                    this.RaisePropertyChanged("mUser1ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUser2ID {
            get {
                return this.mUser2IDField;
            }
            set {
                if ((this.mUser2IDField.Equals(value) != true)) {
                    this.mUser2IDField = value;
                    this.RaisePropertyChanged("mUser2ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUser3ID {
            get {
                return this.mUser3IDField;
            }
            set {
                if ((this.mUser3IDField.Equals(value) != true)) {
                    this.mUser3IDField = value;
                    this.RaisePropertyChanged("mUser3ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUserDept1 {
            get {
                return this.mUserDept1Field;
            }
            set {
                if ((this.mUserDept1Field.Equals(value) != true)) {
                    this.mUserDept1Field = value;
                    this.RaisePropertyChanged("mUserDept1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUserDept2 {
            get {
                return this.mUserDept2Field;
            }
            set {
                if ((this.mUserDept2Field.Equals(value) != true)) {
                    this.mUserDept2Field = value;
                    this.RaisePropertyChanged("mUserDept2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUserDept3 {
            get {
                return this.mUserDept3Field;
            }
            set {
                if ((this.mUserDept3Field.Equals(value) != true)) {
                    this.mUserDept3Field = value;
                    this.RaisePropertyChanged("mUserDept3");
                }
            }
        }
    }
}
