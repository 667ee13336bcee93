// Call proxies that stand for one natural-key call of the core objects.
namespace Holders
{
    // Entity id of a controller item: controller (or partition) id, entity type, item number.
    internal static class Holder003
    {
        internal static long Invoke(ushort controllerId, global::IXLAVO.Integriti.DbObjects.EntityType type, uint number) => global::IXLAVO.Integriti.DbObjects.NaturalKey.Create(controllerId, type, number);
        internal static long Call(ushort controllerId, global::IXLAVO.Integriti.DbObjects.EntityType type, uint number) => global::IXLAVO.Integriti.DbObjects.NaturalKey.Create(controllerId, type, number);
        internal static long Get(ushort controllerId, global::IXLAVO.Integriti.DbObjects.EntityType type, uint number) => global::IXLAVO.Integriti.DbObjects.NaturalKey.Create(controllerId, type, number);
    }
}
