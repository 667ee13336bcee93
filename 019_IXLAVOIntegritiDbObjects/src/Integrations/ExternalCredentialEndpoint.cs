/*
 * Holds the stored settings of an integration endpoint that issues external credentials. These
 * cover which credential types it supports, the user filters that drive automatic credential
 * generation and revocation, the card number range and randomisation, and how card credentials are
 * synced. Several getters turn a stored "unset" value (zero, None or an inherit choice) into an
 * effective one, falling back to the parent device's settings or to a fixed default. Assigning the
 * supported types builds a cached list of their flags, and that list feeds both the effective
 * auto-generate type and which properties the editor shows.
 */
namespace IXLAVO.Integriti.DbObjects.Integrations
{
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Translation;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Abstract base for concrete endpoint types; whether a subtype also implements
    /// IAutoGenerateExternalCredentials decides if the auto-generation properties are shown.
    /// </summary>
    [Union]
    [EntityDisplayName("External Credential Endpoint", "External Credential Endpoints")]
    public abstract class ExternalCredentialEndpoint : IntegratedDeviceEndpoint, IExternalCredentialConfig, IGenerateCardNumberConfig
    {
        [Column]
        public ExternalCredentialType SupportedExternalCredentialTypes 
        {
            // A stored None is read back as All, so an endpoint with nothing configured behaves as
            // if it supports every type.
            get
            {
                if (m_supportedExternalCredentialTypes != ExternalCredentialType.None)
                    return m_supportedExternalCredentialTypes;
                return ExternalCredentialType.All;
            }

            set
            {
                m_supportedExternalCredentialTypes = value;
                // Rebuilds the cached list from every enum member contained in the effective
                // value, leaving out None. Because it reads the getter, assigning None fills the
                // list from All. Composite members are kept when fully covered, so a value equal
                // to All yields a list that contains All itself.
                m_supportedExternalCredentialTypes_List = ((ExternalCredentialType[])Enum.GetValues(typeof(ExternalCredentialType))).Where(r => SupportedExternalCredentialTypes.HasFlag(r) && r != ExternalCredentialType.None).ToList();
            }
        }
        private ExternalCredentialType m_supportedExternalCredentialTypes;


        /// <summary>
        /// Stays null until the SupportedExternalCredentialTypes setter first runs, which is why
        /// the readers below guard against null.
        /// </summary>
        protected List<ExternalCredentialType> m_supportedExternalCredentialTypes_List;
        /// <summary>
        /// Stored as a foreign key column and returned as-is, with no inheritance from the parent.
        /// </summary>
        [TypeFilter(typeof(User))]
        [IRCategory("Credential Auto-Generation")]
        [IRDescription("Specify a User filter to automatically generate a Credential from this device for any User that matches the filter. This will be applied both on creation and on User change.\r\nNot selecting a User Filter will mean that no Credentials get automatically generated for this device.")]
        [ManyToOne(ColumnName = "AutoGenerateCredentialUserFilter_ID")]
        [IRDisplayName("Auto-Generate Credential User Filter")]
        public DBObjectFilter AutoGenerateCredentialUserFilter
        {
            get
            {
                return m_autoGenerateCredentialUserFilter;
            }

            set
            {
                m_autoGenerateCredentialUserFilter = value;
            }
        }
        private DBObjectFilter m_autoGenerateCredentialUserFilter;


        [TypeFilter(typeof(User))]
        [IRCategory("Credential Auto-Generation")]
        [IRDescription("Specify a User filter to automatically revoke all credentials from this device for any User that matches the filter. This will be applied on User change.\r\nNot selecting a User Filter will mean that no Credentials get automatically generated for this device.\r\nIf a User matches both the 'Auto-Generate Credential User Filter' and the 'Auto-Generate Credential User Filter', no credential will be generated and existing credentials will be revoked.")]
        [ManyToOne(ColumnName = "AutoRevokeCredentialUserFilter_ID")]
        [IRDisplayName("Auto-Revoke Credential User Filter")]

        public DBObjectFilter AutoRevokeCredentialUserFilter
        {
            get
            {
                return m_autoRevokeCredentialUserFilter;
            }

            set
            {
                m_autoRevokeCredentialUserFilter = value;
            }
        }
        private DBObjectFilter m_autoRevokeCredentialUserFilter;


        [Column]
        [IRCategory("Credential Auto-Generation")]
        [IRDescription("Select the type of Credential to generate when auto-generating credentials for users matching the 'Auto-Generate Credential User Filter'.")]
        [IRDisplayName("Auto-Generate Credential Type")]
        public ExternalCredentialType AutoGenerateCredentialType
        {
            // The checks run in order: a Mobile-only set forces Mobile, a single supported type
            // forces that type, and only otherwise is the stored choice returned. For example,
            // when the list holds exactly one member, any other stored value is ignored.
            get
            {
                if (SupportedExternalCredentialTypes == ExternalCredentialType.None)
                    return ExternalCredentialType.None;
                if (SupportedExternalCredentialTypes == ExternalCredentialType.Mobile)
                    return ExternalCredentialType.Mobile;
                // With a null list the ?. comparison is false, so a cache that was never built
                // falls through to the stored value.
                if (m_supportedExternalCredentialTypes_List?.Count == 1)
                    return m_supportedExternalCredentialTypes_List.First();

                return m_AutoGenerateCredentialType;
            }

            set
            {
                m_AutoGenerateCredentialType = value;
            }
        }
        private ExternalCredentialType m_AutoGenerateCredentialType;



        [Column()]
        [IRDisplayName("Delete Users With No Credentials")]
        [IRCategory("Configuration")]
        [IRDescription("Enable to automatically delete users from the 3rd party system when they no longer have any valid credentials in Integriti.")]
        public BoolWithInheritFromParent OverrideDeleteUsersWithNoCredentials
        {
            // Returns the stored tri-state value; nothing here resolves InheritFromParent.
            get
            {
                return m_overrideDeleteUsersWithNoCredentials;
            }

            set
            {
                m_overrideDeleteUsersWithNoCredentials = value;
            }
        }
        private BoolWithInheritFromParent m_overrideDeleteUsersWithNoCredentials;

        [IRCategory("Credential Generation")]
        [IRDisplayName("Card Start Point")]
        [IRDescription("Optionally specify a value at which card numbers created to store data will start at. \r\nSet to 0 to inherit the default settings from the parent device. This option is only relevant to the integrations that generate their own card number.")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public int CardStartPoint
        {
            get
            {
                // Zero marks the value as unset. A non-zero saved value wins; otherwise the
                // parent's effective start point is used, or 0 when there is no parent. For
                // example, saved 0 with a parent reporting 1000 gives 1000, while saved 5 gives 5
                // whatever the parent holds.
                if (SavedCardStartPoint != 0)
                    return SavedCardStartPoint;
                // The parent must implement IGenerateCardNumberConfig or be null, because the
                // explicit cast throws for any other non-null parent.
                return ((IGenerateCardNumberConfig)Parent)?.CardStartPoint ?? 0;
            }
            set
            {
                SavedCardStartPoint = value;
            }
        }
        /// <summary>
        /// This is the persisted value behind CardStartPoint. It reads 0 in cases where
        /// CardStartPoint would report an inherited value.
        /// </summary>
        [Column(ColumnName = "CardStartPoint")]
        public int SavedCardStartPoint
        {
            get
            {
                return m_savedCardStartPoint;
            }

            set
            {
                m_savedCardStartPoint = value;
            }
        }
        private int m_savedCardStartPoint;


        [IRCategory("Credential Generation")]
        [IRDisplayName("Card End Point")]
        [IRDescription("Optionally specify a value at which card numbers created to store data will end at. \r\nSet to 0 to inherit the default settings from the parent device. This option is only relevant to the integrations that generate their own card number.")]
        public int CardEndPoint
        {
            get
            {
                // Uses the same zero-means-inherit rule as CardStartPoint, but against the
                // parent's CardEndPoint.
                if (SavedCardEndPoint != 0)
                    return SavedCardEndPoint;
                return ((IGenerateCardNumberConfig)Parent)?.CardEndPoint ?? 0;
            }
            set
            {
                SavedCardEndPoint = value;
            }
        }
        /// <summary>
        /// This is the persisted value behind CardEndPoint, and the setter of CardEndPoint writes
        /// straight into it.
        /// </summary>
        [Column(ColumnName = "CardEndPoint")]
        public int SavedCardEndPoint
        {
            get
            {
                return m_savedCardEndPoint;
            }

            set
            {
                m_savedCardEndPoint = value;
            }
        }
        private int m_savedCardEndPoint;



        [IRCategory("Credential Generation")]
        [IRDisplayName("Random Card Numbers")]
        [IRDescription("Optionally select if card numbers generated will be randomised between Card Start Point and Card End Point. This option is only relevant to the integrations that generate their own card number.")]
        [Column()]
        public BoolWithInheritFromParent UseRandomCardNumbers
        {
            get
            {
                return m_useRandomCardNumbers;
            }

            set
            {
                m_useRandomCardNumbers = value;
            }
        }
        private BoolWithInheritFromParent m_useRandomCardNumbers;


        /// <summary>
        /// The effective, unpersisted form of UseRandomCardNumbers. True and False answer directly,
        /// InheritFromParent asks the parent, and false applies when there is no parent.
        /// </summary>
        public bool RandomCardNumbers
        {
            get
            {
                if (UseRandomCardNumbers != BoolWithInheritFromParent.InheritFromParent)
                    return UseRandomCardNumbers == BoolWithInheritFromParent.True;
                return ((IGenerateCardNumberConfig)Parent)?.RandomCardNumbers ?? false;
            }
        }

        [IRDescription("Specify if Card Credentials should be synced to the devices.\r\nIf set to Sync Priority, the first Card ordered by the Priority of their Card Template will be Synced to the 3rd Party System.\r\nIf set to Sync, the first card without priority will be Synced to the Third Party System.\r\n Selecting Do Not Sync will not sync any Card Credentials to the Third Party System.\r\nSelecting Inherit From Parent will get the value from the parent or system device in Integriti.")]
        [IRDisplayName("Sync Card")]
        [IRCategory("Configuration")]
        public SyncCardCredentialsWithInherit SyncCard
        {
            get
            {
                // Only Inherit is resolved here. It takes the parent's SyncCard, or Sync when
                // there is no parent, while the setter still stores Inherit unchanged.
                if (m_syncCard == SyncCardCredentialsWithInherit.Inherit)
                    return (SyncCardCredentialsWithInherit?)Parent?.SyncCard ?? SyncCardCredentialsWithInherit.Sync;
                return m_syncCard;
            }

            set
            {
                m_syncCard = value;
            }
        }
        /// <summary>
        /// Private property wrapping the backing field; the public SyncCard reads and writes
        /// through it.
        /// </summary>
        private SyncCardCredentialsWithInherit m_syncCard
        {
            get
            {
                return m_syncCard_;
            }

            set
            {
                m_syncCard_ = value;
            }
        }
        private SyncCardCredentialsWithInherit m_syncCard_;


        public override bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(AutoGenerateCredentialUserFilter):
                case nameof(AutoRevokeCredentialUserFilter):
                    // Both filters can be edited only on endpoints that implement
                    // IAutoGenerateExternalCredentials.
                    return this is IAutoGenerateExternalCredentials;
                case nameof(RandomCardNumbers):
                case nameof(CardStartPoint):
                case nameof(CardEndPoint):
                    // The card number settings are always hidden here, regardless of what the base
                    // class would return.
                    return false;
                case nameof(AutoGenerateCredentialType):
                    // A type that resolves to Mobile cannot be changed, so the editor hides it;
                    // any other value breaks out of the switch to the check below.
                    if (AutoGenerateCredentialType == ExternalCredentialType.Mobile)
                        return false;
                    break;
                default:
                    return base.IsPropertyVisible(propertyName);
            }
            // The type is shown only when auto-generation applies, a user filter is chosen and
            // more than one type is supported, since with a single type the getter already forces
            // it. If the cache is null, the list is rebuilt inline using the setter's rule; for
            // example, two supported flags give a count of 2 and the property is shown.
            return this is IAutoGenerateExternalCredentials && AutoGenerateCredentialUserFilter != null && (m_supportedExternalCredentialTypes_List ?? ((ExternalCredentialType[])Enum.GetValues(typeof(ExternalCredentialType))).Where(r => SupportedExternalCredentialTypes.HasFlag(r) && r != ExternalCredentialType.None).ToList()).Count() > 1;
        }


    }
}
