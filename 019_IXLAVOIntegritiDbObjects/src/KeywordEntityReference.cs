/*
 * Maps one row of RefKeywordEntity, which links a navigation group number to a 64-bit entity ID.
 * Indexes in both column orders let a lookup start from either the group or the entity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    [Table(Name = "RefKeywordEntity"),
    Index("IX_RefKwEnt_Nav_Ent", false, "NavigationGroupID", "EntityID"),
    Index("IX_RefKwEnt_Ent_Nav", false, "EntityID", "NavigationGroupID")]
    public class KeywordEntityReference : IXLAVO.ORM.DBObject
    {
        public KeywordEntityReference()
        {
            ID = Guid.NewGuid();
        }

        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBUniqueIdentifier)]
        public Guid ID { get; set; }

        [Column(ColumnName = "NavigationGroup_ID")]
        public int NavigationGroupID { get; set; }

        /// <summary>
        /// The entity is keyed by a long here, while the device reference table keys its device by
        /// a Guid.
        /// </summary>
        [Column(ColumnName = "Entity_ID")]
        public long EntityID { get; set; }


    }

}
