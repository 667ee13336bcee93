// Call proxies that read one property of the entity write session, pinned like those in PropertyProxies.cs
// (moved here from OwnPropertyProxies.cs so that the write request's proxies build without the session).
namespace Holders
{
    internal static class EntityReader { internal static global::IXLAVO.Integriti.DbObjects.Entity Get(global::Holders.EntityWriteSession o) => o.CurrentEntity; internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(global::Holders.EntityWriteSession o) => o.CurrentEntity; }
}
