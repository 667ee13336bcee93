using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace Singletons
{
    /// <summary>
    /// The review store's in-memory part (ReviewCacheBase.RAMCache); the review cache creates it
    /// with itself as owner and disposes it with itself. Nothing adds reviews to it, so it holds
    /// no date range: sessions never answer from it and every query goes to the review databases.
    /// </summary>
    public class ReviewCache4 : IDisposable
    {
        private readonly ReviewCacheBase owner;

        public ReviewCache4(ReviewCacheBase owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Whether the whole range is held in memory; no range is held.
        /// </summary>
        public bool IsRangeCached(DateTime from, DateTime to)
        {
            return false;
        }

        /// <summary>
        /// The keys of the page that are not yet among the loaded results.
        /// </summary>
        public IEnumerable<ReviewID> FindMissing(IList results, List<ReviewID> page)
        {
            var loaded = new HashSet<Guid>(results.OfType<IDBPartitionedObject>().Select(r => ((ReviewID)r.GetPartitionedID()).ID));
            return page.Where(id => !loaded.Contains(id.ID)).ToList();
        }

        /// <summary>
        /// The keys held in memory that match the query; none are held.
        /// </summary>
        public List<ReviewID> LoadIdentities(QParams qparams, PropertyInfo idProperty, FilterExpression criteria, SortExpression orders)
        {
            return new List<ReviewID>();
        }

        /// <summary>
        /// Reloads what is held in memory from the review databases; nothing is held, so there is
        /// nothing to load.
        /// </summary>
        public void Reload()
        {
        }

        public void Dispose()
        {
        }
    }
}
