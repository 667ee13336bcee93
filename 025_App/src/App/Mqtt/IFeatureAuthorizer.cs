/*
 * Tests feature permissions with a predicate and demands access by object type, id and partition.
 */
using IXLAVO.Integriti.DbObjects.Permissions;
using System;

namespace App.Mqtt
{
    public interface IFeatureAuthorizer
    {
        bool HasFeature(Predicate<FeaturePermissions> predicate);
        void DemandAccess(Type obj, object id, int partition_id);
    }
}
