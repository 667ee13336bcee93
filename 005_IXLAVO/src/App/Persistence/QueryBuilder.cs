/*
 * Accumulates the parts of a query over a single type into a QParams object. SetQueryType must run
 * first because it creates that object; filters, ordering, a record limit and extra type segments
 * are added afterwards. Calls that would overwrite earlier state throw NotSupportedException: a
 * different type, a second WHERE clause without replaceFilter, or a second TOP value.
 * FilterBySubquery swaps the current query for one over another type. It filters that type with
 * Filter.AnyOf on the primary key and a subquery on the old type limited by the old filter, and
 * leaves a pending And group for the next AddWhereClause to fill.
 */
using System;
using System.Collections.Generic;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Engine;

namespace App.Persistence
{
    internal sealed class QueryBuilder
    {
        private AggregateExpression _aggregation = null;
        private Type _type;
        private string[] _projectedColumns;
        private QueryProcessingMode _specialProcessing;
        private readonly List<string> _includedReferencedObjects = new List<string>();
        private List<string> _notReturnedIncludedByTryInclude = new List<string>();

        public enum QueryProcessingMode
        {
            Default = 0,
            Distinct = 1,
            Paged = 2,
            Counted = 3,
            Sorted = 4,
            Grouped = 5,
            Aggregated = 6
        }

        public Type QueryType { get { return _type; } private set { _type = value; } }

        public string QueryTypeName { get { return this.GetQuery.TypeName; } }
        public string[] ProjectedColumns { get { return _projectedColumns; } set { _projectedColumns = value; } }

        public void SetQueryType(Type type)
        {
            // Types are compared by FullName, so setting the same type again does nothing.
            if (this.GetQuery != null && this.QueryType.FullName == type.FullName) { return; } // The type was already what we are setting
            if (this.GetQuery != null) { throw new NotSupportedException(string.Format("Only one type may be queried at once, this query is trying to change from {0} to {1}", this.QueryType.FullName, type.FullName)); }
            this.QueryType = type;
            // The query is created with the short type Name, not FullName.
            GetQuery = new QParams(type.Name);
        }

        public QueryProcessingMode SpecialProcessingMode { get { return _specialProcessing; } set { _specialProcessing = value; } }

        public QParams GetQuery { get; private set; }

        public int RecordLimit { get { return this.GetQuery.MaxRecords; } }

        public List<string> IncludedReferencedObjects { get { return _includedReferencedObjects; } }

        internal void AddOrderBy(SortExpression orderBy)
        {
            GetQuery.OrderBy(orderBy);
        }

        internal void AddWhereClause(FilterExpression filterExpression, bool replaceFilter = false)
        {
            // After FilterBySubquery, the next filter goes inside the pending And group instead of
            // replacing the subquery filter. The group is then cleared, so later calls take the
            // normal path.
            if (_aggregation != null)
            {
                _aggregation.SubExpressions.Add(filterExpression);
                _aggregation = null;
                return;
            }

            // A second filter would discard the first, so without replaceFilter it fails instead.
            if (this.GetQuery.Filter != null && !replaceFilter)
            {
                throw new NotSupportedException(string.Format("Query Structure not supported the WHERE clause is being replaced\n old: {0} \nnew: {1} ", this.GetQuery.Filter.ToString(), filterExpression.ToString()));
            }
            GetQuery.Where(filterExpression);
        }


        internal void FilterBySubquery(Type type, string referencedPropertyName)
        {
            // The old query and type are captured before they are replaced, because the subquery
            // is built from them.
            var outer = this.GetQuery;
            var outerType = this.QueryType;
            this.QueryType = type;
            this.GetQuery = new QParams(type.Name);

            var typeInfo = ORMTypeInfo.Get(type.Name);
            // Holds the primary key's PropertyName, which the AnyOf filter below targets.
            var pkPropertyUnderlyingType = typeInfo.PrimaryKey.PropertyName;
            _aggregation = Filter.And(Filter.AnyOf(pkPropertyUnderlyingType, Filter.Subquery(outerType, referencedPropertyName).Where(outer.Filter)));
            GetQuery.Where(_aggregation);
        }

        internal void SetTopRecords(int top)
        {
            // A MaxRecords value of 0 counts as unset, so only the first nonzero limit is
            // accepted.
            if (this.GetQuery.MaxRecords != 0)
            {
                throw new NotSupportedException(string.Format("Query Structure not supported (old TOP value of '{0}' is being overwritten with {1})", this.GetQuery.MaxRecords, top));
            }
            GetQuery.Top(top);
        }

        internal void AddProjectedColumn(string referencedPropertyName)
        {
            // Names are only collected here and reach the query in ApplyProjectedColumns.
            // Duplicates are kept.
            _notReturnedIncludedByTryInclude.Add(referencedPropertyName);
        }

        internal void ApplyProjectedColumns()
        {
            foreach (var di in _notReturnedIncludedByTryInclude)
            {
                // Segments are added in insertion order. The list is not cleared, so a second call
                // adds each segment again.
                GetQuery.AddTypeSegments(di);
            }
        }
    }
}
