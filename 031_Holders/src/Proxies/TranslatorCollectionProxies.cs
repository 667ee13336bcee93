// Call proxies over lists and translator helpers (one member each), pinned by the value types at every call site.
namespace Holders
{
    internal static class InstanceHolder0262 { internal static global::IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T Apply(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_T o) => o.GetEntityType(); }
    internal static class InstanceHolder0354 { internal static global::System.Collections.Generic.Dictionary<int, global::IXLAVO.Integriti.DbObjects.Controller> Invoke(global::Holders.EntityWriteSession o) => o.MapControllersToWriteTo; }
    internal static class WorkerProbe { internal static global::System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.Area>.Enumerator Invoke(global::System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.Area> o) => o.GetEnumerator(); }
    internal static class Sentinel1403 { internal static bool Execute(ref global::System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.Area>.Enumerator e) => e.MoveNext(); }
    internal static class HarborAnchor { internal static global::IXLAVO.Integriti.DbObjects.Area Execute(ref global::System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.Area>.Enumerator e) => e.Current; }
}
