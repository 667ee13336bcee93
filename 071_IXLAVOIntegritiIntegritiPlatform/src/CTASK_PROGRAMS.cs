using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // The per-type forms of a comms task's program (CTASK_PROG_T). Each form starts with the common part
    // (type, mode, backup task) that every form shares, then the fields 031's read and write handlers use,
    // in the order the write handlers (controller to database) read them. Only fields a caller names are
    // given; where a caller does not pin a field's width, the narrowest type that holds its values is used.

    /// <summary>
    /// Protocol of an automation (BMS) record. No caller pins the codes; they follow the stored numbers of
    /// 019's AutomationPrimitive.AutomationType (C-Bus 1, Intrepid 3, Modbus 4, Honeywell serial 8).
    /// </summary>
    public enum BMS_PROTOCOL_T : byte
    {
        CBUS = 1,
        INTREPID = 3,
        MODBUS = 4,
        HONEYWELL = 8,
        BMS_P_TYPE_CBUS = CBUS,
        BMS_P_TYPE_INTREPID = INTREPID,
        BMS_P_TYPE_MODBUS = MODBUS,
        BMS_P_TYPE_HONEYWELL_SERIAL = HONEYWELL
    }
    public enum INTEGRITI_MODEL_T : byte { }
    public enum INTREPID_MOD_TYPE_T : byte { }
    public enum DNS_RECORD_T : byte { }

    [Flags]
    public enum SKY_FLAGS_T : byte { }
    [Flags]
    public enum PEER_FLAGS_T : byte { }
    [Flags]
    public enum ARC_FLAGS_T : byte { }
    [Flags]
    public enum IRFAST_FLAGS_T : byte { }
    [Flags]
    public enum ROF_FLAGS_T : byte { }
    [Flags]
    public enum GSM_OPTIONS_T : ushort { }
    [Flags]
    public enum GSM_SMS_OPTIONS_T : byte { }
    [Flags]
    public enum SIA_FLAGS_T : byte { }
    [Flags]
    public enum DIGI_FLAGS_T : byte { }
    [Flags]
    public enum SECTEL_OPTIONS_T : byte { }

    /// <summary>
    /// Serial port settings: port, baud rate and the option bits (data bits, stop bits, parity).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RS232P_T
    {
        public CHANNELS_T m_port;
        public BAUD_RATES_T m_baud_rate;
        public RS232_OPTS_T m_rsp;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RS232_OPTS_T
    {
        public ushort m_opts;
    }

    /// <summary>
    /// A time held in 16 bits in steps of 100 ms (the unit 031 converts comms-task timeouts in).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct U16_100MS_T
    {
        public ushort m_value;

        // The raw count of 100 ms steps (031's general-program and lift readers take it so).
        public ushort Value { get { return m_value; } set { m_value = value; } }

        public TimeSpan ToTimeSpan()
        {
            return TimeSpan.FromMilliseconds(m_value * 100.0);
        }

        public void Set(TimeSpan value)
        {
            m_value = (ushort)(value.TotalMilliseconds / 100);
        }
    }

    /// <summary>
    /// TCP connection settings of a comms task.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct TCP_OPTS_T
    {
        public uint m_address;
        public ushort m_port;
        public DNS_RECORD_T m_dns_record;
        public TCP_MODE_T m_mode;
        public byte m_retries;
        public U16_100MS_T m_connect_timeout;
        public U16_100MS_T m_timeout;
    }

    /// <summary>
    /// Dial options of a modem or dialler.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DIAL_OPTS_T
    {
        public byte m_bits;

        public bool BlindDial { get { return (m_bits & 0x01) != 0; } set { m_bits = (byte)(value ? m_bits | 0x01 : m_bits & ~0x01); } }
        public bool PulseDial { get { return (m_bits & 0x02) != 0; } set { m_bits = (byte)(value ? m_bits | 0x02 : m_bits & ~0x02); } }
        public bool SpeakerEnabled { get { return (m_bits & 0x04) != 0; } set { m_bits = (byte)(value ? m_bits | 0x04 : m_bits & ~0x04); } }
    }

    /// <summary>
    /// Flags of one Integriti connection path: the panel calls the server, the panel answers the
    /// server's calls (the Call and Answer of a database path).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct PFLG_PATH_FLAGS_T
    {
        public byte m_bits;

        public bool Call { get { return (m_bits & 0x01) != 0; } set { m_bits = (byte)(value ? m_bits | 0x01 : m_bits & ~0x01); } }
        public bool Answer { get { return (m_bits & 0x02) != 0; } set { m_bits = (byte)(value ? m_bits | 0x02 : m_bits & ~0x02); } }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct IRFAST_OPTIONS_T
    {
        public IRFAST_FLAGS_T m_bits;
    }

    /// <summary>
    /// Pins of an area as a comms-task pin map (32 inputs, one bit each).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AREA_PINS_T
    {
        public uint m_bits;
    }

    /// <summary>
    /// Internal modem settings: the two telephone numbers (ctask__TELNUMs.NUM_MODEM_QPAIR), limits and
    /// dial options.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct IMODEMP_T
    {
        public QPAIR_T_modprog__COMPLEXARRAY_2 m_tel_num;
        public byte m_max_online_time;
        public byte m_max_attempts;
        public DIAL_OPTS_T m_dial_options;
    }

    /// <summary>
    /// External modem settings: telephone numbers, limits, serial port, modem type and its init string
    /// (ctask__SIZEs.EMODEM_INIT_STRING).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct EMODEMP_T
    {
        public QPAIR_T_modprog__COMPLEXARRAY_2 m_tel_num;
        public ushort m_max_online_time;
        public byte m_max_attempts;
        public RS232P_T m_rs232;
        public MDM_TYPE_T m_type;
        public byte_ctask__COMPLEXARRAY_32 m_init_string;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CT_MONITORP_T
    {
        public CTASK_COMMON_T m_ctcommon;
        public RS232P_T m_rs232;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CT_BMSP_T
    {
        public CTASK_COMMON_T m_ctcommon;
        public BMS_PROTOCOL_T m_bms_protocol;
        public INPUT_T m_online_input;
        public RS232P_T m_rs232;
        public TCP_OPTS_T m_tcp;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct EN32PIN_GROUP_T
    {
        public AREA_PINS_T m_pin_map;
        public byte m_verify_group;
        public AUX_T m_start_aux;
        public AUX_T m_ATS_test;
        public INPUT_T m_line_fault;
        public INPUT_T m_single_path_fault;
        public INPUT_T m_dual_path_fault;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CT_EN32PINP_T
    {
        public CTASK_COMMON_T m_ctcommon;
        public REVIEW_FILTER_T m_reviewFilter;
        public EN32PIN_GROUP_T_ctask__COMPLEXARRAY_8 m_group;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CT_SKYTUNNELP_T
    {
        public CTASK_COMMON_T m_ctcommon;
        public TCP_OPTS_T m_tcp1_OBSOLETE_V_3_1_2;
        public TCP_OPTS_T m_tcp2_OBSOLETE_V_3_1_2;
        public SKY_FLAGS_T m_flags;
        public uint m_client_code;
        public CID_MAP_T m_cid_map;
        public DIGI_FORMAT_T m_format;
        public INPUT_T m_sky_backup_input;
        public INPUT_T m_sky_fail_input;
        public byte m_max_reporting_attempt;
        public REVIEW_FILTER_T m_reviewFilter;
    }

    /// <summary>
    /// Integriti (management software) task: modems kept from before 3.1.2, the server and alternate
    /// server addresses (text or IP) and ports, the controller's own addresses, the four connection
    /// paths (type and flags) and the diallers it falls back to.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CT_INSIGHTP_T
    {
        public CTASK_COMMON_T m_ctcommon;
        public IMODEMP_T m_imodem_OBSOLITED_V_3_1_2;
        public EMODEMP_T m_emodem_OBSOLITED_V_3_1_2;
        public byte_ctask__COMPLEXARRAY_32 m_insight_server_address;
        public ushort m_insight_server_port;
        public byte_ctask__COMPLEXARRAY_32 m_alternate_server_1_IP;
        public ushort m_alternate_server_1_port;
        public byte_ctask__COMPLEXARRAY_32 m_alternate_server_2_IP;
        public ushort m_alternate_server_2_port;
        public byte_ctask__COMPLEXARRAY_32 m_alternate_server_3_IP;
        public ushort m_alternate_server_3_port;
        public INTEGRITI_MODEL_T m_integriti_model;
        public byte_ctask__COMPLEXARRAY_32 m_dns_record;
        public byte m_crypt_type;
        public byte m_flags;
        public byte_ctask__COMPLEXARRAY_16 m_IP_address1;
        public byte_ctask__COMPLEXARRAY_16 m_IP_address2;
        public byte_ctask__COMPLEXARRAY_32 m_IP_address3;
        public byte_ctask__COMPLEXARRAY_32 m_gateway;
        public INPUT_T m_online_input;
        public byte_ctask__COMPLEXARRAY_4 m_diallers;
        public byte_ctask__COMPLEXARRAY_16 m_sia_osca;
        public uint m_sia_osca_number;
        public ushort m_return_2_path_poll_rate;
        public ushort m_return_2_path_up_time;
        public CHANNELS_T m_channel;
        public WELLEVIO_PATH_TYPES_T_ctask__COMPLEXARRAY_4 m_priority;
        public PFLG_PATH_FLAGS_T_ctask__COMPLEXARRAY_4 m_pflg;

        // Option bits of m_flags that 031's task translator reads (no caller pins their positions).
        public bool REQUEST_TASK_FROM_CONTROLLER() { return (m_flags & 0x01) != 0; }
        public bool SEND_END_USER_CONFIRMATION() { return (m_flags & 0x02) != 0; }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CT_PEERP_T
    {
        public CTASK_COMMON_T m_ctcommon;
        public uint m_client_code;
        public PEER_FLAGS_T m_flags;
        public ushort m_dest_controller;
        public REVIEW_FILTER_T m_reviewFilter;
        public INPUT_T m_peer_backup_input;
        public INPUT_T m_peer_fail_input;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CT_AUTOP_T
    {
        public CTASK_COMMON_T m_ctcommon;
        public RS232P_T m_rs232;
        public REVIEW_FILTER_T m_filter;
        public INPUT_T m_online_input;
        public RV_OPTIONS_HEADER_FORMAT_T m_header;
        public RV_OPTIONS_BODY_FORMAT_T m_body;
        public ushort m_poll_time;
        public ushort m_pacing_time;
        public ushort m_repeat_time;
        public TCP_OPTS_T m_tcp;
        public AUTOP_FLAGS_T m_flags;
        public ROF_FLAGS_T m_rof;
    }

    /// <summary>
    /// The dialler part of a dialler task: the two numbers (ctask__TELNUMs.NUM_DIGI_QPAIR), the seize and
    /// pass actions, dial options, waits and limits.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DIALLERP_T
    {
        public QPAIR_T_modprog__COMPLEXARRAY_2 m_tel_num;
        public ACTION_T m_seize_action;
        public ACTION_T m_pass_action;
        public DIAL_OPTS_T m_dial_options;
        public ushort m_hs_wait;
        public ushort m_ack_wait;
        public ushort m_max_time;
        public ushort m_back_time;
        public ushort m_max_events;
        public byte m_cback_num;
        public byte m_client_num;
        public byte m_max_attempts;
        public ushort m_delay_report_sec;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CT_DIGIP_T
    {
        public CTASK_COMMON_T m_ctcommon;
        public DIGI_FORMAT_T m_format;
        public DIALLERP_T m_dialler;
        public REPORT_BUFFERINGP_T m_report_buffering;
        public byte m_sia_map;
        public CID_MAP_T m_cid_map;
        public IRFAST_OPTIONS_T m_irfast;
        public SIA_FLAGS_T m_sia;
        public DIGI_FLAGS_T m_flags;
        public INPUT_T m_digi_online_input;
        public INPUT_T m_digi_fail_input;
        public INPUT_T m_digi_backup_input;
        public uint m_ccode;
        public REVIEW_FILTER_T m_reviewFilter;
        public GROUP16_T m_group;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CT_GSMP_T
    {
        public CTASK_COMMON_T m_ctcommon;
        public RS232P_T m_rs232;
        public INPUT_T m_gsm_reg_input;
        public INPUT_T m_gsm_signal_input;
        public INPUT_T m_gsm_fail_input;
        public INPUT_T m_gsm_backup_input;
        public INPUT_T m_gsm_online_input;
        public QPAIR_T_modprog__COMPLEXARRAY_2 m_sms_number;
        public TELNUM_T m_cid_number;
        public TELNUM_T m_service_number;
        public TELNUM_T m_sms_control_number;
        public GSM_OPTIONS_T m_gsm_options;
        public uint m_client_code;
        public CID_MAP_T m_cid_map;
        public byte m_max_messages;
        public REVIEW_FILTER_T m_reviewFilter;
        public REVIEW_FILTER_T m_smsReviewFilter;
        public DIGI_FORMAT_T m_gsm_format;
        public IRFAST_OPTIONS_T m_gsm_irfast;
        public GSM_SMS_OPTIONS_T m_gsm_sms_options;
        public byte m_max_reporting_attempt;
        public SIA_FLAGS_T m_sia_flags;
        public GROUP16_T m_group_OBSOLETE_V_2_5_3;
    }

    /// <summary>
    /// Intercom task: 32 mapping slots, each a door and four lift cars.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CT_ICOMP_T
    {
        public CTASK_COMMON_T m_ctcommon;
        public RS232P_T m_rs232;
        public ICOM_INTERFACE_TYPE_T m_icom_type;
        public ushort m_door_time;
        public ushort m_floor_time;
        public ushort m_heartbeat_timeout;
        public DOOR_RECORD_T_ctask__COMPLEXARRAY_32 m_doors;
        public LIFT_RECORD_T_ctask__COMPLEXARRAY_32 m_lifts1;
        public LIFT_RECORD_T_ctask__COMPLEXARRAY_32 m_lifts2;
        public LIFT_RECORD_T_ctask__COMPLEXARRAY_32 m_lifts3;
        public LIFT_RECORD_T_ctask__COMPLEXARRAY_32 m_lifts4;
        public INPUT_T m_icom_online_input;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CT_SECTELP_T
    {
        public CTASK_COMMON_T m_ctcommon;
        public RS232P_T m_rs232;
        public ACTION_T m_aux_action;
        public uint m_hard_id;
        public INPUT_T m_sectel_online_input;
        public INPUT_T m_sectel_backup_input;
        public SECTEL_OPTIONS_T m_sectel_options;
        public REVIEW_FILTER_T m_reviewFilter;
        public GROUP16_T m_group_OBSOLETE_V_2_5_3;
    }

    /// <summary>
    /// One Intrepid module map: the module's type and id and its 16 virtual modules.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct INPREPID_MOD_MAP_T
    {
        public INTREPID_MOD_TYPE_T m_type;
        public byte m_id;
        public MOD_RECORD_T_ctask__COMPLEXARRAY_16 m_vm;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CT_INTREPIDP_T
    {
        public CTASK_COMMON_T m_ctcommon;
        public uint m_ip_address;
        public ushort m_port;
        public INPUT_T m_online_input;
        public INPREPID_MOD_MAP_T_ctask__COMPLEXARRAY_17 m_mod_map;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CT_ARCP_T
    {
        public CTASK_COMMON_T m_ctcommon;
        public RS232P_T m_rs232;
        public INPUT_T m_arc_online_input;
        public INPUT_T m_arc_fail_input;
        public INPUT_T m_arc_backup_input;
        public DIGI_FORMAT_T m_format;
        public REVIEW_FILTER_T m_reviewFilter;
        public ARC_FLAGS_T m_flags;
        public CID_MAP_T m_cid_map;
        public IRFAST_OPTIONS_T m_irfast_options;
        public ushort m_poll_time;
        public uint m_client_code;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CT_NEMTEKP_T
    {
        public CTASK_COMMON_T m_ctcommon;
        public uint m_ip_address;
        public ushort m_port;
        public INPUT_T m_online_input;
        public MOD_RECORD_T_ctask__COMPLEXARRAY_32 m_energizer_map;
        public MOD_RECORD_T_ctask__COMPLEXARRAY_32 m_iocard_map;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CT_MODBUSP_T
    {
        public CTASK_COMMON_T m_ctcommon;
        public uint m_ip_address;
        public ushort m_port;
        public INPUT_T m_online_input;
        public RS232P_T m_rs232;
        public ushort m_poll_time;
        public ushort m_slave_timeout;
        public MODBUS_MODE_T m_mode;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CT_FIREPANELP_T
    {
        public CTASK_COMMON_T m_ctcommon;
        public INPUT_T m_online_input;
        public RS232P_T m_rs232;
        public ushort m_heartbeat_timeout;
        public FIREPANEL_TYPE_T m_type;
    }

    /// <summary>
    /// One EN 50131 path group of an alarm reporting task.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ALARM_REPORTING_EN_GROUP_T
    {
        public byte m_verify_group;
        public INPUT_T m_all_path_fault;
        public INPUT_T m_single_path_fault;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ALARM_REPORTING_EN_OPTIONS_T
    {
        public ALARM_REPORTING_EN_GROUP_T_ctask__COMPLEXARRAY_8 m_group;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ALARM_DUALCOM_T
    {
        public RS232P_T m_rs232;
        public WEB_WAY_ONE_FORMAT_T m_format;
        public CID_MAP_T m_cid_map;
        public byte_ctask__COMPLEXARRAY_8 m_sia_flags;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ALARM_TRIKDIS_T
    {
        public RS232P_T m_rs232;
        public CID_MAP_T m_cid_map;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ALARM_BRAROZO_T
    {
        public RS232P_T m_rs232;
        public BRAROZO_FORMAT_T m_format;
        public CID_MAP_T m_cid_map;
        public byte_ctask__COMPLEXARRAY_8 m_sia_flags;
        public uint m_receiver_ip_address;
        public ushort m_block_length;
        public ushort m_timeout_ms;
        public ushort m_credit;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ALARM_SIA_IP_T
    {
        public uint m_address;
        public ushort m_port;
        public DNS_RECORD_T m_dns_record;
        public SIA_L4_PROTOCOL_T m_protocol;
        public uint m_address2;
        public ushort m_port2;
        public DNS_RECORD_T m_dns_record2;
        public SIA_L4_PROTOCOL_T m_protocol2;
        public uint m_lpref;
        public uint m_rrcvr;
        public ushort m_supervision_time_sec;
        public SIA_FORMAT_T m_format;
        public byte_ctask__COMPLEXARRAY_16 m_flags;
        public CID_MAP_T m_cid_map;
        public byte_ctask__COMPLEXARRAY_8 m_sia_flags;
    }

    /// <summary>
    /// Protocol-specific part of an alarm reporting task; the task's protocol says which form holds.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    [HardwareClass]
    public struct ALARM_CONFIG_T
    {
        [FieldOffset(0)]
        public ALARM_DUALCOM_T m_CSL_DualCom;
        [FieldOffset(0)]
        public ALARM_TRIKDIS_T m_trikdis;
        [FieldOffset(0)]
        public ALARM_BRAROZO_T m_brarozo;
        [FieldOffset(0)]
        public ALARM_SIA_IP_T m_sia;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CT_ALARM_REPORTINGP_T
    {
        public CTASK_COMMON_T m_ctcommon;
        public uint m_client_code;
        public REVIEW_FILTER_T m_review_filter;
        public INPUT_T m_alarm_online_input;
        public INPUT_T m_alarm_fail_input;
        public INPUT_T m_alarm_backup_input;
        public byte_ctask__COMPLEXARRAY_3 m_alarm_flags;
        public byte m_alarm_report_timeout;
        public CTASK_ALARM_PROTOCOL_T m_alarm_protocol;
        public ALARM_REPORTING_EN_OPTIONS_T m_en_compliance_options;
        public ALARM_CONFIG_T m_alarm_config;
    }

    /// <summary>
    /// Lift (EMS) task. No caller names a field past the common part.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CT_EMSP_T
    {
        public CTASK_COMMON_T m_ctcommon;
    }
}
