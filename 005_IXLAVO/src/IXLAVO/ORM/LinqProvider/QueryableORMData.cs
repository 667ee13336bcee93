using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace IXLAVO.ORM.LinqProvider
{
    /// <summary>
    /// An implementation of Linq iqueryable interface
    /// </summary>
    /// <typeparam name="TData"></typeparam>
    public abstract class QueryableORMData<TData> : IOrderedQueryable<TData>
    {
        /// <summary>
        /// Db Provider
        /// </summary>
        IQueryProvider _Provider;

        /// <summary>
        /// Constructor
        /// </summary>
        public QueryableORMData()
        {
            // The root expression is a constant of this object, which is how the evaluator
            // recognizes the query source and avoids running it.
            this.Expression = Expression.Constant(this);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="provider">Linq Provicer</param>
        /// <param name="expression">Linq Expression</param>
        public QueryableORMData(ORMQueryProvider provider, Expression expression)
        {
            if (provider == null)
            { throw new ArgumentNullException("provider"); }
            if (expression == null)
            { throw new ArgumentNullException("expression"); }
            // Accepts an expression whose type is IQueryable<TData> or a subtype; anything else
            // throws ArgumentOutOfRangeException.
            if (!typeof(IQueryable<TData>).IsAssignableFrom(expression.Type))
            { throw new ArgumentOutOfRangeException("expression"); }

            this.Provider = provider;
            this.Expression = expression;
        }

        #region IQueryable<TData> Members

        /// <summary>
        /// Return generic enumerator for this query
        /// </summary>
        /// <returns>The enumerator object</returns>
        public IEnumerator<TData> GetEnumerator()
        {
            // Every enumeration calls Execute again, so enumerating the same query twice runs it
            // twice.
            IEnumerable<TData> result = this.Provider.Execute<IEnumerable<TData>>(this.Expression);
            return result.GetEnumerator();
        }
        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            System.Collections.IEnumerable result = this.Provider.Execute<System.Collections.IEnumerable>(this.Expression);
            return result.GetEnumerator();
        }
        #endregion

        #region IQueryable Members

        /// <summary>
        /// Return element type for this query
        /// </summary>
        /// <returns>Element type</returns>
        public Type ElementType
        {
            get { return typeof(TData); }
        }

        /// <summary>
        /// Returns the linq query provider
        /// </summary>
        /// <returns>Query provider</returns>
        public IQueryProvider Provider
        {
            get {
                // Created lazily on first access and then cached, so it is only created if no
                // provider was passed to the constructor.
                if (_Provider == null)
                {
                    _Provider = this.MakeDefaultProvider();
                }
                return _Provider; 
            }
            private set { _Provider = value; }
        }

        /// <summary>
        /// returns the linq expression
        /// </summary>
        /// <returns>Linq expression</returns>
        public Expression Expression { get; private set; }

        public abstract IQueryProvider MakeDefaultProvider();

        #endregion
    }
}
