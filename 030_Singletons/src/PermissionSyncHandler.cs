/*
 * Decides how entity changes reach a third-party device and attaches device-ready permissions to
 * each change. HandleEntityChange marks controller entities for physical deletion once the
 * device's ID set no longer contains them. For a permission container, it either turns the change
 * into a virtual delete or fills its SimplePermissions through PermissionBuilder. For user changes
 * it also picks a cached card, unless secret credentials are being synchronised.
 */
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.ServerCommon;

namespace Singletons
{
    public sealed class PermissionSyncHandler : IEntitySync
    {
        private List<EntityType> synchronisedTypes = new List<EntityType>
        {
            EntityType.Card
        };
                
        public List<EntityType> SynchronisedTypes
        {
            get { return synchronisedTypes; }
            set { synchronisedTypes = value; }
        }
        
        /// <summary>
        /// A new empty list on every read, so no state types are listed.
        /// </summary>
        public List<EntityStateType> SynchronisedStateTypes
        {
            get
            {
                return new List<EntityStateType>();
            }
        }

        /// <summary>
        /// Built fresh on each read; Card is the only type listed.
        /// </summary>
        public List<System.Type> TypesToTriggerSync
        {
            get
            {
                List<System.Type> types = new List<System.Type>();

                types.Add(typeof(Card));

                return types;
            }
        }
        
        public void HandleEntityChange(ISession session, EntityChange entityChange, ThirdPartyDeviceSync deviceSync)
        {
            // For controller entities the only decision made here is whether the device's ID set
            // still includes them; if it does not, the change is flagged for physical deletion.
            if (typeof(IControllerEntity).IsAssignableFrom(entityChange.Entity.GetType()))
            {
                entityChange.HasPhysicalDeletes = !deviceSync.UserOrUserGroupIds.Contains(entityChange.Entity.ID);
                return;
            }

            var permissionChange = entityChange as PermissionContainerChange;
            if (permissionChange == null)
                return;

            DBObject tempObject = permissionChange.DbObject;

            IPermissionContainer pc = tempObject as IPermissionContainer;
            if (pc is null)
                return;
            
            entityChange.HasPhysicalDeletes = false;
            
            // If no ID in the device's set has a valid sync permission on this container, the
            // change becomes a virtual delete. The check below also returns early for a change
            // that was already flagged NotSynchronised before this call.
            if (!deviceSync.UserOrUserGroupIds.Any(x => SynchronisationEngine.Instance.HasValidSyncPermission(pc, x)))
            {
                entityChange.NotSynchronised = true;
                entityChange.EntityChangeDeleteType = EntityChangeDeleteType.Virtual;
            }
            
            //If the entity has been updated to not give and permission do not process it.
            if (entityChange.NotSynchronised)
                return;
            
            permissionChange.SimplePermissions.AddRange(GenerateSimplePermissions(pc, deviceSync));
            
            var userChange = permissionChange as UserChange;
            if (userChange != null)
            {
                var u = userChange.DbObject as User;
                if (u != null)
                {
                    //only do this if we are not updating the secret credentials
                    if (deviceSync.Settings.SyncCardCredentials != SyncCardCredentials.SyncSecretCredentials)
                    {
                        userChange.CredentialData.CachedCard = this.SelectCachedCard(u.Cards, deviceSync.Settings);
                    }
                }
            }
        }
        
        /// <summary>
        /// Picks the first card, in ascending credential-number order, that has a credential,
        /// matches the configured credential type and is in an active credential state. A type ID
        /// of 0 accepts any type, and null is returned when no card qualifies.
        /// </summary>
        private Card SelectCachedCard(List<Card> cards, ThirdPartyDeviceSync.DeviceSettings settings)
        {
            var availableCards = cards.Where(x => x.Credential != null).OrderBy(x => x.Credential.Number);

            foreach (var card in availableCards)
                if (settings.CredentialTypeId == 0L || card.Credential.TypeId == settings.CredentialTypeId)
                    if (CredentialBase.ActiveCredentialStates.Contains(card.State))
                        return card;

            return null;
        }

        private List<SimplePermission> GenerateSimplePermissions(IPermissionContainer p, ThirdPartyDeviceSync deviceSync)
        {
            // A device whose ID set is exactly {0} gets no permissions; with 0 among other IDs the
            // builder still runs.
            if (deviceSync.UserOrUserGroupIds.Contains(0) && deviceSync.UserOrUserGroupIds.Count == 1)
                return new List<SimplePermission>();

            return PermissionBuilder.BuildPermissions(p, deviceSync.UserOrUserGroupIds, deviceSync.Settings.FindIntegratedDevice(), StringTable.ReadString(17467), deviceSync.SynchronisedEntityTypes);
        }
    }
}
