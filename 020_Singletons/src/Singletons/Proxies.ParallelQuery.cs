namespace Singletons
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.ORM.Entity;
    using IXLAVO.Util;

    // Call proxies of ParallelQueryList (one query run over every review store); each hides one call.

    internal static partial class SingletonHolder0797
    {
        internal static ISession GetSession(ReviewContext context) => context.Session;
    }

    internal static partial class Holder0112
    {
        internal static void SetSession(ReviewContext context, ISession session) => context.Session = session;
    }

    internal static partial class SingletonHolder112
    {
        internal static string GetName(ReviewContext context) => context.DBName;
    }

    internal static partial class SingletonHolder1323
    {
        internal static ReviewDB GetSource(ReviewContext context) => context.ReviewDB;
    }

    internal static partial class SelfInstanceHolder084
    {
        internal static long GetContext(ReviewDB reviewDb) => reviewDb.ID;
    }

    /// <summary>Call proxy: marks an object read from a review store with that store's database id.</summary>
    internal static partial class InstanceHolder982
    {
        internal static void Attach(IDBPartitionedObject item, long databaseId) => item.DatabaseID = databaseId;
    }

    internal static partial class SingletonHolder346
    {
        internal static void AddProgressHandler(ISession session, Action<ProgressEventArgs> handler) => session.ProgressAction = handler;
    }

    internal static partial class InstanceHolder07
    {
        internal static Type GetMapping(ProgressQueryBase query) => query.Type;
    }

    internal static partial class SingletonHolder1014
    {
        internal static QParams GetCriteria(ProgressQueryBase query) => query.QParams;
    }

    internal static partial class InstanceHolder1029
    {
        internal static IQuery Query(ISession session, Type entityType, QParams criteria) => session.CreateQuery(entityType, criteria);
    }

    internal static partial class SharedHolder1243
    {
        internal static int Count(IQuery query) => query.Count();
    }

    internal static partial class InstanceHolder11512
    {
        internal static IList Project(IQuery query, string[] columns) => query.Project(columns);
    }

    internal static partial class SpriteSheet
    {
        internal static IList Group(IQuery query, QueryColumn[] columns) => query.GroupBy(columns);
    }

    internal static partial class InstanceHolder34
    {
        internal static IList Read(IQuery query) => query.List();
    }

    internal static partial class ValueHolder19
    {
        internal static string[] ToArray(List<string> values) => values.ToArray();
    }

    internal static partial class SingletonHolder0444
    {
        internal static QueryColumn[] ToArray(List<QueryColumn> values) => values.ToArray();
    }

    internal static partial class InstanceHolder0363
    {
        internal static int GetLimit(QParams criteria) => criteria.MaxRecords;
    }

    internal static partial class SingletonHolder662
    {
        internal static SortExpression GetOrdering(QParams criteria) => criteria.SortExpression;
    }

    internal static partial class SingletonHolder08113
    {
        internal static List<SortElement> GetElements(SortExpression sort) => sort.SortCriteria;
    }

    internal static partial class SingletonHolder1143
    {
        internal static string GetPropertyName(PropertySort sort) => sort.PropertyName;
    }

    internal static partial class SingletonHolder362
    {
        internal static SortOrder GetSortOrder(PropertySort sort) => sort.SortOrder;
    }

    internal static partial class SingletonHolder1115
    {
        internal static string GetName(QueryColumn column) => column.PropertyName;
    }

    internal static partial class DefaultHolder065
    {
        internal static string GetName(MemberInfo member) => member.Name;
    }

    internal static partial class DefaultHolder004
    {
        internal static object GetValue(PropertyInfo property, object item) => property.GetValue(item);
    }

    internal static partial class InstanceHolder050
    {
        internal static PropertyInfo Find(Type type, string name) => type.GetProperty(name);
    }

    /// <summary>Call proxy: binds a merged object to the wrapping session's persistence context.</summary>
    internal static partial class RavenBadge
    {
        internal static void Bind(object item, IPersistenceContext context) => ORMUtilities.SetPersistenceContext(item, context);
    }
}
