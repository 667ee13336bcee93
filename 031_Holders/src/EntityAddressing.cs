/*
 * Converts between database entity objects and EntityKey addresses in both directions, using
 * EntityStructMap descriptors for the type, struct and module information. CreateAddress chooses a
 * key layout from the entity's runtime type. ResolveEntityId goes the other way: it finds a
 * descriptor by entity type, falls back to struct type, tries two special paths, and then
 * dispatches on the descriptor's identity type to controller-scoped id lookups. ResolveEntity
 * wraps ResolveEntityId and loads the entity. BuildIdFromType serves the type-based identity case
 * and can also be called directly.
 */
using System;
using System.Resources;
using System.Text;
using IXLAVO.Integriti.WELLEVIO;

namespace Holders
{
public static class EntityAddressing
{
   /// <summary>
   /// Returns an empty key for a null entity but null for an entity that matches none of the
   /// checked types. The checks run in order and the first match wins, so a type matching several
   /// branches gets the earliest layout, and reordering them changes the keys produced.
   /// </summary>
   public static EntityKey CreateAddress(IXLAVO.Integriti.DbObjects.Entity entity)
   {
      if ((object)entity==null) return  new EntityKey();
 EntityStructMap.EntityDescriptor descriptor = EntityStructMap.Resolve(SingletonHolder8.Call(entity));
IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T entityEnum = descriptor.EntityEnum;
IXLAVO.Integriti.IntegritiPlatformDefinitions.STRUCT_TYPE_T structType = descriptor.StructType;
if (entity is IXLAVO.Integriti.DbObjects.Qualifications.UserQualification)
{
      // Qualifications use module type 255 and module number 0, with the entity's number as the
      // item.
      return new EntityKey(entityEnum, (IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_TYPES_T)255, 0, StaticHolder079.Call((IXLAVO.Integriti.DbObjects.GlobalEntity)(object)entity));
   
}
if (entity is IXLAVO.Integriti.DbObjects.LANModuleBase)
{
      
IXLAVO.Integriti.DbObjects.LANModuleBase lanModule = entity as IXLAVO.Integriti.DbObjects.LANModuleBase;
return new EntityKey(entityEnum, descriptor.ModType, StaticHolder0223.Call(lanModule), 0);
}if (entity is IXLAVO.Integriti.DbObjects.Location)
{
      EntityKey address = new EntityKey();
// Only the location number is set; EntityData is first filled with a default LOCATION_T, and no
// entity or struct type is put on the key.
InstanceHolder1333.Invoke(ref address.EntityData,default (IXLAVO.Integriti.IntegritiPlatformDefinitions.LOCATION_T));
address.EntityData.m_location.m_number =LocationNumberConverter.Invoke( (ushort)StaticHolder079.Call(entity as IXLAVO.Integriti.DbObjects.Location));
return address;
   
}
if (entity is IXLAVO.Integriti.DbObjects.GlobalEntity)
{
      
IXLAVO.Integriti.DbObjects.GlobalEntity globalEntity = entity as IXLAVO.Integriti.DbObjects.GlobalEntity;
// When the check is nonzero, the item is counted back from the other end: if StaticHolder073 gives
// 100 and StaticHolder079 gives 98, the key holds 100 - 98 + 1 = 3, the same mirroring
// BuildIdFromType applies.
if (Sentinel027.Invoke(InstanceHolder0727.Call(globalEntity))!= 0) {
return new EntityKey(
   structType,
   StaticHolder073.Call( globalEntity)-StaticHolder079.Call(globalEntity)+1);
   }
return new EntityKey(structType,StaticHolder079.Call(globalEntity));
   
}
if (entity is IXLAVO.Integriti.DbObjects.ModuleEntity)
{
      
IXLAVO.Integriti.DbObjects.ModuleEntity moduleEntity = entity as IXLAVO.Integriti.DbObjects.ModuleEntity;
// The mod type comes from the descriptor of the module's own type, not from the entity's
// descriptor resolved above.
return new EntityKey(entityEnum,
   EntityStructMap.Resolve(InstanceHolder0436.Call(moduleEntity)).ModType,
   (int)InstanceHolder02310.Call(moduleEntity),
   (int)InstanceHolder1393.Call( moduleEntity));
   
}
if (entity is IXLAVO.Integriti.DbObjects.ControllerEntity)
{
      
IXLAVO.Integriti.DbObjects.ControllerEntity controllerEntity = entity as IXLAVO.Integriti.DbObjects.ControllerEntity;
// With a nonzero entity enum the module-style layout is used, with mod type 255 and module 0;
// otherwise a struct-type key holds the same number.
if (entityEnum!=0)
   {
return new EntityKey(entityEnum,
(IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_TYPES_T)255, 
0, 
StaticHolder0223.Call(controllerEntity)) ;
   }
return new EntityKey(structType,StaticHolder0223.Call(controllerEntity));
   
}
return null;
   
}

/// <summary>
/// A result of 0 covers wildcard, unmapped and unsupported addresses alike, so all of them give
/// null here.
/// </summary>
public static IXLAVO.Integriti.DbObjects.Entity ResolveEntity(EntityKey address,IXLAVO.Integriti.DbObjects.Controller controller)
{
      long entityId = ResolveEntityId
(address, controller, ResourceStrings.GetString(12609));
if (entityId==0) return null;
return InstanceHolder0219.Invoke(entityId,IXLAVO.Integriti.DbObjects.ControllerType.IntegritiController);
}

/// <summary>
/// Returns 0 whenever no id can be found; context is used only for the warning log.
/// </summary>
public static long ResolveEntityId(EntityKey address,IXLAVO.Integriti.DbObjects.Controller controller,string context)
{
if (address.IsWildcard()) return 0;
 EntityStructMap.EntityDescriptor descriptor = EntityStructMap.Resolve(address.EntityType);
// When the null check on the entity-type descriptor's CLR type passes, the struct type is tried
// instead.
if (InstanceHolder11311.Invoke(descriptor.EntityClrType,null)) descriptor = EntityStructMap.Resolve(address.StructType);
if (InstanceHolder11311.Invoke(descriptor.EntityClrType,null))
{
// Entity type 34 reaches this path only when neither descriptor passed the check; its id comes
// from the process id held in EntityData.
if (address.EntityType == (IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T)34)
{
return ResolveProcessEntityId(SelfHolder65.Call(controller), address.EntityData);
}
   }


if (ValueHolder087.Invoke(address.StructType))
{
      
EntityStructMap.EntityDescriptor structDescriptor = EntityStructMap.Resolve(address.StructType);
// A struct descriptor with a nonzero module type returns the cached module id before the identity
// switch, with the module number cut to a byte.
if (structDescriptor.ModuleType!=0)
   {
return EmberCache.Invoke(
   (ushort)SelfHolder65.Call(controller), 
   structDescriptor.ModuleType,
   (byte)address.ModuleNumber);
   }
}

// Logs only when context is non-null and passes the check against a resource string; the result is
// 0 either way.
if (InstanceHolder11311.Invoke(descriptor.EntityClrType,null)) {
if (context != null) {
if (SingletonHolder0463.Call(context, ResourceStrings.GetString(12636))) {
InstanceHolder128.Invoke((IXLAVO.Logging.LogLevel)3, ResourceStrings.GetString(12653), new object[] { ControllerNameSource.Call(controller), address.EntityType, address.StructType, context});
}
}
return 0;
}
// Identity 2 looks up by item number, 3 by module type, module number and item number (both cut to
// bytes), and 1 computes from the CLR type; any other value logs and returns 0.
switch (descriptor.IdentityType)
{
case (IXLAVO.Integriti.DbObjects.EntityManager.EntityIdentityType)2:
return Holder003.Invoke((ushort)SelfHolder65.Call(controller), descriptor.EntityType, (uint)address.ItemNumber);
case (IXLAVO.Integriti.DbObjects.EntityManager.EntityIdentityType)3:

 EntityStructMap.EntityDescriptor moduleDescriptor = EntityStructMap.Resolve(address.ModuleType);
return Sentinel0682.Invoke((ushort)SelfHolder65.Call(controller), descriptor.EntityType,moduleDescriptor.ModuleType, (byte)address.ModuleNumber, (byte)address.ItemNumber);
case (IXLAVO.Integriti.DbObjects.EntityManager.EntityIdentityType)1:


return BuildIdFromType(descriptor.EntityClrType, address.ItemNumber,controller);
default:

InstanceHolder128.Invoke((IXLAVO.Logging.LogLevel)3, ResourceStrings.GetString(12857), new object[] { ControllerNameSource.Call(controller), address.EntityType, context});
return 0;

}
}


/// <summary>
/// Only process type 4 maps to an id, looked up as entity type 45 with the process number; every
/// other type gives 0.
/// </summary>
private static long ResolveProcessEntityId(int controllerAddress,IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_T platformEntity)
{
      if (platformEntity.m_processid.m_type== (IXLAVO.Integriti.IntegritiPlatformDefinitions.RTOS_PROCESS_TYPES_T)4) 
{
return Holder003.Invoke((ushort)controllerAddress, (IXLAVO.Integriti.DbObjects.EntityType)45, platformEntity.m_processid.m_num);
}
return 0;
}


/// <summary>
/// For types that pass the check against GlobalEntity, numbers above half the count are mirrored:
/// with count 100 and number 80, the index becomes 21 and the address comes from the controller's
/// related value. If that value is 0, the number and address 0 are kept. Other types use the
/// controller's own address.
/// </summary>
public static long BuildIdFromType(Type modelType,int number,IXLAVO.Integriti.DbObjects.Controller controller)
{
      
int index = number;




ushort controllerAddress = 0;

if (SingletonHolder472.Call(Sentinel1404.Invoke(typeof(IXLAVO.Integriti.DbObjects.GlobalEntity).TypeHandle), modelType))
{
      
int count = SingletonHolder147.Invoke(modelType,false, true);
if (index > count / 2) {
if (InstanceHolder12210.Call(InstanceHolder1277.Call(controller))!=0) {
index = count - index + 1;
controllerAddress = (ushort)InstanceHolder12210.Call(InstanceHolder1277.Call(controller));
}
}
}
else
{
      controllerAddress = (ushort)SelfHolder65.Call(controller);
} 
   
return Holder003.Invoke(controllerAddress, EntityStructMap.Resolve(modelType).EntityType, (uint)index);

}
}

}
