/*
 * Translates module configuration between controller byte records and database entities for
 * intelligent reader modules and virtual modules. Each load method reads the job's Data from
 * offset 0 into a program struct, copies its settings onto the entity returned by FindOrCreate,
 * adds that entity to rootObjectList and returns Success. Each save method takes the current
 * entity from the converter, starts from a default job and a default struct built from that
 * entity, fills the struct, serializes it into the job and queues the job as a pending item.
 * Reader modules carry LAN, EOL, RS-232, cache, GPG, OSDP, reader, door, offline and lift
 * settings; virtual modules carry only LAN settings.
 */
namespace Holders
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Remoting;
    using IXLAVO.Integriti.Common;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.IntegritiPlatformDefinitions;
    using IXLAVO.Integriti.WELLEVIO;
    using IXLAVO.ORM;
    using IXLAVO.Util;

    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// The loops below read their counts from the decoded struct, so the record decides how
        /// many readers, door programs, offline flags and lift programs are applied. The method
        /// returns Success whenever it runs to the end.
        /// </summary>
        private ControllerConfigWriter.SyncResult LoadReaderModule(ControllerWriteBase fr_mod, List<DBObject> rootObjectList)
        {
            var pmod = CommonCodebase.FromBytes<FR_MODP_T>(fr_mod.Data, 0);

            // The settings that follow are assigned onto this entity, so values from the record
            // replace what the entity held before.
            var iModule = this.FindOrCreate<IntelligentReaderModule>(fr_mod);
            ApplyLanModuleSettings(pmod.m_np, iModule);

            // The EOL bank is resolved through the converter as a global entity rather than a
            // controller-scoped one.
            iModule.EOLRange1 = converter.CreateGlobalEntity<EndOfLine>(BankEolHolder.Apply(pmod.m_bank_eol));
            iModule.RfDevice = ApplyRs232Settings(pmod.m_rfdevice, StaticHolder0782.Invoke(iModule));
            iModule.SerialReader = ApplyRs232Settings(pmod.m_serial_reader_port, Sentinel1172.Invoke(iModule));

            iModule.CardCacheTime = converter.GetEnumValue<Reader.CacheTime>(pmod.m_card_cache_time);
            iModule.ButtonCacheTime = converter.GetEnumValue<Reader.CacheTime>(pmod.m_button_cache_time);

            iModule.GPG0Flags = InstanceHolder06.Apply(ref pmod.m_gpg);
            iModule.GPG1Flags = SelfHolder0152.Apply(ref pmod.m_gpg);
            iModule.GPG2Flags = InstanceHolder0412.Apply(ref pmod.m_gpg);
            iModule.GPG3Flags = InstanceHolder0714.Apply(ref pmod.m_gpg);

            iModule.OldReviewDownloadPaceTime = SingletonHolder0253.Apply(ref pmod.m_historic_pace);
            iModule.OSDPReaderOptions = ValueHolder020.Apply(ref pmod.m_osdp_reader_common.m_options);
            iModule.OSDPReader2PCOptions = SingletonHolder0372.Apply(ref pmod.m_osdp_reader_common.m_options);
            iModule.OSDPReaderGPOs = SelfHolder0902.Apply(ref pmod.m_osdp_reader_common.m_options);
            iModule.OSDPConfigMode = InstanceHolder322.Apply(ref pmod.m_osdp_reader_common.m_options);
            iModule.OSDPRetryConfig = SingletonHolder04.Apply(ref pmod.m_osdp_reader_common.m_options);
            iModule.OSDP_CryptMode = EnumMapper.ConvertEnumStrict<OSDPCryptMode>(Sentinel137.Apply(ref pmod.m_osdp_reader_common.m_options));

            // The same module seen through IDoorAccessModule, which supplies the reader and door
            // collections used by the loops below.
            IDoorAccessModule TheDAM = iModule;

            // For each reader index, the reader record, extended program and reader-map entry are
            // read at that same index. The three arrays are therefore paired position by position.
            for (var rdrNum = 0; rdrNum < InstanceHolder0466.Apply(ref pmod.m_rdr); rdrNum++)
            {
                var pController = InstanceHolder0772.Invoke(fr_mod);
                var prdr = Marker139.Apply(ref pmod.m_rdr, rdrNum);
                // Wrapped as a nullable value to match what BuildReader takes, although this path
                // always supplies one.
                var pextRdr = new EXT_READER_PROG_T?(InstanceHolder0408.Apply(ref pmod.m_ext_reader_prog, rdrNum));
                var prdrmap = InstanceHolder0867.Apply(ref pmod.m_reader_map, rdrNum);

                // The reader already stored at this index in the module's collection is handed to
                // BuildReader together with the decoded data.
                var oReader = this.BuildReader(pController, prdr, pextRdr, prdrmap.m_type, session, InstanceHolder0517.Invoke(ReaderCollection.Invoke(TheDAM), rdrNum));
                ProtectedSingleton059.Invoke(TheDAM, rdrNum, oReader);
            }

            for (var prgNum = 0; prgNum < DoorProgCountHolder.Apply(ref pmod.m_door_prog); prgNum++)
            {
                var doorProg = InstanceHolder0359.Apply(ref pmod.m_door_prog, prgNum);

                // The door is looked up on this job's controller by the door number narrowed to a
                // byte. It is then stored in the module's door slot for this program index.
                InstanceHolder57.Invoke(
                    TheDAM,
                    prgNum,
                    this.converter.CreateControllerEntity<Door>(
                        InstanceHolder0772.Invoke(fr_mod),
                        (byte)doorProg.m_door
                        ));

                // Door program flags are written onto the entry at the same index, after the door
                // itself has been assigned.
                var pDHO = InstanceHolder044.Invoke(SingletonHolder582.Invoke(TheDAM), prgNum);

                InstanceHolder04810.Invoke(pDHO, Sentinel1193.Apply(ref doorProg.m_dpg));
                InstanceHolder0118.Invoke(pDHO, InstanceHolder0475.Apply(ref doorProg.m_dpg));
            }

            for (var i = 0; i < SelfHolder021.Apply(ref pmod.m_offline_flags); i++)
            {
                var offlineFlags = SingletonHolder0482.Apply(ref pmod.m_offline_flags, i);
                // Property paths are 1-based, so index 0 sets "OfflineAccessFlags[1].Enabled".
                // SaveReaderModule reads back the same paths.
                SingletonHolder114.Apply(iModule, "OfflineAccessFlags[" + (i + 1) + "].Enabled", Sentinel1044.Apply(ref offlineFlags));
                SingletonHolder114.Apply(iModule, "OfflineAccessFlags[" + (i + 1) + "].OverridePIN", InstanceHolder138.Apply(ref offlineFlags));
            }

            for (var i = 0; i < DuneOrchard.Apply(ref pmod.m_lift_prog); i++)
            {
                var liftProg = Sentinel43.Apply(ref pmod.m_lift_prog, i);
                // The path uses the same 1-based prefix string that SaveReaderModule reads, so
                // lift entries stay aligned between load and save.
                SingletonHolder114.Apply(iModule, "LiftAccessFlags[" + (i + 1),
                    this.converter.CreateControllerEntity<LiftCar>(
                        InstanceHolder0772.Invoke(fr_mod),
                        (byte)liftProg.m_lift));
            }

            // Door and reader maps are applied after the per-index loops.
            WriteDoorMap(pmod.m_door_map, iModule);
            WriteReaderMap(pmod.m_reader_map, iModule);
            SingletonHolder993.Invoke(rootObjectList, iModule);
            return ControllerConfigWriter.SyncResult.Success;
        }

        private void SaveReaderModule()
        {
            // The cast requires the converter's current entity to be an IntelligentReaderModule;
            // any other type throws InvalidCastException.
            var module = (IntelligentReaderModule)EntityReader.Invoke(converter);
            var fr_mod = CreateDefaultJob();

            var pmod = this.CreateDefault<FR_MODP_T>((ControllerEntity)module);

            pmod.m_np = BuildModuleProgram(module);

            // The cast to byte keeps only the low 8 bits of the global number, so 300 would be
            // stored as 44.
            pmod.m_bank_eol = Sentinel1453.Apply((byte)converter.GetGlobalEntityNumber(SableGate.Invoke(module)));

            pmod.m_rfdevice = ToRs232Parameters(StaticHolder0782.Invoke(module));
            pmod.m_serial_reader_port = ToRs232Parameters(Sentinel1172.Invoke(module));
            pmod.m_door_map = this.ReadDoorMap<DOOR_DEVICE_MAP_T_modprog__COMPLEXARRAY_8>(module);
            pmod.m_reader_map = this.ReadReaderMap<READER_DEVICE_MAP_T_modprog__COMPLEXARRAY_16>(module);

            pmod.m_card_cache_time = converter.GetEnumValue<CACHE_TIME_T>(GarnetQuarry.Invoke(module));
            pmod.m_button_cache_time = converter.GetEnumValue<CACHE_TIME_T>(StaticHolder0082.Invoke(module));

            Singleton085.Apply(ref pmod.m_gpg, SelfHolder122.Invoke(module));
            SelfHolder1283.Apply(ref pmod.m_gpg, InstanceHolder14310.Invoke(module));
            InstanceHolder1018.Apply(ref pmod.m_gpg, InstanceHolder0972.Invoke(module));
            Gpg3FlagsHolder.Apply(ref pmod.m_gpg, InstanceHolder107.Invoke(module));

            var door_access_module = module;
            // The bound comes from the default struct's offline-flag array, not from the entity.
            // Every slot is written even if the entity defines fewer flags.
            for (var AccessOfflineSetting = 0; AccessOfflineSetting < SelfHolder021.Apply(ref pmod.m_offline_flags); AccessOfflineSetting++)
            {
                // A new element is created on each pass so that no values carry over from the
                // previous index.
                ACCESS_OFFLINE_FLAGS_T element = new ACCESS_OFFLINE_FLAGS_T();
                SingletonHolder0262.Apply(ref element, IXLAVO.Util.PropertyUtil.GetDynamic<bool>(
                    o: door_access_module,
                    name: "OfflineAccessFlags[" + (AccessOfflineSetting + 1) + "].Enabled"));

                InstanceHolder0284.Apply(ref element, IXLAVO.Util.PropertyUtil.GetDynamic<bool>(
                    o: door_access_module,
                    name: "OfflineAccessFlags[" + (AccessOfflineSetting + 1) + "].OverridePIN"));

                InstanceHolder0392.Apply(ref pmod.m_offline_flags, AccessOfflineSetting, element);
            }

            Marker081.Apply(ref pmod.m_historic_pace, InstanceHolder02910.Invoke(module));
            GladeAnchor.Apply(ref pmod.m_osdp_reader_common.m_options, SingletonHolder137.Invoke(module));
            SingletonHolder493.Apply(ref pmod.m_osdp_reader_common.m_options, ValueHolder112.Invoke(module));
            SelfHolder1092.Apply(ref pmod.m_osdp_reader_common.m_options, Sentinel27.Invoke(module));
            SharedSingletonHolder131.Apply(ref pmod.m_osdp_reader_common.m_options, StaticHolder057.Invoke(module));
            Sentinel0772.Apply(ref pmod.m_osdp_reader_common.m_options, Sentinel1283.Invoke(module));
            SelfHolder1212.Apply(ref pmod.m_osdp_reader_common.m_options, EnumMapper.ConvertEnumStrict<OSDP_CRYPT_MODE_T>(StaticHolder126.Invoke(module)));

            var TheDAM = module;

            // Unlike the load path, the reader and door counts here come from the entity's
            // collections. The RDR_T and extended program produced for index i are stored at the
            // same index i.
            for (var i = 0; i < InstanceHolder09010.Invoke(TheDAM); i++)
            {
                this.BuildReaderProgram(InstanceHolder0517.Invoke(ReaderCollection.Invoke(TheDAM), i), out RDR_T rdr, out EXT_READER_PROG_T ext_reader_prog);

                StaticSelfHolder050.Apply(ref pmod.m_rdr, i, rdr);
                Sentinel113.Apply(ref pmod.m_ext_reader_prog, i, ext_reader_prog);
            }

            for (var i = 0; i < StaticHolder125.Invoke(TheDAM); i++)
            {
                // Each door program pairs the entry at index i with the item at the same index in
                // a second per-module collection.
                SelfHolder133.Apply(ref pmod.m_door_prog, i, BuildDoorProgram(InstanceHolder044.Invoke(SingletonHolder582.Invoke(TheDAM), i), SingletonHolder27.Invoke(SelfHolder136.Invoke(TheDAM), i)));
            }

            // LiftFlags is never changed after this point, so every lift program is written with
            // default flags. Only the lift id is taken from the entity.
            LIFTP_FLAGS_T LiftFlags;
            LiftFlags = default(LIFTP_FLAGS_T);
            for (var i = 0; i < DuneOrchard.Apply(ref pmod.m_lift_prog); i++)
            {
                LIFT_PROG_T element;
                element = default(LIFT_PROG_T);

                element.m_lift = LiftIdHolder.Apply(converter.ToByteId(PropertyUtil.GetDynamic<ControllerEntity>(module, "LiftAccessFlags[" + (i + 1))));
                element.m_lpg = LiftFlags;

                SingletonHolder005.Apply(ref pmod.m_lift_prog, i, element);
            }

            // Serialization runs only after every field has been filled, and the bytes become the
            // job's data before the job is queued.
            InstanceHolder1355.Invoke(fr_mod, CommonCodebase.ToBytes<FR_MODP_T>(pmod));
            converter.AddPendingItem(fr_mod);
        }

        /// <summary>
        /// Only the LAN module settings are decoded and applied. The entity is then registered, and
        /// Success is always returned.
        /// </summary>
        private ControllerConfigWriter.SyncResult LoadVirtualModule(ControllerWriteBase vm_mod, List<DBObject> rootObjectList)
        {
            var pmod = CommonCodebase.FromBytes<VM_MODP_T>(vm_mod.Data, 0);

            var iModule = this.FindOrCreate<VirtualModule>(vm_mod);
            ApplyLanModuleSettings(pmod.m_np, iModule);

            SingletonHolder993.Invoke(rootObjectList, iModule);
            return ControllerConfigWriter.SyncResult.Success;
        }

        private void SaveVirtualModule()
        {
            // The converter's current entity must be a VirtualModule, otherwise the cast throws.
            var module = (VirtualModule)EntityReader.Invoke(converter);
            var vm_mod = CreateDefaultJob();

            var pmod = this.CreateDefault<VM_MODP_T>((ControllerEntity)module);

            // Apart from the defaults from CreateDefault, the module program is the only content
            // written for a virtual module.
            pmod.m_np = BuildModuleProgram(module);

            InstanceHolder1355.Invoke(vm_mod, CommonCodebase.ToBytes<VM_MODP_T>(pmod));
            converter.AddPendingItem(vm_mod);
        }
    }
}
