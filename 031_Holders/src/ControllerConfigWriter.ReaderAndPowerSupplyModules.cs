/*
 * Turns reader-module and power-supply-module entities into byte-serialized controller write
 * requests, and rebuilds a power supply module from bytes read back. Each write method follows the
 * same path. It reads the entity through EntityReader from the shared converter and creates a
 * default job. It fills a default program struct for that entity, serializes the struct into the
 * request and queues the request on the converter. ReadPowerSupplyModule runs the opposite way: it
 * deserializes a PM_MODP_T and copies its fields onto a found or new PowerSupplyModule. It then
 * adds that module to the caller's object list.
 */
using System.Collections.Generic;
using System.Text;

using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        void WriteReaderModule()
        {
            // The cast throws InvalidCastException if the converter's current entity is not a
            // ReaderModule.
            ReaderModule readerModule = (ReaderModule)EntityReader.Invoke(this.converter);

            ControllerWriteRequest request = CreateDefaultJob();
            // Fields not assigned below keep whatever CreateDefault set for this entity.
            var program = this.CreateDefault<TR_MODP_T>((ControllerEntity)readerModule);

            program.m_np = BuildModuleProgram(readerModule);

            // These four values all go into the same m_gpg field, which is passed by ref so each
            // Apply updates the program's copy in place.
            InstanceHolder0646.Apply(ref program.m_gpg, SingletonHolder136.Invoke(readerModule));
            StaticHolder0803.Apply(ref program.m_gpg, Holder064.Invoke(readerModule));
            SelfHolder32.Apply(ref program.m_gpg, CedarJunction.Invoke(readerModule));
            InstanceHolder1233.Apply(ref program.m_gpg, Sentinel0502.Invoke(readerModule));

            // All six option values are applied by ref into the one m_osdp_reader_common.m_options
            // field; the crypt mode goes through ConvertEnumStrict first.
            GladeAnchor.Apply(ref program.m_osdp_reader_common.m_options, Holder101.Invoke(readerModule));
            SingletonHolder493.Apply(ref program.m_osdp_reader_common.m_options, OsdpAutoEnrollHolder.Invoke(readerModule));
            SelfHolder1092.Apply(ref program.m_osdp_reader_common.m_options, SelfHolder002.Invoke(readerModule));
            SharedSingletonHolder131.Apply(ref program.m_osdp_reader_common.m_options, Marker146.Invoke(readerModule));
            Sentinel0772.Apply(ref program.m_osdp_reader_common.m_options, SingletonHolder1305.Invoke(readerModule));
            SelfHolder1212.Apply(ref program.m_osdp_reader_common.m_options, EnumMapper.ConvertEnumStrict<OSDP_CRYPT_MODE_T>(InstanceHolder02010.Invoke(readerModule)));

            program.m_serial_reader_port = ToRs232Parameters(Sentinel0963.Invoke(readerModule));

            program.m_door_map = this.ReadDoorMap<DOOR_DEVICE_MAP_T_modprog__COMPLEXARRAY_2>(readerModule);
            program.m_reader_map = this.ReadReaderMap<READER_DEVICE_MAP_T_modprog__COMPLEXARRAY_4>(readerModule);

            // The loop bound comes from m_offline_flags itself and is re-evaluated each pass.
            // Property names join resource string 10908, the 1-based slot number and a suffix. For
            // i = 0 the number is 1.
            for (int i = 0; i < SelfHolder009.Apply(ref program.m_offline_flags); i++)
            {
                ACCESS_OFFLINE_FLAGS_T access_offline_flags_t = new ACCESS_OFFLINE_FLAGS_T();

                int number = i + 1;
                SingletonHolder0262.Apply(ref access_offline_flags_t, PropertyUtil.GetDynamic<bool>(readerModule, SelfHolder144.Apply(ResourceStrings.GetString(10908), Sentinel1062.Apply(ref number), ResourceStrings.GetString(10917))));
                // number is reset because it is passed by ref to Sentinel1062, so the first call
                // may have changed it.
                number = i + 1;
                InstanceHolder0284.Apply(ref access_offline_flags_t, PropertyUtil.GetDynamic<bool>(readerModule, SelfHolder144.Apply(ResourceStrings.GetString(10908), Sentinel1062.Apply(ref number), ResourceStrings.GetString(10966))));
                SingletonHolder1162.Apply(ref program.m_offline_flags, i, access_offline_flags_t);
            }

            // Reader and door counts and collections are read through this interface view of the
            // same module.
            IDoorAccessModule doorModule = readerModule;

            for (int i = 0; i < InstanceHolder09010.Invoke(doorModule); i++)
            {
                // Each reader yields two structs, stored at the same index i in m_rdr and
                // m_ext_reader_prog.
                BuildReaderProgram(InstanceHolder0517.Invoke(ReaderCollection.Invoke(doorModule), i), out RDR_T rdr_t, out EXT_READER_PROG_T ext_reader_prog_t);

                InstanceHolder1269.Apply(ref program.m_rdr, i, rdr_t);
                Holder034.Apply(ref program.m_ext_reader_prog, i, ext_reader_prog_t);

                // Only readers 0 and 1 are also copied into m_rdr_OBSOLETE_V3_3_1.
                if (i < 2)
                    InstanceHolder0982.Apply(ref program.m_rdr_OBSOLETE_V3_3_1, i, rdr_t);
            }

            for (int i = 0; i < StaticHolder125.Invoke(doorModule); i++)
            {
                // Door i is built from item i of two separate collections on the module.
                Sentinel0233.Apply(ref program.m_door_prog, i, BuildDoorProgram(InstanceHolder044.Invoke(SingletonHolder582.Invoke(doorModule), i), SingletonHolder27.Invoke(SelfHolder136.Invoke(doorModule), i)));
            }

            // One default LIFTP_FLAGS_T value is created once and assigned to every lift slot.
            var liftFlags = new LIFTP_FLAGS_T();

            for (int i = 0; i < Holder049.Apply(ref program.m_lift_prog); i++)
            {
                LIFT_PROG_T liftProgram = new LIFT_PROG_T();

                int number = i + 1;
                // The lift property name is resource string 10470 plus the 1-based slot number,
                // and the resolved entity is converted to a byte id.
                liftProgram.m_lift = LiftIdHolder.Apply(this.converter.ToByteId(PropertyUtil.GetDynamic<ControllerEntity>(readerModule, SingletonHolder0342.Apply(ResourceStrings.GetString(10470), Sentinel1062.Apply(ref number)))));
                liftProgram.m_lpg = liftFlags;

                LiftProgramSlot.Apply(ref program.m_lift_prog, i, liftProgram);
            }
            program.m_bup_mode = this.converter.GetEnumValue<RDR_BMODE_T>(BackupModeHolder.Invoke(readerModule));
            program.m_card_cache_time = this.converter.GetEnumValue<CACHE_TIME_T>(SingletonHolder097.Invoke(readerModule));
            program.m_button_cache_time = this.converter.GetEnumValue<CACHE_TIME_T>(SelfHolder135.Invoke(readerModule));

            InstanceHolder0814.Apply(ref program.m_random_flags, InstanceHolder1056.Invoke(readerModule));

            // The explicit byte cast keeps only the low 8 bits of the global number, so 300 would
            // be stored as 44.
            program.m_bank_eol = Sentinel1453.Apply((byte)this.converter.GetGlobalEntityNumber(StaticHolder025.Invoke(readerModule)));

            // All field assignments must come before this call, because the request carries the
            // serialized bytes rather than program.
            InstanceHolder1355.Invoke(request, CommonCodebase.ToBytes<TR_MODP_T>(program));
            this.converter.AddPendingItem(request);
        }

        /// <summary>
        /// Deserializes from offset 0 of the source bytes. FindOrCreate reuses an existing module
        /// for this source or makes one. The only value returned is Success.
        /// </summary>
        SyncResult ReadPowerSupplyModule(ControllerWriteBase source, List<DBObject> objects)
        {
            PM_MODP_T program = CommonCodebase.FromBytes<PM_MODP_T>(Sentinel0362.Invoke(source), 0);
            var module = this.FindOrCreate<PowerSupplyModule>(source);

            ApplyLanModuleSettings(program.m_np, module);

            // m_ref is passed by ref to two different Apply calls, each extracting a separate
            // value for the module.
            ProtectedSingleton080.Invoke(module, SelfHolder0232.Apply(ref program.m_ref));
            SingletonHolder0642.Invoke(module, InstanceHolder0065.Apply(ref program.m_ref));
            InstanceHolder0147.Invoke(module, program.m_num_slaves);
            ProtectedSingleton118.Invoke(module, Holder084.Apply(program.m_bati));
            DetectorInputHolder.Invoke(module, Holder084.Apply(program.m_deti));
            StaticSelfHolder124.Invoke(module, program.m_auxi);

            // The module is added to the caller's list whether it was found or newly created.
            SingletonHolder993.Invoke(objects, module);
            return SyncResult.Success;
        }

        /// <summary>
        /// Writes the same fields that ReadPowerSupplyModule reads, starting from the entity's
        /// defaults and the shared module program.
        /// </summary>
        void WritePowerSupplyModule()
        {
            PowerSupplyModule module = (PowerSupplyModule)EntityReader.Invoke(this.converter);

            ControllerWriteRequest request = CreateDefaultJob();
            var program = this.CreateDefault<PM_MODP_T>((ControllerEntity)module);

            program.m_np = BuildModuleProgram(module);
            SingletonHolder632.Apply(ref program.m_ref, ReferenceHolder.Invoke(module));
            ReferenceSlotHolder.Apply(ref program.m_ref, SelfHolder1303.Invoke(module));
            program.m_num_slaves = InstanceHolder063.Invoke(module);
            program.m_bati = SelfHolder97.Apply(ValueHolder012.Invoke(module));
            program.m_deti = SelfHolder97.Apply(InstanceHolder30.Invoke(module));
            program.m_auxi = SelfHolder102.Invoke(module);

            InstanceHolder1355.Invoke(request, CommonCodebase.ToBytes<PM_MODP_T>(program));
            this.converter.AddPendingItem(request);
        }
    }
}
