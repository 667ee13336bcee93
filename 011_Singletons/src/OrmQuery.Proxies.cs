using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

// Call proxies of OrmQueryProvider and DoorQueries: each stands for the one call its callers make.
namespace Singletons
{
    // OrmQueryProvider.FabricateORMQueryInterface: the session's query for the type, filtered and sorted by the parameters.
    internal static class InstanceHolder0202 { internal static DbObjectGetter InvokeOn(ClientSession session) => session.DataServices; }
    internal static class InstanceHolder1072 { internal static FilterExpression InvokeOn(QParams parameters) => parameters.Filter; }
    internal static class SingletonHolder652 { internal static IQuery InvokeOn(IQuery query, FilterExpression filter) => query.Where(filter); }
    internal static class Holder119 { internal static SortExpression InvokeOn(QParams parameters) => parameters.SortExpression; }
    internal static class ProgressMarker106 { internal static IQuery InvokeOn(IQuery query, SortExpression sort) => query.OrderBy(sort); }
    // DoorQueries.QueryDoors reads each door found by name (callers leave the three calls open: door, its controller, its name, written out).
    internal static class InstanceHolder0222 { internal static IXLAVO.Integriti.DbObjects.ControllerBase InvokeOn(IXLAVO.Integriti.DbObjects.Door door) => door.Controller; }
    internal static class InstanceHolder057 { internal static string InvokeOn(IXLAVO.Integriti.DbObjects.ControllerBase controller) => controller.Name; }
    internal static class InstanceHolder138 { internal static void Invoke(string text) => Console.WriteLine(text); }
}
