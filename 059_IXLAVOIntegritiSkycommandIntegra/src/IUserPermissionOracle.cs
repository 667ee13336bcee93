/*
 * Answers whether a user may control an entity at any time or right now. It also lists the ids of
 * entities a user can control, filtered by entity type.
 */
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server
{
    public interface IUserPermissionOracle
    {
        bool CanControlEntity_Ever(IPermissionContainer user, long entityId);
        bool CanControlEntity_Now(IPermissionContainer user, long entityId);
        HashSet<long> GetControllableEntities(IPermissionContainer user, HashSet<EntityType> typeFilter);
    }
}
