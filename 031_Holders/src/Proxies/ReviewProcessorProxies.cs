// Call proxies that read one property of the review processor (its entry and its controller), pinned like
// those in PropertyProxies.cs (moved here from OwnManualProxies.cs and OwnPropertyProxies.cs).
namespace Holders
{
    internal static class InstanceHolder03710 { internal static global::IXLAVO.Integriti.DbObjects.Review Call(global::Holders.ReviewProcessor o) => o.Result; internal static global::IXLAVO.Integriti.DbObjects.Review Get(global::Holders.ReviewProcessor o) => o.Result; internal static global::IXLAVO.Integriti.DbObjects.Review Invoke(global::Holders.ReviewProcessor o) => o.Result; }
    internal static class DuneHarbor { internal static global::IXLAVO.Integriti.DbObjects.Controller Call(global::Holders.ReviewProcessor o) => o.Controller; internal static global::IXLAVO.Integriti.DbObjects.Controller Get(global::Holders.ReviewProcessor o) => o.Controller; internal static global::IXLAVO.Integriti.DbObjects.Controller Invoke(global::Holders.ReviewProcessor o) => o.Controller; }
}
