using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using EntityKey = IXLAVO.Integriti.WELLEVIO.EntityKey;

namespace Holders
{
    /// <summary>
    /// The memory map of one controller's programming records: where the record an entity address
    /// names lives (address, module number, size). A controller holds a record for every structure
    /// StructInfo registers with a record type; its records lie one after another by item number.
    /// A structure with no record type has no slot (all zero).
    /// </summary>
    internal sealed class ControllerMemory
    {
        private static readonly ConcurrentDictionary<int, ControllerMemory> maps = new ConcurrentDictionary<int, ControllerMemory>();

        private readonly ConcurrentDictionary<STRUCT_TYPE_T, int> recordSizes = new ConcurrentDictionary<STRUCT_TYPE_T, int>();

        public static ControllerMemory ForController(int controllerId)
        {
            return maps.GetOrAdd(controllerId, id => new ControllerMemory());
        }

        public Slot FindSlot(Location location)
        {
            int size = recordSizes.GetOrAdd(location.StructType, RecordSize);
            if (size == 0)
            {
                return new Slot();
            }
            return new Slot(location.ItemNumber * size, (byte)location.ModuleNumber, size);
        }

        private static int RecordSize(STRUCT_TYPE_T structType)
        {
            System.Type recordType = StructInfo.Get(structType).CLRType;
            return recordType == null ? 0 : Marshal.SizeOf(recordType);
        }

        /// <summary>
        /// Where an entity address points in controller memory: its record structure, module and item.
        /// </summary>
        public struct Location
        {
            public readonly STRUCT_TYPE_T StructType;
            public readonly int ModuleNumber;
            public readonly int ItemNumber;

            public Location(STRUCT_TYPE_T structType, int moduleNumber, int itemNumber)
            {
                StructType = structType;
                ModuleNumber = moduleNumber;
                ItemNumber = itemNumber;
            }
        }

        public struct Slot
        {
            public readonly int Address;
            public readonly byte ModuleNumber;
            public readonly int Size;

            public Slot(int address, byte moduleNumber, int size)
            {
                Address = address;
                ModuleNumber = moduleNumber;
                Size = size;
            }
        }
    }

    internal static class ControllerMemoryAddressing
    {
        extension(EntityKey key)
        {
            /// <summary>
            /// The controller memory location of the record this address names.
            /// </summary>
            public ControllerMemory.Location Location
            {
                get { return new ControllerMemory.Location(key.StructType, key.ModuleNumber, key.ItemNumber); }
            }
        }
    }
}
