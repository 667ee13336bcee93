/*
 * Converts air-conditioner and LCD-message records between controller byte blobs and database
 * entities, in both directions. Each import decodes the request bytes from offset 0 into a fixed
 * struct (AIRCONP_T or LCDMSGP_T), finds or creates the matching entity, copies fields onto it,
 * appends it to the results list and returns success. Each export reads the current entity from
 * the converter, builds a default job and struct, fills the struct from the entity, stores the
 * serialized struct on the job and queues the job with the converter. Names are cut to 32
 * characters in both directions.
 */
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Builds or updates an AirConditioner from the request bytes; it is never reported as
        /// failed here, since every path returns SyncResult.Success.
        /// </summary>
        private SyncResult ImportAirConditioner(ControllerWriteBase request, List<DBObject> results)
        {
            // The lookup carries this writer and the request, so its GetInput and GetAuxiliary can
            // be used below as plain selectors over the struct's zone arrays.
            var lookup = new InputAuxLookup();
            lookup.Owner = this;
            lookup.Remote = request;
            var config = CommonCodebase.FromBytes<AIRCONP_T>(Sentinel0362.Invoke(lookup.Remote), 0);
            var airConditioner = this.FindOrCreate<AirConditioner>(lookup.Remote);
            SetTruncatedName(airConditioner, InstanceHolder1367.Apply(ref config), 32u);
            // Zone ids become inputs, and only those that pass the presence check are merged into
            // the entity's current list, so missing slots are dropped instead of being stored as
            // empty links.
            var zoneInputs = config.m_zone_sense.Select(lookup.GetInput);
            ZoneSenseSetter.Invoke(airConditioner, this.MergeEntities(Sentinel0373.Invoke(airConditioner), zoneInputs.Where(DelegateCache.Instance.IsInputPresent)));
            var zoneDampers = config.m_zone_damper.Select(lookup.GetAuxiliary);
            ZoneDamperSetter.Invoke(airConditioner, this.MergeEntities(SelfHolder125.Invoke(airConditioner), zoneDampers.Where(DelegateCache.Instance.IsAuxiliaryPresent)));
            // The six single auxiliary outputs are each built by the converter from their struct
            // field, all using the same value taken from the request.
            SelfHolder1433.Invoke(airConditioner, converter.CreateEntity<AUX_T, Auxiliary>(InstanceHolder0772.Invoke(lookup.Remote), config.m_ac_compressor));
            InstanceHolder1126.Invoke(airConditioner, converter.CreateEntity<AUX_T, Auxiliary>(InstanceHolder0772.Invoke(lookup.Remote), config.m_ac_reverse));
            SelfHolder0612.Invoke(airConditioner, converter.CreateEntity<AUX_T, Auxiliary>(InstanceHolder0772.Invoke(lookup.Remote), config.m_ac_fan));
            ValueHolder043.Invoke(airConditioner, converter.CreateEntity<AUX_T, Auxiliary>(InstanceHolder0772.Invoke(lookup.Remote), config.m_fresh_damper));
            InstanceHolder00510.Invoke(airConditioner, converter.CreateEntity<AUX_T, Auxiliary>(InstanceHolder0772.Invoke(lookup.Remote), config.m_bypass_damper));
            Marker053.Invoke(airConditioner, converter.CreateEntity<AUX_T, Auxiliary>(InstanceHolder0772.Invoke(lookup.Remote), config.m_compressor2));
            Holder082.Invoke(airConditioner, Sentinel0542.Apply(ref config.m_min_compressor_on_100ms));
            SelfHolder091.Invoke(airConditioner, Sentinel0542.Apply(ref config.m_min_compressor_off_100ms));
            Sentinel0083.Invoke(airConditioner, Sentinel0542.Apply(ref config.m_damper_operate_time_100ms));
            SingletonHolder513.Invoke(airConditioner, config.m_return_zone);
            InstanceHolder10810.Invoke(airConditioner, config.m_min_zones_for_bypass);
            // The stored deadband is the struct's raw value after two conversion steps, the second
            // of which takes 10m.
            InstanceHolder05510.Invoke(airConditioner, StaticSelfHolder012.Apply(StaticSelfHolder143.Apply(config.m_deadband), 10m));
            SingletonHolder993.Invoke(results, airConditioner);
            return SyncResult.Success;
        }

        /// <summary>
        /// Writes the converter's current AirConditioner back into an AIRCONP_T struct and queues
        /// it as a pending job.
        /// </summary>
        private void ExportAirConditioner()
        {
            var airConditioner = (AirConditioner) EntityReader.Invoke(converter);
            var job = CreateDefaultJob();
            var config = this.CreateDefault<AIRCONP_T>(airConditioner);

            EmberAnchor.Apply(ref config, GetTruncatedName(airConditioner, 32u));
            // Both zone arrays are reset, so any slot the loops below do not fill stays at its
            // default rather than keeping what CreateDefault put there.
            config.m_zone_sense = default(ENTITY_T_dbstruc__COMPLEXARRAY_8);
            config.m_zone_damper = default(AUX_T_dbstruc__COMPLEXARRAY_8);
            // Starting at -1 means the first non-null entry goes to slot 0, and null entries use
            // no slot; for inputs [a, null, b], a goes to slot 0 and b to slot 1.
            var zoneIndex = -1;
            foreach (var input in Sentinel0373.Invoke(airConditioner))
            {
                if (input == null)
                    continue;
                zoneIndex++;
                // The test uses >, so the returned value is the highest slot that gets written;
                // each entry past it is dropped with its own warning, and the loop keeps going.
                if (zoneIndex > InstanceHolder0725.Apply(ref config.m_zone_sense))
                {
                    var message = SingletonHolder1010.Apply(ResourceStrings.GetString(7638), new object[] { StringBuilderReader.Invoke(EntityReferenceAccessor.Invoke(job)), ControllerNameSource.Invoke(InstanceHolder0772.Invoke(job)), zoneIndex, ControllerNameSource.Invoke(input) });
                    ReportAlert(ErrorType.Warning, message);
                }
                else
                {
                    ZoneSenseItemSetter.Apply(ref config.m_zone_sense, zoneIndex, converter.GetEntityType(input));
                }
            }
            // Dampers follow the same packing and overflow rules as zone inputs, with their own
            // warning text.
            var damperIndex = -1;
            foreach (var auxiliary in SelfHolder125.Invoke(airConditioner))
            {
                if (auxiliary == null)
                    continue;
                damperIndex++;
                if (damperIndex > InstanceHolder131.Apply(ref config.m_zone_damper))
                {
                    var message = SingletonHolder1010.Apply(ResourceStrings.GetString(7852), new object[] { StringBuilderReader.Invoke(EntityReferenceAccessor.Invoke(job)), ControllerNameSource.Invoke(InstanceHolder0772.Invoke(job)), damperIndex, ControllerNameSource.Invoke(auxiliary) });
                    ReportAlert(ErrorType.Warning, message);
                }
                else
                {
                    InstanceHolder0592.Apply(ref config.m_zone_damper, damperIndex, converter.ConvertEntity<AUX_T, Auxiliary>(auxiliary));
                }
            }
            config.m_ac_compressor = converter.ConvertEntity<AUX_T, Auxiliary>(InstanceHolder0268.Invoke(airConditioner));
            config.m_ac_reverse = converter.ConvertEntity<AUX_T, Auxiliary>(InstanceHolder0717.Invoke(airConditioner));
            config.m_ac_fan = converter.ConvertEntity<AUX_T, Auxiliary>(InstanceHolder0304.Invoke(airConditioner));
            config.m_fresh_damper = converter.ConvertEntity<AUX_T, Auxiliary>(InstanceHolder0192.Invoke(airConditioner));
            config.m_bypass_damper = converter.ConvertEntity<AUX_T, Auxiliary>(Holder113.Invoke(airConditioner));
            config.m_compressor2 = converter.ConvertEntity<AUX_T, Auxiliary>(SelfHolder85.Invoke(airConditioner));
            SingletonHolder1352.Apply(ref config.m_min_compressor_on_100ms, StaticSelfHolder145.Invoke(airConditioner));
            SingletonHolder1352.Apply(ref config.m_min_compressor_off_100ms, Sentinel0843.Invoke(airConditioner));
            SingletonHolder1352.Apply(ref config.m_damper_operate_time_100ms, SingletonHolder1095.Invoke(airConditioner));
            config.m_return_zone = LinkStamp.Invoke(airConditioner);
            config.m_min_zones_for_bypass = InstanceHolder14210.Invoke(airConditioner);
            // The entity's deadband is combined with 10m, 255m and decimal.Zero before being
            // narrowed into the struct field.
            config.m_deadband = SingletonHolder0502.Apply(SingletonHolder1023.Apply(decimal.Zero, Sentinel1063.Apply(255m, SingletonHolder092.Apply(GarnetLantern.Invoke(airConditioner), 10m))));
            // The job only holds the serialized struct here; it is handed to the converter's
            // pending items, not written directly.
            InstanceHolder1355.Invoke(job, CommonCodebase.ToBytes(config));
            converter.AddPendingItem(job);
        }

        /// <summary>
        /// Builds or updates an LCDMessage from the request bytes; 0x20 is the same 32-character
        /// name limit used elsewhere.
        /// </summary>
        private SyncResult ImportLcdMessage(ControllerWriteBase request, List<DBObject> results)
        {
            var config = CommonCodebase.FromBytes<LCDMSGP_T>(Sentinel0362.Invoke(request), 0);
            var message = this.FindOrCreate<LCDMessage>(request);
            SetTruncatedName(message, InstanceHolder0535.Apply(ref config), 0x20u);

            StaticHolder047.Invoke(message, AmberTrellis.Apply(ref config));
            // The linked entity is created from m_entity, and a second value read from the same
            // m_entity field is stored on the message separately.
            ProtectedSingleton024.Invoke(message, converter.CreateEntity(InstanceHolder0772.Invoke(request), config.m_entity));
            InstanceHolder0916.Invoke(
                message, InstanceHolder0262.Apply(ref config.m_entity));
            SingletonHolder993.Invoke(results, message);
            return SyncResult.Success;
        }

        /// <summary>
        /// Writes the converter's current LCDMessage into an LCDMSGP_T struct and queues it as a
        /// pending job.
        /// </summary>
        private void ExportLcdMessage()
        {
            var message = (LCDMessage) EntityReader.Invoke(converter);

            var job = CreateDefaultJob();
            var config = this.CreateDefault<LCDMSGP_T>(message);

            SharedSingletonHolder129.Apply(ref config, GetTruncatedName(message, 32u));

            InstanceHolder0067.Apply(ref config, InstanceHolder0988.Invoke(message));
            // The linked entity is saved before its type is written into m_entity, and a resource
            // message is passed along with it.
            SaveForeignEntity(LinkedEntityGetter.Invoke(message), message, ResourceStrings.GetString(8042));
            config.m_entity = converter.GetEntityType(LinkedEntityGetter.Invoke(message));

            // This has to come after m_entity is assigned; the whole-field assignment above would
            // otherwise overwrite the value written here.
            InstanceHolder142.Apply(ref config.m_entity, InstanceHolder0352.Invoke(message));

            InstanceHolder1355.Invoke(job, CommonCodebase.ToBytes(config));
            converter.AddPendingItem(job);
        }

    }
}
