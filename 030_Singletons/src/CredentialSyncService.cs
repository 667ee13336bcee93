/*
 * Keeps user credentials in step with third-party devices during entity synchronisation.
 * HandleEntityChange takes a user change, builds the credential list for that user and device, and
 * swaps it in for matching credentials. It also adds pending credentials from two in-memory caches
 * and, when the device asks for it, the user's active card. It can then mark the change as a
 * delete. A timer built in the constructor calls PurgeStaleEntries every ten minutes.
 * ResyncUserCredentials reuses the same credential list to generate and then sync external
 * credentials.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Singletons
{
    public sealed partial class CredentialSyncService : IEntitySync
    {
        /// <summary>
        /// Four credential states held as a fixed, ordered array.
        /// </summary>
        private static readonly CredentialState[] CredentialStates = new[]
        {
                CredentialState.ActiveIfAllowedActiveIfCardActive,
                CredentialState.ActiveIfCardActive,
                CredentialState.ActiveIfAllowed,
                CredentialState.ActiveAlways
        };
        private readonly List<Type> syncTriggerTypes;
        private NonReEntrantTimer syncTimer;
        /// <summary>
        /// The Guid constructor throws FormatException when the string-table entry is not a valid
        /// Guid, so a bad entry stops construction.
        /// </summary>
        private readonly Guid cryptoKeyId = new Guid(StringTable.ReadString(15722));
        /// <summary>
        /// Keyed by Guid and read in HandleEntityChange, where only entries for the same user are
        /// expanded into pending credentials.
        /// </summary>
        private ConcurrentDictionary<Guid, CachedCredential> entries =
            new ConcurrentDictionary<Guid, CachedCredential>();
        /// <summary>
        /// Keyed by a card string: entries are removed by card number or by card display name once
        /// a user holding that card is handled.
        /// </summary>
        private ConcurrentDictionary<string, ExternalCredentialData> credentialCache =
            new ConcurrentDictionary<string, ExternalCredentialData>();
        public CredentialSyncService()
        {
            // The timer is created with -1 as its last argument, and the Change call that follows
            // sets both its due time and its period to ten minutes.
            this.syncTimer = new NonReEntrantTimer(this.PurgeStaleEntries, StringTable.ReadString(15799), null, -1);
            this.syncTimer.Change((int)TimeSpan.FromMinutes(10).TotalMilliseconds, (int)TimeSpan.FromMinutes(10).TotalMilliseconds);
            List<Type> list = new List<Type>();
            list.Add(typeof(Card));
            this.syncTriggerTypes = list;
            // This adds to the same list assigned just above, so the trigger types are Card and
            // ExternalCredentialData.
            this.TypesToTriggerSync.Add(typeof(ExternalCredentialData));
        }
        public List<EntityType> SynchronisedTypes
        {
            get
            {
                // User is appended to the default list on every read, so each caller gets a fresh
                // list.
                List<EntityType> synchronisedTypes = SyncDefaults.GetSynchronisedTypes();
                synchronisedTypes.Add(EntityType.User);
                return synchronisedTypes;
            }
        }

        public List<EntityStateType> SynchronisedStateTypes
        {
            get => SyncDefaults.GetSynchronisedStateTypes();
        }

        public List<Type> TypesToTriggerSync
        {
            get => this.syncTriggerTypes;
        }
        public void HandleEntityChange(ISession session, EntityChange change, ThirdPartyDeviceSync sync)
        {
            #region Utility variables
            ExternalCredentialData o;
            #endregion


            if (!(change is UserChange userChange) || !(userChange.DBObject is User user))
            {
                // We only want changes to users for this, so break if we dont have one
                return;
            }
            SyncContext context = new SyncContext { User = user };

            if (!this.IsDeviceExcluded(user, sync.Device.DeviceInfo))
            {
                change.IsDelete = true;
                change.DeleteReason = EntityChangeDeleteType.NoPermission;
            }

            if (change.IsDelete)
            {
                // No deletes
                return;
            }

            // The list is built before the removal check, because an empty list is one of the
            // conditions for removing the user.
            List<ExternalCredentialData> list = this.BuildCredentialList(user, sync);
            // For example, an empty list for a user whose ID is not in SyncedThirdPartyEntities
            // gives true and ends handling here. An empty list for a user already synced gives
            // false, so handling goes on and may end in the NoCredential delete below.
            userChange.RemoveFromThirdPartySystem = !list.Any() && !sync.SyncedThirdPartyEntities.ContainsKey(user.ID);

            if (userChange.RemoveFromThirdPartySystem)
            {
                // its a delete so there is nothing to change - break
                return;
            }

            foreach (ExternalCredentialData externalCredentialData in list)
            {
                // Any existing credential on the change that matches a freshly built one is
                // removed first, so the AddRange below replaces it rather than adding a duplicate.
                CredentialEnumerationState state = new CredentialEnumerationState { Credential = externalCredentialData };
                DBObject[] array = (from pp in userChange.Credentials
                                    where state.MatchesCredential(pp)
                                    select pp).ToArray();
                foreach (DBObject item in array)
                {
                    _ = userChange.Credentials.Remove(item);
                }
            }

            // Update external data
            userChange.Credentials.AddRange(list);
            userChange.PendingCredentials.AddRange((from pp in this.entries.Values
                                                  where context.IsSameUser(pp)
                                                  select pp).SelectMany(DelegateCache.Instance.ExpandSessionCredentials).ToList());
            // All cached values are added as pending before the user's card-number keys are
            // removed. The second block then adds whatever is still cached and removes the
            // display-name keys.
            if (this.credentialCache.Count != 0)
            {
                userChange.PendingCredentials.AddRange(this.credentialCache.Values.ToList<ExternalCredentialData>());
                foreach (string cardNumber in user.Cards.Select(DelegateCache.Instance.GetCardNumber))
                {
                    _ = this.credentialCache.TryRemove(cardNumber, out o);
                }
            }
            if (this.credentialCache.Count != 0)
            {
                userChange.PendingCredentials.AddRange(this.credentialCache.Values.ToList<ExternalCredentialData>());
                foreach (string displayName in user.Cards.Select(DelegateCache.Instance.GetCardDisplayName))
                {
                    _ = this.credentialCache.TryRemove(displayName, out o);
                }
            }
            if (sync.Device.SyncCard != SyncCardCredentials.DoNotSync)
            {
                Card card = this.FindActiveCard(user.Cards, sync.Device);
                // The contains check keeps the card from appearing twice when it is already among
                // the change's credentials.
                if (card != null && !userChange.Credentials.Contains(card))
                {
                    userChange.Credentials.Add(card);
                }
            }

            // Pending credentials count too, so a user with only pending credentials is kept.
            if (sync.Device.DeleteUsersWithNoCredentials && (!userChange.Credentials.Any() && !userChange.PendingCredentials.Any()))
            {
                userChange.IsDelete = true;
                userChange.DeleteReason = EntityChangeDeleteType.NoCredential;
            }


        }

        public void ResyncUserCredentials(ISession session, ThirdPartyDeviceSync sync, User rawEntity)
        {
            // An empty device set means there is nothing to generate or revoke, so the list is not
            // built at all.
            if (!sync.AutoGenerateOrRevokeCredentialDevices.Any())
            {
                // no devices synced to this instance
                return;
            }

            // The list is built once and shared by both calls below, which run in order against
            // the same device set.
            var engineData = this.BuildCredentialList(rawEntity, sync);

            this.GenerateCredentials(session, sync.AutoGenerateOrRevokeCredentialDevices, sync.IntegrationSummary, rawEntity, engineData);

            this.SyncExternalCredentials(session, sync.AutoGenerateOrRevokeCredentialDevices, sync.IntegrationSummary, rawEntity, engineData);
        }
    }
}
