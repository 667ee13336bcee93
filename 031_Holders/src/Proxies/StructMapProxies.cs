using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

// Call proxies of EntityStructMap (lookups in the core's entity table and the platform's structure
// table, natural-key parts, its two dictionaries), each pinned by the argument and result types.
namespace Holders
{
    internal static class ValueHolder069 { internal static Dictionary<EntityManager.Entry, EntityStructMap.EntityDescriptor> Invoke() => new Dictionary<EntityManager.Entry, EntityStructMap.EntityDescriptor>(); }
    internal static class InstanceHolder118 { internal static Dictionary<StructInfo.Entry, EntityStructMap.EntityDescriptor> Invoke() => new Dictionary<StructInfo.Entry, EntityStructMap.EntityDescriptor>(); }
    internal static class InstanceHolder08510 { internal static bool Call(Dictionary<StructInfo.Entry, EntityStructMap.EntityDescriptor> map, StructInfo.Entry key, out EntityStructMap.EntityDescriptor value) => map.TryGetValue(key, out value); }
    internal static class InstanceHolder1199 { internal static bool Call(Dictionary<EntityManager.Entry, EntityStructMap.EntityDescriptor> map, EntityManager.Entry key, out EntityStructMap.EntityDescriptor value) => map.TryGetValue(key, out value); }
    internal static class SelfHolder0592 { internal static void Call(Dictionary<EntityManager.Entry, EntityStructMap.EntityDescriptor> map, EntityManager.Entry key, EntityStructMap.EntityDescriptor value) => map[key] = value; }
    internal static class ValueHolder023 { internal static void Call(Dictionary<StructInfo.Entry, EntityStructMap.EntityDescriptor> map, StructInfo.Entry key, EntityStructMap.EntityDescriptor value) => map[key] = value; }
    internal static class InstanceHolder1264 { internal static void Call(List<EntityType> list, EntityType item) => list.Add(item); }
    internal static class InstanceHolder0469 { internal static EntityManager.Entry Invoke(ModuleType type) => EntityManager.GetEntityInfo(type); }
    internal static class SingletonHolder1135 { internal static EntityManager.Entry Invoke(System.Type type) => EntityManager.GetEntityInfo(type); }
    internal static class InstanceHolder1195 { internal static StructInfo.Entry Invoke(STRUCT_TYPE_T type) => StructInfo.Get(type); }
    internal static class InstanceHolder0364 { internal static StructInfo.Entry Invoke(ENTITY_ENUM_T type) => StructInfo.Get(type); }
    internal static class SingletonHolder0533 { internal static StructInfo.Entry Invoke(MOD_TYPES_T type) => StructInfo.Get(type); }
    internal static class ClrTypeToStructEntry { internal static StructInfo.Entry Invoke(System.Type type) => StructInfo.Get(type); }
    internal static class ValueHolder009 { internal static System.Type Call(StructInfo.Entry o) => o.CLRType; }
    internal static class SelfHolder57 { internal static int Invoke(long id) => NaturalKey.GetNumber(id); }
    internal static class BufferSlot { internal static ModuleType Invoke(long id) => NaturalKey.GetModuleType(id); }
    internal static class SingletonHolder1410 { internal static byte Invoke(long id) => NaturalKey.GetModuleNumber(id); }
    internal static class IdLowPart { internal static byte Invoke(long id) => NaturalKey.GetPointNumber(id); }
}
