namespace KeyWatcherPlugin.KWAdminSite {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="base_object", Namespace="MorseWatchman")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_SiteInitialConfiguration))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Reservation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Recurrence))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerBusinessRuleError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Error))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerDB))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerSQLError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ScheduledReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransDBUpdate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransAlarm))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransSystem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransDBDelete))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Site))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransKey))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransDBCreate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_IntegrationNotification))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Note))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyEx))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Notification))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Profile))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Permission))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_NotifyTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_VehicleKey))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigEmail))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FormFieldMap))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_EnumAlarmEventList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Vehicle))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_EnumList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_EnumEventList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigMultiInteger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigMultiString))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigString))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigLong))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Group))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigBoolean))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigInteger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigSiteEmail))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Report))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigBinary))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Config))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_DataContractCommon))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Key))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyAuthorization))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyWatcherStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_UserSiteAccessList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Transaction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_AuthenticationPolicy))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_User))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyWatcher))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Biometric))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Department))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyRingGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Alarm))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_SystemUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TimeRestriction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyStatus))]
    [System.SerializableAttribute()]
    public class base_object : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_DataContractCommon", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_AuthenticationPolicy))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Transaction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_User))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Key))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_UserSiteAccessList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_EnumAlarmEventList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransDBCreate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransKey))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransDBDelete))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransAlarm))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransDBUpdate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyAuthorization))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Department))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Biometric))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyRingGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Group))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Alarm))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyWatcher))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyWatcherStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_SystemUser))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TimeRestriction))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Site))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerDB))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Error))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerSQLError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KWServerBusinessRuleError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_VehicleKey))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_FormFieldMap))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigEmail))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_EnumEventList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Vehicle))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_EnumList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_KeyEx))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_SiteInitialConfiguration))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Report))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Reservation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ScheduledReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Recurrence))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Profile))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_IntegrationNotification))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Note))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Notification))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Permission))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_NotifyTrigger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_TransSystem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigMultiInteger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigMultiString))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_Config))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigLong))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigString))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigSiteEmail))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigBinary))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigBoolean))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigInteger))]
    public class MW_DataContractCommon : base_object {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mIDField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mID {
            get {
                return this.mIDField;
            }
            set {
                if ((this.mIDField.Equals(value) != true)) {
                    this.mIDField = value;
                    this.RaisePropertyChanged("mID");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_Config", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigMultiInteger))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigMultiString))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigString))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigLong))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigSiteEmail))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigBinary))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigBoolean))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MW_ConfigInteger))]
    public class MW_Config : MW_DataContractCommon {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mEffectiveStateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mItemCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mItemTypeField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mEffectiveState {
            get {
                return this.mEffectiveStateField;
            }
            set {
                if ((this.mEffectiveStateField.Equals(value) != true)) {
                    this.mEffectiveStateField = value;
                    this.RaisePropertyChanged("mEffectiveState");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mItemCode {
            get {
                return this.mItemCodeField;
            }
            set {
                if ((this.mItemCodeField.Equals(value) != true)) {
                    this.mItemCodeField = value;
                    this.RaisePropertyChanged("mItemCode");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mItemType {
            get {
                return this.mItemTypeField;
            }
            set {
                if ((this.mItemTypeField.Equals(value) != true)) {
                    this.mItemTypeField = value;
                    this.RaisePropertyChanged("mItemType");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MW_ConfigBinary", Namespace="MorseWatchman")]
    [System.SerializableAttribute()]
    public class MW_ConfigBinary : MW_Config {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] mItemDefaultField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mItemMaxField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int mItemMinField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] mItemValueField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] mItemDefault {
            get {
                return this.mItemDefaultField;
            }
            set {
                if ((object.ReferenceEquals(this.mItemDefaultField, value) != true)) {
                    this.mItemDefaultField = value;
                    this.RaisePropertyChanged("mItemDefault");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mItemMax {
            get {
                return this.mItemMaxField;
            }
            set {
                if ((this.mItemMaxField.Equals(value) != true)) {
                    this.mItemMaxField = value;
                    this.RaisePropertyChanged("mItemMax");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int mItemMin {
            get {
                return this.mItemMinField;
            }
            set {
                if ((this.mItemMinField.Equals(value) != true)) {
                    this.mItemMinField = value;
                    this.RaisePropertyChanged("mItemMin");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] mItemValue {
            get {
                return this.mItemValueField;
            }
            set {
                if ((object.ReferenceEquals(this.mItemValueField, value) != true)) {
                    this.mItemValueField = value;
                    this.RaisePropertyChanged("mItemValue");
                }
            }
        }
    }
}
