namespace KeyWatcherPlugin.KWAdminSite {
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_SiteInitialConfiguration", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class MW_SiteInitialConfiguration : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mACIdleBacklightLevelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mACNormalBacklightLevelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mAlarmOnKeyNotRemovedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mAlarmOnKeyNotReturnedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mAlarmSoundDurationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mBacklightIdleTimeoutField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mBatteryIdleBacklightLevelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mBatteryNormalBacklightLevelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mBiometricAccessPINRequiredField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mBiometricReaderHWEnableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mCardAccessFormatField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mCardAccessPINRequiredField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mCardReaderHWEnableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mCompanyNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mConfigEmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mConfigEmailIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mFeaturesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mGeneralInactivityTimeoutField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyRemovalGUIMethodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyRemoveLogonCntField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyReturnLogonCntField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mKeyReturnsBoxSelectMethodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mKeyReturnsNonRandomField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mKeyReturnsRequireKeyIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mLockoutTimerDurationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool mNoDoorPresentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNoteRemoveEnableCntField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mNoteReturnEnableCntField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mPermittedLoginAttemptsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] mRelay1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] mRelay2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] mRelay3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] mRelay4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] mRelay5Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] mRelay6Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mRelayControlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mReservationLockoutDurationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSKRemoveCntField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mSKReturnCntField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] mUserGUIBehaviorTargetStatesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUserIDFieldLengthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mUserPINFieldLengthField;
        
        public MW_SiteInitialConfiguration() {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mACIdleBacklightLevel {
            get {
                return this.mACIdleBacklightLevelField;
            }
            set {
                if ((this.mACIdleBacklightLevelField.Equals(value) != true)) {
                    this.mACIdleBacklightLevelField = value;
                    this.RaisePropertyChanged("mACIdleBacklightLevel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mACNormalBacklightLevel {
            get {
                return this.mACNormalBacklightLevelField;
            }
            set {
                if ((this.mACNormalBacklightLevelField.Equals(value) != true)) {
                    this.mACNormalBacklightLevelField = value;
                    this.RaisePropertyChanged("mACNormalBacklightLevel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mAlarmOnKeyNotRemoved {
            get {
                return this.mAlarmOnKeyNotRemovedField;
            }
            set {
                if ((this.mAlarmOnKeyNotRemovedField.Equals(value) != true)) {
                    this.mAlarmOnKeyNotRemovedField = value;
                    this.RaisePropertyChanged("mAlarmOnKeyNotRemoved");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mAlarmOnKeyNotReturned {
            get {
                return this.mAlarmOnKeyNotReturnedField;
            }
            set {
                if ((this.mAlarmOnKeyNotReturnedField.Equals(value) != true)) {
                    this.mAlarmOnKeyNotReturnedField = value;
                    this.RaisePropertyChanged("mAlarmOnKeyNotReturned");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mAlarmSoundDuration {
            get {
                return this.mAlarmSoundDurationField;
            }
            set {
                if ((this.mAlarmSoundDurationField.Equals(value) != true)) {
                    this.mAlarmSoundDurationField = value;
                    this.RaisePropertyChanged("mAlarmSoundDuration");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mBacklightIdleTimeout {
            get {
                return this.mBacklightIdleTimeoutField;
            }
            set {
                if ((this.mBacklightIdleTimeoutField.Equals(value) != true)) {
                    this.mBacklightIdleTimeoutField = value;
                    this.RaisePropertyChanged("mBacklightIdleTimeout");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mBatteryIdleBacklightLevel {
            get {
                return this.mBatteryIdleBacklightLevelField;
            }
            set {
                if ((this.mBatteryIdleBacklightLevelField.Equals(value) != true)) {
                    this.mBatteryIdleBacklightLevelField = value;
                    this.RaisePropertyChanged("mBatteryIdleBacklightLevel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mBatteryNormalBacklightLevel {
            get {
                return this.mBatteryNormalBacklightLevelField;
            }
            set {
                if ((this.mBatteryNormalBacklightLevelField.Equals(value) != true)) {
                    this.mBatteryNormalBacklightLevelField = value;
                    this.RaisePropertyChanged("mBatteryNormalBacklightLevel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mBiometricAccessPINRequired {
            get {
                return this.mBiometricAccessPINRequiredField;
            }
            set {
                if ((this.mBiometricAccessPINRequiredField.Equals(value) != true)) {
                    this.mBiometricAccessPINRequiredField = value;
                    this.RaisePropertyChanged("mBiometricAccessPINRequired");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mBiometricReaderHWEnable {
            get {
                return this.mBiometricReaderHWEnableField;
            }
            set {
                if ((this.mBiometricReaderHWEnableField.Equals(value) != true)) {
                    this.mBiometricReaderHWEnableField = value;
                    this.RaisePropertyChanged("mBiometricReaderHWEnable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mCardAccessFormat {
            get {
                return this.mCardAccessFormatField;
            }
            set {
                if ((this.mCardAccessFormatField.Equals(value) != true)) {
                    this.mCardAccessFormatField = value;
                    this.RaisePropertyChanged("mCardAccessFormat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mCardAccessPINRequired {
            get {
                return this.mCardAccessPINRequiredField;
            }
            set {
                if ((this.mCardAccessPINRequiredField.Equals(value) != true)) {
                    this.mCardAccessPINRequiredField = value;
                    this.RaisePropertyChanged("mCardAccessPINRequired");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mCardReaderHWEnable {
            get {
                return this.mCardReaderHWEnableField;
            }
            set {
                if ((this.mCardReaderHWEnableField.Equals(value) != true)) {
                    this.mCardReaderHWEnableField = value;
                    this.RaisePropertyChanged("mCardReaderHWEnable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mCompanyName {
            get {
                return this.mCompanyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mCompanyNameField, value) != true)) {
                    this.mCompanyNameField = value;
                    this.RaisePropertyChanged("mCompanyName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mConfigEmail {
            get {
                return this.mConfigEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.mConfigEmailField, value) != true)) {
                    this.mConfigEmailField = value;
                    this.RaisePropertyChanged("mConfigEmail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mConfigEmailID {
            get {
                return this.mConfigEmailIDField;
            }
            set {
                if ((this.mConfigEmailIDField.Equals(value) != true)) {
                    this.mConfigEmailIDField = value;
                    this.RaisePropertyChanged("mConfigEmailID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mFeatures {
            get {
                return this.mFeaturesField;
            }
            set {
                if ((this.mFeaturesField.Equals(value) != true)) {
                    this.mFeaturesField = value;
                    this.RaisePropertyChanged("mFeatures");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mGeneralInactivityTimeout {
            get {
                return this.mGeneralInactivityTimeoutField;
            }
            set {
                if ((this.mGeneralInactivityTimeoutField.Equals(value) != true)) {
                    this.mGeneralInactivityTimeoutField = value;
                    this.RaisePropertyChanged("mGeneralInactivityTimeout");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyRemovalGUIMethod {
            get {
                return this.mKeyRemovalGUIMethodField;
            }
            set {
                if ((this.mKeyRemovalGUIMethodField.Equals(value) != true)) {
                    this.mKeyRemovalGUIMethodField = value;
                    this.RaisePropertyChanged("mKeyRemovalGUIMethod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyRemoveLogonCnt {
            get {
                return this.mKeyRemoveLogonCntField;
            }
            set {
                if ((this.mKeyRemoveLogonCntField.Equals(value) != true)) {
                    this.mKeyRemoveLogonCntField = value;
                    this.RaisePropertyChanged("mKeyRemoveLogonCnt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyReturnLogonCnt {
            get {
                return this.mKeyReturnLogonCntField;
            }
            set {
                if ((this.mKeyReturnLogonCntField.Equals(value) != true)) {
                    this.mKeyReturnLogonCntField = value;
                    this.RaisePropertyChanged("mKeyReturnLogonCnt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mKeyReturnsBoxSelectMethod {
            get {
                return this.mKeyReturnsBoxSelectMethodField;
            }
            set {
                if ((this.mKeyReturnsBoxSelectMethodField.Equals(value) != true)) {
                    this.mKeyReturnsBoxSelectMethodField = value;
                    this.RaisePropertyChanged("mKeyReturnsBoxSelectMethod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mKeyReturnsNonRandom {
            get {
                return this.mKeyReturnsNonRandomField;
            }
            set {
                if ((this.mKeyReturnsNonRandomField.Equals(value) != true)) {
                    this.mKeyReturnsNonRandomField = value;
                    this.RaisePropertyChanged("mKeyReturnsNonRandom");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mKeyReturnsRequireKeyID {
            get {
                return this.mKeyReturnsRequireKeyIDField;
            }
            set {
                if ((this.mKeyReturnsRequireKeyIDField.Equals(value) != true)) {
                    this.mKeyReturnsRequireKeyIDField = value;
                    this.RaisePropertyChanged("mKeyReturnsRequireKeyID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mLockoutTimerDuration {
            get {
                return this.mLockoutTimerDurationField;
            }
            set {
                if ((this.mLockoutTimerDurationField.Equals(value) != true)) {
                    this.mLockoutTimerDurationField = value;
                    this.RaisePropertyChanged("mLockoutTimerDuration");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool mNoDoorPresent {
            get {
                return this.mNoDoorPresentField;
            }
            set {
                if ((this.mNoDoorPresentField.Equals(value) != true)) {
                    this.mNoDoorPresentField = value;
                    this.RaisePropertyChanged("mNoDoorPresent");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mNoteRemoveEnableCnt {
            get {
                return this.mNoteRemoveEnableCntField;
            }
            set {
                if ((this.mNoteRemoveEnableCntField.Equals(value) != true)) {
                    this.mNoteRemoveEnableCntField = value;
                    this.RaisePropertyChanged("mNoteRemoveEnableCnt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mNoteReturnEnableCnt {
            get {
                return this.mNoteReturnEnableCntField;
            }
            set {
                if ((this.mNoteReturnEnableCntField.Equals(value) != true)) {
                    this.mNoteReturnEnableCntField = value;
                    this.RaisePropertyChanged("mNoteReturnEnableCnt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mPermittedLoginAttempts {
            get {
                return this.mPermittedLoginAttemptsField;
            }
            set {
                if ((this.mPermittedLoginAttemptsField.Equals(value) != true)) {
                    this.mPermittedLoginAttemptsField = value;
                    this.RaisePropertyChanged("mPermittedLoginAttempts");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mRelay1 {
            get {
                return this.mRelay1Field;
            }
            set {
                if ((object.ReferenceEquals(this.mRelay1Field, value) != true)) {
                    this.mRelay1Field = value;
                    this.RaisePropertyChanged("mRelay1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mRelay2 {
            get {
                return this.mRelay2Field;
            }
            set {
                if ((object.ReferenceEquals(this.mRelay2Field, value) != true)) {
                    this.mRelay2Field = value;
                    this.RaisePropertyChanged("mRelay2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mRelay3 {
            get {
                return this.mRelay3Field;
            }
            set {
                if ((object.ReferenceEquals(this.mRelay3Field, value) != true)) {
                    this.mRelay3Field = value;
                    this.RaisePropertyChanged("mRelay3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mRelay4 {
            get {
                return this.mRelay4Field;
            }
            set {
                if ((object.ReferenceEquals(this.mRelay4Field, value) != true)) {
                    this.mRelay4Field = value;
                    this.RaisePropertyChanged("mRelay4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mRelay5 {
            get {
                return this.mRelay5Field;
            }
            set {
                if ((object.ReferenceEquals(this.mRelay5Field, value) != true)) {
                    this.mRelay5Field = value;
                    this.RaisePropertyChanged("mRelay5");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mRelay6 {
            get {
                return this.mRelay6Field;
            }
            set {
                if ((object.ReferenceEquals(this.mRelay6Field, value) != true)) {
                    this.mRelay6Field = value;
                    this.RaisePropertyChanged("mRelay6");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mRelayControl {
            get {
                return this.mRelayControlField;
            }
            set {
                if ((this.mRelayControlField.Equals(value) != true)) {
                    this.mRelayControlField = value;
                    this.RaisePropertyChanged("mRelayControl");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mReservationLockoutDuration {
            get {
                return this.mReservationLockoutDurationField;
            }
            set {
                if ((this.mReservationLockoutDurationField.Equals(value) != true)) {
                    this.mReservationLockoutDurationField = value;
                    this.RaisePropertyChanged("mReservationLockoutDuration");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mSKRemoveCnt {
            get {
                return this.mSKRemoveCntField;
            }
            set {
                if ((this.mSKRemoveCntField.Equals(value) != true)) {
                    this.mSKRemoveCntField = value;
                    this.RaisePropertyChanged("mSKRemoveCnt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mSKReturnCnt {
            get {
                return this.mSKReturnCntField;
            }
            set {
                if ((this.mSKReturnCntField.Equals(value) != true)) {
                    this.mSKReturnCntField = value;
                    this.RaisePropertyChanged("mSKReturnCnt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] mUserGUIBehaviorTargetStates {
            get {
                return this.mUserGUIBehaviorTargetStatesField;
            }
            set {
                if ((object.ReferenceEquals(this.mUserGUIBehaviorTargetStatesField, value) != true)) {
                    this.mUserGUIBehaviorTargetStatesField = value;
                    this.RaisePropertyChanged("mUserGUIBehaviorTargetStates");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUserIDFieldLength {
            get {
                return this.mUserIDFieldLengthField;
            }
            set {
                if ((this.mUserIDFieldLengthField.Equals(value) != true)) {
                    this.mUserIDFieldLengthField = value;
                    this.RaisePropertyChanged("mUserIDFieldLength");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mUserPINFieldLength {
            get {
                return this.mUserPINFieldLengthField;
            }
            set {
                if ((this.mUserPINFieldLengthField.Equals(value) != true)) {
                    this.mUserPINFieldLengthField = value;
                    this.RaisePropertyChanged("mUserPINFieldLength");
                }
            }
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Report", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class MW_Report : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MW_ReportingBasicRequest mReportRequestObjField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mThirdPartyExField;
        
        public MW_Report() {
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mName {
            get {
                return this.mNameField;
            }
            set {
                if ((object.ReferenceEquals(this.mNameField, value) != true)) {
                    this.mNameField = value;
                    this.RaisePropertyChanged("mName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MW_ReportingBasicRequest mReportRequestObj {
            get {
                return this.mReportRequestObjField;
            }
            set {
                if ((object.ReferenceEquals(this.mReportRequestObjField, value) != true)) {
                    this.mReportRequestObjField = value;
                    this.RaisePropertyChanged("mReportRequestObj");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mThirdPartyEx {
            get {
                return this.mThirdPartyExField;
            }
            set {
                if ((object.ReferenceEquals(this.mThirdPartyExField, value) != true)) {
                    this.mThirdPartyExField = value;
                    this.RaisePropertyChanged("mThirdPartyEx");
                }
            }
        }
    }
}
