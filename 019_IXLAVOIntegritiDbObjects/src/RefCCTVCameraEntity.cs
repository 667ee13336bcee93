/*
 * Links an integrated device either to an access-control entity or to another integrated device
 * endpoint. It also records a PTZ ID and whether the link was added manually or came from
 * schematics. Each link gets a fresh Guid key when constructed. Each two-argument constructor
 * fills only one side of the link, and Association reads back whichever side is set.
 */
using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System.ComponentModel;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Index("IX_IntegratedDevice_Entity", true, "IntegratedDevice", "Entity", "ReferencedIntegratedDevice")]
    [Index("IX_Entity_IntegratedDevice", false, "Entity", "IntegratedDevice")]
    [Table]
    public class RefCCTVCameraEntity : DBObject
    {
        /// <summary>
        /// Both two-argument constructors chain here, so every instance gets a new random key
        /// before any relation is assigned.
        /// </summary>
        public RefCCTVCameraEntity() : base()
        {
            this.ID = Guid.NewGuid();
        }

        public RefCCTVCameraEntity(IntegratedDevice device, Entity entity) : this()
        {
            IntegratedDevice = device;
            Entity = entity;
        }

        public RefCCTVCameraEntity(IntegratedDevice device, IntegratedDeviceEndpoint referencedDevice) : this()
        {
            IntegratedDevice = device;
            ReferencedIntegratedDevice = referencedDevice;
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        [IRDisplayName("Integrated Device")]
        [ManyToOne(CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade, ColumnName = "CCTVCamera_ID")]
        public IntegratedDevice IntegratedDevice { get; set; }

        [TypeFilter(typeof(Door), typeof(Area), typeof(Input), typeof(Auxiliary), typeof(LANModuleBase), typeof(LiftCar), typeof(LiftFloor), typeof(Entity))]
        [IRDisplayName("Entity")]
        [ManyToOne(CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade, ColumnName = "Entity_ID")]
        public Entity Entity { get; set; }


        [TypeFilter(typeof(CCTVCamera))]
        [IRDisplayName("Referenced Integrated Device")]
        [ManyToOne(ColumnName = "ReferencedIntegratedDevice_ID")]
        public IntegratedDeviceEndpoint ReferencedIntegratedDevice { get; set; }

        /// <summary>
        /// Entity takes priority: if both sides are set, Entity is returned; if only
        /// ReferencedIntegratedDevice is set, that is returned; if neither is set, the result is
        /// null. The cast gives the ?? operator a common result type.
        /// </summary>
        [IRDisplayName("Association")]
        public AbstractIntegritiObject Association => Entity ?? (AbstractIntegritiObject)ReferencedIntegratedDevice;

        [IRDisplayName("PTZ ID")]
        [Column]
        public String PtzId { get; set; }


        [IRDisplayName("Association Source")]
        [Column]
        public AssociationSourceType AssociationSource { get; set; }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum AssociationSourceType
        {
            [IRDescription("Manually Added")]
            ManuallyAdded,
            
            [IRDescription("From Schematics")]
            FromSchematics,
            /// <summary>
            /// Manual is an alias with the same underlying value as ManuallyAdded, so both names
            /// stand for one stored value.
            /// </summary>
            Manual = ManuallyAdded
        }
    }
}
