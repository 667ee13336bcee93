/*
 * Copies a controller's alarm reporting record into an AlarmReportingCTProgramming object for
 * ControllerConfigWriter. The single method first sets the settings that do not depend on the
 * protocol: client code, review filter, the online, fail and backup inputs, option flags, report
 * timeout, protocol and eight compliance groups. It then switches on the protocol it has just
 * stored and reads only the section of the record that belongs to that protocol. Input and DNS
 * references are resolved through the shared converter field. RS-232 and review-filter values go
 * through other members of this partial class, which receive the property's current value.
 */
using System;
using System.Data;
using System.Text;
using IXLAVO.Integriti;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.CommsTask;
using IXLAVO.Integriti.WELLEVIO;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Reads cs and writes ap; no line here assigns to cs, so the ref parameter is only read.
        /// Any property that no step below assigns keeps the value ap already held.
        /// </summary>
        void WriteAlarmReporting(ref CT_ALARM_REPORTINGP_T cs, AlarmReportingCTProgramming ap, ControllerWriteBase context)
        {
            ap.ClientCode = GenericUtil.Trim(cs.m_client_code, ResourceStrings.GetString(6482));
            // The existing ap.ReviewFilter is handed to the conversion along with the record value
            // and the context, and the returned value replaces it.
            ap.ReviewFilter = this.ConvertReviewFilter(cs.m_review_filter, context, ap.ReviewFilter);
            // Inputs are resolved against context.Controller, so an input reference in the record
            // maps to an entity of the controller being written.
            ap.OnlineInput = converter.CreateEntity<INPUT_T, Input>(context.Controller,
                                                                     cs.m_alarm_online_input);
            ap.FailInput = converter.CreateEntity<INPUT_T, Input>(context.Controller,
                                                                   cs.m_alarm_fail_input);

            ap.BackupInput = converter.CreateEntity<INPUT_T, Input>(context.Controller,
                                                                     cs.m_alarm_backup_input);

            // Bytes 0, 1 and 2 of m_alarm_flags map to AlarmOption1 to AlarmOption3.
            ap.AlarmOption1 = cs.m_alarm_flags[0];
            ap.AlarmOption2 = cs.m_alarm_flags[1];
            ap.AlarmOption3 = cs.m_alarm_flags[2];

            // Copied without scaling, so a record value of 15 becomes 15 in ReportTimeoutMinutes.
            ap.ReportTimeoutMinutes = cs.m_alarm_report_timeout;

            // This must stay before the switch below, which branches on this converted value
            // rather than on cs.m_alarm_protocol.
            ap.AlarmProtocol = converter.GetEnumValue<AlarmReportingProtocol>(cs.m_alarm_protocol);

            // Record groups are zero based and properties one based: m_group[0] feeds Group1 and
            // m_group[7] feeds Group8. Each group gives a verify-group value plus all-path and
            // single-path fault inputs resolved against the controller.
            ap.Group1VerifyGroup = cs.m_en_compliance_options.m_group[0].m_verify_group;
            ap.Group1AllPathFaultInput = converter.CreateEntity<INPUT_T, Input>(context.Controller, cs.m_en_compliance_options.m_group[0].m_all_path_fault);
            ap.Group1SinglePathFaultInput = converter.CreateEntity<INPUT_T, Input>(context.Controller, cs.m_en_compliance_options.m_group[0].m_single_path_fault);
            ap.Group2VerifyGroup = cs.m_en_compliance_options.m_group[1].m_verify_group;
            ap.Group2AllPathFaultInput = converter.CreateEntity<INPUT_T, Input>(context.Controller, cs.m_en_compliance_options.m_group[1].m_all_path_fault);
            ap.Group2SinglePathFaultInput = converter.CreateEntity<INPUT_T, Input>(context.Controller, cs.m_en_compliance_options.m_group[1].m_single_path_fault);
            ap.Group3VerifyGroup = cs.m_en_compliance_options.m_group[2].m_verify_group;
            ap.Group3AllPathFaultInput = converter.CreateEntity<INPUT_T, Input>(context.Controller, cs.m_en_compliance_options.m_group[2].m_all_path_fault);
            ap.Group3SinglePathFaultInput = converter.CreateEntity<INPUT_T, Input>(context.Controller, cs.m_en_compliance_options.m_group[2].m_single_path_fault);
            ap.Group4VerifyGroup = cs.m_en_compliance_options.m_group[3].m_verify_group;
            ap.Group4AllPathFaultInput = converter.CreateEntity<INPUT_T, Input>(context.Controller, cs.m_en_compliance_options.m_group[3].m_all_path_fault);
            ap.Group4SinglePathFaultInput = converter.CreateEntity<INPUT_T, Input>(context.Controller, cs.m_en_compliance_options.m_group[3].m_single_path_fault);
            ap.Group5VerifyGroup = cs.m_en_compliance_options.m_group[4].m_verify_group;
            ap.Group5AllPathFaultInput = converter.CreateEntity<INPUT_T, Input>(context.Controller, cs.m_en_compliance_options.m_group[4].m_all_path_fault);
            ap.Group5SinglePathFaultInput = converter.CreateEntity<INPUT_T, Input>(context.Controller, cs.m_en_compliance_options.m_group[4].m_single_path_fault);
            ap.Group6VerifyGroup = cs.m_en_compliance_options.m_group[5].m_verify_group;
            ap.Group6AllPathFaultInput = converter.CreateEntity<INPUT_T, Input>(context.Controller, cs.m_en_compliance_options.m_group[5].m_all_path_fault);
            ap.Group6SinglePathFaultInput = converter.CreateEntity<INPUT_T, Input>(context.Controller, cs.m_en_compliance_options.m_group[5].m_single_path_fault);
            ap.Group7VerifyGroup = cs.m_en_compliance_options.m_group[6].m_verify_group;
            ap.Group7AllPathFaultInput = converter.CreateEntity<INPUT_T, Input>(context.Controller, cs.m_en_compliance_options.m_group[6].m_all_path_fault);
            ap.Group7SinglePathFaultInput = converter.CreateEntity<INPUT_T, Input>(context.Controller, cs.m_en_compliance_options.m_group[6].m_single_path_fault);
            ap.Group8VerifyGroup = cs.m_en_compliance_options.m_group[7].m_verify_group;
            ap.Group8AllPathFaultInput = converter.CreateEntity<INPUT_T, Input>(context.Controller, cs.m_en_compliance_options.m_group[7].m_all_path_fault);
            ap.Group8SinglePathFaultInput = converter.CreateEntity<INPUT_T, Input>(context.Controller, cs.m_en_compliance_options.m_group[7].m_single_path_fault);

            // Only the section of m_alarm_config that matches the protocol is read. None, or a
            // value with no case here, leaves all protocol-specific properties unchanged.
            switch (ap.AlarmProtocol)
            {
                case AlarmReportingProtocol.None:
                    break;
                case AlarmReportingProtocol.WebWayOne:
                    // ApplyRs232Settings gets the record's RS-232 block and the current ap.Rs232,
                    // and its result replaces the property. The Trikdis and Brarozo branches do
                    // the same with their own blocks.
                    ap.Rs232 = this.ApplyRs232Settings(cs.m_alarm_config.m_CSL_DualCom.m_rs232, ap.Rs232);
                    ap.WebWayOneFormat = converter.GetEnumValue<AlarmReportingWebWayOneFormat>(cs.m_alarm_config.m_CSL_DualCom.m_format);
                    ap.CidMap = converter.GetEnumValue<CIDMapType>(cs.m_alarm_config.m_CSL_DualCom.m_cid_map);
                    // Only SIA flag bytes 2 to 7 are copied. Bytes 0 and 1 of m_sia_flags have no
                    // target here. The Brarozo and SIA_IP branches read the same indices into the
                    // same properties, so keep the three mappings in step.
                    ap.RemoteReceipt = cs.m_alarm_config.m_CSL_DualCom.m_sia_flags[2];
                    ap.NoLongTimeStamp = cs.m_alarm_config.m_CSL_DualCom.m_sia_flags[3];
                    ap.GeneralNoPollTime = cs.m_alarm_config.m_CSL_DualCom.m_sia_flags[4];
                    ap.AllSusPath = cs.m_alarm_config.m_CSL_DualCom.m_sia_flags[5];
                    ap.DsrPollMode = cs.m_alarm_config.m_CSL_DualCom.m_sia_flags[6];
                    ap.NoCCUPoll = cs.m_alarm_config.m_CSL_DualCom.m_sia_flags[7];
                    break;
                // Trikdis sets only the serial settings and the CID map, so format, SIA flag and
                // network properties keep their earlier values.
                case AlarmReportingProtocol.Trikdis:
                    ap.Rs232 = this.ApplyRs232Settings(cs.m_alarm_config.m_trikdis.m_rs232, ap.Rs232);
                    ap.CidMap = converter.GetEnumValue<CIDMapType>(cs.m_alarm_config.m_trikdis.m_cid_map);
                    break;
                case AlarmReportingProtocol.Brarozo:
                    ap.Rs232 = this.ApplyRs232Settings(cs.m_alarm_config.m_brarozo.m_rs232, ap.Rs232);
                    ap.BrarozoFormat = converter.GetEnumValue<AlarmReportingBrarozoFormat>(cs.m_alarm_config.m_brarozo.m_format);
                    ap.CidMap = converter.GetEnumValue<CIDMapType>(cs.m_alarm_config.m_brarozo.m_cid_map);
                    ap.RemoteReceipt = cs.m_alarm_config.m_brarozo.m_sia_flags[2];
                    ap.NoLongTimeStamp = cs.m_alarm_config.m_brarozo.m_sia_flags[3];
                    ap.GeneralNoPollTime = cs.m_alarm_config.m_brarozo.m_sia_flags[4];
                    ap.AllSusPath = cs.m_alarm_config.m_brarozo.m_sia_flags[5];
                    ap.DsrPollMode = cs.m_alarm_config.m_brarozo.m_sia_flags[6];
                    ap.NoCCUPoll = cs.m_alarm_config.m_brarozo.m_sia_flags[7];

                    // The receiver address is held as bytes in the record; it is turned into a
                    // string and trimmed before it is stored.
                    ap.ReceiverIPAddress = GenericUtil.Trim(Util.Conversions.ByteArrayToString(cs.m_alarm_config.m_brarozo.m_receiver_ip_address));
                    // Block length, timeout and credit are copied unconverted, so BrarozoTimeout
                    // carries the same unit as m_timeout_ms.
                    ap.BrarozoBlockLength = cs.m_alarm_config.m_brarozo.m_block_length;
                    ap.BrarozoTimeout = cs.m_alarm_config.m_brarozo.m_timeout_ms;
                    ap.BrarozoCredit = cs.m_alarm_config.m_brarozo.m_credit;
                    break;
                case AlarmReportingProtocol.SiaIp:
                    // SIA IP holds two destinations, each with an address, port, DNS record and
                    // internet protocol. The second set takes the same steps using the fields with
                    // the 2 suffix.
                    ap.SIAIPAddress = GenericUtil.Trim(Util.Conversions.ByteArrayToString(cs.m_alarm_config.m_sia.m_address));
                    ap.SIAIPPort = cs.m_alarm_config.m_sia.m_port;
                    // Unlike inputs, DNS names are looked up with CreateGlobalEntity and no
                    // controller, after the record number is cast to uint.
                    ap.SIAIPDnsName = converter.CreateGlobalEntity<DNSName>((uint) cs.m_alarm_config.m_sia.m_dns_record);
                    ap.SIAIPReportingProtocol = converter.GetEnumValue<SiaIpInternetProtocol>(cs.m_alarm_config.m_sia.m_protocol);
                    ap.SIAIPAddress2 = GenericUtil.Trim(Util.Conversions.ByteArrayToString(cs.m_alarm_config.m_sia.m_address2));
                    ap.SIAIPPort2 = cs.m_alarm_config.m_sia.m_port2;
                    ap.SIAIPDnsName2 = converter.CreateGlobalEntity<DNSName>((uint) cs.m_alarm_config.m_sia.m_dns_record2);
                    ap.SIAIPReportingProtocol2 = converter.GetEnumValue<SiaIpInternetProtocol>(cs.m_alarm_config.m_sia.m_protocol2);
                    ap.SIAIPAccountPrefix = cs.m_alarm_config.m_sia.m_lpref;
                    ap.SIAIPReceiverNumber = cs.m_alarm_config.m_sia.m_rrcvr;
                    // The supervision time feeds the TimeoutSec property and is copied without
                    // conversion.
                    ap.TimeoutSec = cs.m_alarm_config.m_sia.m_supervision_time_sec;
                    ap.SIAIPReportingFormat = converter.GetEnumValue<SiaIpReportingFormat>(cs.m_alarm_config.m_sia.m_format);
                    // Bytes 0 and 1 of m_flags become the two reporting option values.
                    ap.ReportingOptions1 = cs.m_alarm_config.m_sia.m_flags[0];
                    ap.ReportingOptions2 = cs.m_alarm_config.m_sia.m_flags[1];
                    ap.CidMap = converter.GetEnumValue<CIDMapType>(cs.m_alarm_config.m_sia.m_cid_map);
                    ap.RemoteReceipt = cs.m_alarm_config.m_sia.m_sia_flags[2];
                    ap.NoLongTimeStamp = cs.m_alarm_config.m_sia.m_sia_flags[3];
                    ap.GeneralNoPollTime = cs.m_alarm_config.m_sia.m_sia_flags[4];
                    ap.AllSusPath = cs.m_alarm_config.m_sia.m_sia_flags[5];
                    ap.DsrPollMode = cs.m_alarm_config.m_sia.m_sia_flags[6];
                    ap.NoCCUPoll = cs.m_alarm_config.m_sia.m_sia_flags[7];
                    // IgnoreAcks is a string built from m_flags by the conversion with the
                    // arguments 0 and 16, then trimmed.
                    ap.IgnoreAcks = GenericUtil.Trim(Util.Conversions.ByteArrayToString(cs.m_alarm_config.m_sia.m_flags, 0, 16));
                    break;
            }
        }
    }
}
