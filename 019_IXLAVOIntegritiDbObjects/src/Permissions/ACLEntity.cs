/*
 * Maps one access-control row tying an Entity to boolean permission flags stored in b-prefixed
 * columns, with a non-key index over operator type, entity and the deny, view, edit and delete
 * flags for lookups by those values.
 */
using PostSharp.Patterns.Contracts;
using IXLAVO.ORM.Mapping;

using IXLAVO.ORM;
using System;
using System.Linq.Expressions;
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Util;

using IXLAVO.Integriti.DbObjects;



namespace IXLAVO.Integriti.DbObjects.Permissions
{
    [Index("IX_ACLEnt_OpType_Ent_X", false, "OperatorType", "Entity", "View", "Deny", "Edit", "Delete")]
    [Table]
    public partial class ACLEntity : ACLBase
    {
        public ACLEntity()
        {
        }
        /// <summary>
        /// Sets only the Entity, so every flag starts false.
        /// </summary>
        public ACLEntity(Entity entity)
        {
            Entity = entity;
        }


        /// <summary>
        /// With cascading delete and update, changes to the referenced Entity carry through to this
        /// row.
        /// </summary>
        [ManyToOne(CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        public Entity Entity { get; set; }

        [Column(ColumnName = "bDeny")]
        public bool Deny { get; set; }

        [Column(ColumnName = "bView")]
        public bool View { get; set; }

        [Column(ColumnName = "bEdit")]
        public bool Edit { get; set; }

        [Column(ColumnName = "bDelete")]
        public bool Delete { get; set; }

        [Column(ColumnName = "bChangePermissions")]
        public bool ChangePermissions { get; set; }

    }

}
