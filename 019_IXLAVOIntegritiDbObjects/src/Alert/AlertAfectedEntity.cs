/*
 * Maps a link row joining an alert to an entity it affects, with one index led by each side so
 * lookups can start from either. Deleting or updating the alert cascades to its link rows, while
 * the entity reference is marked NotEnforced.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using PostSharp.Aspects;
using PostSharp.Aspects.Serialization;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.DbObjects.Alert
{
    [Table]
    [Index("IX_EntitiesAlert", false, new string[] { nameof(Entity), nameof(Alert) })]
    [Index("IX_AlertEntities", false, new string[] { nameof(Alert), nameof(Entity) })]
    public partial class AlertAfectedEntity
        : DBObject
    {
        public AlertAfectedEntity(Alert alert, Entity entity)
        {
            Alert = alert;
            Entity = entity;
        }
        public AlertAfectedEntity() { }

        // The database autonumbers this key rather than the code assigning it.
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public long ID { get; set; }

        [ManyToOne(CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        public Alert Alert { get; set; }

        [ManyToOne(NotEnforced = true)]
        public Entity Entity { get; set; }
    }
}
