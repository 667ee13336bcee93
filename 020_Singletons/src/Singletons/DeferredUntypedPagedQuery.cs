/*
 * Same deferred access-control wrapper as the generic version, but for the untyped IPagedQuery,
 * whose results come back as a non-generic IList. Builder calls forward to the inner query and
 * return the wrapper. Each load or lookup first calls EnsureFiltered, which adds the filter
 * exactly once under syncRoot and then delegates. Identities also forwards to the inner query, but
 * it does not call EnsureFiltered.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace Singletons
{
    public class DeferredUntypedPagedQuery : IPagedQuery
    {
        readonly IPagedQuery innerQuery;
        readonly AclFilterBuilder aclFilterBuilder;
        /// <summary>
        /// Set only after the filter has been passed to the inner query, and accessed only while
        /// syncRoot is held.
        /// </summary>
        bool filterApplied;
        object syncRoot = new object();

        public DeferredUntypedPagedQuery(IPagedQuery q, AclFilterBuilder resolveIdentitiesPredicate)
        {
            this.innerQuery = q;
            this.aclFilterBuilder = resolveIdentitiesPredicate;
        }

        void EnsureFiltered()
        {
            var lockObject = syncRoot;
            var lockTaken = false;
            try
            {
                // lockTaken becomes true only when the lock is actually acquired, so Exit in the
                // finally block runs only for a lock this thread holds.
                System.Threading.Monitor.Enter(lockObject, ref lockTaken);
                if (this.filterApplied)
                {
                    return;
                }
                // The filter comes from the query's Type and what DefaultHolder009.Invoke returns
                // for its QParams. The flag is set only after this succeeds, so if it throws, a
                // later call retries.
                var filteredQuery = this.innerQuery.Where(this.aclFilterBuilder.BuildFilter(this.innerQuery.Type, DefaultHolder009.Invoke(this.innerQuery.QParams)));
                this.filterApplied = true;
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(lockObject);
                }
            }
        }

        public IPagedQuery Where(FilterExpression expressionTree)
        {
            // Returning the wrapper rather than the inner result keeps later reads going through
            // EnsureFiltered.
            var _ = this.innerQuery.Where(expressionTree);
            return this;
        }

        public IPagedQuery OrderBy(string propertyName, SortOrder sortOrder)
        {
            var _ = this.innerQuery.OrderBy(propertyName, sortOrder);
            return this;
        }

        public IPagedQuery OrderBy(SortExpression sortExpression)
        {
            var _ = this.innerQuery.OrderBy(sortExpression);
            return this;
        }

        public IPagedQuery Join(string propertyName, FilterExpression onCriteria, string alias)
        {
            var _ = this.innerQuery.Join(propertyName, onCriteria, alias);
            return this;
        }

        public QParams QParams
        {
            get { return innerQuery.QParams; }
        }

        public Type Type
        {
            get { return this.innerQuery.Type; }
        }

        public int Timeout
        {
            get { return this.innerQuery.Timeout; }
            set { this.innerQuery.Timeout = value; }
        }

        /// <summary>
        /// Reads the inner list as it stands without calling EnsureFiltered, so only a prior
        /// LoadIdentities guarantees the filter was added.
        /// </summary>
        public System.Collections.IList Identities
        {
            get { return this.innerQuery.Identities; }
        }

        public int LoadIdentities()
        {
            EnsureFiltered();
            return this.innerQuery.LoadIdentities();
        }

        public System.Collections.IList GetRange(int index, int count)
        {
            // The filter is added before the first page is fetched, so each later page comes from
            // the filtered inner query.
            EnsureFiltered();
            return this.innerQuery.GetRange(index, count);
        }

        public int IndexOf(object id)
        {
            EnsureFiltered();
            return this.innerQuery.IndexOf(id);
        }
    }
}
