using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// An entity that belongs to no controller; its Number is the Subkey half of its key.
    /// </summary>
    [Serializable]
    [Union]
    public abstract class GlobalEntity : Entity
    {
        public GlobalEntity()
        {
        }

        public GlobalEntity(int number)
        {
            Number = number;
        }

        /// <summary>
        /// Highest Number this type may take; global entity numbers are written to controllers as a
        /// ushort, so the default is 65535. Types with a smaller range override it.
        /// </summary>
        public virtual int MaxAddressSize
        {
            get { return 0xFFFF; }
        }

        public int Number
        {
            get { return Subkey; }
            set { Subkey = value; }
        }

        /// <summary>
        /// The partition the entity is numbered in.
        /// </summary>
        public int? Timestamp
        {
            get { return PartitionOrControllerID; }
        }

        /// <summary>
        /// Key of the given entity number in the partition, with the entity type taken from id.
        /// </summary>
        public static long ComposeID(ushort partition, long id, uint number)
        {
            return NaturalKey.Create(partition, NaturalKey.GetEntityType(id), number);
        }

        [ManyToOne(ColumnName = "Site_ID")]
        [DelayLoad(false)]
        [IRDisplayName("Site")]
        public override SiteKeyword Site { get; set; }
    }
}
