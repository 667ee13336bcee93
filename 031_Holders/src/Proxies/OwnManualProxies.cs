using System;

// Call proxies that read one property of this assembly's own classes (review processors, write requests), pinned like those in ManualPropertyProxies.cs.
namespace Holders
{
    internal static class InstanceHolder03710 { internal static global::IXLAVO.Integriti.DbObjects.Review Call(global::Holders.ReviewProcessor o) => o.Result; internal static global::IXLAVO.Integriti.DbObjects.Review Get(global::Holders.ReviewProcessor o) => o.Result; internal static global::IXLAVO.Integriti.DbObjects.Review Invoke(global::Holders.ReviewProcessor o) => o.Result; }
    internal static class Sentinel115 { internal static string Invoke(global::Holders.ControllerWriteBase o) => o.Description; }
}
