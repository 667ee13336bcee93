namespace KeyWatcherPlugin.KWAdminSys
{
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="MorseWatchman", Name="MW_DataContractCommon")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Department))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_EnumList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_EnumAlarmEventList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_EnumEventList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Group))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyRingGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigEmail))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_SystemConfig))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Notification))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Note))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerBusinessRuleError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyWatcherStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Site))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyWatcher))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerDB))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerSQLError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ScheduledReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Transaction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_User))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_AuthenticationPolicy))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Error))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Report))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_String))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Operation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_NotifyTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Profile))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Permission))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_SiteInitialConfiguration))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Recurrence))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Reservation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TimeRestriction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_SystemUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Biometric))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Alarm))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Key))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_UserSiteAccessList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyAuthorization))]
    public partial class MW_DataContractCommon : base_object
    {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mID
        {
            get
            {
                return this.mIDField;
            }
            set
            {
                if ((this.mIDField.Equals(value) != true))
                {
                    this.mIDField = value;
                    this.RaisePropertyChanged("mID");
                }
            }
        }
    }
}
