using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

using IXLAVO.Logging;
using App.Persistence;



namespace IXLAVO.ORM.LinqProvider
{
    /// <summary>
    /// An implementation of Linq query provier
    /// </summary>
    public abstract class ORMQueryProvider : IQueryProvider
    {
        /// <summary>
        /// Create an IQuery implementation
        /// </summary>
        /// <param name="queryType">IQuery type(Query or QueryObject)</param>
        /// <param name="parameters">Query parameters</param>
        /// <returns></returns>
        protected abstract IQuery FabricateORMQueryInterface(Type queryType, Criteria.QParams parameters);

        #region IQueryProvider Members

        /// <summary>
        /// Create an IQueryable from an Expression
        /// </summary>
        /// <typeparam name="TResult">Data Type</typeparam>
        /// <param name="expression">Expression to parse</param>
        /// <returns>An IQueryable interface</returns>
        public abstract IQueryable<TResult> CreateQuery<TResult>(System.Linq.Expressions.Expression expression);

        /// <summary>
        /// Create an IQueryable wrapper from an Expression
        /// </summary>
        /// <param name="expression">Expression to parse</param>
        /// <returns>An IQueryable interface</returns>
        public IQueryable CreateQuery(Expression expression)
        {
            Type queryType = EnumerableTypeHelper.ResolveElementType(expression.Type);
            try
            {
                // The expression is passed through unchanged; a constructor failure is unwrapped
                // so callers see the original exception, although its stack trace is reset.
                return (IQueryable)Activator.CreateInstance(typeof(QueryableORMData<>).MakeGenericType(queryType), new object[] { this, expression });
            }
            catch (TargetInvocationException tie)
            {
                throw tie.InnerException;
            }
        }

        /// <summary>
        /// Execute a Linq expression
        /// </summary>
        /// <typeparam name="TResult">Data Type</typeparam>
        /// <param name="expression">Expression to parse</param>
        /// <returns>Result of query</returns>
        public TResult Execute<TResult>(Expression expression)
        {
            // Execute query
            object execResult = this.Execute(expression);

            // Special case: single element retrieval
            if ((execResult is TResult) || (execResult == null))
            { return (TResult)execResult; ; }

            // Special case: queries that return TypeA[] but expression requests IEnumerable<TypeB>
            // (where TypeB is usually TypeA), so we pad a little
            Type requestedType = typeof(TResult);
            // Only IEnumerable<T> results are copied into a new List<T>; elements that do not fit
            // T throw at Add.
            if (requestedType.Name == "IEnumerable`1")
            {
                Type elemType = requestedType.GetGenericArguments()[0];
                IList listResult = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elemType));
                if (execResult as IEnumerable<object> != null)
                {
                    foreach (object childResult in execResult as IEnumerable<object>)
                    { listResult.Add(childResult); }
                    return (TResult)listResult;
                }
                else if (execResult as ArrayList != null)
                {
                    foreach (object childResult in execResult as ArrayList)
                    { listResult.Add(childResult); }
                    return (TResult)listResult;
                }
            }
            // Also reached when the result is not an IEnumerable<object> or an ArrayList, for
            // example a sequence of value types.
            throw new Exception(String.Format("Result type '{0}' was not expected.", execResult.GetType().Name));
        }

        /// <summary>
        /// A single builder field is used by every Execute on this provider; each Execute runs
        /// under a lock and leaves a fresh builder behind, so queries from one provider run one at
        /// a time and only what Include added before it carries into the next Execute.
        /// </summary>
        private QueryBuilder _QueryDescription = new QueryBuilder();

        private readonly object _ExecuteLock = new object();

        internal QueryBuilder QueryDescription
        {
            get { return _QueryDescription; }
        }

        /// <summary>
        /// Execute an untyped Linq expression
        /// </summary>
        /// <param name="expression">Expression to parse</param>
        /// <returns>Result of the query</returns>
        public object Execute(Expression expression)
        {
            lock (_ExecuteLock)
            {
                try
                {
                    var processor = new OrmQueryVisitor(QueryDescription);
                    processor.Translate(expression);

                    // Translation fills the shared builder, which is why ExecuteQuery takes no arguments.
                    return ExecuteQuery();
                }
                finally
                {
                    _QueryDescription = new QueryBuilder();
                }
            }

        }

        internal object ExecuteQuery()
        {
            // Projected columns are applied before the query is built, because both the Top and
            // Project branches below depend on them.
            _QueryDescription.ApplyProjectedColumns();
            
            var query = FabricateORMQueryInterface(_QueryDescription.QueryType, _QueryDescription.GetQuery);

            // A limit of zero or less means no limit.
            if (_QueryDescription.RecordLimit > 0)
                query = query.Top(_QueryDescription.RecordLimit);

            if (_QueryDescription.ProjectedColumns != null)
            {
                var l = query.Project(_QueryDescription.ProjectedColumns);
                switch (_QueryDescription.SpecialProcessingMode)
                {
                    case QueryBuilder.QueryProcessingMode.Grouped:
                        // With a projection, the count comes from rows loaded in memory rather
                        // than from the database.
                        return l.Count;

                    case QueryBuilder.QueryProcessingMode.Aggregated:
                        return l.Count > 0;

                    case QueryBuilder.QueryProcessingMode.Distinct:
                        return l.Count > 0 ? l[0] : null;

                    case QueryBuilder.QueryProcessingMode.Paged:
                        if (l.Count == 0)
                            throw new InvalidOperationException("The input sequence is empty");

                        return l[0];
                    
                    case QueryBuilder.QueryProcessingMode.Counted:
                        // Exactly one row is required: zero or several rows both throw.
                        if (l.Count == 1)
                            return l[0];
                        else
                            throw new InvalidOperationException("The input sequence does not contain exactly 1 element");

                    case QueryBuilder.QueryProcessingMode.Sorted:
                        
                        if (l.Count == 0)
                            return null;

                        if (l.Count == 1)
                            return l[0];
                        else
                            throw new InvalidOperationException("The input sequence contains more than one element");

                    default:
                        return l;
                }
            }
            else
                switch (_QueryDescription.SpecialProcessingMode)
                {
                    case QueryBuilder.QueryProcessingMode.Grouped:
                        // this will execute a count there and then - which seems more sensible as opposed to counting at the dataReader.Reasd() stage where this is executed repeatedly (on each read)
                        return query.Count();

                    case QueryBuilder.QueryProcessingMode.Aggregated:
                        return query.FirstResult() != null;

                    case QueryBuilder.QueryProcessingMode.Distinct:
                        return query.FirstResult();

                    case QueryBuilder.QueryProcessingMode.Paged:
                        var result = query.FirstResult();

                        if (result == null)
                            throw new InvalidOperationException("The input sequence is empty");

                        return result;

                    case QueryBuilder.QueryProcessingMode.Counted:
                        // Two rows are enough to tell one row from several; for example 2 rows
                        // fetched give the "more than one" error without reading the rest.
                        query = query.Top(2);
                        IList single = query.List();

                        if (single.Count < 1)
                            throw new InvalidOperationException("The input sequence is empty");

                        if (single.Count > 1)
                            throw new InvalidOperationException("The input sequence contains more than one element");

                        return single[0];

                    case QueryBuilder.QueryProcessingMode.Sorted:
                        query = query.Top(2);
                        var result2 = query.List();

                        if (result2.Count < 1)
                            return null;

                        if (result2.Count > 1)
                            throw new InvalidOperationException("The input sequence contains more than one element");

                        return result2[0];

                    default:
                        // Default mode returns the full list as an IList; Execute<TResult> then
                        // converts it.
                        return query.List();
                }
        }
        #endregion

    }
}
