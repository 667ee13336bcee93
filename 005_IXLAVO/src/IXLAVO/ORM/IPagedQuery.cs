using System;
using System.Collections;
using System.Collections.Generic;
using IXLAVO.ORM.Criteria;

namespace IXLAVO.ORM
{
    /// <summary>
    /// Query that loads the matching identities first and then fetches objects by range. It has no
    /// Top, because paging limits the rows.
    /// </summary>
    public interface IPagedQuery
    {
       
        IPagedQuery Where(FilterExpression expressionTree);

        IPagedQuery OrderBy(string propertyName, SortOrder sortOrder);

        IPagedQuery OrderBy(SortExpression sortExpression);

        IPagedQuery Join(string propertyName, FilterExpression onCriteria, string alias);

        QParams QParams { get; }

        /// <summary>
        /// Gets the type of object that this IQuery is set up to query for.
        /// </summary>
        Type Type { get; }

        int Timeout { get; set; }

        /// <summary>
        /// identities of the records retrieved by this query.
        /// </summary>
        IList Identities { get; }

        /// <summary>
        ///  Executes this query on the database and returns the IDs of the resulting objects.
        /// </summary>
        int LoadIdentities();

        /// <summary>
        /// Fetches the specified range of objects from this query and returns them as a list.
        /// </summary>
        IList GetRange(int index, int count);

        /// <summary>
        /// Position of an id in the loaded identities, used to find the page that holds an object.
        /// </summary>
        int IndexOf(object id);
    }

    /// <summary>
    /// Typed form. It does not derive from IPagedQuery and has no Identities property.
    /// </summary>
    public interface IPagedQuery<T>
    {

        IPagedQuery<T> Where(FilterExpression expressionTree);

        IPagedQuery<T> OrderBy(string propertyName, SortOrder sortOrder);

        IPagedQuery<T> OrderBy(SortExpression sortExpression);

        IPagedQuery<T> Join(string propertyName, FilterExpression onCriteria, string alias);

        QParams QParams { get; }

        /// <summary>
        /// Gets the type of object that this IQuery is set up to query for.
        /// </summary>
        Type Type { get; }

        int Timeout { get; set; }

        /// <summary>
        ///  Executes this query on the database and returns the IDs of the resulting objects.
        /// </summary>
        int LoadIdentities();

        /// <summary>
        /// Fetches the specified range of objects from this query and returns them as a list.
        /// </summary>
        List<T> GetRange(int index, int count);

        int IndexOf(object id);

    }
}
