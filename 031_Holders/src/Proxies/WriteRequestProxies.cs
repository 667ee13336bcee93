// Call proxies over the controller write request (its controller, data and entity reference), each
// pinned by the argument and result types at every call site.
namespace Holders
{
    internal static class InstanceHolder0772 { internal static global::IXLAVO.Integriti.DbObjects.Controller Access(global::Holders.ControllerWriteBase o) => o.Controller; internal static global::IXLAVO.Integriti.DbObjects.Controller Apply(global::Holders.ControllerWriteBase o) => o.Controller; internal static global::IXLAVO.Integriti.DbObjects.Controller Get(global::Holders.ControllerWriteBase o) => o.Controller; internal static global::IXLAVO.Integriti.DbObjects.Controller Invoke(global::Holders.ControllerWriteBase o) => o.Controller; internal static global::IXLAVO.Integriti.DbObjects.Controller Resolve(global::Holders.ControllerWriteBase o) => o.Controller; }
    internal static class Sentinel0362 { internal static byte[] Invoke(global::Holders.ControllerWriteBase o) => o.Data; internal static byte[] Resolve(global::Holders.ControllerWriteBase o) => o.Data; }
    internal static class InstanceHolder1355 { internal static void Invoke(global::Holders.ControllerWriteBase o, byte[] value) { o.Data = value; } }
    internal static class SelfHolder051 { internal static void Invoke(global::Holders.ControllerWriteBase o, global::IXLAVO.Integriti.WELLEVIO.EntityKey value) { o.EntityReference = value; } }
    internal static class StaticHolder0112 { internal static void Invoke(global::Holders.ControllerWriteBase o, string value) { o.Description = value; } }
    internal static class EntityReferenceAccessor { internal static global::IXLAVO.Integriti.WELLEVIO.EntityKey Get(global::Holders.ControllerWriteBase o) => o.EntityReference; internal static global::IXLAVO.Integriti.WELLEVIO.EntityKey Invoke(global::Holders.ControllerWriteBase o) => o.EntityReference; internal static global::IXLAVO.Integriti.WELLEVIO.EntityKey Resolve(global::Holders.ControllerWriteBase o) => o.EntityReference; }
    internal static class SingletonHolder0192 { internal static long Invoke(global::Holders.ControllerWriteRequest o) => o.CausingEntityID; }
    internal static class InstanceHolder0115 { internal static long Invoke(global::Holders.ControllerWriteRequest o) => o.CausingEntityID; }
    internal static class SelfHolder016 { internal static void Invoke(global::Holders.ControllerWriteRequest o, long value) { o.CausingEntityID = value; } }
    internal static class ValueHolder132 { internal static long Invoke(global::Holders.ControllerWriteRequest o) => o.ORMRowVersion; internal static long Resolve(global::Holders.ControllerWriteRequest o) => o.ORMRowVersion; }
    internal static class SingletonHolder59 { internal static void Invoke(global::Holders.ControllerWriteRequest o, long value) { o.ORMRowVersion = value; } }
}
