/*
 * Builds two binary programs for a control module, a module program (CM_MODP_T) and a general
 * program (GPRGP_T), and queues each as a pending item on the shared converter. The module comes
 * from EntityReader.Invoke(converter), and nothing is written unless StaticHolder0223 returns 1
 * for it. Each block runs on its own condition: when the module is not owned by a ControllerActor,
 * or when its own per-block check is true. In each block a struct is filled field by field from
 * module getters and helper conversions, then serialized with CommonCodebase.ToBytes, attached to
 * a packet and passed to converter.AddPendingItem. The general block can also write default months
 * back onto the module.
 */
using System;
using System.Text;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Util;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        private void PushControllerSettings()
        {
            // The cast throws InvalidCastException if EntityReader yields some other entity type,
            // so the rest of the method can assume a ControlModule.
            ControlModule module = (ControlModule)EntityReader.Invoke(converter);
            // Any result other than 1 ends the method before either packet is built or queued.
            if (StaticHolder0223.Invoke(module) != 1)
            {
                return;
            }

            // Ownership counts as the controller's when Holder027 returns null or a
            // ControllerActor. Any other owner makes both blocks below run regardless of their
            // individual checks.
            bool ownedByController = Holder027.Invoke(module) == null || Holder027.Invoke(module) is ControllerActor;

            if (!ownedByController || StaticHolder0333.Invoke(module))
            {
                // The packet is created empty here and only receives its payload at the end of the
                // block, after every field of moduleProgram is set.
                var modulePacket = CreateDefaultJob();
                CM_MODP_T moduleProgram = CreateDefault<CM_MODP_T>((ControllerEntity)module);
                moduleProgram.m_np = BuildModuleProgram(module);
                // The four m_bank_eol slots, indexes 0 to 3, each take a global entity number from
                // a different module getter. The explicit byte cast keeps only the value's low
                // eight bits, so a number of 300 would be stored as 44.
                StaticHolder0153.Apply(ref moduleProgram.m_bank_eol, 0, Sentinel1453.Apply((byte)converter.GetGlobalEntityNumber(Sentinel0922.Invoke(module))));
                StaticHolder0153.Apply(ref moduleProgram.m_bank_eol, 1, Sentinel1453.Apply((byte)converter.GetGlobalEntityNumber(StaticSelfHolder031.Invoke(module))));
                StaticHolder0153.Apply(ref moduleProgram.m_bank_eol, 2, Sentinel1453.Apply((byte)converter.GetGlobalEntityNumber(BankEolHolder3.Invoke(module))));
                StaticHolder0153.Apply(ref moduleProgram.m_bank_eol, 3, Sentinel1453.Apply((byte)converter.GetGlobalEntityNumber(StaticHolder049.Invoke(module))));
                // Each setter takes m_options by ref, so the options accumulate in the struct
                // field itself rather than in a copy.
                GladeAnchor.Apply(ref moduleProgram.m_osdp_reader_common.m_options, AmberQuarry.Invoke(module));
                SingletonHolder493.Apply(ref moduleProgram.m_osdp_reader_common.m_options, Sentinel109.Invoke(module));
                SelfHolder1092.Apply(ref moduleProgram.m_osdp_reader_common.m_options, InstanceHolder1387.Invoke(module));
                SharedSingletonHolder131.Apply(ref moduleProgram.m_osdp_reader_common.m_options, Sentinel066.Invoke(module));
                Sentinel0772.Apply(ref moduleProgram.m_osdp_reader_common.m_options, InstanceHolder0765.Invoke(module));
                // ConvertEnumStrict maps the module's enum onto the OSDP_CRYPT_MODE_T values
                // expected by the packet.
                SelfHolder1212.Apply(ref moduleProgram.m_osdp_reader_common.m_options, EnumMapper.ConvertEnumStrict<OSDP_CRYPT_MODE_T>((Enum)InstanceHolder06610.Invoke(module)));
                moduleProgram.m_engineer_on_site = converter.ConvertEntity<INPUT_T, Input>(StaticHolder012.Invoke(module));
                moduleProgram.m_door_map = ReadDoorMap<DOOR_DEVICE_MAP_T_modprog__COMPLEXARRAY_8>(module);
                moduleProgram.m_reader_map = ReadReaderMap<READER_DEVICE_MAP_T_modprog__COMPLEXARRAY_16>(module);

                // Reader and door counts and collections are read through the IDoorAccessModule
                // view of the same module object.
                IDoorAccessModule doorModule = module;
                // The same readerIndex picks the source reader and the slots in m_rdr and
                // m_ext_reader_prog, so both arrays stay aligned per reader.
                for (int readerIndex = 0; readerIndex < InstanceHolder09010.Invoke(doorModule); readerIndex++)
                {
                    RDR_T reader;
                    EXT_READER_PROG_T extendedReader;
                    // BuildReaderProgram fills both out values from one reader, which are then
                    // stored side by side.
                    BuildReaderProgram(InstanceHolder0517.Invoke(ReaderCollection.Invoke(doorModule), readerIndex), out reader, out extendedReader);
                    StaticSelfHolder050.Apply(ref moduleProgram.m_rdr, readerIndex, reader);
                    Sentinel113.Apply(ref moduleProgram.m_ext_reader_prog, readerIndex, extendedReader);
                }

                for (int doorIndex = 0; doorIndex < StaticHolder125.Invoke(doorModule); doorIndex++)
                {
                    // The door program combines entries at the same doorIndex from two separate
                    // module collections, so both collections must hold at least as many entries
                    // as the count.
                    SelfHolder133.Apply(ref moduleProgram.m_door_prog, doorIndex, BuildDoorProgram(InstanceHolder044.Invoke(SingletonHolder582.Invoke(doorModule), doorIndex), SingletonHolder27.Invoke(SelfHolder136.Invoke(doorModule), doorIndex)));
                }

                // liftFlags is never changed in the loop, so every lift entry gets the same
                // default flags.
                LIFTP_FLAGS_T liftFlags = default(LIFTP_FLAGS_T);
                // The loop bound comes from the lift array itself via DuneOrchard, not from the
                // module.
                for (int liftIndex = 0; liftIndex < DuneOrchard.Apply(ref moduleProgram.m_lift_prog); liftIndex++)
                {
                    LIFT_PROG_T liftProgram = default(LIFT_PROG_T);
                    // Lift numbering is one-based: liftIndex 0 gives liftNumber 1.
                    int liftNumber = liftIndex + 1;
                    // A property name is composed from resource string 10470 and liftNumber and
                    // read dynamically from the module. The result is reduced to a byte id before
                    // it is stored.
                    liftProgram.m_lift = LiftIdHolder.Apply(converter.ToByteId(PropertyUtil.GetDynamic<ControllerEntity>(module, SingletonHolder0342.Apply(ResourceStrings.GetString(10470), Sentinel1062.Apply(ref liftNumber)))));
                    liftProgram.m_lpg = liftFlags;
                    SingletonHolder005.Apply(ref moduleProgram.m_lift_prog, liftIndex, liftProgram);
                }

                moduleProgram.m_controller_id = Marker103.Invoke(module);
                moduleProgram.m_reporting_offset = StaticSelfHolder133.Invoke(module);
                moduleProgram.m_country = EnumMapper.ConvertEnumStrict<COUNTRY_T>((Enum)StaticHolder0342.Invoke(module));
                moduleProgram.m_salto_card_cache = Sentinel1244.Invoke(module);
                moduleProgram.m_rings_to_answer = SelfHolder23.Invoke(module);
                Marker081.Apply(ref moduleProgram.m_fax_bypass_time, SingletonHolder1073.Invoke(module));
                StaticSelfHolder079.Apply(ref moduleProgram.m_ring_cadence_time, StaticSelfHolder102.Invoke(module));
                // Two serial port settings are converted with the same ToRs232Parameters helper.
                moduleProgram.m_rfdevice = ToRs232Parameters(StaticHolder007.Invoke(module));
                moduleProgram.m_serial_reader_port = ToRs232Parameters(SingletonHolder332.Invoke(module));
                // The following setters write separate module values into the shared m_cm_flags
                // field by ref.
                InstanceHolder0079.Apply(ref moduleProgram.m_cm_flags, ValueHolder050.Invoke(module));
                CmFlagHolder2.Apply(ref moduleProgram.m_cm_flags, AmberJunction.Invoke(module));
                SingletonHolder1211.Apply(ref moduleProgram.m_cm_flags, Sentinel72.Invoke(module));
                SelfHolder044.Apply(ref moduleProgram.m_cm_flags, ValueHolder052.Invoke(module));
                Sentinel0952.Apply(ref moduleProgram.m_cm_flags, ValueHolder002.Invoke(module));
                StaticHolder0252.Apply(ref moduleProgram.m_cm_flags, SingletonHolder1243.Invoke(module));

                SiteKeyword siteKeyword = InstanceHolder1277.Invoke(module);
                // The flag defaults to true only when a site keyword exists and
                // InstanceHolder12210 returns more than 0. With no keyword it is false.
                bool siteKeywordFlag = siteKeyword != null && InstanceHolder12210.Apply(siteKeyword) > 0;
                // When ModuleFlagPolicy.UseModuleSetting is true, the module's own value replaces
                // the keyword-derived one. For example, a keyword giving 3 but a module value of
                // false ends up as false.
                if (ModuleFlagPolicy.UseModuleSetting())
                {
                    siteKeywordFlag = InstanceHolder10.Invoke(module);
                }
                Sentinel126.Apply(ref moduleProgram.m_cm_flags, siteKeywordFlag);

                // Serialization takes a snapshot of moduleProgram, so any field set after this
                // line would not reach the packet.
                InstanceHolder1355.Invoke(modulePacket, CommonCodebase.ToBytes<CM_MODP_T>(moduleProgram));
                converter.AddPendingItem(modulePacket);
            }

            // This block is independent of the first: a module can send the general program
            // without the module program, or the reverse.
            if (!ownedByController || Sentinel1143.Invoke(module))
            {
                // Unlike the module packet, this one comes from BuildModuleCommand.
                var generalPacket = BuildModuleCommand(module);
                GPRGP_T generalProgram = default(GPRGP_T);

                // A start month of None is replaced with January and written back onto the module.
                // The change therefore persists on the entity, not only in this packet.
                if (Holder028.Invoke(module) == MonthOfYear.None)
                {
                    InstanceHolder0587.Invoke(module, MonthOfYear.January);
                }
                // The end month gets the same default. Both writes happen before the months are
                // read into the daylight savings fields below, so GetEnumValue never receives
                // None.
                if (InstanceHolder1379.Invoke(module) == MonthOfYear.None)
                {
                    SingletonHolder0203.Invoke(module, MonthOfYear.January);
                }

                SharedSingletonHolder63.Apply(ref generalProgram.m_daylight_savings.m_delta, SingletonHolder111.Invoke(module));
                GarnetBeacon.Apply(ref generalProgram.m_daylight_savings.m_offset, ProtectedSingleton046.Invoke(module));
                generalProgram.m_daylight_savings.m_start_month = converter.GetEnumValue<RTC_MONTHS_T>((Enum)Holder028.Invoke(module));
                generalProgram.m_daylight_savings.m_end_month = converter.GetEnumValue<RTC_MONTHS_T>((Enum)InstanceHolder1379.Invoke(module));
                generalProgram.m_daylight_savings.m_start_sunday = converter.GetEnumValue<SUNDAY_T>((Enum)SelfHolder0642.Invoke(module));
                generalProgram.m_daylight_savings.m_end_sunday = converter.GetEnumValue<SUNDAY_T>((Enum)InstanceHolder03110.Invoke(module));
                generalProgram.m_btest_dow = converter.GetEnumValue<BT_DAY>((Enum)InstanceHolder09510.Invoke(module));
                generalProgram.m_btest_freq = ValueHolder108.Invoke(module);
                generalProgram.m_btest_failure_limit = InstanceHolder0294.Invoke(module);
                generalProgram.m_btest_hour = Holder051.Invoke(module);
                generalProgram.m_btest_minute = ValueHolder047.Invoke(module);
                generalProgram.m_time_adj = InstanceHolder18.Invoke(module);
                generalProgram.m_treport_report_hour = InstanceHolder1289.Invoke(module);

                // The day flags are assembled in a local struct and copied into m_treport_dow once
                // all eight setters have run.
                DAY_FLAGS_T reportDays = default(DAY_FLAGS_T);
                StaticSelfHolder098.Apply(ref reportDays, StaticHolder0933.Invoke(module));
                StaticSelfHolder144.Apply(ref reportDays, SelfHolder30.Invoke(module));
                InstanceHolder94.Apply(ref reportDays, InstanceHolder1164.Invoke(module));
                Sentinel0253.Apply(ref reportDays, InstanceHolder0024.Invoke(module));
                ReportDayHolder5.Apply(ref reportDays, SelfHolder50.Invoke(module));
                StaticHolder015.Apply(ref reportDays, StaticHolder0343.Invoke(module));
                StaticHolder030.Apply(ref reportDays, SingletonHolder0172.Invoke(module));
                ReportDayHolder8.Apply(ref reportDays, InstanceHolder1325.Invoke(module));
                generalProgram.m_treport_dow = reportDays;

                generalProgram.m_rdr_prog = converter.ConvertEntity<MODULE_T, LANModuleBase>(InstanceHolder05810.Invoke(module));
                // The getter's result is cast to LANModuleBase before conversion, so a value of
                // another type throws InvalidCastException here.
                generalProgram.m_rf_prog = converter.ConvertEntity<MODULE_T, LANModuleBase>((LANModuleBase)InstanceHolder412.Invoke(module));
                InstanceHolder0752.Apply(ref generalProgram.m_grf, InstanceHolder1249.Invoke(module));
                InstanceHolder01410.Apply(ref generalProgram.m_grf, SingletonHolder0532.Invoke(module));
                SingletonHolder0133.Apply(ref generalProgram.m_grf, ProtectedSingleton043.Invoke(module));
                Singleton001.Apply(ref generalProgram.m_grf, ValueHolder072.Invoke(module));
                InstanceHolder1319.Apply(ref generalProgram.m_grf, InstanceHolder0307.Invoke(module));
                SingletonHolder0842.Apply(ref generalProgram.m_grf, InstanceHolder1276.Invoke(module));
                InstanceHolder1329.Apply(ref generalProgram.m_grf, Holder094.Invoke(module));
                GeneralFlagHolder8.Apply(ref generalProgram.m_grf, StaticHolder0812.Invoke(module));
                SelfHolder0662.Apply(ref generalProgram.m_grf, StaticHolder0323.Invoke(module));
                InstanceHolder1057.Apply(ref generalProgram.m_grf, InstanceHolder0818.Invoke(module));
                generalProgram.m_ring_cadence = Sentinel0753.Invoke(module);
                GarnetBeacon.Apply(ref generalProgram.m_ac_holdoff_sec, InstanceHolder08610.Invoke(module));
                GarnetGable.Apply(ref generalProgram.m_default_btest_time_min, SingletonHolder1042.Invoke(module));
                SingletonHolder1352.Apply(ref generalProgram.m_warn_time_100ms, SingletonHolder70.Invoke(module));
                GarnetBeacon.Apply(ref generalProgram.m_dual_wait_sec, DualWaitHolder.Invoke(module));
                GarnetBeacon.Apply(ref generalProgram.m_three_badge_wait_sec, Sentinel0892.Invoke(module));
                GarnetBeacon.Apply(ref generalProgram.m_card_wait_sec, CardWaitHolder.Invoke(module));
                generalProgram.m_time_adj = Marker060.Invoke(module);
                generalProgram.m_current_rlevel = EnumMapper.ConvertEnumStrict<RLEVEL_T>((Enum)CurrentLevelHolder.Invoke(module));
                generalProgram.m_lan_fail_delay = LanFailDelayHolder.Invoke(module);
                Sentinel0332.Apply(ref generalProgram.m_clk_optns, InstanceHolder0757.Invoke(module));
                ClockOptionHolder2.Apply(ref generalProgram.m_clk_optns, CedarAnchor2.Invoke(module));
                SelfHolder0652.Apply(ref generalProgram.m_clk_optns, StaticHolder089.Invoke(module));
                // The default EOL stores only the low byte of the global entity number.
                generalProgram.m_default_eol = (byte)converter.GetGlobalEntityNumber(Marker009.Invoke(module));
                generalProgram.m_min_pin = InstanceHolder1306.Invoke(module);
                generalProgram.m_max_pin = InstanceHolder1168.Invoke(module);
                generalProgram.m_num_insight = SingletonHolder090.Invoke(module);

                // The peer address is stored as GetCrc of the module's address value.
                generalProgram.m_p2p_prog.m_ip_address = GetCrc(PeerAddressHolder.Invoke(module));
                generalProgram.m_p2p_prog.m_port_num = (ushort)StaticHolder1202.Invoke(module);
                ValueHolder091.Apply(ref generalProgram.m_p2p_prog.m_flags, FormCookie.Invoke(module));
                StaticHolder0103.Apply(ref generalProgram.m_p2p_prog.m_flags, Sentinel1022.Invoke(module));
                InstanceHolder1024.Apply(ref generalProgram.m_p2p_prog.m_flags, PeerFlagHolder3.Invoke(module));
                PeerFlagHolder4.Apply(ref generalProgram.m_p2p_prog.m_flags, InstanceHolder0086.Invoke(module));

                // A null source string becomes "" before encoding, so the key helpers never
                // receive null.
                byte[] peerKeySource = AccountKeyWriter.Apply(EmberKernel.Apply(InstanceHolder0292.Invoke(module) ?? ""));
                // The key buffer is a new 16-byte array, so any bytes the copy loop does not reach
                // stay zero.
                byte[] peerKey = new byte[16];
                // The copy bound is StaticHolder0183 applied to the source length and 16. The loop
                // indexes peerKeySource directly, so the bound must not exceed its length.
                for (int i = 0; i < StaticHolder0183.Apply(peerKeySource.Length, 16L); i++)
                {
                    peerKey[i] = peerKeySource[i];
                }
                // The finished 16-byte buffer is applied to the whole m_p2p_prog struct by ref.
                Singleton050.Apply(ref generalProgram.m_p2p_prog, peerKey);
                generalProgram.m_p2p_prog.m_time_delta = SelfHolder1333.Invoke(module);

                // The four TCP entries follow the same pattern: address through GetCrc, DNS record
                // from a byte-cast global entity number, then port.
                generalProgram.m_sky_prog.m_tcp1.m_address = GetCrc(InstanceHolder1102.Invoke(module));
                generalProgram.m_sky_prog.m_tcp1.m_dns_record = StaticHolder130.Apply((byte)converter.GetGlobalEntityNumber(Tcp1DnsHolder.Invoke(module)));
                generalProgram.m_sky_prog.m_tcp1.m_port = ProtectedSingleton094.Invoke(module);
                generalProgram.m_sky_prog.m_tcp2.m_address = GetCrc(SingletonHolder71.Invoke(module));
                generalProgram.m_sky_prog.m_tcp2.m_dns_record = StaticHolder130.Apply((byte)converter.GetGlobalEntityNumber(StaticSelfHolder006.Invoke(module)));
                generalProgram.m_sky_prog.m_tcp2.m_port = InstanceHolder0125.Invoke(module);
                generalProgram.m_sky_prog.m_tcp3.m_address = GetCrc(SelfHolder0412.Invoke(module));
                generalProgram.m_sky_prog.m_tcp3.m_dns_record = StaticHolder130.Apply((byte)converter.GetGlobalEntityNumber(ProtectedSingleton009.Invoke(module)));
                generalProgram.m_sky_prog.m_tcp3.m_port = InstanceHolder03810.Invoke(module);
                generalProgram.m_sky_prog.m_tcp4.m_address = GetCrc(StaticHolder0483.Invoke(module));
                generalProgram.m_sky_prog.m_tcp4.m_dns_record = StaticHolder130.Apply((byte)converter.GetGlobalEntityNumber(InstanceHolder0743.Invoke(module)));
                generalProgram.m_sky_prog.m_tcp4.m_port = ProtectedSingleton124.Invoke(module);
                SingletonHolder1311.Apply(ref generalProgram.m_sky_prog, AlderCache.Invoke(module));
                InstanceHolder0244.Apply(ref generalProgram.m_sky_prog.m_flags, SingletonHolder73.Invoke(module));
                InstanceHolder78.Apply(ref generalProgram.m_sky_prog.m_flags, SelfHolder41.Invoke(module));
                SelfHolder1323.Apply(ref generalProgram.m_sky_prog.m_flags, SingletonHolder0493.Invoke(module));
                generalProgram.m_sky_prog.m_sky_online_input = converter.ConvertEntity<INPUT_T, Input>(InstanceHolder035.Invoke(module));

                // The second key is built the same way as the peer key: null becomes "", then 16
                // bytes are copied into a zeroed buffer. It is applied to the whole
                // generalProgram.
                byte[] secondKeySource = AccountKeyWriter.Apply(EmberKernel.Apply(InstanceHolder0819.Invoke(module) ?? ""));
                byte[] secondKey = new byte[16];
                for (int i = 0; i < StaticHolder0183.Apply(secondKeySource.Length, 16L); i++)
                {
                    secondKey[i] = secondKeySource[i];
                }
                SelfHolder31.Apply(ref generalProgram, secondKey);

                // The third key repeats the pattern with a different source value and setter.
                byte[] thirdKeySource = AccountKeyWriter.Apply(EmberKernel.Apply(InstanceHolder1008.Invoke(module) ?? ""));
                byte[] thirdKey = new byte[16];
                for (int i = 0; i < StaticHolder0183.Apply(thirdKeySource.Length, 16L); i++)
                {
                    thirdKey[i] = thirdKeySource[i];
                }
                InstanceHolder60.Apply(ref generalProgram, thirdKey);

                // As with the module packet, the struct is serialized only after all fields and
                // keys are written, then the packet is queued on the converter.
                InstanceHolder1355.Invoke(generalPacket, CommonCodebase.ToBytes<GPRGP_T>(generalProgram));
                converter.AddPendingItem(generalPacket);
            }
        }
    }
}
