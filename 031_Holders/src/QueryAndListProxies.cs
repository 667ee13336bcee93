using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

// Call proxies pinned by their call sites: the ORM query chains of ControllerConfigWriter.InputsAndMacroUpload (the same
// RefInputArea query stands in plain code in ControllerConfigWriter.AuxiliariesAndInputs: Where(Restrictions.Eq(column, id))),
// the per-controller area index of ControllerConfigWriter.MenuGroupsAndAreaLists (WriteAreaLists), the pair lookup of
// Integriti.IntegritiModelTranslator (GroupByController seeds every controller key), a log call and a
// controller read.
namespace Holders
{
    internal static class SingletonHolder0772 { internal static FilterExpression InvokeStatic(string column, object value) => FilterExpression.Equal(column, value); }
    internal static class QueryWhere { internal static IQuery<RefInputArea> Invoke(IQuery<RefInputArea> query, FilterExpression filter) => query.Where(filter); }
    internal static class StaticHolder060 { internal static List<RefInputArea> Invoke(IQuery<RefInputArea> query) => query.List(); }
    internal static class InstanceHolder302 { internal static IQuery<Macro> Invoke(IQuery<Macro> query, FilterExpression filter) => query.Where(filter); }
    internal static class InstanceHolder1422 { internal static IQuery<Macro> Invoke(IQuery<Macro> query, string propertyName, SortOrder sortOrder) => query.OrderBy(propertyName, sortOrder); }
    internal static class InstanceHolder1012 { internal static List<Macro> Invoke(IQuery<Macro> query) => query.List(); }

    internal static class ValueHolder051 { internal static Dictionary<int, List<Area>> Execute() => new Dictionary<int, List<Area>>(); }
    internal static class InstanceHolder01210 { internal static List<Area> Execute() => new List<Area>(); }
    internal static class ValueHolder130 { internal static void Invoke(Dictionary<int, List<Area>> o, int key, List<Area> value) => o.Add(key, value); }
    internal static class InstanceHolder1225 { internal static bool Invoke(Dictionary<int, List<Area>> o, int key, out List<Area> value) => o.TryGetValue(key, out value); }
    internal static class SingletonHolder1334 { internal static List<Area> Invoke(Dictionary<int, List<Area>> o, int key) => o[key]; }
    internal static class Sentinel0203 { internal static List<QualifiedLiftTypeQpair> Invoke(Dictionary<int, List<QualifiedLiftTypeQpair>> o, int key) => o[key]; }

    // ControllerConfigWriter.EntitySync: (level, exception, format, args), as MicroLogger in TextProxies.cs.
    internal static class InstanceHolder0182 { internal static void Invoke(LogLevel level, Exception exception, string message, params object[] args) => Log.WriteException(level, exception, message, args); }
    // ControllerConfigWriter.EntitySync CreateDefaultJob: the controller argument of ControllerWriteRequest, read from the entity.
    internal static class InstanceHolder0793 { internal static Controller Get(IControllerEntity o) => (Controller)o.Controller; }
}
