// Call proxies of EntityAddressing (entity numbers, module parts, natural keys), each pinned by the
// argument and result types at its call sites; see the report for the ones that are not.
namespace Holders
{
    internal static class StaticHolder079 { internal static int Call(global::IXLAVO.Integriti.DbObjects.GlobalEntity o) => o.Number; }
    internal static class StaticHolder073 { internal static int Call(global::IXLAVO.Integriti.DbObjects.GlobalEntity o) => o.MaxAddressSize; }
    internal static class StaticHolder0223 { internal static int Call(global::IXLAVO.Integriti.DbObjects.ControllerEntity o) => o.Number; internal static int Invoke(global::IXLAVO.Integriti.DbObjects.ControllerEntity o) => o.Number; }
    internal static class InstanceHolder0436 { internal static global::IXLAVO.Integriti.DbObjects.ModuleType Call(global::IXLAVO.Integriti.DbObjects.ModuleEntity o) => o.ModuleType; }
    internal static class InstanceHolder02310 { internal static byte Call(global::IXLAVO.Integriti.DbObjects.ModuleEntity o) => o.ModuleNumber; }
    internal static class InstanceHolder1393 { internal static byte Call(global::IXLAVO.Integriti.DbObjects.ModuleEntity o) => o.PointNumber; }
    internal static class InstanceHolder12210 { internal static int Call(global::IXLAVO.Integriti.DbObjects.SiteKeyword o) => o.PartitionID; internal static int Apply(global::IXLAVO.Integriti.DbObjects.SiteKeyword o) => o.PartitionID; }
    internal static class InstanceHolder1333 { internal static void Invoke(ref global::IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_T e, global::IXLAVO.Integriti.IntegritiPlatformDefinitions.LOCATION_T value) => e.Set(value); }
    internal static class LocationNumberConverter { internal static global::IXLAVO.Integriti.IntegritiPlatformDefinitions.LOCATION_RECORD_T Invoke(ushort value) => (global::IXLAVO.Integriti.IntegritiPlatformDefinitions.LOCATION_RECORD_T)value; }
    internal static class InstanceHolder0219 { internal static global::IXLAVO.Integriti.DbObjects.Entity Invoke(long naturalKey, global::IXLAVO.Integriti.DbObjects.ControllerType type) => global::IXLAVO.Integriti.DbObjects.EntityManager.CreateInstance(naturalKey, type); }
    internal static class ValueHolder087 { internal static bool Invoke(global::IXLAVO.Integriti.IntegritiPlatformDefinitions.STRUCT_TYPE_T structType) => global::IXLAVO.Integriti.IntegritiPlatformDefinitions.ModuleDimensions.IsModuleStruct(structType); }
    internal static class EmberCache { internal static long Invoke(ushort controllerId, global::IXLAVO.Integriti.DbObjects.ModuleType moduleType, byte moduleNumber) => global::IXLAVO.Integriti.DbObjects.NaturalKey.Create(controllerId, moduleType, moduleNumber); }
    internal static class Sentinel0682 { internal static long Invoke(ushort controllerId, global::IXLAVO.Integriti.DbObjects.EntityType type, global::IXLAVO.Integriti.DbObjects.ModuleType moduleType, byte moduleNumber, byte pointNumber) => global::IXLAVO.Integriti.DbObjects.NaturalKey.Create(controllerId, type, moduleType, moduleNumber, pointNumber); }
    internal static class SingletonHolder0463 { internal static bool Call(string a, string b) => string.Equals(a, b); }
    internal static class SingletonHolder472 { internal static bool Call(System.Type baseType, System.Type type) => baseType.IsAssignableFrom(type); }
    internal static class SingletonHolder147 { internal static int Invoke(System.Type modelType, bool inPartition, bool isIntegritiController) => global::IXLAVO.Integriti.DbObjects.Entity.Max_Number(modelType, inPartition, isIntegritiController); }
}
