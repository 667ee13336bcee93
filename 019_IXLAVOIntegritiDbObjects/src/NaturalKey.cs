using System;

namespace IXLAVO.Integriti.DbObjects
{
    // This class is designed to be used for general purpose conversions on naturalkeys
    // but use direct boolean comparison (&, |) functions of known bits as required otherwise
    public static class NaturalKey
    {
        /// <summary>
        /// Creates a natural key from an entity type, a controller or partition and an entity number.
        /// </summary>
        /// <param name="partition_or_controllerID">Controller or Partition number for it if has one</param>
        /// <param name="entityType">The entity type - Controller, Relay, Reader, Input etc.</param>
        /// <param name="number">The entity number assigned by a controller for its entity, Controller ID is in the Partition/Controller slot, 
        /// partitions have a different number space for themselves</param>
        /// <returns></returns>
        public static long Create(UInt16 partition_or_controllerID, EntityType entityType, uint number)
        {
            // Layout: bits 48-63 entity type, 32-47 partition or controller, 0-31 number. Example:
            // type 3, controller 2, number 5 gives 0x0003_0002_0000_0005.
            return ((long)(ushort)entityType << 48) | ((long)partition_or_controllerID << 32) | number;
        }

        /// <summary>
        /// Creates a natural key using module and point
        /// </summary>
        /// <param name="controllerId">Controller for which the command is for</param>
        /// <param name="entityType">The entity type - Controller, Relay, Reader, Input etc.</param>
        /// <param name="moduleType"></param>
        /// <param name="moduleNumber"></param>
        /// <param name="pointNumber"></param>
        /// <returns></returns>
        public static long Create(UInt16 controllerId, EntityType entityType, ModuleType moduleType, byte moduleNumber, byte pointNumber)
        {
            return Create(controllerId, entityType, CreateModuleSubkey(moduleType, moduleNumber, pointNumber));           
        }

        /// <summary>
        /// The entity type comes from the module type, and the module number fills the whole 32-bit
        /// number slot, not the module/point subkey.
        /// </summary>
        public static long Create(UInt16 controllerId, ModuleType moduleType, byte moduleNumber)
        {
            var entityType = EntityManager.GetEntityInfo(moduleType).EntityType;
            return Create(controllerId, entityType, moduleNumber);
        }

        /// <summary>
        /// Subkey layout: bits 24-31 module type, 16-23 module number, 0-7 point number; bits 8-15
        /// stay zero. Example: type 4, module 1, point 7 gives 0x04010007.
        /// </summary>
        private static uint CreateModuleSubkey(ModuleType type, byte intelClusterOfModule, byte pointNumber)
        {
            return ((((uint)type) & 0xFF) << 24) | ((uint)intelClusterOfModule << 16) | pointNumber;
        }

        public static uint GetSubkey(long id)
        {
            return (uint)(id & 0xFFFFFFFF);
        }

        public static long SetSubkey(long id, uint itemId)
        {

            // Keeps the type and partition halves and replaces only the low 32 bits.
            return (id & unchecked((long)0xFFFFFFFF00000000)) | itemId;
        }

        public static UInt16 GetPartition(long id)
        {
            // Same bits as GetPartitionOrControllerID; both read bits 32-47.
            return (ushort)((id >> 32) & 0xFFFF);
        }

        public static UInt16 GetPartitionOrControllerID(long id)
        {
            return (ushort)((id >> 32) & 0xFFFF);
        }

        public static long SetPartition(long id, UInt16 partition)
        {
            return (id & unchecked((long)0xFFFF0000FFFFFFFF)) | ((long)partition << 32);
        }

        public static EntityType GetEntityType(long id)
        {
            return (EntityType)((ushort)((id >> 48) & 0xFFFF));
        }
        public static long SetEntityType(long id, EntityType entityType)
        {
            // The high 48 bits of the key are cleared and refilled, so the other fields are kept
            // unchanged.
            return (id & 0x0000ffffffffffff) | (((long)(ushort)entityType << 48) & unchecked((long)0xffff000000000000));
        }


        /// <summary>
        /// Numbers of 0x80000000 and above come back negative because of the signed cast.
        /// </summary>
        public static int GetNumber(long id)
        {
            return (int)(id & 0xFFFFFFFF);
        }

        /// <summary>
        /// Module-point keys carry the module type in bits 24-31; other types fall back to the
        /// type's fixed module type, and types with neither throw.
        /// </summary>
        public static ModuleType GetModuleType(long naturalKey)
        {
            var et = GetEntityType(naturalKey);
            var info = EntityManager.GetEntityInfo(et);

            if (info.IdentityType == EntityManager.EntityIdentityType.ModulePoint)
                return (ModuleType)((byte)((naturalKey >> 24) & 0xFF));

            if (info.ModuleType!=ModuleType.None)
                return info.ModuleType;

            throw new InvalidIdentityException(string.Format("The Entity Type {0} does not have a module type", info.EntityType));
        }


        public static long SetModuleType(long naturalKey, ModuleType moduleType)
        {
            return SetModuleType(naturalKey, (byte)moduleType);
        }
        public static long SetModuleType(long naturalKey, byte moduleType)
        {
            EnsureIsPoint(naturalKey);
            // Only bits 24-31 are replaced; the module and point bytes are kept.
            return (naturalKey & unchecked((long)0xffffffff00ffffff)) | ((long)moduleType << 24);
        }

        /// <summary>
        /// For types bound to a module type the whole number is the module number, cut to its low
        /// byte; otherwise the key must be a module point.
        /// </summary>
        public static Byte GetModuleNumber(long naturalKey)
        {
            var entityInfo = EntityManager.GetEntityInfo(GetEntityType(naturalKey));
            if (entityInfo.ModuleType != ModuleType.None)
                return (byte) GetNumber(naturalKey);
            
            EnsureIsPoint(naturalKey);
            return (byte)((naturalKey >> 16) & 0xFF);               
        }

        public static long SetModuleNumber(long naturalKey, byte moduleNumber)
        {
            EnsureIsPoint(naturalKey);
            // Only bits 16-23 are replaced.
            return (naturalKey & unchecked((long)0xffffffffff00ffff)) | (((long)moduleNumber << 16) & 0xFF0000);
        }

        public static Byte GetPointNumber(long naturalKey)
        {
            EnsureIsPoint(naturalKey);
            return (byte)(naturalKey & 0xFF);
        }

        /// <summary>
        /// Throws InvalidIdentityException unless the key's entity type uses module-point identity,
        /// so subkey byte access is refused on plain numbered keys.
        /// </summary>
        private static void EnsureIsPoint(long naturalKey)
        {
            var et = GetEntityType(naturalKey);
            var info = EntityManager.GetEntityInfo(et);
            if (info.IdentityType != EntityManager.EntityIdentityType.ModulePoint)
                throw new InvalidIdentityException(string.Format("The Entity Type {0} is not a module entity", et));
        }

        public static long SetPointNumber(long naturalKey, byte pointNumber)
        {
            EnsureIsPoint(naturalKey);
            // Only the low byte changes; the shift by zero leaves the point number as given.
            return (naturalKey & unchecked((long)0xffffffffffffff00)) | (byte)(pointNumber << (0 * 2));
        }
    }
}
