/*
 * Exposes PagedIdentityQuery through the generic IPagedQuery<T> interface, built for typeof(T)
 * with default parameters. Each member forwards to the inherited implementation and casts the
 * result to the generic type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Driver;
using IXLAVO.ORM.Session;

namespace App.Persistence
{
    internal sealed class PagedQuery<T> : PagedIdentityQuery, IXLAVO.ORM.IPagedQuery<T>
    {
        internal PagedQuery(MappingManager mappingManager, IDBDriver driver, DBSession session, PersistenceContext context)
            : base(typeof(T), mappingManager, driver, session, context)
        {
        }

        int IPagedQuery<T>.LoadIdentities()
        {
            return LoadIdentities();
        }

        List<T> IPagedQuery<T>.GetRange(int startIndex, int count)
        {
            // A List<T> is passed in, and LoadRange returns that same list, so the cast back to
            // List<T> succeeds.
            return (List<T>)LoadRange(startIndex, count, new List<T>());
        }

        int IPagedQuery<T>.IndexOf(object id)
        {
            return IndexOf(id);
        }

        IPagedQuery<T> IPagedQuery<T>.Where(FilterExpression filter)
        {
            return (IPagedQuery<T>)Where(filter);
        }

        IPagedQuery<T> IPagedQuery<T>.OrderBy(string propertyName, SortOrder sortOrder)
        {
            return (IPagedQuery<T>)OrderBy(propertyName, sortOrder);
        }

        IPagedQuery<T> IPagedQuery<T>.OrderBy(SortExpression sortExpression)
        {
            return (IPagedQuery<T>)OrderBy(sortExpression);
        }

        IPagedQuery<T> IPagedQuery<T>.Join(string propertyName, FilterExpression joinFilter, string alias)
        {
            return (IPagedQuery<T>)Join(propertyName, joinFilter, alias);
        }
    }
}
