namespace KeyWatcherPlugin.KWAdminSys {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_SiteInitialConfiguration")]
    [System.SerializableAttribute()]
    public class MW_SiteInitialConfiguration : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalField()]
        private int mACIdleBacklightLevelField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mACNormalBacklightLevelField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mAlarmOnKeyNotRemovedField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mAlarmOnKeyNotReturnedField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mAlarmSoundDurationField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mBacklightIdleTimeoutField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mBatteryIdleBacklightLevelField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mBatteryNormalBacklightLevelField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mBiometricAccessPINRequiredField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mBiometricReaderHWEnableField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mCardAccessFormatField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mCardAccessPINRequiredField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mCardReaderHWEnableField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mCompanyNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mConfigEmailField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mConfigEmailIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mFeaturesField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mGeneralInactivityTimeoutField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKeyRemovalGUIMethodField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKeyRemoveLogonCntField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKeyReturnLogonCntField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mKeyReturnsBoxSelectMethodField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mKeyReturnsNonRandomField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mKeyReturnsRequireKeyIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mLockoutTimerDurationField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool mNoDoorPresentField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mNoteRemoveEnableCntField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mNoteReturnEnableCntField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mPermittedLoginAttemptsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int[] mRelay1Field;
        
        [System.Runtime.Serialization.OptionalField()]
        private int[] mRelay2Field;
        
        [System.Runtime.Serialization.OptionalField()]
        private int[] mRelay3Field;
        
        [System.Runtime.Serialization.OptionalField()]
        private int[] mRelay4Field;
        
        [System.Runtime.Serialization.OptionalField()]
        private int[] mRelay5Field;
        
        [System.Runtime.Serialization.OptionalField()]
        private int[] mRelay6Field;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mRelayControlField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mReservationLockoutDurationField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mSKRemoveCntField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mSKReturnCntField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int[] mUserGUIBehaviorTargetStatesField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mUserIDFieldLengthField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int mUserPINFieldLengthField;
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_Report")]
    [System.SerializableAttribute()]
    public class MW_Report : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalField()]
        private string mNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private MW_ReportingBasicRequest mReportRequestObjField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string mThirdPartyExField;
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
