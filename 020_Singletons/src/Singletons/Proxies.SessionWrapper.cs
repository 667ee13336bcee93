namespace Singletons
{
    using System;
    using System.Data;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.ORM.Driver;
    using IXLAVO.ORM.Entity;
    using IXLAVO.ORM.XML;

    // Call proxies of SessionWrapperBase (the review session wrapper); each hides one call.

    internal static partial class InstanceHolder0264
    {
        internal static IPersistenceContext Call(ISession session) => ORMUtilities.GetPersistenceContext(session);
    }

    internal static partial class InstanceHolder0919
    {
        internal static IQuery Invoke(SessionWrapperBase session, Type entityType) => session.CreateQuery(entityType);
    }

    internal static partial class SingletonHolder092
    {
        internal static IQuery Invoke(IQuery query, FilterExpression filter) => query.Where(filter);
    }

    internal static partial class SingletonHolder714
    {
        internal static IQuery Invoke(IQuery query, SortExpression sort) => query.OrderBy(sort);
    }

    internal static partial class SharedHolder001
    {
        internal static object Invoke(SessionWrapperBase session, Type type, object id) => session.GetObject(type, id);
    }

    internal static partial class SingletonHolder1253
    {
        internal static ITransaction Invoke(SessionWrapperBase session, IsolationLevel isolationLevel) => session.BeginTransaction(isolationLevel);
    }

    internal static partial class ServiceHolder083
    {
        internal static DBObjectXMLSerializer Invoke(ISession session) => session.CreateXMLSerializer();
    }

    /// <summary>Call proxy: the database server's UTC time, asked through the driver's helper.</summary>
    internal static partial class SingletonHolder0336
    {
        internal static DateTime? Invoke(DriverConfiguration configuration) => configuration.Helper.GetDatabaseUTCNow();
    }

    internal static partial class SingletonHolder0424
    {
        internal static DateTime Call(ref DateTime? value) => value.Value;
    }

    internal static partial class Holder81
    {
        internal static string Invoke(DriverConfiguration configuration, DateTime value) => configuration.Helper.GetSqlDateString(value);
    }

    internal static partial class SingletonHolder464
    {
        internal static ConnectionManager Invoke(DatabaseManager manager) => manager.ConnectionManager;
    }
}
