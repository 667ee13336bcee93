/*
 * Wraps another query so that every call that runs it (Count, FirstResult, List, Project, GroupBy)
 * first adds one extra Where clause from AclFilterBuilder.BuildFilter. The clause is built from
 * the inner query's Type and its current QParams.Filter. Builder calls pass straight through to
 * the wrapped query, and the queryHasBeenModified flag makes sure the extra clause is added only
 * once per wrapper instance.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using System.Collections.Generic;
using System.Threading;

namespace Singletons
{
    public class FilteredQuery<T> : IQuery<T>
    {
        private readonly IQuery<T> innerList;
        private readonly AclFilterBuilder queryUtility;
        /// <summary>
        /// Starts false and is set by the first executing call. After that, no further BuildFilter
        /// clause is added, even if more Where calls come later.
        /// </summary>
        private bool queryHasBeenModified;

        public FilteredQuery(IQuery<T> innerList, AclFilterBuilder queryUtility)
        {
            this.innerList = innerList;
            this.queryUtility = queryUtility;
        }

        /// <summary>
        /// Returns this rather than the inner query, so chained calls keep going through the
        /// wrapper and its executing methods still apply the filter.
        /// </summary>
        public IQuery<T> Where(FilterExpression expressionTree)
        {
            innerList.Where(expressionTree);
            return this;
        }

        public IQuery<T> OrderBy(string propertyName, SortOrder sortOrder)
        {
            innerList.OrderBy(propertyName, sortOrder);
            return this;
        }

        public IQuery<T> OrderBy(SortExpression sortExpression)
        {
            innerList.OrderBy(sortExpression);
            return this;
        }

        public IQuery<T> Join(string propertyName, FilterExpression onCriteria, string alias)
        {
            innerList.Join(propertyName, onCriteria, alias);
            return this;
        }

        public IQuery<T> Top(int numRecords)
        {
            innerList.Top(numRecords);
            return this;
        }

        /// <summary>
        /// Read by the executing methods as the input to BuildFilter, so any Where calls made
        /// before execution affect the filter that gets built.
        /// </summary>
        public QParams QParams => innerList.QParams;

        public System.Type Type => innerList.Type;

        public int Timeout { get => innerList.Timeout; set => innerList.Timeout = value; }

        /// <summary>
        /// The filter is added before counting. For example, Count() followed by List() calls
        /// BuildFilter once, and List() reuses the already-modified inner query.
        /// </summary>
        public int Count()
        {
            if (!queryHasBeenModified)
            {
                innerList.Where(queryUtility.BuildFilter(innerList.Type, innerList.QParams.Filter));
                queryHasBeenModified = true;
            }


            return innerList.Count();
        }

        public T FirstResult()
        {

            if (!queryHasBeenModified)
            {
                innerList.Where(queryUtility.BuildFilter(innerList.Type, innerList.QParams.Filter));
                queryHasBeenModified = true;
            }

            return innerList.FirstResult();
        }

        public List<T> List()
        {

            if (!queryHasBeenModified)
            {
                innerList.Where(queryUtility.BuildFilter(innerList.Type, innerList.QParams.Filter));
                queryHasBeenModified = true;
            }

            return innerList.List();
        }

        public System.Collections.IList Project(params string[] toSelect)
        {

            if (!queryHasBeenModified)
            {
                innerList.Where(queryUtility.BuildFilter(innerList.Type, innerList.QParams.Filter));
                queryHasBeenModified = true;
            }

            return innerList.Project(toSelect);
        }

        public System.Collections.IList GroupBy(params QueryColumn[] groupColumns)
        {

            if (!queryHasBeenModified)
            {
                innerList.Where(queryUtility.BuildFilter(innerList.Type, innerList.QParams.Filter));
                queryHasBeenModified = true;
            }

            return innerList.GroupBy(groupColumns);
        }
    }
}
