/*
 * Stores a persisted link between two DBObject records, identifying each end by its runtime type
 * name and its identity value, plus a property chain string; the two indexes support looking links
 * up from either end.
 */
using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using System.Data;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    [Index("IX_IDFrom", false, new string[] { "IdFrom" })]
    [Index("IX_IDTo", false, new string[] { "IdTo" })]
    public class XRef : DBObject
    {
        [PrimaryKey(GeneratorType = IdentityGeneratorType.Default)]
        public long ID { get; set; }

        [Column]
        public string TypeFrom { get; set; }
        // Declared as DbType.Object because GetIdentity returns an object, so the column holds
        // whatever identity type the source record uses.
        [Column(FieldType = DbType.Object)]
        public object IdFrom { get; set; }

        [Column]
        public string TypeTo { get; set; }
        [Column(FieldType = DbType.Object)]
        public object IdTo { get; set; }

        [Column]
        public string Property { get; set; }

        public XRef() { }

        public XRef(DBObject from, DBObject to, string propertyChain)
        {
            // GetType gives the runtime class, so a subclass instance records its own simple name
            // rather than a base class name.
            TypeFrom = from.GetType().Name;
            IdFrom = from.GetIdentity();
            TypeTo = to.GetType().Name;
            IdTo = to.GetIdentity();
            Property = propertyChain;
        }
    }
}
