using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.IntegritiInterface;

namespace Singletons
{
    // The credential sync's lambda holders and cached delegates (the names its pieces call),
    // each written from its callers.
    public sealed partial class CredentialSyncService
    {
        /// <summary>Types every credential sync starts from; the sync adds its own (users).</summary>
        private static class SyncDefaults
        {
            internal static List<EntityType> GetSynchronisedTypes() => new List<EntityType>();

            internal static List<EntityStateType> GetSynchronisedStateTypes() => new List<EntityStateType>();
        }

        /// <summary>The delegates the sync passes to Select/Where/OrderBy.</summary>
        private sealed class DelegateCache
        {
            internal static readonly DelegateCache Instance = new DelegateCache();

            internal IEnumerable<ExternalCredentialData> ExpandSessionCredentials(CachedCredential cached) => cached.CredentialsToAdd;

            internal string GetCardNumber(Card card) => card.CardNumber;

            internal string GetCardDisplayName(Card card) => card.Name;

            internal long GetEntityId(ThirdPartyDeviceSync.DeviceSettings settings) => settings.AutoRevokeCredentialUserFilter;

            internal Guid GetCredentialGuid(ThirdPartyDeviceSync.DeviceSettings settings) => settings.DeviceInfo.ID;

            internal bool HasUsableState(Card card) => CredentialBase.ActiveCredentialStates.Contains(card.State);

            internal bool HasTemplate(Card card) => card.CardType != null;

            internal long GetTemplateNumber(Card card) => card.CardType.ID;

            /// <summary>An entity cards are presented at (a door).</summary>
            internal bool IsCardEntity(long entityId) => NaturalKey.GetEntityType(entityId) == EntityType.Door;
        }

        /// <summary>Whether a user may use a device: through one of its children or its entities.</summary>
        private sealed class DeviceAccessScope
        {
            public CredentialSyncService Owner;
            public User User;

            internal bool CanDeviceAccess(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo child) => Owner.IsDeviceExcluded(User, child);

            /// <summary>A row of the user's permissions (through nested permission groups) grants the entity.</summary>
            internal bool HasPermission(long entityId) => Grants(User.PermissionRows, entityId, new HashSet<long>());

            private static bool Grants(IEnumerable<PermissionQPair> rows, long entityId, HashSet<long> seenGroups)
                => rows != null && rows.Any(row => row.What != null && !row.Invert
                    && (row.What.ID == entityId || row.What is PermissionGroup group && seenGroups.Add(group.ID) && Grants(group.PermissionRows, entityId, seenGroups)));
        }

        /// <summary>The user a change is handled for: session entries of that user.</summary>
        private sealed class SyncContext
        {
            public User User;

            internal bool IsSameUser(CachedCredential cached) => cached.AssociatedUserID == User.ID;
        }

        /// <summary>One incoming credential: the change's copy of the same record.</summary>
        private sealed class CredentialEnumerationState
        {
            public ExternalCredentialData Credential;

            internal bool MatchesCredential(IXLAVO.ORM.DBObject entity) => Equals(entity, Credential);
        }

        /// <summary>A user's credentials: does one of them come from a device.</summary>
        private sealed class ExistingCredentialCheck
        {
            public List<ExternalCredentialData> ExternalCredentials;

            internal bool HasMatchingCredential(ThirdPartyDeviceSync.DeviceSettings settings) => ExternalCredentials.Any(credential => credential.GeneratedBy_ID == settings.DeviceInfo.ID);
        }

        /// <summary>The devices whose credentials are revoked.</summary>
        private sealed class CredentialGuidFilter
        {
            public List<Guid> CredentialIds;

            internal bool ContainsGuid(ExternalCredentialData credential) => CredentialIds.Contains(credential.GeneratedBy_ID);
        }

        /// <summary>One of a user's credentials, as a device's credential list is built.</summary>
        private sealed class CredentialEntry
        {
            public ExternalCredentialData Data;

            /// <summary>The credential came from the child device.</summary>
            internal bool MatchesDeviceCredential(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo child) => child.ID == Data.GeneratedBy_ID;
        }

        /// <summary>
        /// Session entries whose update time has passed are dropped (the purge timer).
        /// </summary>
        private void PurgeStaleEntries(object state)
        {
            foreach (KeyValuePair<Guid, CachedCredential> entry in entries.Where(entry => entry.Value.Expiry < IntegritiTime.Now).ToList())
                entries.TryRemove(entry.Key, out _);
        }

        /// <summary>The value of a user's custom field named by its key (the invitation's e-mail or SMS field).</summary>
        private static string GetCustomFieldValue(User user, string keyName)
        {
            CustomFieldDefinition definition = DBObjectTypeInfo.GetCachedCustomFieldDefinition(keyName);
            return user?.CustomFieldValues?.FirstOrDefault(value => definition != null && value.FieldDefinitionID == definition.ID)?.Value?.ToString();
        }
    }
}
