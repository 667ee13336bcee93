/*
 * Converts fence module maps in both directions between the platform struct INPREPID_MOD_MAP_T and
 * the database FenceModuleMap. ConvertToFenceModuleMap fills a database object from the struct,
 * reusing the caller's object when one is given, and turns each of the sixteen m_vm entries into a
 * VirtualModule entity for the given controller. ConvertToInprepidModMap goes the other way: it
 * builds a fresh struct from a map and writes a byte id into each of the sixteen m_vm slots. Both
 * methods use the shared converter field for enum mapping and id handling.
 */
using IXLAVO.Integriti.DbObjects;
using DbObjects = IXLAVO.Integriti.DbObjects;
using IntegritiPlatformDefinitions = IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// When existing is non-null, that same object is updated and returned, so the caller sees
        /// the changes on the instance it passed in. When existing is null, a new object from
        /// StaticSelfHolder019.Invoke() is filled instead.
        /// </summary>
        private DbObjects.FenceModuleMap ConvertToFenceModuleMap(IntegritiPlatformDefinitions.INPREPID_MOD_MAP_T modMap, Controller controller, DbObjects.FenceModuleMap existing)
        {
            DbObjects.FenceModuleMap result;

            result = existing;
            // ReferenceEquals tests for a true null without calling any == operator the type may
            // define.
            if (ReferenceEquals(existing, null))
            {
                result = StaticSelfHolder019.Invoke();
            }

            // The type goes through converter.GetEnumValue to map the platform enum onto the
            // database enum, while the id on the next line is handed over unchanged.
            ValueHolder045.Apply(result, converter.GetEnumValue<DbObjects.FenceModuleMap.IntrepidModType>(modMap.m_type));
            Sentinel1413.Apply(result, modMap.m_id);
            // The sixteen lines from here on each read one m_vm entry by index, from 0 up to 15,
            // and pass it through Holder086. The converter then builds the VirtualModule entity
            // for this controller, and that entity goes to a separate Apply call for each slot.
            // Because modMap is a by-value parameter, passing m_vm by ref only touches this
            // method's copy of the struct.
            HollowAnchor.Apply(result, converter.CreateControllerEntity<VirtualModule>(controller, Holder086.Invoke(ValueHolder010.Invoke(ref modMap.m_vm, 0))));
            Holder104.Apply(result, converter.CreateControllerEntity<VirtualModule>(controller, Holder086.Invoke(ValueHolder010.Invoke(ref modMap.m_vm, 1))));
            MapleLedger.Apply(result, converter.CreateControllerEntity<VirtualModule>(controller, Holder086.Invoke(ValueHolder010.Invoke(ref modMap.m_vm, 2))));
            ValueHolder144.Apply(result, converter.CreateControllerEntity<VirtualModule>(controller, Holder086.Invoke(ValueHolder010.Invoke(ref modMap.m_vm, 3))));
            SelfHolder0522.Apply(result, converter.CreateControllerEntity<VirtualModule>(controller, Holder086.Invoke(ValueHolder010.Invoke(ref modMap.m_vm, 4))));
            StaticHolder1142.Apply(result, converter.CreateControllerEntity<VirtualModule>(controller, Holder086.Invoke(ValueHolder010.Invoke(ref modMap.m_vm, 5))));
            InstanceHolder0299.Apply(result, converter.CreateControllerEntity<VirtualModule>(controller, Holder086.Invoke(ValueHolder010.Invoke(ref modMap.m_vm, 6))));
            Sentinel056.Apply(result, converter.CreateControllerEntity<VirtualModule>(controller, Holder086.Invoke(ValueHolder010.Invoke(ref modMap.m_vm, 7))));
            InstanceHolder005.Apply(result, converter.CreateControllerEntity<VirtualModule>(controller, Holder086.Invoke(ValueHolder010.Invoke(ref modMap.m_vm, 8))));
            StaticSelfHolder104.Apply(result, converter.CreateControllerEntity<VirtualModule>(controller, Holder086.Invoke(ValueHolder010.Invoke(ref modMap.m_vm, 9))));
            Sentinel1293.Apply(result, converter.CreateControllerEntity<VirtualModule>(controller, Holder086.Invoke(ValueHolder010.Invoke(ref modMap.m_vm, 10))));
            InstanceHolder1098.Apply(result, converter.CreateControllerEntity<VirtualModule>(controller, Holder086.Invoke(ValueHolder010.Invoke(ref modMap.m_vm, 11))));
            InstanceHolder0585.Apply(result, converter.CreateControllerEntity<VirtualModule>(controller, Holder086.Invoke(ValueHolder010.Invoke(ref modMap.m_vm, 12))));
            InstanceHolder0325.Apply(result, converter.CreateControllerEntity<VirtualModule>(controller, Holder086.Invoke(ValueHolder010.Invoke(ref modMap.m_vm, 13))));
            Holder047.Apply(result, converter.CreateControllerEntity<VirtualModule>(controller, Holder086.Invoke(ValueHolder010.Invoke(ref modMap.m_vm, 14))));
            InstanceHolder0313.Apply(result, converter.CreateControllerEntity<VirtualModule>(controller, Holder086.Invoke(ValueHolder010.Invoke(ref modMap.m_vm, 15))));
            // The result is either the caller's existing object or the newly created one.
            return result;
        }

        /// <summary>
        /// Always starts from an empty struct, so nothing from any earlier struct carries over.
        /// </summary>
        private IntegritiPlatformDefinitions.INPREPID_MOD_MAP_T ConvertToInprepidModMap(DbObjects.FenceModuleMap map)
        {
            IntegritiPlatformDefinitions.INPREPID_MOD_MAP_T result;

            // default zeroes every field, so any field not set below stays zero.
            result = default(IntegritiPlatformDefinitions.INPREPID_MOD_MAP_T);
            result.m_type = converter.GetEnumValue<IntegritiPlatformDefinitions.INTREPID_MOD_TYPE_T>(StaticHolder1293.Apply(map));
            // The cast keeps only the low eight bits, so an id of 300 becomes 44.
            result.m_id = (byte)SingletonHolder24.Apply(map);
            // For each slot from 0 to 15, a slot-specific accessor reads a value from map and
            // converter.ToByteId turns it into a byte id. InstanceHolder0735 then processes that
            // id, and Marker003 stores the result at that index of m_vm. The array is passed by
            // ref so that the write lands in result's own field rather than in a copy of the
            // struct.
            Marker003.Invoke(ref result.m_vm, 0, InstanceHolder0735.Invoke(converter.ToByteId(StaticHolder021.Apply(map))));
            Marker003.Invoke(ref result.m_vm, 1, InstanceHolder0735.Invoke(converter.ToByteId(Sentinel128.Apply(map))));
            Marker003.Invoke(ref result.m_vm, 2, InstanceHolder0735.Invoke(converter.ToByteId(InstanceHolder0054.Apply(map))));
            Marker003.Invoke(ref result.m_vm, 3, InstanceHolder0735.Invoke(converter.ToByteId(InstanceHolder0235.Apply(map))));
            Marker003.Invoke(ref result.m_vm, 4, InstanceHolder0735.Invoke(converter.ToByteId(InstanceHolder1297.Apply(map))));
            Marker003.Invoke(ref result.m_vm, 5, InstanceHolder0735.Invoke(converter.ToByteId(VmSlot5Extractor.Apply(map))));
            Marker003.Invoke(ref result.m_vm, 6, InstanceHolder0735.Invoke(converter.ToByteId(SelfHolder029.Apply(map))));
            Marker003.Invoke(ref result.m_vm, 7, InstanceHolder0735.Invoke(converter.ToByteId(InstanceHolder13110.Apply(map))));
            Marker003.Invoke(ref result.m_vm, 8, InstanceHolder0735.Invoke(converter.ToByteId(SingletonHolder1424.Apply(map))));
            Marker003.Invoke(ref result.m_vm, 9, InstanceHolder0735.Invoke(converter.ToByteId(InstanceHolder1404.Apply(map))));
            Marker003.Invoke(ref result.m_vm, 10, InstanceHolder0735.Invoke(converter.ToByteId(SelfHolder049.Apply(map))));
            Marker003.Invoke(ref result.m_vm, 11, InstanceHolder0735.Invoke(converter.ToByteId(SelfHolder0822.Apply(map))));
            Marker003.Invoke(ref result.m_vm, 12, InstanceHolder0735.Invoke(converter.ToByteId(SelfHolder104.Apply(map))));
            Marker003.Invoke(ref result.m_vm, 13, InstanceHolder0735.Invoke(converter.ToByteId(Marker121.Apply(map))));
            Marker003.Invoke(ref result.m_vm, 14, InstanceHolder0735.Invoke(converter.ToByteId(ValueHolder124.Apply(map))));
            Marker003.Invoke(ref result.m_vm, 15, InstanceHolder0735.Invoke(converter.ToByteId(NotifierMarker.Apply(map))));
            // The struct is returned by value, so the caller gets its own copy.
            return result;
        }
    }
}
