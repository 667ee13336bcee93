/*
 * Base for stored entities, identified by EntityId, carrying deletion state, row version,
 * third-party ID and an accumulated set of reason flags. Equality and hashing use EntityId alone.
 */
namespace Singletons
{
    public abstract class DataEntry
    {
        #region member variables

        public long EntityId { get; private set; }

        private bool? m_isDeleted;

        public bool IsDeleted
        {
            get => m_isDeleted.GetValueOrDefault(false);
            // Null takes the first value given; afterwards true keeps the stored value and false
            // stores false. Trace: null, set true gives true; set false gives false; set true
            // again stays false.
            set => m_isDeleted = m_isDeleted.HasValue ? (value ? m_isDeleted : false) : value;
        }

        public long RowVersion { get; set; }

        public string ThirdPartyId { get; set; }

        private OptionFlags m_deleteReason { get; set; }

        public OptionFlags Reason
        {
            get => m_deleteReason;
            set
            {
                //OR the flag so we dont lose the existing flags
                if (value != OptionFlags.NotSet)
                    m_deleteReason = (m_deleteReason | value);
            }
        }

        #endregion

        #region constructors
        protected DataEntry(long entityId, bool isDeleted, long rowVersion)
        {
            EntityId = entityId;
            // A non-deleted entry leaves the flag null, so a later IsDeleted = true still takes
            // effect.
            if (isDeleted)
                IsDeleted = true;
            RowVersion = rowVersion;
        }

        #endregion

        #region object overrides

        public override bool Equals(object obj)
        {
            // Any two DataEntry objects with the same EntityId are equal, even different
            // subclasses.
            return obj is DataEntry entry && EntityId == entry.EntityId;
        }

        public override int GetHashCode()
        {
            var key = EntityId;
            return key.GetHashCode();
        }

        #endregion
    }
}
