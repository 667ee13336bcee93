/*
 * Exposes a ReviewIdentityList for element type T through IPagedQuery<T>. Each interface member is
 * implemented explicitly and forwards to the base class, so callers holding the interface reach
 * the base list's loading, paging, filtering and sorting.
 */
using System.Collections.Generic;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace Singletons
{
    internal class PagedQuery2<T> : ReviewIdentityList, IXLAVO.ORM.IPagedQuery<T>
    {
        /// <summary>
        /// Passes typeof(T) so the base list knows which entity type it holds.
        /// </summary>
        internal PagedQuery2(DbSession2 session)
            : base(session, typeof(T))
        {
        }


        int IPagedQuery<T>.LoadIdentities()
        {
            return base.LoadIdentities();
        }

        List<T> IPagedQuery<T>.GetRange(int skip, int take)
        {
            // FillRange is given a fresh List<T>, and its returned object is cast back; a result
            // that isn't a List<T> throws InvalidCastException.
            return (List<T>) FillRange(skip, take, new List<T>());
        }

        int IPagedQuery<T>.IndexOf(object entity)
        {
            return base.IndexOf(entity);
        }


        IPagedQuery<T> IPagedQuery<T>.Where(FilterExpression filterExpression)
        {
            // Where, both OrderBy overloads and Join cast the base result, so chaining works only
            // while the base returns an object implementing IPagedQuery<T>.
            return (IPagedQuery<T>) base.Where(filterExpression);
        }


        IPagedQuery<T> IPagedQuery<T>.OrderBy(string propertyName, SortOrder sortOrder)
        {
            return (IPagedQuery<T>) base.OrderBy(propertyName, sortOrder);
        }


        IPagedQuery<T> IPagedQuery<T>.OrderBy(SortExpression sortExpression)
        {
            return (IPagedQuery<T>) base.OrderBy(sortExpression);
        }


        IPagedQuery<T> IPagedQuery<T>.Join(string filterPropertyName, FilterExpression filterExpression,
            string mappedByPropertyName)
        {
            return (IPagedQuery<T>) base.Join(filterPropertyName, filterExpression, mappedByPropertyName);
        }
    }
}
