// Call proxies for object names/text and single-candidate property reads/writes, each pinned by the
// argument and result types at every call site.
namespace Holders
{
    internal static class StringBuilderReader { internal static string Access(object o) => o.ToString(); internal static string Invoke(object o) => o.ToString(); internal static string Resolve(object o) => o.ToString(); }
    internal static class ControllerNameSource { internal static string Call(global::IXLAVO.Integriti.DbObjects.AbstractIntegritiObject o) => o.Name; internal static string Invoke(global::IXLAVO.Integriti.DbObjects.AbstractIntegritiObject o) => o.Name; internal static string Resolve(global::IXLAVO.Integriti.DbObjects.AbstractIntegritiObject o) => o.Name; }
    internal static class Sentinel0412 { internal static void Access(global::IXLAVO.Integriti.DbObjects.DiallerCTProgramming o, string value) { o.Client_Code = value; } }
    internal static class Sentinel0472 { internal static global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping Invoke(System.Collections.Generic.IEnumerator<global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping> o) => o.Current; }
    internal static class SelfHolder0032 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.User o, System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.UserPermission> value) { o.Permissions = value; } }
    internal static class StaticSelfHolder011 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.User o, System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.Card> value) { o.Cards = value; } }
    internal static class Sentinel1252 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.LCDTerminal o, System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.TerminalQPair> value) { o.QPairs = value; } }
    internal static class InstanceHolder0777 { internal static void Invoke(global::IXLAVO.Integriti.DbObjects.GraphicTerminal o, System.Collections.Generic.List<global::IXLAVO.Integriti.DbObjects.Entity> value) { o.IdleEntities = value; } }
    internal static class Sentinel035 { internal static global::IXLAVO.Integriti.IntegritiPlatformDefinitions.STRUCT_TYPE_T Call(global::IXLAVO.Integriti.IntegritiPlatformDefinitions.StructInfo.Entry o) => o.StructType; }
    internal static class InstanceHolder3 { internal static global::IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T Call(global::IXLAVO.Integriti.IntegritiPlatformDefinitions.StructInfo.Entry o) => o.EntityType; }
    internal static class ValueHolder016 { internal static global::IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_TYPES_T Call(global::IXLAVO.Integriti.IntegritiPlatformDefinitions.StructInfo.Entry o) => o.ModuleType; }
}
