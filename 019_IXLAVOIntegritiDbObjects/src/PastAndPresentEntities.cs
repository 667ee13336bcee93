/*
 * Maps rows of VPastAndPresentEntities to a DBObject subclass through ORM attributes, which mark
 * the mapped columns, the primary key and the row-version column.
 */
using IXLAVO.Integriti;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// The Serializable attribute lets instances go through .NET serialization together with their
    /// mapped property values.
    /// </summary>
    [System.Serializable()]
    [Table(Name = "VPastAndPresentEntities", NoDDLChecking = true)]
    public class PastAndPresentEntities : DBObject
    {
        [Column]
        public bool IsDeleted
        {
            get;
            set;
        }
        [Column]
        public bool IsArchived
        {
            get;
            set;
        }

        [PrimaryKey]
        public long ID { get; set; }
        [Column][RowVersion]
        public long RowVersion { get; set; }

        [Column]
        public EntityType TypeId { get; set; }
        [Column]
        public int Controller_ID { get; set; }

        [Column]
        public bool IsPremonition { get; set; }
        [Column]
        public int SyncGroupOrder { get; set; }
    }
}
