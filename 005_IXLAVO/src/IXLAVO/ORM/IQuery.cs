using System;
using System.Collections;
using System.Collections.Generic;
using IXLAVO.ORM.Criteria;

namespace IXLAVO.ORM
{
    /// <summary>
    /// Fluent query builder. The builder methods return the query, so calls can be chained before
    /// List, Count or Project runs.
    /// </summary>
    public interface IQuery
    {

        IQuery Where(FilterExpression expressionTree);

        IQuery OrderBy(string propertyName, SortOrder sortOrder);

        IQuery OrderBy(SortExpression sortExpression);

        IQuery Join(string propertyName, FilterExpression onCriteria, string alias);

        /// <summary>
        /// Limits the number of returned rows. Count uses the Where criteria and Joins.
        /// </summary>
        IQuery Top(int numRecords);

        QParams QParams { get; }

        /// <summary>
        /// Gets the type of object that this IQuery is set up to query for.
        /// </summary>
        Type Type { get; }

        int Timeout { get; set; }

        /// <summary>
        /// Returns the count of matching rows in the database.
        /// </summary>
        /// <returns>The count of records matching the Where criteria and Joins</returns>
        int Count();
        object FirstResult();

        /// <summary>
        /// <para>Executes this query on the database and returns the resulting 
        /// objects.</para>
        /// </summary>
        IList List();

        /// <summary>
        /// Returns only the named property values instead of whole objects.
        /// </summary>
        IList Project(params string[] toSelect);

        /// <summary>
        /// Groups the results by the given columns and returns the grouped rows.
        /// </summary>
        IList GroupBy(params QueryColumn[] groupColumns);


    }

    /// <summary>
    /// Typed form. It does not inherit IQuery, so the two are implemented separately.
    /// </summary>
    public interface IQuery<T>
    {
        IQuery<T> Where(FilterExpression expressionTree);

        IQuery<T> OrderBy(string propertyName, SortOrder sortOrder);

        IQuery<T> OrderBy(SortExpression sortExpression);

        IQuery<T> Join(string propertyName, FilterExpression onCriteria, string alias);

        IQuery<T> Top(int numRecords);

        QParams QParams { get; }

        /// <summary>
        /// Gets the type of object that this IQuery is set up to query for.
        /// </summary>
        Type Type { get; }

        int Timeout { get; set; }

        int Count();

        T FirstResult();

        /// <summary>
        /// <para>Executes this query on the database and returns the resulting 
        /// objects.</para>
        /// </summary>
        List<T> List();

        IList Project(params string[] toSelect);

        IList GroupBy(params QueryColumn[] groupColumns);




    }
}
