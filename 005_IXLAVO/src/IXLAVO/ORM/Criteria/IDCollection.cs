using App.Persistence;
using System.Collections;

namespace IXLAVO.ORM.Criteria
{
    /// <summary>
    /// A collection that accepts any type and stores entities by their identity
    /// </summary>
    public class IDCollection : ArrayList
    {
        /// <summary>
        /// Entities are replaced by their identity; every other value is stored as given, null
        /// included.
        /// </summary>
        public IDCollection() : base() { }

        public IDCollection(IEnumerable items) : base()
        {
            foreach (var i in items)
            {
                if (i is IEntity)
                {
                    this.Add(((IEntity)i).GetIdentity());
                }
                else
                {
                    Add(i);
                }
            }
        }
    }
}
