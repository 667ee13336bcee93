using System;
using System.Linq;
using System.Linq.Expressions;

namespace IXLAVO.ORM.LinqProvider
{
    /// <summary>
    /// Concrete file LINQ Provider class
    /// </summary>
    public class ORMDirectProvider : ORMQueryProvider
    {
        ISession _session;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="session">The database session</param>
        public ORMDirectProvider(ISession session) : base()
        {
            this.Session = session;
        }

        /// <summary>
        /// The database session
        /// </summary>
        public ISession Session { get { return _session; } set { _session = value; } }

        /// <summary>
        /// Builds the query object through the current session; it is read again on every call, so
        /// changing Session affects later queries.
        /// </summary>
        protected override IQuery FabricateORMQueryInterface(Type queryType, Criteria.QParams parameters)
        {
            var ss = this.Session;
            return ss.CreateQuery(queryType, parameters);
        }

        /// <summary>
        /// Creates a LINQ query provider
        /// </summary>
        public override IQueryable<TResult> CreateQuery<TResult>(Expression expression)
        {
            // New queries share this provider and its session, so chained operators go to the same
            // connection.
            return new DBLinq<TResult>(this.Session, this, expression);
        }
    }
}
