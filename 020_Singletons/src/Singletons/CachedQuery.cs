/*
 * Wraps another IQuery and adds one extra filter before the query runs. Calls that build the query
 * are passed to the inner query, and each returns the wrapper, so chained calls keep going through
 * it. Each of the five methods that execute the query (Count, FirstResult, List, Project, GroupBy)
 * first checks a flag. The first of them to run asks AclFilterBuilder for a filter made from the
 * query's Type and QParams.Filter and adds it through Where. After that, every execution on the
 * same instance runs with that filter already in place.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.RPC;
using System;
using System.Collections;

namespace Singletons
{
    public class CachedQuery : IQuery
    {
        /// <summary>
        /// Because this is an explicit interface implementation, Where can be called only through
        /// an IQuery reference.
        /// </summary>
        IQuery IQuery.Where(FilterExpression filter)
        {
            _query.Where(filter);
            return this;
        }

        public IQuery OrderBy(string propertyName, SortOrder sortOrder)
        {
            _query.OrderBy(propertyName, sortOrder);
            return this;
        }

        public IQuery OrderBy(SortExpression sortExpression)
        {
            _query.OrderBy(sortExpression);
            return this;
        }

        public IQuery Join(string propertyName, FilterExpression onCriteria, string alias)
        {
            _query.Join(propertyName, onCriteria, alias);
            return this;
        }

        public IQuery Top(int numRecords)
        {
            _query.Top(numRecords);
            return this;
        }

        public QParams QParams { get { return _query.QParams; } }

        public Type Type { get { return _query.Type; } }

        /// <summary>
        /// Reads and writes go straight to the inner query, so the wrapper keeps no timeout of its
        /// own.
        /// </summary>
        public int Timeout {
            get {
                return _query.Timeout;
            }
            set {
                _query.Timeout = value;
            }
        }

        public int Count()
        {
            // The filter is built from QParams as it stands at first execution, and the flag stops
            // it from being added to the inner query a second time.
            if (!_filterApplied)
            {
                _query.Where(_filterBuilder.BuildFilter(Type, QParams.Filter));
                _filterApplied = true;
            }

            return _query.Count();
        }

        public object FirstResult()
        {
            if (!_filterApplied)
            {
                _query.Where(_filterBuilder.BuildFilter(Type, QParams.Filter));
                _filterApplied = true;
            }

            return _query.FirstResult();
        }

        public IList List()
        {
            if (!_filterApplied)
            {
                _query.Where(_filterBuilder.BuildFilter(Type, QParams.Filter));
                _filterApplied = true;
            }

            return _query.List();
        }

        public IList Project(params string[] toSelect)
        {
            if (!_filterApplied)
            {
                _query.Where(_filterBuilder.BuildFilter(Type, QParams.Filter));
                _filterApplied = true;
            }

            return _query.Project(toSelect);
        }

        public IList GroupBy(params QueryColumn[] groupColumns)
        {
            if (!_filterApplied)
            {
                _query.Where(_filterBuilder.BuildFilter(Type, QParams.Filter));
                _filterApplied = true;
            }

            return _query.GroupBy(groupColumns);
        }

        private readonly IQuery _query;
        private readonly AclFilterBuilder _filterBuilder;
        /// <summary>
        /// Starts false and is never reset, so one instance adds the filter at most once.
        /// </summary>
        private bool _filterApplied;

        public CachedQuery(IQuery query, AclFilterBuilder filterBuilder)
        {
            _query = query;
            _filterBuilder = filterBuilder;
        }
    }
}
