using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Engine;

namespace Singletons
{
    public partial class AclFilterBuilder
    {
        /// <summary>Matches an object reference holding exactly the expected group ids.</summary>
        private class IdSequenceMatcher
        {
            public List<int> ExpectedIds;
            public Predicate<ObjectReference> Matcher;

            public bool MatchesIds(ObjectReference reference) => reference.Ids.SequenceEqual(ExpectedIds);
        }

        /// <summary>Cached delegates over the cached site ACLs.</summary>
        private sealed class DelegateCache
        {
            public static readonly DelegateCache Instance = new DelegateCache();
            public static Func<ACLSite, bool> SiteIsValid;
            public static Func<ACLSite, int> SiteSortKey;

            /// <summary>A site counts when the operator may view it.</summary>
            public bool SiteIsAllowed(ACLSite site) => site.View;

            public int GetSiteSortKey(ACLSite site) => site.Group.ID;

            /// <summary>The operator change's reference to its operator type (looked up as an OperatorType).</summary>
            public bool IsEditableProperty(IXLAVO.ORM.Entity.PropertyValue property) => property.PropertyName == nameof(Operator.OperatorType);

            /// <summary>A new object's reference to its controller or its site (the two names HandleEntityChange routes by).</summary>
            public bool IsVisibleProperty(IXLAVO.ORM.Entity.PropertyValue property) => property.PropertyName == ResourceStrings.FromMilliseconds(11393) || property.PropertyName == ResourceStrings.FromMilliseconds(11955);

            /// <summary>A new navigation group's reference to its parent group (the site whose keyword rights apply).</summary>
            public bool IsMatchingProperty(IXLAVO.ORM.Entity.PropertyValue property) => property.PropertyName == nameof(NavigationGroup.Parent);

            /// <summary>The operator change's link to the user (staff member) the operator is.</summary>
            public bool IsLinkedProperty(IXLAVO.ORM.Entity.PropertyValue property) => property.PropertyName == nameof(Operator.User);
        }

        /// <summary>Call proxy: the operator the cached permissions were loaded for.</summary>
        private static class InstanceHolder0334
        {
            internal static Operator GetCurrentUser(AclFilterBuilder builder) => builder.currentOperator;
            internal static Operator Execute(AclFilterBuilder builder) => builder.currentOperator;
        }
    }

    /// <summary>Call proxy: the object type of a controller type.</summary>
    internal static class Holder0703
    {
        internal static Type GetObjectType(ControllerType controllerType) => ControllerBase.GetTypeFromControllerType(controllerType);
    }

    /// <summary>Call proxy: a column matching any of the ids.</summary>
    internal static partial class MarkerFf
    {
        internal static PropertyExpression In(string column, IEnumerable ids) => Filter.AnyOf(column, ids);
    }

    /// <summary>Call proxy: a query over a type with a filter and sort.</summary>
    internal static partial class SingletonHolder1003
    {
        internal static IQuery CreateQuery(ISession session, Type type, FilterExpression filter, SortExpression sort) => session.CreateQuery(type, filter, sort);
    }

    /// <summary>Call proxy: a query over a type.</summary>
    internal static partial class SingletonHolder383
    {
        internal static IQuery CreateQuery(ISession session, Type type) => session.CreateQuery(type);
    }

    /// <summary>Call proxy: narrows a query by a filter.</summary>
    internal static partial class SingletonHolder092
    {
        internal static IQuery Where(IQuery query, FilterExpression filter) => query.Where(filter);
    }

    /// <summary>Call proxy: narrows a typed query by a filter.</summary>
    internal static class InstanceHolder0039
    {
        internal static IQuery<T> Where<T>(IQuery<T> query, FilterExpression filter) => query.Where(filter);
    }

    /// <summary>Call proxy: the chosen columns of a query's rows.</summary>
    internal static partial class InstanceHolder11512
    {
        internal static IList Select(IQuery query, string[] columns) => query.Project(columns);
    }

    /// <summary>Call proxy: the chosen columns of a typed query's rows.</summary>
    internal static class InstanceHolder1254
    {
        internal static IList List<T>(IQuery<T> query, string[] columns) => query.Project(columns);
    }

    /// <summary>Call proxy: runs a scalar SQL query.</summary>
    internal static partial class Holder1063
    {
        internal static object ExecuteScalar(ISession session, string sql, object[] parameters) => session.ExecuteScalar(sql, parameters);
    }

    /// <summary>Call proxy: the ORM mapping of a type.</summary>
    internal static class SharedHolder47
    {
        internal static ORMTypeInfo GetTypeInfo(Type type) => ORMTypeInfo.Get(type);
    }

    /// <summary>Call proxy: the key property of a mapping.</summary>
    internal static partial class SingletonHolder0711
    {
        internal static ORMPropertyInfo GetKeyColumn(ORMTypeInfo typeInfo) => typeInfo.PrimaryKey;
    }

    /// <summary>Call proxy: the property name of a mapped property.</summary>
    internal static class ServiceHolder028
    {
        internal static string GetName(ORMPropertyInfo property) => property.PropertyName;
    }

    /// <summary>Call proxy: adds a type to a reference's type list.</summary>
    internal static class UnitConverter
    {
        internal static void Add(List<Type> types, Type type) => types.Add(type);
    }

    /// <summary>Call proxy: the types an object reference covers.</summary>
    internal static class InstanceHolder0166
    {
        internal static List<Type> GetTypes(ObjectReference reference) => reference.Types;
    }

    /// <summary>Call proxy: the ids an object reference covers.</summary>
    internal static class DualHolder125
    {
        internal static List<int> GetIds(ObjectReference reference) => reference.Ids;
    }

    /// <summary>Call proxy: the group ids a permission lookup holds for a type, if any.</summary>
    internal static class SingletonHolder374
    {
        internal static bool TryGet(AclFilterBuilder.PermissionLookup lookup, Type type, ref List<int> ids) => lookup.TryGetValue(type, out ids);
    }

    /// <summary>Call proxy: the types derived from a type.</summary>
    internal static class Holder098
    {
        internal static List<Type> GetRelatedTypes(Type type) => IXLAVO.Util.ReflectionHelper.GetDerivedTypes(type);
    }

    /// <summary>Call proxy: the type whose permissions stand for the attributed type.</summary>
    internal static class InstanceHolder0727
    {
        internal static Type GetAlternateType(AlternatePermissionTypeAttribute attribute) => attribute.PermissioningClassType;
    }

    /// <summary>Call proxy: restricts a query to the given types.</summary>
    internal static class TokenHolder040
    {
        internal static FilterExpression TypeFilter(List<Type> types) => Filter.OfType(types);
    }

    /// <summary>Call proxy: the clause that matches nothing.</summary>
    internal static class StateHolder055
    {
        internal static FilterExpression Create() => Filter.False();
    }

    /// <summary>Call proxy: a column matching any of the ids.</summary>
    internal static class InstanceHolder0963
    {
        internal static FilterExpression Create(string column, List<int> ids) => Filter.AnyOf(column, ids);
    }

    /// <summary>Call proxy: a subquery projecting columns of a type.</summary>
    internal static class InstanceHolder0305
    {
        internal static SubqueryParameters Select(Type type, string[] columns) => new SubqueryParameters(type, columns);
    }

    /// <summary>Call proxy: narrows a subquery by a filter.</summary>
    internal static partial class InstanceHolder13510
    {
        internal static QParams Subquery(SubqueryParameters subquery, FilterExpression filter) => subquery.Where(filter);
    }

    /// <summary>Call proxy: a column matching any value of a subquery.</summary>
    internal static class Singleton096
    {
        internal static FilterExpression Create(string column, QParams subquery) => Filter.AnyOf(column, subquery);
    }

    /// <summary>Call proxy: a column matching any value of a subquery.</summary>
    internal static class SubqueryFilterHolder
    {
        internal static FilterExpression Create(string column, QParams subquery) => Filter.AnyOf(column, subquery);
    }

    /// <summary>Call proxy: an operator's id.</summary>
    internal static class SingletonHolder10115
    {
        internal static long GetId(Operator op) => op.ID;
    }

    /// <summary>Call proxy: any one of the filters.</summary>
    internal static class DefaultInstanceHolderM
    {
        internal static AggregateExpression CombineAny(List<FilterExpression> filters) => Filter.Or(filters);
    }
}
