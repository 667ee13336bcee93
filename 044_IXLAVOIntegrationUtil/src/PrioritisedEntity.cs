/*
 * Pairs an entity ID with its rank, an untyped value that stays null when no rank is set.
 */
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integration.Util
{
    public class PrioritisedEntity<T> where T : Entity
    {
        private long entityID;
        private object rank;

        public PrioritisedEntity()
        {

        }

        public long EntityID
        {
            get { return entityID; }
            set { entityID = value; }
        }

        public object Rank
        {
            get { return rank; }
            set { rank = value; }
        }
    }
}
