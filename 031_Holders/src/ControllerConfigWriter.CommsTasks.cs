/*
 * Copies communication-task programming between controller-side structures (the c_task values
 * passed by ref) and database entity objects. Each Write method fills the supplied db_task one
 * SetFieldValue at a time. Along the way it converts enums through the shared converter, resolves
 * inputs against loader.Controller and turns text buffers into strings. Composite fields (TCP
 * options, review filters, RS-232 settings, pin groups) are built by handing the entity's current
 * value to a helper together with the struct data, and storing the helper's result back. The Read
 * methods work the other way: they start from the matching member of task.m_prog, overwrite
 * selected members from the entity and return the result.
 */
using System;
using System.Text;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using static IXLAVO.Integriti.IntegritiPlatformDefinitions.IntegritiGlobals;
using static IXLAVO.Integriti.IntegritiPlatformDefinitions.IntegritiTasks;
using static IXLAVO.Integriti.IntegritiModelTranslator.ModelTranslatorGlobals;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.IntegriTiDbObjectClasses;
using static System.Environment;
using IXLAVO.Util;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Fills an Insight programming entity from the controller struct. Server addresses and
        /// ports go in as four pairs: the primary server first, then three alternates. Dialler
        /// fields 1 to 4 take m_diallers entries 0 to 3, so that collection must hold at least four
        /// entries.
        /// </summary>
        private void WriteInsightProgramming(ref CT_INSIGHTP_T c_task,
            /*RETURNED*/ IntegritiCTProgramming db_task,
             /*IN*/ ControllerWriteBase loader)
        {
            // The third argument is the encryption already configured for the dialler at that
            // location, looked up through the loader's database. CryptType_to_DB receives it
            // alongside the struct value for the internal and the external modem in turn.
            db_task.SetFieldValue(IntegritiCTProgramming.ENCRYPTION_KEY, CryptType_to_DB(c_task.m_imodem_OBSOLITED_V_3_1_2, loader, GetDiallerEncryption(LOC_IMODEM, loader.GetDB())));
            db_task.SetFieldValue(IntegritiCTProgramming.EMODEM_ENCRYPTION_KEY, CryptType_to_DB(c_task.m_emodem_OBSOLITED_V_3_1_2, loader, GetDiallerEncryption(LOC_EMODEM, loader.GetDB())));
            // Each server address is decoded by FromTEXTorigIP, which is given a constant specific
            // to that server, and GetString then produces the stored text. The port for the same
            // server is stored next as its raw struct value.
            db_task.SetFieldValue(IntegritiCTProgramming.SERVER_ADDRESS_1,
                c_task.m_insight_server_address.FromTEXTorigIP(GT_INSIGHT_SERVER_ADDRESS)
                .GetString());
            db_task.SetFieldValue(IntegritiCTProgramming.SERVER_PORT_1, c_task.m_insight_server_port);
            db_task.SetFieldValue(IntegritiCTProgramming.SERVER_ADDRESS_2,
                c_task.m_alternate_server_1_IP.FromTEXTorigIP(GT_ALT_SERVER_1_ADDRESS).GetString());
            db_task.SetFieldValue(IntegritiCTProgramming.SERVER_PORT_2, c_task.m_alternate_server_1_port);
            db_task.SetFieldValue(IntegritiCTProgramming.SERVER_ADDRESS_3,
                c_task.m_alternate_server_2_IP.FromTEXTorigIP(GT_ALT_SERVER_2_ADDRESS).GetString());
            db_task.SetFieldValue(IntegritiCTProgramming.SERVER_PORT_3, c_task.m_alternate_server_2_port);
            db_task.SetFieldValue(IntegritiCTProgramming.SERVER_ADDRESS_4,
                c_task.m_alternate_server_3_IP.FromTEXTorigIP(GT_ALT_SERVER_3_ADDRESS).GetString());
            db_task.SetFieldValue(IntegritiCTProgramming.SERVER_PORT_4, c_task.m_alternate_server_3_port);
            db_task.SetFieldValue(IntegritiCTProgramming.OTHER_PHONE_NUMBER, c_task.GetPhoneNumber());
            // Enum-typed fields go through converter.GetEnumValue, where the type argument names
            // the database enum to produce from the controller value.
            db_task.SetFieldValue(IntegritiCTProgramming.MODEL_TYPE, converter.GetEnumValue<IntegritiCTProgramming.ProductEdition>(c_task.m_integriti_model));
            // The DNS record text is turned into a global DNSName entity by the converter rather
            // than being stored as plain text.
            db_task.SetFieldValue(IntegritiCTProgramming.DNS_NAME, converter.CreateGlobalEntity<DNSName>(c_task.m_dns_record.FromTEXT()));
            // m_crypt_type is cast to WELLEVIO_CRYPT_TYPES_T before conversion, so the converter
            // maps from that controller enum type rather than from the field's raw type.
            db_task.SetFieldValue(IntegritiCTProgramming.ENCRYPTION_TYPE, converter.GetEnumValue<EncryptionType>((WELLEVIO_CRYPT_TYPES_T)c_task.m_crypt_type));
            db_task.SetFieldValue(IntegritiCTProgramming.REQUEST_TASK_FROM_CONTROLLER, c_task.REQUEST_TASK_FROM_CONTROLLER());
            db_task.SetFieldValue(IntegritiCTProgramming.END_USER_CONFIRMATION, c_task.SEND_END_USER_CONFIRMATION());
            // The first two IP addresses use GetTEXT with no arguments, while the third address
            // and the gateway pass explicit bounds of 0 and 16.
            db_task.SetFieldValue(IntegritiCTProgramming.IP_ADDRESS1, c_task.m_IP_address1.GetTEXT());
            db_task.SetFieldValue(IntegritiCTProgramming.IP_ADDRESS2, c_task.m_IP_address2.GetTEXT());
            db_task.SetFieldValue(IntegritiCTProgramming.IP_ADDRESS3, c_task.m_IP_address3.GetTEXT(0, 16));
            db_task.SetFieldValue(IntegritiCTProgramming.DEFAULT_GATEWAY, c_task.m_gateway.GetTEXT(0, 16));
            db_task.SetFieldValue(IntegritiCTProgramming.ONLINE_INPUT, GetInput(c_task.m_online_input, loader, 0));
            // Each dialler is converted together with its own index, so GetDiallerHolder can tell
            // the four slots apart. For example, DIALER_3 receives m_diallers[2] with index 2.
            db_task.SetFieldValue(IntegritiCTProgramming.DIALER_1, GetDiallerHolder(c_task.m_diallers[0], loader, 0));
            db_task.SetFieldValue(IntegritiCTProgramming.DIALER_2, GetDiallerHolder(c_task.m_diallers[1], loader, 1));
            db_task.SetFieldValue(IntegritiCTProgramming.DIALER_3, GetDiallerHolder(c_task.m_diallers[2], loader, 2));
            db_task.SetFieldValue(IntegritiCTProgramming.DIALER_4, GetDiallerHolder(c_task.m_diallers[3], loader, 3));
            // The SIA OSCA text and its number are stored as two separate fields. The return-path
            // poll rate and up time are copied unconverted.
            db_task.SetFieldValue(IntegritiCTProgramming.SIA_OSCA, c_task.m_sia_osca.GetTEXT());
            db_task.SetFieldValue(IntegritiCTProgramming.SIA_OSCA_NUMBER, c_task.m_sia_osca_number);
            db_task.SetFieldValue(IntegritiCTProgramming.RETURN_2_PATH_POLL_RATE, c_task.m_return_2_path_poll_rate);
            db_task.SetFieldValue(IntegritiCTProgramming.RETURN_2_PATH_UPTIME, c_task.m_return_2_path_up_time);
            db_task.SetFieldValue(IntegritiCTProgramming.CHANNEL, converter.GetEnumValue<SerialChannel>(c_task.m_channel));
        }

        /// <summary>
        /// Fills a SkyTunnel programming entity. TCP_1, TCP_2 and REVIEW_FILTER are merged values:
        /// the entity's current value is read with GetFieldValue, passed to the helper together
        /// with the struct data, and the result replaces it.
        /// </summary>
        private void WriteSkyTunnelProgramming(ref CT_SKYTUNNELP_T c_task,
            /*RETURNED*/ SkyTunnelCTProgramming db_task,
             /*IN*/ ControllerWriteBase loader)
        {
            db_task.SetFieldValue(SkyTunnelCTProgramming.TCP_1, ApplyTcpOptions(c_task.m_tcp1_OBSOLETE_V_3_1_2, loader.Controller, db_task.GetFieldValue<TCPOptions>(SkyTunnelCTProgramming.TCP_1)));
            db_task.SetFieldValue(SkyTunnelCTProgramming.TCP_2, ApplyTcpOptions(c_task.m_tcp2_OBSOLETE_V_3_1_2, loader.Controller, db_task.GetFieldValue<TCPOptions>(SkyTunnelCTProgramming.TCP_2)));
            // The two enable bits are read from the task itself, while the remaining flags come
            // from c_task.m_flags.
            db_task.SetFieldValue(SkyTunnelCTProgramming.ACC_SKY_ENABLE, c_task.ACC_SKY_ENABLE());
            db_task.SetFieldValue(SkyTunnelCTProgramming.ACC_SKY_UPLINK_ENABLE, c_task.ACC_SKY_UPLINK_ENABLE());
            db_task.SetFieldValue(SkyTunnelCTProgramming.FAIL_SKY_SEND_EMERGENCY, c_task.m_flags.FAIL_SKY_SEND_EMERGENCY());
            db_task.SetFieldValue(SkyTunnelCTProgramming.BACKUP_CONTROLLER_TIMER_REPORTING, c_task.m_flags.BACKUP_CONTROLLER_TIMER_REPORTING());
            db_task.SetFieldValue(SkyTunnelCTProgramming.REPORT_SKY_OFF, c_task.m_flags.REPORT_SKY_OFF());
            db_task.SetFieldValue(SkyTunnelCTProgramming.INHIBIT_SKYTUNNEL_PRIMARY, c_task.m_flags.INHIBIT_SKYTUNNEL_PRIMARY());
            db_task.SetFieldValue(SkyTunnelCTProgramming.SKY_OPTION_1, c_task.m_flags.SKY_OPTION_1());
            db_task.SetFieldValue(SkyTunnelCTProgramming.SKY_OPTION_2, c_task.m_flags.SKY_OPTION_2());
            db_task.SetFieldValue(SkyTunnelCTProgramming.SKY_OPTION_3, c_task.m_flags.SKY_OPTION_3());
            // FromTEXT(0, 2) reads the client code. Trim(new char[1]) strips leading and trailing
            // '\0' characters, because a one-element char array holds a single NUL by default.
            db_task.SetFieldValue(SkyTunnelCTProgramming.CLIENT_CODE,
                c_task.m_client_code.FromTEXT(0, 2).Trim(new char[1]));
            db_task.SetFieldValue(SkyTunnelCTProgramming.CID_MAP, converter.GetEnumValue<CommsTask.CIDMapType>( c_task.m_cid_map));
            // The DNIS number is built by formatting a resource string with m_client_code as its
            // argument, then NUL-trimmed the same way. The raw struct member is passed, so its own
            // formatting is what appears in the result.
            db_task.SetFieldValue(SkyTunnelCTProgramming.DNIS_NUMBER, string.Format(ResourceStrings.GetString(6251), c_task.m_client_code).Trim(new char[1]));
            db_task.SetFieldValue(SkyTunnelCTProgramming.DIALLER_FORMAT, converter.GetEnumValue<CommsTask.DiallerFormat>(c_task.m_format));
            // Backup and fail inputs become Input entities belonging to loader.Controller through
            // converter.CreateEntity.
            db_task.SetFieldValue(SkyTunnelCTProgramming.SKY_TUNNEL_BACKUP_INPUT, converter.CreateEntity<INPUT_T, Input>(loader.Controller, c_task.m_sky_backup_input));
            db_task.SetFieldValue(SkyTunnelCTProgramming.SKY_TUNNEL_FAIL_INPUT, converter.CreateEntity<INPUT_T, Input>(loader.Controller, c_task.m_sky_fail_input));
            // A stored attempt count of 0 is replaced by 1, so the entity never receives zero
            // attempts. For example, 0 is written as 1 and 3 stays 3.
            db_task.SetFieldValue(SkyTunnelCTProgramming.REPORTING_ATTEMPTS, c_task.m_max_reporting_attempt == 0 ? (byte)0x01 : c_task.m_max_reporting_attempt);
            db_task.SetFieldValue(SkyTunnelCTProgramming.REVIEW_FILTER, ConvertReviewFilter(c_task.m_reviewFilter, loader, db_task.GetFieldValue<CTReviewFilter>(SkyTunnelCTProgramming.REVIEW_FILTER)));
        }

        /// <summary>
        /// Writes the review filter and eight pin groups. GROUP_n takes m_group[n-1], merged by
        /// ApplyEn32PinGroup with the EN32PinGroup already held in that field.
        /// </summary>
        private void WriteEn32PinProgramming(ref CT_EN32PINP_T c_task,
    /*RETURNED*/ En32PinCTProgramming db_task,
     /*IN*/ ControllerWriteBase loader)
        {
            db_task.SetFieldValue(En32PinCTProgramming.REVIEW_FILTER, ConvertReviewFilter(c_task.m_reviewFilter, loader, db_task.GetFieldValue<CTReviewFilter>(En32PinCTProgramming.REVIEW_FILTER)));
            db_task.SetFieldValue(En32PinCTProgramming.GROUP_1, ApplyEn32PinGroup(c_task.m_group[0], loader.Controller, db_task.GetFieldValue<EN32PinGroup>(En32PinCTProgramming.GROUP_1)));
            db_task.SetFieldValue(En32PinCTProgramming.GROUP_2, ApplyEn32PinGroup(c_task.m_group[1], loader.Controller, db_task.GetFieldValue<EN32PinGroup>(En32PinCTProgramming.GROUP_2)));
            db_task.SetFieldValue(En32PinCTProgramming.GROUP_3, ApplyEn32PinGroup(c_task.m_group[2], loader.Controller, db_task.GetFieldValue<EN32PinGroup>(En32PinCTProgramming.GROUP_3)));
            db_task.SetFieldValue(En32PinCTProgramming.GROUP_4, ApplyEn32PinGroup(c_task.m_group[3], loader.Controller, db_task.GetFieldValue<EN32PinGroup>(En32PinCTProgramming.GROUP_4)));
            db_task.SetFieldValue(En32PinCTProgramming.GROUP_5, ApplyEn32PinGroup(c_task.m_group[4], loader.Controller, db_task.GetFieldValue<EN32PinGroup>(En32PinCTProgramming.GROUP_5)));
            db_task.SetFieldValue(En32PinCTProgramming.GROUP_6, ApplyEn32PinGroup(c_task.m_group[5], loader.Controller, db_task.GetFieldValue<EN32PinGroup>(En32PinCTProgramming.GROUP_6)));
            db_task.SetFieldValue(En32PinCTProgramming.GROUP_7, ApplyEn32PinGroup(c_task.m_group[6], loader.Controller, db_task.GetFieldValue<EN32PinGroup>(En32PinCTProgramming.GROUP_7)));
            db_task.SetFieldValue(En32PinCTProgramming.GROUP_8, ApplyEn32PinGroup(c_task.m_group[7], loader.Controller, db_task.GetFieldValue<EN32PinGroup>(En32PinCTProgramming.GROUP_8)));
        }

        /// <summary>
        /// Starts from the pin-32 programming held in task.m_prog, so any member not assigned here
        /// keeps the value found there. The eight groups and the review filter are then replaced
        /// from the entity, and the result is returned.
        /// </summary>
        private CT_EN32PINP_T ReadEn32PinProgramming(En32PinCTProgramming db_task,
            ref CTASKP_T task)
        {
            var rttask = task.m_prog.m_pin32_prog;
            // Group fields map back in the same order as the write: GROUP_1 goes to m_group[0], up
            // to GROUP_8 into m_group[7].
            rttask.m_group[0] = ToEn32PinGroupStruct(db_task.GetFieldValue<EN32PinGroup>(En32PinCTProgramming.GROUP_1));
            rttask.m_group[1] = ToEn32PinGroupStruct(db_task.GetFieldValue<EN32PinGroup>(En32PinCTProgramming.GROUP_2));
            rttask.m_group[2] = ToEn32PinGroupStruct(db_task.GetFieldValue<EN32PinGroup>(En32PinCTProgramming.GROUP_3));
            rttask.m_group[3] = ToEn32PinGroupStruct(db_task.GetFieldValue<EN32PinGroup>(En32PinCTProgramming.GROUP_4));
            rttask.m_group[4] = ToEn32PinGroupStruct(db_task.GetFieldValue<EN32PinGroup>(En32PinCTProgramming.GROUP_5));
            rttask.m_group[5] = ToEn32PinGroupStruct(db_task.GetFieldValue<EN32PinGroup>(En32PinCTProgramming.GROUP_6));
            rttask.m_group[6] = ToEn32PinGroupStruct(db_task.GetFieldValue<EN32PinGroup>(En32PinCTProgramming.GROUP_7));
            rttask.m_group[7] = ToEn32PinGroupStruct(db_task.GetFieldValue<EN32PinGroup>(En32PinCTProgramming.GROUP_8));
            // The one-argument ConvertReviewFilter turns the entity filter back into struct form,
            // in contrast to the three-argument call used when writing.
            rttask.m_reviewFilter = ConvertReviewFilter(db_task.GetFieldValue<CTReviewFilter>(En32PinCTProgramming.REVIEW_FILTER));
            return rttask;
        }

        /// <summary>
        /// BMS write: the protocol enum, the online input resolved against loader.Controller, and
        /// RS-232 and TCP settings merged with the entity's current values.
        /// </summary>
        private void WriteBmsProgramming(ref CT_BMSP_T c_task,
            /*RETURNED*/ BmsCTProgramming db_task,
             /*IN*/ ControllerWriteBase loader)
        {
            // The protocol is stored under the field constant IS_BACNET as a BmsProtocol enum
            // value, and the read below uses the same constant.
            db_task.SetFieldValue(BmsCTProgramming.IS_BACNET, converter.GetEnumValue<BmsCTProgramming.BmsProtocol>(c_task.m_bms_protocol));
            db_task.SetFieldValue(BmsCTProgramming.ONLINE_INPUT, converter.CreateEntity<INPUT_T, Input>(loader.Controller, c_task.m_online_input));
            db_task.SetFieldValue(BmsCTProgramming.RS_232, ApplyRs232Settings(c_task.m_rs232, db_task.GetFieldValue<Rs232>(BmsCTProgramming.RS_232)));
            db_task.SetFieldValue(BmsCTProgramming.TCP, ApplyTcpOptions(c_task.m_tcp, loader.Controller, db_task.GetFieldValue<TCPOptions>(BmsCTProgramming.TCP)));
        }

        /// <summary>
        /// Mirrors WriteBmsProgramming. Each of its four fields is read from the same field
        /// constant, converted back and placed into a value taken from task.m_prog.m_bms_prog.
        /// </summary>
        private CT_BMSP_T ReadBmsProgramming(BmsCTProgramming db_task,
            ref CTASKP_T task)
        {
            var rttask = task.m_prog.m_bms_prog;
            rttask.m_bms_protocol = converter.GetEnumValue<BMS_PROTOCOL_T>(db_task.GetFieldValue<BmsCTProgramming.BmsProtocol>(BmsCTProgramming.IS_BACNET));
            // ConvertEntity maps the stored Input back to INPUT_T, the reverse of the CreateEntity
            // call made when writing.
            rttask.m_online_input = converter.ConvertEntity<INPUT_T, Input>(db_task.GetFieldValue<Input>(BmsCTProgramming.ONLINE_INPUT));
            rttask.m_rs232 = ToRs232Parameters(db_task.GetFieldValue<Rs232>(BmsCTProgramming.RS_232));
            // ToRs232Parameters and ToTcpOptionsStruct reverse ApplyRs232Settings and
            // ApplyTcpOptions, producing struct values from the entity objects.
            rttask.m_tcp = ToTcpOptionsStruct(db_task.GetFieldValue<TCPOptions>(BmsCTProgramming.TCP));
            return rttask;
        }

        /// <summary>
        /// Monitor tasks carry only RS-232 settings in this method. They are merged with the
        /// entity's current Rs232 value in the same way as for BMS.
        /// </summary>
        private void WriteMonitorProgramming(ref CT_MONITORP_T c_task,
            /*RETURNED*/ MonitorCTProgramming db_task,
             /*IN*/ ControllerWriteBase loader)
        {
            db_task.SetFieldValue(MonitorCTProgramming.RS_232, ApplyRs232Settings(c_task.m_rs232, db_task.GetFieldValue<Rs232>(MonitorCTProgramming.RS_232)));
        }

        /// <summary>
        /// Reads the RS-232 settings back into a value taken from task.m_prog.m_mon_prog and
        /// returns it; other members are left as found there.
        /// </summary>
        private CT_MONITORP_T ReadMonitorProgramming(MonitorCTProgramming db_task,
            ref CTASKP_T task)
        {
            var rttask = task.m_prog.m_mon_prog;
            rttask.m_rs232 = ToRs232Parameters(db_task.GetFieldValue<Rs232>(MonitorCTProgramming.RS_232));
            return rttask;
        }

        /// <summary>
        /// Peer-to-peer write: client id, flags, options, destination controller, review filter,
        /// and the backup and fail inputs resolved against loader.Controller.
        /// </summary>
        private void WritePeerProgramming(ref CT_PEERP_T c_task,
             /*RETURNED*/ PeerToPeerCTProgramming db_task,
              /*IN*/ ControllerWriteBase loader)
        {
            // FromTEXT is given a resource string as its argument here, unlike the bounded
            // FromTEXT calls used for SkyTunnel.
            db_task.SetFieldValue(PeerToPeerCTProgramming.CLIENT_ID,
                c_task.m_client_code.FromTEXT(ResourceStrings.GetString(6482)));
            // FLAGS and OPTIONS both come from the same m_flags member: GetByte yields the stored
            // byte and GetOptions the options value.
            db_task.SetFieldValue(PeerToPeerCTProgramming.FLAGS,
                c_task.m_flags.GetByte());
            db_task.SetFieldValue(PeerToPeerCTProgramming.OPTIONS, c_task.m_flags.GetOptions());
            // The destination controller is stored as its raw struct value with no conversion.
            db_task.SetFieldValue(PeerToPeerCTProgramming.DEST_CONTROLLER, c_task.m_dest_controller);
            db_task.SetFieldValue(PeerToPeerCTProgramming.REVIEW_FILTER, ConvertReviewFilter(c_task.m_reviewFilter, loader, db_task.GetFieldValue<CTReviewFilter>(PeerToPeerCTProgramming.REVIEW_FILTER)));
            db_task.SetFieldValue(PeerToPeerCTProgramming.PEER_BACKUP_INPUT, converter.CreateEntity<INPUT_T, Input>(loader.Controller, c_task.m_peer_backup_input));
            db_task.SetFieldValue(PeerToPeerCTProgramming.PEER_FAIL_INPUT, converter.CreateEntity<INPUT_T, Input>(loader.Controller, c_task.m_peer_fail_input));
        }
    }
}
