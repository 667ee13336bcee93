using System.Linq;
using System.Linq.Expressions;

using IXLAVO.ORM.Criteria;

namespace IXLAVO.ORM.LinqProvider
{
    /// <summary>
    /// LINQ Provider main class
    /// </summary>
    /// <typeparam name="TData">Typo of data element</typeparam>
    public class DBLinq<TData> : QueryableORMData<TData>
    {
        ISession _session;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="session">database session</param>
        public DBLinq(ISession session)
            : base()
        { this.Session = session; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="session">database session</param>
        /// <param name="provider">LINQ query provider</param>
        /// <param name="expression">original LINQ lambda expression</param>
        public DBLinq(ISession session, ORMQueryProvider provider, Expression expression)
            : base(provider, expression)
        { this.Session = session; }

        /// <summary>
        /// the database session
        /// </summary>
        public ISession Session { get { return _session; } set { _session = value; } }
        
        /// <summary>
        /// Creates the actual LINQ-to-DB provider
        /// </summary>
        /// <returns>LINQ SQL Query provider</returns>
        public override IQueryProvider MakeDefaultProvider()
        {
            // A new provider is created on first use of Provider, and it reads the session as it
            // is at that moment.
            return new ORMDirectProvider(this.Session);
        }

    }
}
