/*
 * Stores a deleted entity's natural ID, the controller it belonged to and its UTC deletion time,
 * and can rebuild an Entity from that ID. The constructor decodes the natural key to find the
 * entity's identity type and, for controller-bound kinds, attaches either an Integriti Controller
 * or an unknown third-party controller.
 */
using System;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using PostSharp.Aspects;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    public class DeletedEntity : DBObject, IRowVersionedObject
    {
        [PrimaryKey]
        public long ID { get; set; }

        [ManyToOne(ColumnName = "Controller_ID", CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        public ControllerBase Controller { get; set; }

        [RowVersion]
        [Column]
        public long RowVersion { get; set; }

        [Column]
        public DateTime UTCDateDeleted { get; set; }
        public Entity Entity
        {
            get
            {
                // With a controller, its ControllerType steers which instance is created; without
                // one, only the ID is used.
                if (Controller != null)
                    return EntityManager.CreateInstance(ID, Controller.ControllerType);
                return EntityManager.CreateInstance(ID);
            }
        }
        public DeletedEntity() { }

        /// <summary>
        /// Creates a deleted entity.
        /// </summary>
        /// <param name="id">Natural ID.</param>
        public DeletedEntity(long id)
        {
            EntityManager.Entry e = EntityManager.GetEntityInfo(NaturalKey.GetEntityType(id));
            bool isIntegritiEntity = ControllerBase.IsControllerIntegritiController(NaturalKey.GetPartitionOrControllerID(id));
            // Only ControllerEntity and ModulePoint identities get a Controller here; any other
            // identity type leaves Controller null.
            switch (e.IdentityType)
            {
                case EntityManager.EntityIdentityType.ControllerEntity:
                case EntityManager.EntityIdentityType.ModulePoint:
                    if (isIntegritiEntity)
                        Controller = new Controller(NaturalKey.GetPartition(id));
                    else
                    {
                        // The third-party case builds from GetPartitionOrControllerID, while the
                        // Integriti case uses GetPartition.
                        Controller = new Controllers.UnknownThirdPartyController(NaturalKey.GetPartitionOrControllerID(id));
                        // AcceptChanges is called only on this third-party controller, not on the
                        // Integriti one.
                        Controller.AcceptChanges();
                    }
                        
                    break;
            }
            ID = id;
            // The deletion time is taken at construction, in UTC.
            UTCDateDeleted = DateTime.UtcNow;
        }

        public override string ToString()
        {
            return TS.TranslateFS("Deleted {0}", EntityManager.GetAddress(ID, ""));
        }

    }

}
