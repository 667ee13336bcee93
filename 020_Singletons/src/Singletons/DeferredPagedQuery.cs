/*
 * Wraps a paged query so that an access-control filter is added to it only when data is first
 * read, not when the wrapper is built. Where, OrderBy and Join pass straight to the inner query
 * and return the wrapper, so chained calls stay on the wrapper. LoadIdentities, GetRange and
 * IndexOf first call EnsureFiltered, which adds the filter once under a lock and then delegates.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace Singletons
{
    public class DeferredPagedQuery<T> : IPagedQuery<T>
    {
        readonly IPagedQuery<T> innerQuery;
        readonly AclFilterBuilder aclFilterBuilder;
        /// <summary>
        /// Starts false and becomes true only after the filter has been passed to the inner query.
        /// It is read and written only while syncRoot is held.
        /// </summary>
        bool filterApplied;
        object syncRoot = new object();

        public DeferredPagedQuery(IPagedQuery<T> q, AclFilterBuilder resolveIdentitiesPredicate)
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
                // The ref overload sets lockTaken only once the lock is held, so the finally block
                // releases only a lock this thread took.
                System.Threading.Monitor.Enter(lockObject, ref lockTaken);
                if (this.filterApplied)
                {
                    return;
                }
                // The filter is built from the query's Type and from what DefaultHolder009.Invoke
                // returns for its QParams. The flag is set after this call, so if building or
                // adding the filter throws, the next read tries again.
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

        public IPagedQuery<T> Where(FilterExpression expressionTree)
        {
            // The inner query's return value is dropped and the wrapper is returned, so later
            // reads still pass through EnsureFiltered.
            var _ = this.innerQuery.Where(expressionTree);
            return this;
        }

        public IPagedQuery<T> OrderBy(string propertyName, SortOrder sortOrder)
        {
            var _ = this.innerQuery.OrderBy(propertyName, sortOrder);
            return this;
        }

        public IPagedQuery<T> OrderBy(SortExpression sortExpression)
        {
            var _ = this.innerQuery.OrderBy(sortExpression);
            return this;
        }

        public IPagedQuery<T> Join(string propertyName, FilterExpression onCriteria, string alias)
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

        public int LoadIdentities()
        {
            // The filter is added before the inner query loads identities, so they are counted
            // with it in place.
            EnsureFiltered();
            return this.innerQuery.LoadIdentities();
        }

        public List<T> GetRange(int index, int count)
        {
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
