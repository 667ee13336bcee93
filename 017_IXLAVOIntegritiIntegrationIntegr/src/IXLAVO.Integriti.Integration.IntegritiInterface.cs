using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Integration.Interface;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;
using System.Reflection;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    /// <summary>
    /// This is the object that's sent by Integriti when there is a transition.
    /// This object is converted into the EventData that is required by the interface
    /// </summary>
    public class ExtendedEventData : EventData
    {
        /// <summary>
        /// This passes the snapshot through to EventData. The overload below it is for events that
        /// have no snapshot.
        /// </summary>
        public ExtendedEventData(string message, InterfaceTypes.DeviceInfo device, InterfaceTypes.DeviceInfo parentDevice, Transitions transition, Levels level, DateTimeOffset dateTimeGenerated, EventSnapshot snapshot) : base(message, device, parentDevice, transition, level, dateTimeGenerated, snapshot) { }
        public ExtendedEventData(string message, InterfaceTypes.DeviceInfo device, InterfaceTypes.DeviceInfo parentDevice, Transitions transition, Levels level, DateTimeOffset dateTimeGenerated) : base(message, device, parentDevice, transition, level, dateTimeGenerated) { }

        /// <summary>
        /// These are extra details that are not part of EventData, attached here so they can travel
        /// with the event.
        /// </summary>
        public ControllerBase Controller { get; set; }
        public Actor Actor { get; set; }
        /// <summary>
        /// The index of the controller the event's area belongs to.
        /// </summary>
        public int AreaControllerIndex { get; set; }
    }

    public partial class ExternalReaderDeviceInfo : InterfaceTypes.DeviceInfo
    {
        public ExternalReaderDeviceInfo()
            : base()
        {
            
        }

        /// <summary>
        /// This is an ExternalCredentialType value giving the credential kinds the reader supports.
        /// CanCheckScanQuality and CanVerifyCredentials use the same type for their own
        /// capabilities.
        /// </summary>
        public ExternalCredentialType SupportedExternalCredentialTypes { get; set; }
        public int BiometricReaderType { get; set; }
        public int ActualMaximumEnrolledFingerprints { get; set; }
        public int ActualMaximumEnrolledFaces { get; set; }
        public int ActualMaximumEnrolledHands { get; set; }
        public bool ActualQualityCheckDisabledFingerprint { get; set; }
        public bool ActualQualityCheckDisabledFace { get; set; }
        public bool ActualQualityCheckDisabledHands { get; set; }
        /// <summary>
        /// These two values, the start and end points, bound the range of generated card numbers.
        /// </summary>
        public int GenerateCardNumberStartPoint { get; set; }
        public int GenerateCardNumberEndPoint { get; set; }
        public bool RandomiseGeneratedCardNumbers { get; set; }
        public ExternalCredentialType CanCheckScanQuality { get; set; }
        public ExternalCredentialType CanVerifyCredentials { get; set; }
        public InterfaceTypes.IntegratedDevicePropertySupportMode AssociatedCardTemplateSupport { get; set; }
        public InterfaceTypes.IntegratedDevicePropertySupportMode MobileCustomFieldSupport { get; set; }
        public InterfaceTypes.IntegratedDevicePropertySupportMode EmailCustomFieldSupport { get; set; }
        public InterfaceTypes.IntegratedDevicePropertySupportMode RandomiseGeneratedCardNumbersSupport { get; set; }
        public InterfaceTypes.IntegratedDevicePropertySupportMode AssociationsSupport { get; set; }
        public InterfaceTypes.IntegratedDevicePropertySupportMode SyncSettingsSupport { get; set; }

        // Names the server uses for the same values.
        public int MaxFingerprints { get => ActualMaximumEnrolledFingerprints; set => ActualMaximumEnrolledFingerprints = value; }
        public int MaxFaces { get => ActualMaximumEnrolledFaces; set => ActualMaximumEnrolledFaces = value; }
        public ExternalCredentialType CredentialInfo { get => SupportedExternalCredentialTypes; set => SupportedExternalCredentialTypes = value; }
        public bool HasFingerSupport => (SupportedExternalCredentialTypes & ExternalCredentialType.Fingerprint) != 0;
        public bool HasFaceSupport => (SupportedExternalCredentialTypes & ExternalCredentialType.Face) != 0;

        // What the reader reports of the credentials and biometric features it supports
        // (IntegrationBridge.DoRefreshDevice copies them onto the stored reader).
        public InterfaceTypes.IntegratedDevicePropertySupportMode SupportsCardCredentials { get; set; }
        public InterfaceTypes.IntegratedDevicePropertySupportMode SupportsPinCredentials { get; set; }
        public InterfaceTypes.IntegratedDevicePropertySupportMode SupportsFingerprintCredentials { get; set; }
        public InterfaceTypes.IntegratedDevicePropertySupportMode SupportsFaceCredentials { get; set; }
        public InterfaceTypes.IntegratedDevicePropertySupportMode SupportsMobileCredentials { get; set; }
        public InterfaceTypes.IntegratedDevicePropertySupportMode SupportsQrCodeCredentials { get; set; }
        public bool SupportsDuressFinger { get; set; }
        public bool SupportsLivenessDetection { get; set; }
        public bool SupportsTemplateUpload { get; set; }
        public string FingerprintFormat { get; set; }
        public string FaceFormat { get; set; }

        // How the reader's settings may be edited (038's refresh sets them once it links).
        public InterfaceTypes.IntegratedDevicePropertySupportMode CredentialFormatMode { get; set; }
        public InterfaceTypes.IntegratedDevicePropertySupportMode CredentialKeyMode { get; set; }
        public InterfaceTypes.IntegratedDevicePropertySupportMode TimingAndActivationMode { get; set; }
        public InterfaceTypes.IntegratedDevicePropertySupportMode CredentialTypeMode { get; set; }
        public InterfaceTypes.IntegratedDevicePropertySupportMode AuthenticationModeMode { get; set; }
        public InterfaceTypes.IntegratedDevicePropertySupportMode AccessControlMode { get; set; }
    }

    /// <summary>
    /// This class is used to transfer data from the interface back to Integriti so it knows which entities have been imported correctly.
    /// This class contains the name value for the "serialId" of the import as well as the new Integriti Id 
    /// - New Integriti entities will also have a serialID, this should correspond to the third party item it came from
    /// - all entities in their "incomplete" state that should be deleted also have associated serial Id
    /// </summary>
    public class ImportResult
    {
        public ImportResult()
        {
        }

        /// <summary>
        ///  This is the ID of the device that was imported from
        /// </summary>
        public Guid DeviceID { get; set; }

        /// <summary>
        /// The list of all import settings that were completed during this import session.
        /// </summary>
        public List<Guid> CompletedImports { get; set; }

        /// <summary>
        /// This is the mapping of all third party serial ids to Integriti Ids. Any Integriti entity should have an associated ThirdPartyId if it was imported via one of these methods
        /// </summary>
        public Dictionary<string, long> SavedEntityIDMap { get; set; }

        /// <summary>
        /// All entities with a third party id that haven't been got Integriti ids during the import must now be deleted. This is all entities that were not completely mapped in the last import.
        /// </summary>
        public List<string> IncompleteImportIDs { get; set; }
    }

    public class IntegrationEntityImport
    {
        public IntegrationEntityImport()
        {
        }

        public List<IntegrationEntityPropertyMappings> ToImport { get; set; }

        public IntegrationMappingImportSettings ImportSettings { get; set; }

        public InterfaceTypes.DeviceInfo CallingDevice { get; set; }

        /// <summary>
        /// This flag and ShouldGenerateReview are import options that travel with the mappings to
        /// be imported.
        /// </summary>
        public bool ShouldResyncNavigationGroup { get; set; }

        public bool ShouldGenerateReview { get; set; }
    }

    public class TestIntegrationImportParams
    {
        public TestIntegrationImportParams()
        {

        }

        public List<IntegrationMappingImportSettings> ImportSettings { get; set; }
        /// <summary>
        /// These are the device settings in serialised form, passed along with the import settings
        /// for a test import.
        /// </summary>
        public String SerialisedDeviceSettings { get; set; }
        public InterfaceTypes.DeviceInfo DeviceInfo { get; set; }
    }

    public class TestIntegrationImportResult
    {
        public TestIntegrationImportResult()
        {

        }

        public List<IntegrationEntityImport> Imports { get; set; }
    }

    public class EntitySyncResult
    {
        public EntitySyncResult()
        {
        }

        /// <summary>
        /// Whether or not the sync operation succeeded or not
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// If the sync was successful, this is Integriti's ID for the entity that was pushed to the third party system.
        /// This usually corresponds to an "Action ID", which is that action's name.
        /// </summary>
        public long EntityId { get; set; }

        /// <summary>
        /// If the sync was successful, then this is the third party ID of the thing that was pushed to the client. This usually corresponds to an "Action ID", for which this would usually be a *different* name.
        /// </summary>
        public string ThirdPartyId { get; set; }

        /// <summary>
        /// The <see cref="PendingEntitySync"/> that was being pushed. This is used to observe which entities were actually synced.
        /// </summary>
        public PendingEntitySync Change { get; set; }
        /// <summary>
        /// These are the warning details for a sync that did not go as expected.
        /// </summary>
        public EntitySyncWarning WarningDetails { get; set; }
    }

    public class DTOConversionException : Exception
    {
        /// <summary>
        /// The error type is stored alongside the message so that handlers can branch on the kind
        /// of object that failed to convert.
        /// </summary>
        public DTOConversionException(string message, ErrorType errorType)
            : base(message)
        {
            ErrorType = errorType;
        }

        public ErrorType ErrorType { get; set; }
    }

    public class EntitySyncWarning
    {
        public EntitySyncWarning()
        {

        }

        /// <summary>
        /// Descriptive warning of why the sync did not proceed as expected.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Additional warning details.
        /// </summary>
        public string Details { get; set; }

        /// <summary>
        /// Indication of which object type caused the warning.
        /// </summary>
        public ErrorType Type { get; set; }
    }

    /// <summary>
    /// This is a parent class for <see cref="EntityChange"/> and the class <see cref="PendingEntitySync"/>. It encapsulates common entity change data that will be passed to the DTO sync function.
    /// These are as raw enough to send up to third party clients as they are publicly settable, but have full mapping to the real Integriti object and defining information about it.
    /// </summary>
    public abstract class EntityChangeBase
    {
        private bool? m_removeFromThirdPartySystem;

        protected EntityChangeBase(long entityId, bool isDelete, long rowVersion)
        {
            EntityId = entityId;

            // IsDelete starts out false; a sync handler may still turn a change into a delete
            // (CredentialSyncService.HandleEntityChange).
            if (isDelete)
            {
                IsDelete = true;
            }

            RowVersion = rowVersion;
        }

        /// <summary>
        /// The Integriti ID of the entity changed.
        /// </summary>
        public long EntityId { get; private set; }

        /// <summary>
        /// Whether or not this was a deleted entity. If <see langword="true"/>, then this SHOULD be removed from any third party inegration system.
        /// </summary>
        public bool IsDelete { get; set; }

        /// <summary>
        /// Whether or not this entity was deleted as a result of e.g. a deleted dependency. Uses only be paid attention to by a third party integration time to see what effect this will actually have. This MAY,
        /// eventually be expanded to include more vague deletion reasons, e.g. "dependency deleted", "deleted entity", "deleted site"
        /// </summary>
        public bool RemoveFromThirdPartySystem
        {
            get => m_removeFromThirdPartySystem ?? false;
            // Once a value has been stored, setting true keeps it and setting false clears it, so
            // the flag can be cleared but never raised again. Only the first assignment can make
            // it true; before any assignment it reads as false.
            set => m_removeFromThirdPartySystem = m_removeFromThirdPartySystem.HasValue ? (value ? m_removeFromThirdPartySystem : false) : value;
        }
        

        /// <summary>
        /// The RowVersion of this item - increments each time this entity is changed. This will be used to provide rows since last sync to each integration.
        /// </summary>
        public long RowVersion { get; set; }

        /// <summary>
        /// This is the ID of this entity on the third party system. This is going to be null if this is a sync up to a third party system.
        /// </summary>
        public string ThirdPartyId { get; set; }


        /// <summary>
        /// This is the backing store for DeleteReason. Write to it directly only when a reason has
        /// to be replaced rather than added to.
        /// </summary>
        private EntityChangeDeleteType m_deleteReason { get; set; }

        public EntityChangeDeleteType DeleteReason
        {
            get => m_deleteReason;
            // Delete reasons are combined with bitwise OR, so assignments add flags and never
            // remove them. Assigning None is ignored, which means that once a reason is set it
            // cannot be reset through this setter.
            set { if (value != EntityChangeDeleteType.None) { m_deleteReason |= value; } }
        }

        /// <summary>
        /// Two changes are equal only when their EntityId values match, whatever their type, delete
        /// flag or row version. Sets and dictionaries keyed on these objects therefore keep one
        /// change per entity, so a UserChange and a PendingEntitySync with the same id count as
        /// duplicates.
        /// </summary>
        public override bool Equals(object obj)
        {
            EntityChangeBase other = obj as EntityChangeBase;

            if (other != null)
                return EntityId.Equals(other.EntityId);

            return false;
        }

        /// <summary>
        /// This must stay in step with Equals, which is why the hash uses EntityId only.
        /// </summary>
        public override int GetHashCode()
        {
            return EntityId.GetHashCode();
        }
    }

    /// <summary>
    /// Contains the target <see cref="DBObject"/> submitted with the third party integration system IDs attached. <see cref="BaseIntegrationInterface.SyncEntitiesAsync(List{EntityChange})"/>.
    /// </summary>
    public partial class EntityChange : EntityChangeBase
    {
        private static bool? _useLegacyGetIdentity;

        /// <summary>
        /// This defaults to true for every EntityChange and its subclasses.
        /// </summary>
        public bool IsEntityChange { get; set; } = true;
        protected EntityChange(long entityId, bool isDelete, long rowVersion) : base(entityId, isDelete, rowVersion)
        {
        }

        protected EntityChange(DBObject dbObject) : this(GetDbObjectIdentity(dbObject), false, (dbObject as IRowVersionedObject)?.RowVersion ?? 0)
        {
            DBObject = dbObject;
        }

        /// <summary>
        /// The actual Integriti entity that was changed. NOTE: If <see cref="EntityChange.IsDelete"/> is <see langword="true"/>, then this entity will most likely be null.
        /// </summary>
        public DBObject DBObject { get; set; }

        /// <summary>
        /// Whether or not this change describes a state change from one call to the next.
        /// </summary>
        public bool IsStateChange { get; set; }
        private bool? m_excludeFromSync;

        /// <summary>
        /// Whether or not to block the transmission of this entity to integration clients. Most of the time, this means that a third party integration client has actually made the change rather than the operator.
        /// </summary>
        public bool ExcludeFromSync
        {
            get => m_excludeFromSync ?? false;
            // This setter keeps the same one-way latch as RemoveFromThirdPartySystem: the first
            // assignment sets the value and later assignments can only clear it. A false from any
            // caller therefore wins over an earlier or later true.
            set => m_excludeFromSync = m_excludeFromSync.HasValue ? (value ? m_excludeFromSync : false) : value;
        }

        /// <summary>
        /// Create a new <see cref="EntityChange"/> from the given <see cref="DBObject"/> with identity automatically calculated
        /// </summary>
        public static EntityChange Create(DBObject dbObject)
        {
            // User and PermissionGroup get their own subclasses so that permission and credential
            // details can be attached to them. The order of the checks matters only if one of
            // these types derives from another.
            if (dbObject is User user)
            {
                return new UserChange(user);
            }
            else if (dbObject is PermissionGroup permissionGroup)
            {
                return new PermissionGroupChange(permissionGroup);
            }
            else if (dbObject is DeletedEntity deleted)
            {
                // A DeletedEntity record stands for the entity that was removed. The change is
                // therefore built as a delete that carries the deleted record's identity and row
                // version, with DeletedEntity as its reason.
                var change = new EntityChange(GetDbObjectIdentity(deleted), true, deleted.RowVersion);
                change.DeleteReason = EntityChangeDeleteType.DeletedEntity;
                return change;
            }
            else
            {
                return new EntityChange(dbObject);
            }
        }

        /// <summary>
        /// Clone this object - can be used to generate snapshots over time
        /// </summary>
        /// <returns></returns>
        public virtual EntityChange Clone()
        {
            // RelevantPermissions and other subclass data are not part of this base clone, and
            // subclasses override it. DBObject is shared by reference rather than deep-copied.
            EntityChange change = new EntityChange(EntityId, IsDelete, RowVersion);

            change.DBObject = DBObject;
            change.ThirdPartyId = ThirdPartyId;
            change.DeleteReason = DeleteReason;

            return change;
        }


        /// <summary>
        /// This uses GetIdentity when DBObject exposes a public method by that name and falls back
        /// to GetIdentity2 when it does not. The reflection check runs once and is cached in a
        /// static field. A null identity becomes 0.
        /// </summary>
        static long GetDbObjectIdentity(DBObject dbObject)
        {
            if (_useLegacyGetIdentity == null)
            {
                // The cached result is not synchronised. Two threads may both run the check, but
                // they write the same value, so the outcome is the same.
                _useLegacyGetIdentity = typeof(DBObject).GetMethod("GetIdentity") == null;
            }

            return (_useLegacyGetIdentity.Value ? (long?)dbObject.GetIdentityObsolete() : (long?)dbObject.GetIdentity()).GetValueOrDefault();
        }
    }

    public abstract class PermissionContainerChange : EntityChange
    {
        /// <summary>
        /// Which simple permissions are relevant to this change? This is helpful if the change is a Set Extensions change, as usually there are massive amounts of permissions involved in that.
        /// </summary>
        public List<SimplePermission> RelevantPermissions { get; set; } = new List<SimplePermission>();

        protected PermissionContainerChange(DBObject dbObject) : base(dbObject)
        {

        }

        protected PermissionContainerChange(long entityId, bool isDelete, long rowVersion) : base(entityId, isDelete, rowVersion)
        {
        }
    }

    /// <summary>
    /// A User change containing change/sync state for a User.
    /// </summary>
    public class UserChange : PermissionContainerChange
    {
        /// <summary>
        /// Provides information on which credentials are relevant to this change. If an integration needs to send a user to external credentials, then this is where it will get the changed credentials from.
        /// </summary>
        public List<DBObject> Credentials { get; set; } = new List<DBObject>();

        /// <summary>
        /// Provides information on which pending credentials are relevant to this change. If an integration needs to send a user to external credentials, then this is where it will get the changed credentials from.
        /// </summary>
        public List<DBObject> PendingCredentials { get; set; } = new List<DBObject>();

        internal UserChange(User user) : base(user)
        {
        }

        internal UserChange(long entityId, bool isDelete, long rowVersion)
            : base(entityId, isDelete, rowVersion)
        {
        }

        /// <summary>
        /// Create a clone of this object, preserving all data.
        /// </summary>
        /// <returns></returns>
        public override EntityChange Clone()
        {
            // The clone is rebuilt from DBObject, so EntityId and RowVersion come from the object
            // rather than from this change. A delete whose DBObject is null cannot be cloned this
            // way. The lists are shared by reference with the source, and PendingCredentials is
            // not carried over.
            UserChange change = new UserChange((DbObjects.User)DBObject);

            change.ThirdPartyId = ThirdPartyId;
            change.RelevantPermissions = RelevantPermissions;
            change.Credentials = Credentials;
            change.DeleteReason = DeleteReason;

            return change;
        }
    }


    /// <summary>
    /// A PermissionGroup change containing change/sync state for a PermissionGroup.
    /// </summary>
    public class PermissionGroupChange : PermissionContainerChange
    {
        internal PermissionGroupChange(PermissionGroup pGroup) : base(pGroup)
        {
        }

        internal PermissionGroupChange(long entityID, bool isDelete, long rowVersion) : base(entityID, isDelete, rowVersion)
        {
        }

        /// <summary>
        /// Create a clone of this object, preserving all data.
        /// </summary>
        /// <returns></returns>
        public override EntityChange Clone()
        {
            // This works the same way as UserChange.Clone: identity comes from DBObject, and the
            // RelevantPermissions list is shared with the source rather than copied.
            PermissionGroupChange change = new PermissionGroupChange((DbObjects.PermissionGroup)DBObject);

            change.ThirdPartyId = ThirdPartyId;
            change.RelevantPermissions = RelevantPermissions;
            change.DeleteReason = DeleteReason;

            return change;
        }
    }

    /// <summary>
    /// Details of a particular permission so that it can be easily observed by a third party integration interface
    /// </summary>
    
    public class SimplePermission
    {
        public SimplePermission()
        {

        }

        public long WhatID { get; set; }
        public PermissionAbilities Action { get; set; }
        public string WhatThirdPartyID { get; set; }
        public ConditionType WhenAllowCondition { get; set; }
        public long WhenAllowID { get; set; }
        public ConditionType WhenDenyCondition { get; set; }
        public long WhenDenyID { get; set; }
    }

    /// <summary>
    /// A PendingSync combines an entity change (what has actually changed due to one or more revisions) and a "toSync", which is what will be sent to clients to perform a sync.
    /// This is passed to <see cref="BaseIntegrationInterface.SyncEntitiesAsync(List{PendingSync})"/>.
    /// </summary>
    public class PendingEntitySync : EntityChangeBase
    {
        protected PendingEntitySync(object toSync, long entityId, string thirdPartyId, bool isDelete, long rowVersion) : base(entityId, isDelete, rowVersion)
        {
            ToSync = toSync;
            ThirdPartyId = thirdPartyId;
        }

        /// <summary>
        /// The <see cref="Entity"/> to actually sync via <see cref="BaseIntegrationInterface.SyncEntitiesAsync(List{PendingSync})"/>
        /// </summary>
        public object ToSync { get; private set; }

        /// <summary>
        /// Create a new PendingEntitySync with the given change and to sync details.
        /// </summary>
        public static PendingEntitySync Create(EntityChange change, object toSync)
        {
            // The pending sync copies only the id, third party id, delete flag and row version
            // from the change. DeleteReason, RemoveFromThirdPartySystem and DBObject are not
            // carried over.
            return new PendingEntitySync(toSync, change.EntityId, change.ThirdPartyId, change.IsDelete, change.RowVersion);
        }
    }
}
