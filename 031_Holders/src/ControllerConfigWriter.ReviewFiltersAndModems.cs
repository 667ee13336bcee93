/*
 * Converts review filters and external modem settings between database objects and controller
 * platform structs in both directions, and writes intercom programming from a controller struct
 * into its database object. The methods that build a struct start from a zeroed value and fill
 * each field from values read off the object through delegate accessors. The methods that go the
 * other way reuse the passed-in object when it is not null and otherwise create one. Entity
 * references are resolved through the converter, using a value read from the write request. Enum
 * fields cross between the two sides through converter.GetEnumValue, and RS-232 settings go
 * through ToRs232Parameters and ApplyRs232Settings.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Five entity filters become address data through EntityAddressing.CreateAddress, while
        /// the comms task group and the review classification flags are packed by StateBitMapping
        /// into their struct fields.
        /// </summary>
        private IXLAVO.Integriti.IntegritiPlatformDefinitions.REVIEW_FILTER_T ConvertReviewFilter(IXLAVO.Integriti.DbObjects.CTReviewFilter filter)
        {
            IXLAVO.Integriti.IntegritiPlatformDefinitions.REVIEW_FILTER_T result;
            // Starting from default leaves every field that the steps below do not write at zero.
            result = default(IXLAVO.Integriti.IntegritiPlatformDefinitions.REVIEW_FILTER_T);
            result.m_entity_filter1 = EntityAddressing.CreateAddress(StaticHolder111.Invoke(filter)).EntityData;
            result.m_entity_filter2 = EntityAddressing.CreateAddress(InstanceHolder02810.Invoke(filter)).EntityData;
            result.m_entity_filter3 = EntityAddressing.CreateAddress(InstanceHolder1010.Invoke(filter)).EntityData;
            result.m_entity_filter4 = EntityAddressing.CreateAddress(Holder052.Invoke(filter)).EntityData;
            result.m_entity_filter5 = EntityAddressing.CreateAddress(SingletonHolder962.Invoke(filter)).EntityData;
            StateBitMapping.PackCommsTaskGroup(ref result.m_group, InstanceHolder03510.Invoke(filter));
            // All four Apply calls take result.m_type by reference and update that single field in
            // turn, in the order shown.
            InstanceHolder0126.Apply(ref result.m_type, converter.GetEnumValue<IXLAVO.Integriti.IntegritiPlatformDefinitions.RV_XMIT_INPUT_CHT_T>((System.Enum)TypeEnumReader.Invoke(filter)));
            StaticHolder133.Apply(ref result.m_type, TypeValueReader.Invoke(filter));
            InstanceHolder0046.Apply(ref result.m_type, StaticHolder0633.Invoke(filter));
            InstanceHolder1278.Apply(ref result.m_type, InstanceHolder0693.Invoke(filter));
            result.m_state = converter.GetEnumValue<IXLAVO.Integriti.IntegritiPlatformDefinitions.GLOBAL_STATES_T>((System.Enum)Marker138.Invoke(filter));
            result.m_rlevel = converter.GetEnumValue<IXLAVO.Integriti.IntegritiPlatformDefinitions.RLEVEL_T>((System.Enum)InstanceHolder1449.Invoke(filter));
            // Two flag values are written into the same m_flags.m_bits field, one after the other.
            StaticSelfHolder141.Apply(ref result.m_flags.m_bits, StaticHolder076.Invoke(filter));
            FlagsSetter.Apply(ref result.m_flags.m_bits, Sentinel0243.Invoke(filter));
            StateBitMapping.PackReviewClassificationFlags(ref result.m_event_filter, InstanceHolder0449.Invoke(filter));
            return result;
        }
        /// <summary>
        /// This overload is chosen when the struct is passed in, and it mirrors the struct-building
        /// overload field by field. Passing null for existing makes it create a new filter object.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.CTReviewFilter ConvertReviewFilter(IXLAVO.Integriti.IntegritiPlatformDefinitions.REVIEW_FILTER_T source, ControllerWriteBase request, IXLAVO.Integriti.DbObjects.CTReviewFilter existing)
        {
            var result = existing;
            // Casting to object makes this a plain reference check that ignores any == operator
            // the type may define.
            if ((object)existing == null)
            {
                result = InstanceHolder04910.Apply();
            }
            // Every entity filter is resolved with the same value read from the request, one call
            // for each of the five filter slots.
            HashSentinel.Invoke(result, converter.CreateEntity(InstanceHolder0772.Invoke(request), source.m_entity_filter1));
            InstanceHolder0516.Invoke(result, converter.CreateEntity(InstanceHolder0772.Invoke(request), source.m_entity_filter2));
            EntityFilterThreeSetter.Invoke(result, converter.CreateEntity(InstanceHolder0772.Invoke(request), source.m_entity_filter3));
            Sentinel047.Invoke(result, converter.CreateEntity(InstanceHolder0772.Invoke(request), source.m_entity_filter4));
            StaticHolder123.Invoke(result, converter.CreateEntity(InstanceHolder0772.Invoke(request), source.m_entity_filter5));
            // The group is unpacked into the object read from result rather than assigned, so that
            // object must already be reachable from result.
            StateBitMapping.UnpackCommsTaskGroup(InstanceHolder03510.Invoke(result), source.m_group);
            // source is the method's own copy of the struct, so handing its fields out by
            // reference cannot change the caller's value.
            CedarCache.Invoke(result, converter.GetEnumValue<IXLAVO.Integriti.DbObjects.ReviewInputChangeXmitFlags>((System.Enum)SingletonHolder1152.Apply(ref source.m_type)));
            InstanceHolder0928.Invoke(result, Marker144.Apply(ref source.m_type));
            InstanceHolder0388.Invoke(result, Sentinel1472.Apply(ref source.m_type));
            StaticSelfHolder021.Invoke(result, InstanceHolder002.Apply(ref source.m_type));
            InstanceHolder1315.Invoke(result, converter.GetEnumValue<IXLAVO.Integriti.DbObjects.GlobalState>((System.Enum)source.m_state));
            InstanceHolder1359.Invoke(result, converter.GetEnumValue<IXLAVO.Integriti.DbObjects.ReviewBase.Levels>((System.Enum)source.m_rlevel));
            // Both flag values are read from the same m_flags.m_bits field.
            ProtectedSingleton073.Invoke(result, SingletonHolder1263.Apply(ref source.m_flags.m_bits));
            StaticSelfHolder022.Invoke(result, ValueHolder037.Apply(ref source.m_flags.m_bits));
            StateBitMapping.UnpackReviewClassificationFlags(InstanceHolder0449.Invoke(result), source.m_event_filter);
            return result;
        }
        /// <summary>
        /// A null modem yields the all-zero struct with no number slots filled.
        /// </summary>
        private IXLAVO.Integriti.IntegritiPlatformDefinitions.EMODEMP_T ExtractModemSettings(IXLAVO.Integriti.DbObjects.EModem modem, string name)
        {
            IXLAVO.Integriti.IntegritiPlatformDefinitions.EMODEMP_T result;
            result = default(IXLAVO.Integriti.IntegritiPlatformDefinitions.EMODEMP_T);
            if ((object)modem == null)
            {
                return result;
            }
            // Slot 0 takes the primary number and slot 1 the secondary. A number that is null
            // leaves its slot zeroed.
            if ((object)SingletonHolder0163.Invoke(modem) != null)
            {
                SingletonHolder80.Apply(ref result.m_tel_num, 0, QPairConverter.ToQPairT(SingletonHolder0163.Invoke(modem)));
            }
            if ((object)StaticHolder0993.Invoke(modem) != null)
            {
                SingletonHolder80.Apply(ref result.m_tel_num, 1, QPairConverter.ToQPairT(StaticHolder0993.Invoke(modem)));
            }
            // Online time and attempt count are copied directly, while the RS-232 settings are
            // converted from the modem's own serial object.
            result.m_max_online_time = InstanceHolder0956.Invoke(modem);
            result.m_max_attempts = InstanceHolder0037.Invoke(modem);
            result.m_rs232 = ToRs232Parameters(InstanceHolder452.Invoke(modem));
            result.m_type = converter.GetEnumValue<IXLAVO.Integriti.IntegritiPlatformDefinitions.MDM_TYPE_T>((System.Enum)InstanceHolder0974.Invoke(modem));
            // This call receives the whole result struct by reference rather than a single field.
            InstanceHolder0989.Apply(ref result, InstanceHolder1083.Invoke(modem));
            return result;
        }
        /// <summary>
        /// Reverses ExtractModemSettings. When existing is null, a new modem object is created
        /// before the fields are applied.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.EModem ApplyModemSettings(IXLAVO.Integriti.IntegritiPlatformDefinitions.EMODEMP_T modemParameters, ControllerWriteBase request, string name, IXLAVO.Integriti.DbObjects.EModem existing)
        {
            // Both number slots are read before the modem is chosen, using the same indexes 0 and
            // 1 that ExtractModemSettings writes.
            IXLAVO.Integriti.IntegritiPlatformDefinitions.QPAIR_T primaryNumber = InstanceHolder0684.Apply(ref modemParameters.m_tel_num, 0);
            IXLAVO.Integriti.IntegritiPlatformDefinitions.QPAIR_T secondaryNumber = InstanceHolder0684.Apply(ref modemParameters.m_tel_num, 1);
            var modem = existing;
            if ((object)existing == null)
            {
                modem = SingletonHolder1432.Apply();
            }
            // Each number is built from its slot together with the pair the modem currently holds,
            // which for a newly created modem is whatever it starts with.
            InstanceHolder1095.Invoke(modem, QPairConverter.BuildQPair<IXLAVO.Integriti.DbObjects.TelephoneQPair>(InstanceHolder0772.Invoke(request), primaryNumber, converter, SingletonHolder0163.Invoke(modem)));
            InstanceHolder03410.Invoke(modem, QPairConverter.BuildQPair<IXLAVO.Integriti.DbObjects.TelephoneQPair>(InstanceHolder0772.Invoke(request), secondaryNumber, converter, StaticHolder0993.Invoke(modem)));
            VectorTag.Invoke(modem, modemParameters.m_max_online_time);
            InstanceHolder108.Invoke(modem, modemParameters.m_max_attempts);
            // The RS-232 struct is applied onto the modem's current serial settings object, and
            // the returned value is stored back on the modem.
            InstanceHolder13210.Invoke(modem, ApplyRs232Settings(modemParameters.m_rs232, InstanceHolder452.Invoke(modem)));
            SelfHolder0692.Invoke(modem, converter.GetEnumValue<IXLAVO.Integriti.DbObjects.ExternalModemType>((System.Enum)modemParameters.m_type));
            SingletonHolder1242.Invoke(modem, InstanceHolder0136.Apply(ref modemParameters));
            return modem;
        }
        /// <summary>
        /// Copies the intercom struct into programming. The existing lift-door mappings are
        /// replaced by 32 new ones built from the struct's door, lift and slot arrays.
        /// </summary>
        private void ApplyIntercomSettings(ref IXLAVO.Integriti.IntegritiPlatformDefinitions.CT_ICOMP_T intercom, IXLAVO.Integriti.DbObjects.IntercomCTProgramming programming, ControllerWriteBase request)
        {
            StaticHolder1442.Invoke(programming, ApplyRs232Settings(intercom.m_rs232, InstanceHolder0872.Invoke(programming)));
            InstanceHolder0104.Invoke(programming, converter.GetEnumValue<IXLAVO.Integriti.DbObjects.CommsTask.IntercomType>((System.Enum)intercom.m_icom_type));
            IntercomDoorTimeWriter.Invoke(programming, SingletonHolder019.Apply(ref intercom.m_door_time));
            InstanceHolder1293.Invoke(programming, Sentinel0962.Apply(ref intercom.m_floor_time));
            Sentinel1072.Invoke(programming, SingletonHolder019.Apply(ref intercom.m_heartbeat_timeout));
            // Reads 32 values starting at position 0, and mapping number n takes the value at
            // index n - 1.
            ushort[] slotValues = Singleton038.Apply(ref intercom, 0, 32);
            var mappings = InstanceHolder21.Invoke(programming);
            // The predicate is created once and stored in a static field, so later calls reuse the
            // same delegate.
            System.Predicate<IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping> predicate = DelegateCache.AlwaysTrueIntercomMapping;
            if (predicate == null)
            {
                predicate = DelegateCache.AlwaysTrueIntercomMapping = DelegateCache.Instance.AcceptIntercomLiftDoor;
            }
            // Mappings that the predicate accepts are removed before any new ones are added, so
            // they do not pile up across repeated writes.
            int removed = SingletonHolder872.Invoke(mappings, predicate);
            // A byte counter is enough here because it only runs from 0 to 31. Mappings are
            // numbered from 1, so index 0 becomes mapping 1 and index 31 becomes mapping 32.
            for (byte index = 0; index < 32; index++)
            {
                var mapping = InstanceHolder1149.Apply();
                SingletonHolder141.Invoke(mapping, (byte)(index + 1));
                // The door and the four lift cars are each taken from position index of their own
                // array in the struct.
                SingletonHolder120.Invoke(mapping, converter.CreateControllerEntity<IXLAVO.Integriti.DbObjects.Door>(InstanceHolder0772.Invoke(request), SingletonHolder0510.Apply(BasaltIsland.Apply(ref intercom.m_doors, index))));
                Sentinel1253.Invoke(mapping, converter.CreateControllerEntity<IXLAVO.Integriti.DbObjects.LiftCar>(InstanceHolder0772.Invoke(request), InstanceHolder1343.Apply(InstanceHolder10910.Apply(ref intercom.m_lifts1, index))));
                SelfHolder1213.Invoke(mapping, converter.CreateControllerEntity<IXLAVO.Integriti.DbObjects.LiftCar>(InstanceHolder0772.Invoke(request), InstanceHolder1343.Apply(InstanceHolder10910.Apply(ref intercom.m_lifts2, index))));
                Sentinel0173.Invoke(mapping, converter.CreateControllerEntity<IXLAVO.Integriti.DbObjects.LiftCar>(InstanceHolder0772.Invoke(request), InstanceHolder1343.Apply(InstanceHolder10910.Apply(ref intercom.m_lifts3, index))));
                ValueHolder109.Invoke(mapping, converter.CreateControllerEntity<IXLAVO.Integriti.DbObjects.LiftCar>(InstanceHolder0772.Invoke(request), InstanceHolder1343.Apply(InstanceHolder10910.Apply(ref intercom.m_lifts4, index))));
                Marker022.Invoke(mapping, slotValues[index]);
                // The collection is read from programming again on each pass, and the new mapping
                // is added to it.
                KestrelToken.Invoke(InstanceHolder21.Invoke(programming), mapping);
            }
            // The intercom's online input is resolved last, as an Input entity, through the same
            // request value.
            SelfHolder060.Invoke(programming, converter.CreateEntity<IXLAVO.Integriti.IntegritiPlatformDefinitions.INPUT_T, IXLAVO.Integriti.DbObjects.Input>(InstanceHolder0772.Invoke(request), intercom.m_icom_online_input));
        }
    }
}
