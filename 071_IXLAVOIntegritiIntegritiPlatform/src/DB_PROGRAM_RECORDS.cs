using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // Programming records ("P" structures) the controller database holds, one per STRUCT_TYPE_T that
    // StructInfo registers. Each starts with the record header and the record's name, as the emulator
    // (006) fills them; only the fields callers read or write are given. Where no caller pins a record's
    // further fields, the record is header and name only.

    /// <summary>
    /// State of a database record (006 writes VALID and DB_RECORD_STATE_HAS_NAME).
    /// </summary>
    public enum DB_RECORD_STATE_T : byte
    {
        EMPTY = 0,
        VALID = 1,
        DB_RECORD_STATE_HAS_NAME = 2,
    }

    /// <summary>
    /// Header of every programming record: record type, item number, record size (from the directory),
    /// state and the database version it was written at.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DB_RECORD_HEADER_T
    {
        public STRUCT_TYPE_T m_file;
        public ushort m_item;
        public ushort m_size;
        public DB_RECORD_STATE_T m_state;
        public uint m_db_version;
    }

    /// <summary>
    /// Date, hour and minute of a holiday's or schedule's start or stop.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DATEREP_T
    {
        public byte m_year;
        public byte m_month;
        public byte m_day;
        public byte m_hour;
        public byte m_min;
    }

    /// <summary>
    /// Reads and writes the fixed name field (MAX_DBNAME bytes, terminal encoding, zero padded).
    /// </summary>
    internal static unsafe class RecordName
    {
        public const int Length = (int)dbstruc__LENGTHs.MAX_DBNAME;

        public static string Get(byte* name)
        {
            var bytes = new byte[Length];
            for (int i = 0; i < Length; i++)
                bytes[i] = name[i];
            return CommonCodebase.ConvertFromTerminalString(bytes);
        }

        public static void Set(byte* name, string value)
        {
            byte[] bytes = CommonCodebase.ConvertToTerminalString(value);
            for (int i = 0; i < Length; i++)
                name[i] = i < bytes.Length ? bytes[i] : (byte)0;
        }
    }

    /// <summary>
    /// Common part of every module record: header, name, module type, poll and battery-test times.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct MODCOMP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public MOD_TYPES_T m_lan_type;
        public ushort m_poll_time;
        public ushort m_batt_time;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct ACTIONLISTP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct AIRCONP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public AUX_T m_ac_compressor;
        public AUX_T m_ac_fan;
        public AUX_T m_ac_reverse;
        public AUX_T m_bypass_damper;
        public AUX_T m_compressor2;
        public AUX_T m_fresh_damper;
        public byte m_min_zones_for_bypass;
        public byte m_return_zone;
        public AUX_T_dbstruc__COMPLEXARRAY_8 m_zone_damper;
        public ENTITY_T_dbstruc__COMPLEXARRAY_8 m_zone_sense;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct ALISTP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct ALOGCALP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public short m_gain;
        public int m_offset;
        public byte m_overall_shift;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct APARTMENTP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public short m_integriti_floor;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct AREAP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public ushort m_accode;
        public ushort m_accode_high;
        public SIREN_TONE_T m_arm_fail_tone;
        public SIREN_TONE_T m_arm_ok_tone;
        public SIREN_TONE_T m_arm_problem_tone;
        public ACTION_T m_close_action;
        public ACTION_T m_count_action;
        public ACTION_T m_entry_action;
        public SIREN_TONE_T m_entry_tone;
        public ACTION_T m_exit_action;
        public SIREN_TONE_T m_exit_tone;
        public ACTION_T m_isolate_action;
        public ACTION_T m_on_siren_action;
        public ENTITY_T m_pending_ind_aux;
        public ENTITY_T m_rearm_qualifier;
        public AREA_SIREN_MODE_T m_siren_emode;
        public AREA_SIREN_MODE_T m_siren_imode;
        public ENTITY_T m_sms_number;
        public byte m_sub_area;
        public ACTION_T m_test_action;
        public ACTION_T m_unseal_action;
        public byte m_verify_group;
        public ACTION_T m_warn_action;
        public SIREN_TONE_T m_warn_tone;
        public SIREN_T_dbstruc__COMPLEXARRAY_8 m_area_siren;
        public byte m_max_pulse_count;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct AUTOP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct AUXP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public uint m_calibration;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct CARD_FORMATP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public CTYPE_TABLE_T m_card_type;
        public CARDFORMAT_ITEM_NO_T m_next_format_item;
        public WIEG_TYPE_T m_wieg_format;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct CARD_TEMPLATEP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public CARDFORMAT_ITEM_NO_T m_card_format;
        public uint m_site_num;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct CENTITYP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct COMPAREP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public COMPARE_ACTION_T m_above_trg1;
        public COMPARE_ACTION_T m_above_trg2;
        public ACTION_T m_action1;
        public ACTION_T m_action2;
        public COMPARE_ACTION_T m_below_trg1;
        public COMPARE_ACTION_T m_below_trg2;
        public INPUT_T m_input;
        public INPUT_T m_input1;
        public INPUT_T m_input2;
        public int m_threshold1;
        public int m_threshold2;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct CTASKP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public CTASK_PROG_T m_prog;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct DLISTP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct DNSP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct DOORP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public ACTION_T m_access_granted_action;
        public AREA_LOCK_CONTROL_T m_area_lock_control;
        public ACTION_T m_badge_2_action;
        public DOOR_OFFLINE_T m_door_offline;
        public DOOR_TYPE_T m_door_type;
        public ENTITY_T m_dtype;
        public TPERIOD_T m_free_access_tperiod;
        public ENTITY_T m_hware;
        public INPUT_T m_inhibit_input;
        public ACTION_T m_privacy_action;
        public REN_MODE_T m_ren_mode;
        public AREA_RECORD_T m_inside_area;
        public AREA_RECORD_T m_outside_area;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct DTYPEP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct EOLP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct FLISTP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct FLOORP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public byte m_floor_area;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct FOREIGNP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public ushort m_controller_id;
        public ENTITY_T m_entity;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct FPLATEP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public ENTITY_T m_entity1;
        public ENTITY_T m_entity2;
        public INPUT_T m_input1;
        public INPUT_T m_input2;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct GPRGP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public BT_DAY m_btest_dow;
        public byte m_btest_failure_limit;
        public byte m_btest_freq;
        public byte m_btest_hour;
        public byte m_btest_minute;
        public RLEVEL_T m_current_rlevel;
        public byte m_lan_fail_delay;
        public MODULE_T m_rdr_prog;
        public MODULE_T m_rf_prog;
        public uint m_ring_cadence;
        public ushort m_time_adj;
        public DAY_FLAGS_T m_treport_dow;
        public byte m_treport_report_hour;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct GTIMERP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public uint m_gtimer_value;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct GVARP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public int m_test_value;
        public CALIBRATION_T m_calibration;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct HOLIDAYP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public DATEREP_T m_start;
        public DATEREP_T m_stop;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct ILOCKP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct INPUTP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public uint m_alog_calibration;
        public byte m_alog_hysteresis;
        public uint m_count_calibration;
        public ACTION_T m_iaction;
        public SIA_REPORT_TYPES_T m_sia_type;
        public ZONE_TYPE_T m_zone_type;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct LBANKP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public LOCKER_MODE_T m_locker_mode;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct LCDMSGP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public ENTITY_T m_entity;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct LGROUPP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct LIFTP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public EMS_TYPE_T m_ems_lift_type;
        public AUX_T m_error_aux;
        public byte m_floor_id;
        public byte m_group;
        public ENTITY_T m_hware_entity;
        public LIFT_MODE_T m_lift_mode;
        public ENTITY_T m_lift_type;
        public MODULE_T m_otis_reader;
        public AUX_T m_valid_aux;
        public QPAIR_T_dbstruc__COMPLEXARRAY_3 m_qpair;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct LLISTP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct LOCKERP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public ENTITY_T m_lock_aux;
        public byte m_locker_bank;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct LTYPEP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct MACROP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct MGRPP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public REV_CLASS_FLAGS_T m_rclassify;
        public ushort m_rlevel_bit;
        public GROUP16_T m_uaction_mask;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct NICP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public uint m_dns1;
        public uint m_dns2;
        public uint m_gateway_address;
        public uint m_local_ip_address;
        public uint m_subnet_mask;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct PACTIONP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public ACTION_T m_action;
        public IFACE_STYLE_T m_iface_style;
        public ENTITY_T m_sense_entity1;
        public ENTITY_T m_trigger_entity;
        public GROUP16_T m_uaction_mask;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct PGRPP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public ushort m_alternate;
        public ushort m_cidmsg;
        public GROUP16_T m_ctgrp;
        public EN_PIN_T m_en_pin_type;
        public ZONE_STATES_T m_mge;
        public GROUP8_T m_msg_category;
        public ZONE_STATES_T m_pce;
        public ZONE_STATES_T m_psf;
        public ENTITY_T m_qualifier;
        public REPORT_TYPE_T m_report_type;
        public SIA_REPORT_TYPES_T m_sia_type;
        public SIREN_TONE_T m_siren_tone;
        public ENTITY_T m_sms_number;
        public ZONE_STATES_T m_sse;
        public ZONE_STATES_T m_sse_24h;
        public ZONE_STATES_T m_ssi;
        public ZONE_STATES_T m_ssi_24h;
        public ZONE_STATES_T m_swg;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct QDTYPEP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct QGRPP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct QLTYPEP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct SCHEDULEP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public DAY_FLAGS_T m_dow;
        public DIARY_REPEAT_FREQ_T m_repeat_freq;
        public DATEREP_T m_start;
        public DATEREP_T m_stop;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct TLISTP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct TNUMP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct TPERIODP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public DAY_FLAGS_T_dbstruc__COMPLEXARRAY_16 m_days;
        public TIMES_T_dbstruc__COMPLEXARRAY_16 m_times;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct USERP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        // In the order of the record as ControllerConfigWriter.27 describes it (UD_T).
        public byte m_tenancy_area;
        public byte m_default_floor;
        public ushort m_primary_permission;
        public GROUP8_T m_qualifications;
        public QPAIR_T_dbstruc__COMPLEXARRAY_8 m_qpair;
        public CREDENTIAL_T m_credential;
        public uint m_security_pin;
        public uint m_qualify_pin;
        public uint m_rf_remote_id;
        public uint m_usf;
        public byte m_num_extended;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct XLISTP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public AUX_T_dbstruc__COMPLEXARRAY_16 m_aux;
        public AUX_T_dbstruc__COMPLEXARRAY_16 m_aux2;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }
    }

    // Module records: the common module part first (VM_MODP_T and ZE_MODP_T follow the same pattern).

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CM_MODP_T
    {
        public MODCOMP_T m_np;
        public int m_controller_id;
        public COUNTRY_T m_country;
        public INPUT_T m_engineer_on_site;
        public READER_DEVICE_MAP_T_modprog__COMPLEXARRAY_16 m_reader_map;
        public DOOR_PROG_T_modprog__COMPLEXARRAY_4 m_door_prog;
        public DOOR_DEVICE_MAP_T_modprog__COMPLEXARRAY_4 m_door_map;
        public RDR_T_modprog__COMPLEXARRAY_8 m_rdr;
        public ushort m_reporting_offset;
        public byte m_rings_to_answer;
        public byte m_salto_card_cache;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LT_MODP_T
    {
        public MODCOMP_T m_np;
        public ALIST_T m_aalist;
        public LT_ARROW_MODE_T m_arrow_mode;
        public LT_IDLE_DISPLAY_T m_idle_mode;
        public LT_LED_PROG_T m_led_mode_prog;
        public ushort m_lockout_attempts;
        public GROUP8_T m_msg_category;
        public RDR_T m_rdr;
        public QPAIR_T_modprog__COMPLEXARRAY_6 m_lcd_qpair;
        public DOOR_PROG_T m_door_prog;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct PM_MODP_T
    {
        public MODCOMP_T m_np;
        public byte m_num_slaves;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GT_MODP_T
    {
        public MODCOMP_T m_np;
        public byte m_aaircon_zone;
        public AREA_ARMING_T m_arealist_filter;
        public GT_IDLE_DISPLAY_T m_idle_area_off;
        public GT_IDLE_DISPLAY_T m_idle_mode;
        public GT_LED_MODE_T m_led_mode;
        public GROUP8_T m_msg_category;
        public RDR_T m_rdr;
        public ENTITY_T_modprog__COMPLEXARRAY_10 m_idle_entity;
        public DOOR_PROG_T m_door_prog;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct TR_MODP_T
    {
        public MODCOMP_T m_np;
        public RDR_BMODE_T m_bup_mode;
        public CACHE_TIME_T m_button_cache_time;
        public CACHE_TIME_T m_card_cache_time;
        public READER_DEVICE_MAP_T_modprog__COMPLEXARRAY_16 m_reader_map;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct FR_MODP_T
    {
        public MODCOMP_T m_np;
        public CACHE_TIME_T m_button_cache_time;
        public CACHE_TIME_T m_card_cache_time;
        public READER_DEVICE_MAP_T_modprog__COMPLEXARRAY_16 m_reader_map;
        public DOOR_PROG_T_modprog__COMPLEXARRAY_4 m_door_prog;
        public DOOR_DEVICE_MAP_T_modprog__COMPLEXARRAY_4 m_door_map;
        public RDR_T_modprog__COMPLEXARRAY_8 m_rdr;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RE_MODP_T
    {
        public MODCOMP_T m_np;
    }

    /// <summary>
    /// Any module record (006 fills the one member of the module's type and sends only that member).
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    [HardwareClass]
    public struct MODULEP_T
    {
        [FieldOffset(0)]
        public CM_MODP_T m_cm_mod;
        [FieldOffset(0)]
        public LT_MODP_T m_lt_mod;
        [FieldOffset(0)]
        public TR_MODP_T m_tr_mod;
        [FieldOffset(0)]
        public FR_MODP_T m_fr_mod;
        [FieldOffset(0)]
        public ZE_MODP_T m_ze_mod;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CREDENTIAL_T
    {
        public byte m_card_template;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct EXT_READER_PROG_T
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DOOR_PROG_T
    {
        public DOORS_T m_door;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct EUSERP_T
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LIFT_PROG_T
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct REVIEW_FILTER_T
    {
        public ENTITY_T m_entity_filter1;
        public ENTITY_T m_entity_filter2;
        public ENTITY_T m_entity_filter3;
        public ENTITY_T m_entity_filter4;
        public ENTITY_T m_entity_filter5;
        public REV_CLASS_FLAGS_T m_event_filter;
        public REVIEW_FILTER_FLAGS_T m_flags;
        public GROUP16_T m_group;
        public RLEVEL_T m_rlevel;
        public GLOBAL_STATES_T m_state;
        /// <summary>
        /// Input change transmit options, packed as in the input review records.
        /// </summary>
        public RV_INPUT_XMIT_FLAGS_T m_type;
    }

    [System.Flags]
    public enum REVIEW_FILTER_FLAG_BITS_T : byte { }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct REVIEW_FILTER_FLAGS_T
    {
        public REVIEW_FILTER_FLAG_BITS_T m_bits;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DOOR_DEVICE_MAP_T
    {
        public DOOR_DEVICES_T m_type;
        public byte m_address;
    }

    /// <summary>
    /// A comms task's program; every task type's form starts with the common part.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    [HardwareClass]
    public struct CTASK_PROG_T
    {
        [FieldOffset(0)]
        public CTASK_GENERIC_PROG_T m_generic;
        [FieldOffset(0)]
        public CT_MONITORP_T m_mon_prog;
        [FieldOffset(0)]
        public CT_BMSP_T m_bms_prog;
        [FieldOffset(0)]
        public CT_EN32PINP_T m_pin32_prog;
        [FieldOffset(0)]
        public CT_SKYTUNNELP_T m_skytunnel_prog;
        [FieldOffset(0)]
        public CT_INSIGHTP_T m_insight_prog;
        [FieldOffset(0)]
        public CT_DIGIP_T m_digi_prog;
        [FieldOffset(0)]
        public CT_GSMP_T m_gsm_prog;
        [FieldOffset(0)]
        public CT_AUTOP_T m_auto_prog;
        [FieldOffset(0)]
        public CT_EMSP_T m_ems_prog;
        [FieldOffset(0)]
        public CT_SECTELP_T m_sectel_prog;
        [FieldOffset(0)]
        public CT_ICOMP_T m_icom_prog;
        [FieldOffset(0)]
        public CT_PEERP_T m_peer_prog;
        [FieldOffset(0)]
        public CT_INTREPIDP_T m_intrepid_prog;
        [FieldOffset(0)]
        public CT_ARCP_T m_arc_prog;
        [FieldOffset(0)]
        public CT_NEMTEKP_T m_nemtek_prog;
        [FieldOffset(0)]
        public CT_MODBUSP_T m_modbus_prog;
        [FieldOffset(0)]
        public CT_FIREPANELP_T m_firepanel_prog;
        [FieldOffset(0)]
        public CT_ALARM_REPORTINGP_T m_alarm_prog;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CTASK_GENERIC_PROG_T
    {
        public CTASK_COMMON_T m_ctcommon;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CTASK_COMMON_T
    {
        public CTYPE_T m_type;
        public CT_MODE_T m_mode;
        /// <summary>
        /// Number of the backup comms task (0 for none).
        /// </summary>
        public byte m_backup_ct;
    }

    /// <summary>
    /// Whether the comms task connects out (client) or waits for connections (server).
    /// </summary>
    public enum CT_MODE_T : byte
    {
        C_CT_SERVER = 0,
        C_CT_CLIENT = 1,
    }
}
