namespace KeyWatcherPlugin.KWSession {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_Biometric")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FindInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FindIDInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ReportingAuditRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Report))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyWatcher))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Site))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Notification))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_RptLiveKeyStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FindNameInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyRingGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Key))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ReportingLiveRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ReportingBasicRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_RptLive))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_RptObjs))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerBusinessRuleError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Profile))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_SystemStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_InterfaceVersion))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_InterfaceVersion[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_SystemCollectionLimits))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyWatcherStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Transaction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ScheduledReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_AuthenticationPolicy[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_User))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_UserSiteAccessList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyAuthorization))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Recurrence))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_AuthenticationPolicy))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TimeRestriction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Error))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Group))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_SystemUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_DataContractCommon))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(base_object))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_SiteInitialConfiguration))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ContinueFindEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ReportingHistoryRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Reservation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerSQLError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_SessionCollectionTypesEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Department))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Alarm))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerDB))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ContinueStatusEnum))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_DataContractCommon[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_NotifySimpleTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_NotifyTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Note))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_NotifySimpleTrigger[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(int[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ErrorCodes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Permission))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ErrorCategories))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReportAuditTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReportCategories))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReportListTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReportLiveTypes))]
    [System.SerializableAttribute()]
    public class MW_Biometric : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] abFingerprintTemplate1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] abFingerprintTemplate2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool blTemplatesAddedLocallyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object[] mBlobField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] abFingerprintTemplate1 {
            get {
                return this.abFingerprintTemplate1Field;
            }
            set {
                if ((object.ReferenceEquals(this.abFingerprintTemplate1Field, value) != true)) {
                    this.abFingerprintTemplate1Field = value;
                    DelegateBinding.StaticHolder079.RaisePropertyChanged(this, DelegateBinding.StringTable.GetString(26803));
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
                    DelegateBinding.StaticHolder079.RaisePropertyChanged(this, DelegateBinding.StringTable.GetString(26848));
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
                    DelegateBinding.StaticHolder079.RaisePropertyChanged(this, DelegateBinding.StringTable.GetString(26893));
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
                    DelegateBinding.StaticHolder079.RaisePropertyChanged(this, DelegateBinding.StringTable.GetString(26940));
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
                    DelegateBinding.StaticHolder079.RaisePropertyChanged(this, DelegateBinding.StringTable.GetString(26951));
                }
            }
        }
    }
}
