/*
 * Stores one row linking a numeric entity ID to the string ID a third-party system uses for it on
 * one integrated device, plus the sync direction and a logging flag. The two non-unique indexes
 * serve lookups starting from the device or from the entity.
 */
using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects.Integrations
{
    [Table]
    [Index("IX_IntegratedDeviceThirdPartyId", false, new[] { nameof(IntegratedDevice_ID), nameof(ThirdPartyId), nameof(Entity_ID) })]
    [Index("IX_EntityThirdPartyId", false, new[] { nameof(Entity_ID), nameof(IntegratedDevice_ID), nameof(ThirdPartyId) })]
    [Index("IX_EnsureUniqueThirdPartyIDIntegratedDevice", true, new[] { nameof(ThirdPartyId), nameof(IntegratedDevice_ID) })]
    [Index("IX_EnsureUniqueEntityIntegratedDevice", true, new[] { nameof(Entity_ID), nameof(IntegratedDevice_ID) })]
    public class ThirdPartyEntityId : DBObject
    {
        public ThirdPartyEntityId()
        {
            // Each new instance gets a fresh Guid key at construction.
            ID = Guid.NewGuid();
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        [Column]
        public long Entity_ID { get; set; }

        [Column]
        public Guid IntegratedDevice_ID { get; set; }

        [Column]
        public string ThirdPartyId { get; set; }

        [Column]
        public ThirdPartySyncDirection SyncDirection { get; set; }

        [Column]
        public bool LogThirdPartyActions { get; set; }
    }
}
