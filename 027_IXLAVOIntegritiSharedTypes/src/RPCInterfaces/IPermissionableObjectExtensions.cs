using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public static class IPermissionableObjectExtensions
    {
        /// <summary>
        /// True when saving the entity under s would move it to another partition; entities that
        /// are not GlobalEntity never count as changing.
        /// </summary>
        public static bool ChangesPartition(this IPermissionableObject entity, SiteKeyword s)
        {
            var globalEntity = entity as GlobalEntity;
            if (globalEntity == null)
                return false;

            //The entity has no assigned site indicating it is in partition zero
            if (globalEntity.Site == null)
            {
                // No site means partition zero, so only a non-zero target partition is a change.
                return s.PartitionID != 0;
            }

            return globalEntity.Site.PartitionID != s.PartitionID;
        }
    }

}
