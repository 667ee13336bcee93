// Call proxies StatusMapper.CreateUnibusModule uses to take the controller id, module type and module number apart
// from one packed address (a natural key); pinned by the result each is stored in and by the NaturalKey reader of
// that part.
namespace Holders
{
    internal static class Int24Helper { internal static int FromAddress(long address) => global::IXLAVO.Integriti.DbObjects.NaturalKey.GetPartitionOrControllerID(address); }
    internal static class PhysicalIDHelper { internal static global::IXLAVO.Integriti.DbObjects.ModuleType FromAddress(long address) => global::IXLAVO.Integriti.DbObjects.NaturalKey.GetModuleType(address); }
    internal static class ByteHelper { internal static byte FromAddress(long address) => global::IXLAVO.Integriti.DbObjects.NaturalKey.GetModuleNumber(address); }
}
