namespace KeyWatcherPlugin.KWAdminSite {
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="ConfigCodes")]
    public enum ConfigCodes {
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        CompanyName = 1,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        GeneralInactivityTimeout = 2,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        CardReaderHWEnable = 3,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        BiometricReaderHWEnable = 4,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        CardAccessPINRequired = 5,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        BiometricAccessPINRequired = 6,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        CardAccessFormat = 7,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        UserIDFieldLength = 8,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        UserPINFieldLength = 9,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        PermittedLoginAttempts = 10,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        LockoutTimerDuration = 11,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KeyRemovalGUIMethod = 12,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KeyReturnsBoxSelectMethod = 13,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        ACNormalBacklightLevel = 14,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        ACIdleBacklightLevel = 15,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        BatteryNormalBacklightLevel = 16,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        BatteryIdleBacklightLevel = 17,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        BacklightIdleTimeout = 18,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        AlarmSoundDuration = 19,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        AlarmOnKeyNotRemoved = 20,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        AlarmOnKeyNotReturned = 21,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        ReservationLockoutDuration = 22,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        UserGUIBehaviorTargetStates = 23,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        DuplicateKeyNamesNotAllowed = 24,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        GenerateKeyNameLocally = 25,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        RelayControl = 26,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Relay1 = 27,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Relay2 = 28,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Relay3 = 29,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Relay4 = 30,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Relay5 = 31,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Relay6 = 32,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KeyReturnsRequireKeyID = 33,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        NoteRemoveEnableCnt = 34,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        NoteReturnEnableCnt = 35,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KeyReturnLogonCnt = 36,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KeyRemoveLogonCnt = 37,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        SKReturnCnt = 38,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        SKRemoveCnt = 39,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        ConfigEmail = 40,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        AudiblePromptsKWT = 42,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        TraceZoneSetting = 44,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWTDatabaseExport = 45,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWTRemoteDisplaySetting = 46,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWTEnableBackdoorSynch = 47,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWTReturnQueryOnUserKeysOut = 48,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWTReturnPreventOnAllSiteKeysOut = 49,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWTReturnPreventOnStrictViolations = 50,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        InconsistentKeyReturnEnable = 52,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWSearchDetailFields = 53,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWTKeyListsSuppressKeynumber = 54,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWTBufferTransactionsToSDMem = 55,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWTServerSyncCmdTimeout = 56,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWTServerSyncCmdRetryCount = 57,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWTGroupAllInTriggerTimerPeriod = 58,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWTGroupAllInTrigger = 59,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        RelayMapNo = 60,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        RelayMaps = 61,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        StartKeyNo = 62,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWEncryptionEnable = 63,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWEncryptionKey = 64,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWTBasedFeature_Duress = 5001,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWTBasedFeature_KeySecurityMode = 5002,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWTBasedFeature_NonRandomReturn = 5003,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWTBasedFeature_UserAutoEnrollment = 5004,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        KWTBasedFeature_KeySystemMode = 5005,
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman", Name="GrpReleaseType")]
    public enum GrpReleaseType {
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP_RELEASE_ALL_KEYS_INCLUSIVE = 0,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP_RELEASE_ALL_KEYS = 1,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        GROUP_RELEASE_NEXT_AVAILABLE_KEY = 2,
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman", Name="CardAccessFormats")]
    public enum CardAccessFormats {
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        NoCardReader = 0,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Weigand26Bit = 1,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Magstripe_Track1 = 2,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Magstripe_Track2 = 3,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        Weigand_Compatability_128bit = 4,
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman", Name="GUIBehaviorTargetStates" +
        "")]
    public enum GUIBehaviorTargetStates {
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        guiTargetStateStart = -1,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        guiTargetStateComplete = 0,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        guiCardEnrollmentReqd = 1,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        guiCardEnrollmentComplete = 2,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        guiFPEnrollmentReqd = 3,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        guiFPEnrollmentComplete = 4,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        guiPINChangeReqd = 5,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        guiPINChangeComplete = 6,
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/MorseWatchman", Name="ClientAccessLevelTyp" +
        "e")]
    public enum ClientAccessLevelType {
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        CLIENT_ACCESS_NONE = 0,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        CLIENT_ACCESS_SYSTEMADMIN = 1,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        CLIENT_ACCESS_SITEADMIN = 2,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        CLIENT_ACCESS_SITEMANAGER = 3,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        CLIENT_ACCESS_KWTCOMMANDS = 4,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        CLIENT_ACCESS_REPORTTRANSACTION = 5,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        CLIENT_ACCESS_TRANSACTIONS = 6,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        CLIENT_ACCESS_REPORTS = 7,
        
        /// <remarks/>
        [global::System.Runtime.Serialization.EnumMemberAttribute()]
        CLIENT_ACCESS_SUPERSITEADMIN = 8,
    }
}
