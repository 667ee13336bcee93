using DelegateBinding;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Threading;
using System.Diagnostics;
namespace KeyWatcherPlugin.KWAdminSite
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Serializable]
    [DataContract(Namespace = "MorseWatchman", Name = "MW_Field")]
    [KnownType(typeof(base_object))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSys.KeyAccessType))]
    [KnownType(typeof(MW_Notification))]
    [KnownType(typeof(MW_NotifySimpleTrigger))]
    [KnownType(typeof(MW_NotifyTrigger))]
    [KnownType(typeof(MW_NotifySimpleTrigger[]))]
    [KnownType(typeof(MW_KeyEx))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSite.MW_AuthTypes))]
    [KnownType(typeof(MW_Note))]
    [KnownType(typeof(MW_ReportingHistoryRequest))]
    [KnownType(typeof(MW_ReportingLiveRequest))]
    [KnownType(typeof(MW_Reservation))]
    [KnownType(typeof(MW_SiteInitialConfiguration))]
    [KnownType(typeof(MW_Permission))]
    [KnownType(typeof(MW_Profile))]
    [KnownType(typeof(MW_Report))]
    [KnownType(typeof(MW_ScheduledReport))]
    [KnownType(typeof(MW_Site))]
    [KnownType(typeof(MW_KeyWatcherStatus))]
    [KnownType(typeof(MW_Key))]
    [KnownType(typeof(MW_KeyAuthorization))]
    [KnownType(typeof(MW_KeyWatcher))]
    [KnownType(typeof(MW_UserSiteAccessList))]
    [KnownType(typeof(MW_AuthenticationPolicy))]
    [KnownType(typeof(MW_AuthenticationPolicy[]))]
    [KnownType(typeof(MW_User))]
    [KnownType(typeof(MW_TransKey))]
    [KnownType(typeof(MW_TransDBCreate))]
    [KnownType(typeof(MW_IntegrationNotification))]
    [KnownType(typeof(MW_KeyStatus))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotificationTypes))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSite.MW_EffectiveStatesEnum))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotificationOperations))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotificationViews))]
    [KnownType(typeof(MW_TransSystem))]
    [KnownType(typeof(MW_Vehicle))]
    [KnownType(typeof(MW_VehicleKey))]
    [KnownType(typeof(MW_TransAlarm))]
    [KnownType(typeof(MW_TransDBDelete))]
    [KnownType(typeof(MW_Field[]))]
    [KnownType(typeof(MW_FormFieldMap))]
    [KnownType(typeof(MW_TransDBUpdate))]
    [KnownType(typeof(MW_Recurrence))]
    [KnownType(typeof(MW_KWServerDB))]
    [KnownType(typeof(MW_Alarm))]
    [KnownType(typeof(MW_Biometric))]
    [KnownType(typeof(MW_KWServerSQLError))]
    [KnownType(typeof(MW_SystemUser))]
    [KnownType(typeof(MW_TimeRestriction))]
    [KnownType(typeof(MW_ConfigBinary))]
    [KnownType(typeof(MW_Config))]
    [KnownType(typeof(MW_Group))]
    [KnownType(typeof(MW_Department))]
    [KnownType(typeof(MW_Error))]
    [KnownType(typeof(MW_KeyRingGroup))]
    [KnownType(typeof(MW_Transaction))]
    [KnownType(typeof(MW_ReportingBasicRequest))]
    [KnownType(typeof(MW_KWServerBusinessRuleError))]
    [KnownType(typeof(MW_ReportingAuditRequest))]
    [KnownType(typeof(GrpReleaseType))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSite.MW_NotificationTriggerTypes))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigItemTypesEnum))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSite.KeyCheckTypes))]
    [KnownType(typeof(GUIBehaviorTargetStates))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReservationActiveTypes))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSite.MW_ReservationActiveItemTypes))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSite.MW_ScheduledReportOperationFlags))]
    [KnownType(typeof(object[]))]
    [KnownType(typeof(int[]))]
    [KnownType(typeof(MW_DataContractCommon[]))]
    [KnownType(typeof(string[]))]
    [KnownType(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCodes))]
    [KnownType(typeof(KeyWatcherPlugin.KWSession.MW_ErrorCategories))]
    [KnownType(typeof(CardAccessFormats))]
    [KnownType(typeof(ReturnBoxSelectMethods))]
    [KnownType(typeof(SKRType_Remove))]
    [KnownType(typeof(SKRType_Return))]
    [KnownType(typeof(RemoveGUIMethods))]
    [KnownType(typeof(MW_DataContractCommon))]
    [KnownType(typeof(ClientAccessLevelType))]
    [KnownType(typeof(MultiKeyLimitType))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSite.MW_RecurrencePatterns))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSite.MW_RecurrenceSubPatterns))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSite.MW_RecurrenceEndTypes))]
    [KnownType(typeof(RequestPeriods))]
    [KnownType(typeof(KWAlarmCategories))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSite.KWAlarmTypes))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSite.KWNoteTypes))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSys.KWTAccessLevelType))]
    [KnownType(typeof(TransactionObjectTypes))]
    [KnownType(typeof(MW_EnumList))]
    [KnownType(typeof(MW_EnumEventList))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSys.KeyWatcherStatusCodes))]
    [KnownType(typeof(KeyWatcherPlugin.KWAdminSite.MW_ConfigItemTypeAttribsEnum))]
    [KnownType(typeof(MW_ConfigBoolean))]
    [KnownType(typeof(MW_ConfigString))]
    [KnownType(typeof(MW_ConfigSiteEmail))]
    [KnownType(typeof(ConfigCodes))]
    [KnownType(typeof(MW_ConfigMultiString))]
    [KnownType(typeof(MW_ConfigInteger))]
    [KnownType(typeof(MW_ConfigLong))]
    [KnownType(typeof(MW_ConfigMultiInteger))]
    [KnownType(typeof(MW_SiteCollectionTypesEnum))]
    [KnownType(typeof(MW_ConfigType))]
    [KnownType(typeof(MW_ConfigEmail))]
    [KnownType(typeof(MW_TopSignature[]))]
    [KnownType(typeof(MW_FindInfo))]
    [KnownType(typeof(MW_TopSignature))]
    [KnownType(typeof(MW_FindByFieldInfo))]
    [KnownType(typeof(MW_EnumAlarmEventList))]
    [KnownType(typeof(MW_FindIDInfo))]
    [KnownType(typeof(KeyWatcherPlugin.KWSession.MW_ContinueFindEnum))]
    [KnownType(typeof(KeyWatcherPlugin.KWSession.MW_ContinueStatusEnum))]
    [KnownType(typeof(MW_FindNameInfo))]
    public class MW_Field : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [OptionalField]
        private int mCollectionField;
        [OptionalField]
        private string mNameField;
        [OptionalField]
        private object mValueField;
        private PropertyChangedEventHandler propertyChangedHandler;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get => extensionDataField;
            set => extensionDataField = value;
        }

        [DataMember]
        public int mCollection
        {
            get => mCollectionField;
            set
            {
                if (mCollectionField.Equals(value)) return;
                mCollectionField = value;
                ServiceOperation112.Raise(
                    this, StringTable.GetString(36509));
            }
        }

        [DataMember]
        public string mName
        {
            get => mNameField;
            set
            {
                if (ReferenceEquals(mNameField, value)) return;
                mNameField = value;
                ServiceOperation112.Raise(
                    this, StringTable.GetString(26321));
            }
        }

        [DataMember]
        public object mValue
        {
            get => mValueField;
            set
            {
                if (ReferenceEquals(mValueField, value)) return;
                mValueField = value;
                ServiceOperation112.Raise(
                    this, StringTable.GetString(36532));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                var propertyChangedEventHandler = propertyChangedHandler;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    var propertyChangedEventHandler3 =
                        (PropertyChangedEventHandler) Delegate.Combine(propertyChangedEventHandler2, value);
                    propertyChangedEventHandler = Interlocked.CompareExchange(ref propertyChangedHandler, propertyChangedEventHandler3,
                        propertyChangedEventHandler2);
                } while (propertyChangedEventHandler != propertyChangedEventHandler2);
            }
            remove
            {
                var propertyChangedEventHandler = propertyChangedHandler;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    var propertyChangedEventHandler3 =
                        (PropertyChangedEventHandler) Delegate.Remove(propertyChangedEventHandler2, value);
                    propertyChangedEventHandler = Interlocked.CompareExchange(ref propertyChangedHandler, propertyChangedEventHandler3,
                        propertyChangedEventHandler2);
                } while (propertyChangedEventHandler != propertyChangedEventHandler2);
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            var propertyChangedEventHandler = propertyChangedHandler;
            propertyChangedEventHandler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Serializable]
    [DataContract(Namespace = "MorseWatchman", Name = "MW_FindByFieldInfo")]
    public class MW_FindByFieldInfo : MW_FindInfo
    {
        [OptionalField]
        private string mFldNameField;
        [OptionalField]
        private int mFldSearchTypeField;
        [OptionalField]
        private string mFldSearchValueField;

        [DataMember]
        public string mFldName
        {
            get => mFldNameField;
            set
            {
                if (ReferenceEquals(mFldNameField, value))
                {
                    return;
                }

                mFldNameField = value;
                StaticHolder087.Raise(this,
                    StringTable.GetString(37256));
            }
        }

        [DataMember]
        public int mFldSearchType
        {
            get => mFldSearchTypeField;
            set
            {
                if (mFldSearchTypeField.Equals(value))
                {
                    return;
                }

                mFldSearchTypeField = value;
                StaticHolder087.Raise(this,
                    StringTable.GetString(37273));
            }
        }

        [DataMember]
        public string mFldSearchValue
        {
            get => mFldSearchValueField;
            set
            {
                if (ReferenceEquals(mFldSearchValueField, value))
                {
                    return;
                }

                mFldSearchValueField = value;
                StaticHolder087.Raise(this,
                    StringTable.GetString(37302));
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Serializable]
    [DataContract(Namespace = "MorseWatchman", Name = "MW_FindInfo")]
    [KnownType(typeof(MW_FindIDInfo))]
    [KnownType(typeof(MW_FindNameInfo))]
    [KnownType(typeof(MW_FindByFieldInfo))]
    public class MW_FindInfo : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [OptionalField]
        private int mAsynchField;
        [OptionalField]
        private int mContinueField;
        [OptionalField]
        private int mFoundCntField;
        [OptionalField]
        private int mRecordSetLimitField;
        private PropertyChangedEventHandler propertyChangedHandler;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get => extensionDataField;
            set => extensionDataField = value;
        }

        [DataMember]
        public int mAsynch
        {
            get => mAsynchField;
            set
            {
                if (mAsynchField.Equals(value))
                {
                    return;
                }

                mAsynchField = value;
                StaticHolder087.Raise(this,
                    StringTable.GetString(33372));
            }
        }

        [DataMember]
        public int mContinue
        {
            get => mContinueField;
            set
            {
                if (mContinueField.Equals(value))
                {
                    return;
                }

                mContinueField = value;
                StaticHolder087.Raise(this,
                    StringTable.GetString(33387));
            }
        }

        [DataMember]
        public int mFoundCnt
        {
            get => mFoundCntField;
            set
            {
                if (mFoundCntField.Equals(value))
                {
                    return;
                }

                mFoundCntField = value;
                StaticHolder087.Raise(this,
                    StringTable.GetString(33406));
            }
        }

        [DataMember]
        public int mRecordSetLimit
        {
            get => mRecordSetLimitField;
            set
            {
                if (mRecordSetLimitField.Equals(value))
                {
                    return;
                }

                mRecordSetLimitField = value;
                StaticHolder087.Raise(this,
                    StringTable.GetString(33425));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                var propertyChangedEventHandler = propertyChangedHandler;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    var propertyChangedEventHandler3 =
                        (PropertyChangedEventHandler) Delegate.Combine(propertyChangedEventHandler2, value);
                    propertyChangedEventHandler = Interlocked.CompareExchange(ref propertyChangedHandler, propertyChangedEventHandler3,
                        propertyChangedEventHandler2);
                } while (propertyChangedEventHandler != propertyChangedEventHandler2);
            }
            remove
            {
                var propertyChangedEventHandler = propertyChangedHandler;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    var propertyChangedEventHandler3 =
                        (PropertyChangedEventHandler) Delegate.Remove(propertyChangedEventHandler2, value);
                    propertyChangedEventHandler = Interlocked.CompareExchange(ref propertyChangedHandler, propertyChangedEventHandler3,
                        propertyChangedEventHandler2);
                } while (propertyChangedEventHandler != propertyChangedEventHandler2);
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            var propertyChangedEventHandler = propertyChangedHandler;
            propertyChangedEventHandler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Serializable]
    [DataContract(Namespace = "MorseWatchman", Name = "MW_FindIDInfo")]
    public class MW_FindIDInfo : MW_FindInfo
    {
        [OptionalField]
        private int mIDField;

        [DataMember]
        public int mID
        {
            get => mIDField;
            set
            {
                if (mIDField.Equals(value))
                {
                    return;
                }

                mIDField = value;
                StaticHolder087.Raise(this,
                    StringTable.GetString(26270));
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Serializable]
    [DataContract(Namespace = "MorseWatchman", Name = "MW_FindNameInfo")]
    public class MW_FindNameInfo : MW_FindInfo
    {
        [OptionalField]
        private string mNameField;

        [DataMember]
        public string mName
        {
            get => mNameField;
            set
            {
                if (ReferenceEquals(mNameField, value))
                {
                    return;
                }

                mNameField = value;
                StaticHolder087.Raise(this,
                    StringTable.GetString(26321));
            }
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Serializable]
    [DataContract(Namespace = "MorseWatchman", Name = "MW_TopSignature")]
    public class MW_TopSignature : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [OptionalField]
        private int mCollectionIDField;
        [OptionalField]
        private int mSignatureField;
        private PropertyChangedEventHandler propertyChangedHandler;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get => extensionDataField;
            set => extensionDataField = value;
        }

        [DataMember]
        public int mCollectionID
        {
            get => mCollectionIDField;
            set
            {
                if (mCollectionIDField.Equals(value))
                {
                    return;
                }

                mCollectionIDField = value;
                StaticHolder002.Raise(this, StringTable.GetString(37333));
            }
        }

        [DataMember]
        public int mSignature
        {
            get => mSignatureField;
            set
            {
                if (mSignatureField.Equals(value))
                {
                    return;
                }

                mSignatureField = value;
                StaticHolder002.Raise(this, StringTable.GetString(37360));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                var propertyChangedEventHandler = propertyChangedHandler;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    var propertyChangedEventHandler3 =
                        (PropertyChangedEventHandler) Delegate.Combine(propertyChangedEventHandler2, value);
                    propertyChangedEventHandler = Interlocked.CompareExchange(ref propertyChangedHandler, propertyChangedEventHandler3,
                        propertyChangedEventHandler2);
                } while (propertyChangedEventHandler != propertyChangedEventHandler2);
            }
            remove
            {
                var propertyChangedEventHandler = propertyChangedHandler;
                PropertyChangedEventHandler propertyChangedEventHandler2;
                do
                {
                    propertyChangedEventHandler2 = propertyChangedEventHandler;
                    var propertyChangedEventHandler3 =
                        (PropertyChangedEventHandler) Delegate.Remove(propertyChangedEventHandler2, value);
                    propertyChangedEventHandler = Interlocked.CompareExchange(ref propertyChangedHandler, propertyChangedEventHandler3,
                        propertyChangedEventHandler2);
                } while (propertyChangedEventHandler != propertyChangedEventHandler2);
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            var propertyChangedEventHandler = propertyChangedHandler;
            propertyChangedEventHandler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
