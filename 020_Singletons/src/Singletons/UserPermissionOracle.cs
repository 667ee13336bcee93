/*
 * Answers permission questions about users and entities by delegating each one to the
 * PermissionCache supplied at construction, which the oracle keeps for its whole life and never
 * replaces.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server;
using IXLAVO.ORM;
using System.Linq;
using IXLAVO.Integriti.ServerCommon;
using System.Collections.Generic;

namespace Singletons
{
    public class UserPermissionOracle : IUserPermissionOracle
    {
        private PermissionCache permissionCache;

        public UserPermissionOracle(PermissionCache cache)
        {
            permissionCache = cache;
        }

        public bool CanControlEntity_Now(IPermissionContainer user, long entityId)
        {
            return permissionCache.HasAllowedAbility(user, entityId);
        }

        public bool CanControlEntity_Ever(IPermissionContainer user, long entityId)
        {
            return permissionCache.HasPermission(user, entityId);
        }

        public HashSet<long> GetControllableEntities(IPermissionContainer user, HashSet<EntityType> typeFilter)
        {
            var actionMap = permissionCache.GetActionMap(user, typeFilter);
            // Drops every entry whose value converts to ConditionType.Never and keeps the entity
            // ids of the rest; collecting them into a set merges any entity that appears under
            // more than one key.
            return actionMap.Where(entry => entry.Value.ToConditionType() != ConditionType.Never).Select(entry => entry.Key.EntityId).ToHashSet();
        }
    }
}
