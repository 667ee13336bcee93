/*
 * Maps a table row that links an Entity to a line number, keyed by a Guid created when the object
 * is built.
 */
using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    public class OrderedEntity : DBObject
    {
        public OrderedEntity(Entity ent) : this()
        {
            Entity = ent;
        }

        public OrderedEntity()
        {
            // The Entity constructor chains here first, so every instance gets a fresh Guid key
            // before any caller can see it.
            ID = Guid.NewGuid();
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        [ManyToOne(ColumnName = "Entity_ID", CascadeDelete = CascadeType.Cascade)]
        public Entity Entity { get; set; }

        [Column]
        public int LineNumber { get; set; }
    }
}
