/*
 * Builds the controller's alarm-reporting programming structure from an
 * AlarmReportingCTProgramming model. It starts from the structure already held in the comms task,
 * m_prog.m_alarm_prog. It then overwrites the fields shared by every protocol: client code, review
 * filter, the three status inputs, the alarm flags, protocol, timeout and eight EN compliance
 * groups. After that it fills only the m_alarm_config block that belongs to the model's protocol.
 * The result is returned; this method assigns nothing back through f.
 */
using System;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.CommsTask;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// f is only read here, even though it is passed by ref, so a caller that wants the
        /// converted settings kept must store the returned value itself.
        /// </summary>
        private CT_ALARM_REPORTINGP_T ConvertAlarmReporting(AlarmReportingCTProgramming e, ref CTASKP_T f)
        {
            // Because g starts as the task's current settings, any field this method leaves alone
            // keeps its earlier value, including the config blocks of protocols not selected
            // below.
            CT_ALARM_REPORTINGP_T g = f.m_prog.m_alarm_prog;

            // When this test on the model's client code value holds, the code is stored as zero
            // and the conversion is skipped.
            if (SingletonHolder054.Invoke(SingletonHolder0943.Get(e)))
            {
                g.m_client_code = 0U;
            }
            else
            {
                // Any exception from the conversion leaves the client code at zero, so one
                // unreadable value does not stop the rest of the export.
                try
                {
                    g.m_client_code = StaticHolder1343.Invoke(SingletonHolder0943.Get(e), 16);
                }
                catch (Exception)
                {
                    g.m_client_code = 0U;
                }
            }

            g.m_review_filter = ConvertReviewFilter(ProgrammingKeyProvider.Get(e));
            // The online, fail and backup inputs go through the same entity converter, so each
            // ends up as the controller's INPUT_T form of the model's Input.
            g.m_alarm_online_input = converter.ConvertEntity<INPUT_T, Input>(SingletonHolder0062.Get(e));
            g.m_alarm_fail_input = converter.ConvertEntity<INPUT_T, Input>(SingletonHolder1104.Get(e));
            g.m_alarm_backup_input = converter.ConvertEntity<INPUT_T, Input>(InstanceHolder0242.Get(e));
            // These three writers receive m_alarm_flags by ref and each sets its own part from a
            // separate model value, so their effects build up in g.
            InstanceHolder0588.Invoke(ref g.m_alarm_flags, InstanceHolder109.Get(e));
            SingletonHolder1084.Invoke(ref g.m_alarm_flags, ValueHolder131.Get(e));
            SingletonHolder0593.Invoke(ref g.m_alarm_flags, FaultFlagAccessor.Get(e));
            // The same model protocol value is read again at the switch below, so the enum stored
            // here and the block filled there always agree.
            g.m_alarm_protocol = converter.GetEnumValue<CTASK_ALARM_PROTOCOL_T>(InstanceHolder0214.Get(e));
            g.m_alarm_report_timeout = SingletonHolder1406.Get(e);
            // Each compliance slot, from index 0 to 7, gets a freshly built group from its own
            // three model properties: the verify setting plus the all-path and single-path fault
            // inputs. The index passed as the second argument decides which slot of m_group is
            // overwritten.
            SelfHolder094.Invoke(ref g.m_en_compliance_options.m_group, 0, new ALARM_REPORTING_EN_GROUP_T
            {
                m_verify_group = SingletonHolder1122.Get(e),
                m_all_path_fault = converter.ConvertEntity<INPUT_T, Input>(InstanceHolder10110.Get(e)),
                m_single_path_fault = converter.ConvertEntity<INPUT_T, Input>(SingletonHolder1462.Get(e))
            });
            SelfHolder094.Invoke(ref g.m_en_compliance_options.m_group, 1, new ALARM_REPORTING_EN_GROUP_T
            {
                m_verify_group = ValueHolder140.Get(e),
                m_all_path_fault = converter.ConvertEntity<INPUT_T, Input>(Sentinel0793.Get(e)),
                m_single_path_fault = converter.ConvertEntity<INPUT_T, Input>(Holder012.Get(e))
            });
            SelfHolder094.Invoke(ref g.m_en_compliance_options.m_group, 2, new ALARM_REPORTING_EN_GROUP_T
            {
                m_verify_group = Sentinel90.Get(e),
                m_all_path_fault = converter.ConvertEntity<INPUT_T, Input>(Marker102.Get(e)),
                m_single_path_fault = converter.ConvertEntity<INPUT_T, Input>(SelfHolder1262.Get(e))
            });
            SelfHolder094.Invoke(ref g.m_en_compliance_options.m_group, 3, new ALARM_REPORTING_EN_GROUP_T
            {
                m_verify_group = Sentinel058.Get(e),
                m_all_path_fault = converter.ConvertEntity<INPUT_T, Input>(GroupAllPathFaultHolder3.Get(e)),
                m_single_path_fault = converter.ConvertEntity<INPUT_T, Input>(SingletonHolder20.Get(e))
            });
            SelfHolder094.Invoke(ref g.m_en_compliance_options.m_group, 4, new ALARM_REPORTING_EN_GROUP_T
            {
                m_verify_group = SelfHolder43.Get(e),
                m_all_path_fault = converter.ConvertEntity<INPUT_T, Input>(Sentinel93.Get(e)),
                m_single_path_fault = converter.ConvertEntity<INPUT_T, Input>(DunePylon.Get(e))
            });
            SelfHolder094.Invoke(ref g.m_en_compliance_options.m_group, 5, new ALARM_REPORTING_EN_GROUP_T
            {
                m_verify_group = Marker098.Get(e),
                m_all_path_fault = converter.ConvertEntity<INPUT_T, Input>(InstanceHolder0808.Get(e)),
                m_single_path_fault = converter.ConvertEntity<INPUT_T, Input>(InstanceHolder0416.Get(e))
            });
            SelfHolder094.Invoke(ref g.m_en_compliance_options.m_group, 6, new ALARM_REPORTING_EN_GROUP_T
            {
                m_verify_group = SingletonHolder912.Get(e),
                m_all_path_fault = converter.ConvertEntity<INPUT_T, Input>(InstanceHolder27.Get(e)),
                m_single_path_fault = converter.ConvertEntity<INPUT_T, Input>(Sentinel142.Get(e))
            });
            // Slot 7 is the last group written; any slot past it in m_group keeps the value copied
            // from f.
            SelfHolder094.Invoke(ref g.m_en_compliance_options.m_group, 7, new ALARM_REPORTING_EN_GROUP_T
            {
                m_verify_group = InstanceHolder0237.Get(e),
                m_all_path_fault = converter.ConvertEntity<INPUT_T, Input>(ProtectedSingleton105.Get(e)),
                m_single_path_fault = converter.ConvertEntity<INPUT_T, Input>(SingletonHolder0742.Get(e))
            });
            AlarmReportingProtocol k;
            // A protocol with no case here leaves m_alarm_config exactly as it was copied from the
            // comms task.
            switch (k = InstanceHolder0214.Get(e))
            {
                // Writes into the m_CSL_DualCom block, which also takes a WEB_WAY_ONE_FORMAT_T
                // format.
                case AlarmReportingProtocol.WebWayOne:
                    // DualCom, TrikDis and Brarozo all take the same serial link settings and CID map
                    // from the model; only the format and flag fields differ.
                    g.m_alarm_config.m_CSL_DualCom.m_rs232 = ToRs232Parameters(StaticHolder0322.Get(e));
                    g.m_alarm_config.m_CSL_DualCom.m_format = converter.GetEnumValue<WEB_WAY_ONE_FORMAT_T>(InstanceHolder1424.Get(e));
                    g.m_alarm_config.m_CSL_DualCom.m_cid_map = converter.GetEnumValue<CID_MAP_T>(InstanceHolder0317.Get(e));
                    // The six SIA flag writers are the same set used for Brarozo and SIA, each
                    // writing its own part of m_sia_flags.
                    DualComSiaFlagWriter.Invoke(ref g.m_alarm_config.m_CSL_DualCom.m_sia_flags, Holder115.Get(e));
                    SingletonHolder6.Invoke(ref g.m_alarm_config.m_CSL_DualCom.m_sia_flags, SingletonHolder1355.Get(e));
                    StaticHolder1092.Invoke(ref g.m_alarm_config.m_CSL_DualCom.m_sia_flags, SingletonHolder106.Get(e));
                    StaticHolder042.Invoke(ref g.m_alarm_config.m_CSL_DualCom.m_sia_flags, StaticSelfHolder107.Get(e));
                    InstanceHolder1317.Invoke(ref g.m_alarm_config.m_CSL_DualCom.m_sia_flags, SelfHolder27.Get(e));
                    SelfHolder0732.Invoke(ref g.m_alarm_config.m_CSL_DualCom.m_sia_flags, InstanceHolder1115.Get(e));
                    break;
                // Trikdis gets only the serial settings and CID map; it has no format field and no
                // SIA flags.
                case AlarmReportingProtocol.Trikdis:
                    g.m_alarm_config.m_trikdis.m_rs232 = ToRs232Parameters(StaticHolder0322.Get(e));
                    g.m_alarm_config.m_trikdis.m_cid_map = converter.GetEnumValue<CID_MAP_T>(InstanceHolder0317.Get(e));
                    break;
                // Brarozo takes a BRAROZO_FORMAT_T format from its own model property, not the one
                // WebWayOne uses.
                case AlarmReportingProtocol.Brarozo:
                    g.m_alarm_config.m_brarozo.m_rs232 = ToRs232Parameters(StaticHolder0322.Get(e));
                    g.m_alarm_config.m_brarozo.m_format = converter.GetEnumValue<BRAROZO_FORMAT_T>(GarnetOrchard.Get(e));
                    g.m_alarm_config.m_brarozo.m_cid_map = converter.GetEnumValue<CID_MAP_T>(InstanceHolder0317.Get(e));
                    DualComSiaFlagWriter.Invoke(ref g.m_alarm_config.m_brarozo.m_sia_flags, Holder115.Get(e));
                    SingletonHolder6.Invoke(ref g.m_alarm_config.m_brarozo.m_sia_flags, SingletonHolder1355.Get(e));
                    StaticHolder1092.Invoke(ref g.m_alarm_config.m_brarozo.m_sia_flags, SingletonHolder106.Get(e));
                    StaticHolder042.Invoke(ref g.m_alarm_config.m_brarozo.m_sia_flags, StaticSelfHolder107.Get(e));
                    InstanceHolder1317.Invoke(ref g.m_alarm_config.m_brarozo.m_sia_flags, SelfHolder27.Get(e));
                    SelfHolder0732.Invoke(ref g.m_alarm_config.m_brarozo.m_sia_flags, InstanceHolder1115.Get(e));
                    // The receiver address field holds the GetCrc result for the model's address
                    // value, not the address itself.
                    g.m_alarm_config.m_brarozo.m_receiver_ip_address = GetCrc(InstanceHolder04.Get(e));
                    // These three writers take the whole m_brarozo block by ref and each updates
                    // its own fields from a separate model value.
                    InstanceHolder0966.Invoke(ref g.m_alarm_config.m_brarozo, Sentinel38.Get(e));
                    InstanceHolder1247.Invoke(ref g.m_alarm_config.m_brarozo, InstanceHolder1428.Get(e));
                    InstanceHolder0423.Invoke(ref g.m_alarm_config.m_brarozo, SelfHolder42.Get(e));
                    break;
                // SIA over IP carries two endpoints, each with an address, port, DNS record and
                // transport protocol, and the fields ending in 2 belong to the second one.
                case AlarmReportingProtocol.SiaIp:
                    g.m_alarm_config.m_sia.m_address = GetCrc(ValueHolder046.Get(e));
                    g.m_alarm_config.m_sia.m_port = Sentinel89.Get(e);
                    // The entity's global number is cast to byte before StaticHolder130 is called;
                    // in an unchecked context this keeps only the low eight bits, so a number of
                    // 300 would arrive as 44.
                    g.m_alarm_config.m_sia.m_dns_record = StaticHolder130.Invoke((byte)converter.GetGlobalEntityNumber(GarnetHarbor.Get(e)));
                    g.m_alarm_config.m_sia.m_protocol = converter.GetEnumValue<SIA_L4_PROTOCOL_T>(InstanceHolder0895.Get(e));
                    g.m_alarm_config.m_sia.m_address2 = GetCrc(SingletonHolder0583.Get(e));
                    g.m_alarm_config.m_sia.m_port2 = Holder109.Get(e);
                    g.m_alarm_config.m_sia.m_dns_record2 = StaticHolder130.Invoke((byte)converter.GetGlobalEntityNumber(Sentinel1402.Get(e)));
                    g.m_alarm_config.m_sia.m_protocol2 = converter.GetEnumValue<SIA_L4_PROTOCOL_T>(SingletonHolder75.Get(e));
                    // Both values are cast from the model's integer form to uint to fit the
                    // controller fields.
                    g.m_alarm_config.m_sia.m_lpref = (uint)SingletonHolder43.Get(e);
                    g.m_alarm_config.m_sia.m_rrcvr = (uint)SiaRrcvrAccessor.Get(e);
                    // The supervision time goes through a writer by ref instead of a plain
                    // assignment, as the flag fields do.
                    GarnetBeacon.Invoke(ref g.m_alarm_config.m_sia.m_supervision_time_sec, GarnetIsland.Get(e));
                    g.m_alarm_config.m_sia.m_format = converter.GetEnumValue<SIA_FORMAT_T>(InstanceHolder1182.Get(e));
                    SingletonHolder0582.Invoke(ref g.m_alarm_config.m_sia.m_flags, ValueHolder096.Get(e));
                    Sentinel073.Invoke(ref g.m_alarm_config.m_sia.m_flags, InstanceHolder0993.Get(e));
                    g.m_alarm_config.m_sia.m_cid_map = converter.GetEnumValue<CID_MAP_T>(InstanceHolder0317.Get(e));
                    DualComSiaFlagWriter.Invoke(ref g.m_alarm_config.m_sia.m_sia_flags, Holder115.Get(e));
                    SingletonHolder6.Invoke(ref g.m_alarm_config.m_sia.m_sia_flags, SingletonHolder1355.Get(e));
                    StaticHolder1092.Invoke(ref g.m_alarm_config.m_sia.m_sia_flags, SingletonHolder106.Get(e));
                    StaticHolder042.Invoke(ref g.m_alarm_config.m_sia.m_sia_flags, StaticSelfHolder107.Get(e));
                    InstanceHolder1317.Invoke(ref g.m_alarm_config.m_sia.m_sia_flags, SelfHolder27.Get(e));
                    SelfHolder0732.Invoke(ref g.m_alarm_config.m_sia.m_sia_flags, InstanceHolder1115.Get(e));
                    // A null key string is treated as empty, and the text goes through EmberKernel
                    // and then AccountKeyWriter to produce the key bytes.
                    byte[] i = AccountKeyWriter.Invoke(EmberKernel.Invoke(InstanceHolder1396.Get(e) ?? ""));
                    // The controller key is a fixed 16-byte buffer that starts zero-filled, so a
                    // short key is padded with trailing zeros.
                    byte[] j = new byte[16];
                    // The number of bytes copied is what StaticHolder0183 returns for the key
                    // length and 16. The indexing into i and j depends on that count not going
                    // past either array.
                    for (int l = 0; (long)l < StaticHolder0183.Invoke(i.Length, 16L); l++)
                    {
                        j[l] = i[l];
                    }
                    // The padded 16-byte buffer, not the raw key array, is handed to the SIA block
                    // writer.
                    SiaKeyWriter.Invoke(ref g.m_alarm_config.m_sia, j);
                    break;
            }
            // The caller receives g with every shared field set and only the selected protocol's
            // block changed.
            return g;
        }
    }
}
