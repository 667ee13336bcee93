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
        // Poll and battery-test times (031's module writer sets their values).
        public WORD_VALUE_T m_poll_time;
        public WORD_VALUE_T m_batt_time;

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

        // fields 031's read/write handlers name
        public ACTION_T_dbstruc__COMPLEXARRAY_8 m_action;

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

        // fields 031's read/write handlers name
        public ushort m_min_compressor_on_100ms;
        public ushort m_min_compressor_off_100ms;
        public ushort m_damper_operate_time_100ms;
        public byte m_deadband;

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

        // fields 031's read/write handlers name
        public LIST_T m_alist;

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

        // fields 031's read/write handlers name
        public byte m_denom_shift;
        public byte m_denom_shift2;
        public byte m_denom_shift3;
        public ushort m_gain2;
        public ushort m_gain3;
        public ushort m_overall_gain;
        public byte m_op;
        public byte m_repeats;
        public ushort m_adaptive_threshold;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }

        // The calibration values under the names 031's calibration reader and writer use.
        public ushort OverallGain { get { return m_overall_gain; } set { m_overall_gain = value; } }
        public byte Op { get { return m_op; } set { m_op = value; } }
        public byte Repeats { get { return m_repeats; } set { m_repeats = value; } }
        public ushort AdaptiveThreshold { get { return m_adaptive_threshold; } set { m_adaptive_threshold = value; } }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct APARTMENTP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];
        public short m_integriti_floor;

        // fields 031's read/write handlers name
        public ushort m_aiphone_tenant_id;
        public byte m_kenwei_floor;
        public byte m_kenwei_unit;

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

        // fields 031's read/write handlers name
        public AMF_FLAGS_T m_amf;
        public ARF_FLAGS_T m_arf;
        public ATF_FLAGS_T m_atf;
        public AVF_FLAGS_T m_avf;
        public ushort m_arm_2nd_stage_delay;
        public ushort m_confirm_time_min;
        public ushort m_defer_time_100ms;
        public ushort m_entry_time_100ms;
        public ushort m_exit_time_100ms;
        public ushort m_holdoff_time_100ms;
        public ushort m_holdup_conf_time_s;
        public ushort m_pulse_time_100ms;
        public ushort m_rearm_time_100ms;
        public ushort m_siren_time_100ms;
        public ushort m_soak_time_min;
        public ushort m_test_time_100ms;
        public ushort m_warn_time_100ms;
        public ACTION_T_dbstruc__COMPLEXARRAY_8 m_iaction;
        public byte m_max_siren_trg;
        public byte m_num_arms_for_zst;
        public byte m_trg_countH;
        public byte m_trg_countL;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }

        // The name as 031's area, door type and qualifier readers and writers take it.
        public string GetName() { return Name; }
        public void SetName(string name) { Name = name; }
    }

    /// <summary>
    /// An automation (BMS) point: header, name, then the protocol's form; every form starts with the
    /// common part, whose type (m_raw.m_common.m_type) says which form holds (031's automation reader).
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    [HardwareClass]
    public unsafe struct AUTOP_T
    {
        private const int DataOffset = 10 + RecordName.Length;

        [FieldOffset(0)]
        public DB_RECORD_HEADER_T m_header;
        [FieldOffset(10)]
        private fixed byte m_name[RecordName.Length];
        [FieldOffset(DataOffset)]
        public BMS_RAWP_T m_raw;
        [FieldOffset(DataOffset)]
        public CBUSP_T m_cbus;
        [FieldOffset(DataOffset)]
        public INTREPIDP_T m_intrepid;
        [FieldOffset(DataOffset)]
        public MODBUSP_T m_modbus;
        [FieldOffset(DataOffset)]
        public HONEYWELL_SERIALP_T m_honeywell_serial;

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

        // fields 031's read/write handlers name
        public AUX_OUTPUTS_T m_axp;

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

        // fields 031's read/write handlers name
        public FLAGS32_T m_enabled_formats;
        public FLAGS8_T m_flags;
        public CARD_SITE_PARAM_T m_site_param;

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

        // fields 031's read/write handlers name
        public ENTITY_T_dbstruc__COMPLEXARRAY_8 m_entity;
        public CENTITY_OPERATOR_T_dbstruc__COMPLEXARRAY_8 m_operate;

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

        // fields 031's read/write handlers name
        public LIST_T m_dlist;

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

        // fields 031's door reader and writer name (the times through CommonCodebase.FromBytes/Assign)
        public ushort m_unlock_time1_sec;
        public ushort m_unlock_time2_sec;
        public ushort m_dotl_time_sec;
        public ushort m_warn_time_sec;
        public ushort m_force_debounce_100ms;
        public ushort m_challenge_timeout_s;
        public ushort m_enter_tbypass;
        public ushort m_exit_tbypass;
        public DOOR_GDP_T m_gdp;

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

        // fields 031's read/write handlers name
        public ACCESS_RULE_T m_enter;
        public ACCESS_RULE_T m_exit;
        public FLAGS32_T m_flags;
        public BYTE_VALUE_T m_dotl_time_sec;
        public BYTE_VALUE_T m_warn_time_sec;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }

        // The name as 031's area, door type and qualifier readers and writers take it.
        public string GetName() { return Name; }
        public void SetName(string name) { Name = name; }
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

        // fields 031's read/write handlers name
        public LIST_T m_flist;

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

        // fields 031's read/write handlers name
        public ACTION_T_dbstruc__COMPLEXARRAY_4 m_action;
        public FLAGS8_T m_flags;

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
        public DAY_FLAGS_BITS_T m_treport_dow;
        public byte m_treport_report_hour;

        // fields 031's read/write handlers name
        public WORD_VALUE_T m_ac_holdoff_sec;
        public WORD_VALUE_T m_card_wait_sec;
        public WORD_VALUE_T m_dual_wait_sec;
        public WORD_VALUE_T m_three_badge_wait_sec;
        public WORD_VALUE_T m_default_btest_time_min;
        public U16_100MS_T m_warn_time_100ms;
        public FLAGS8_T m_clk_optns;
        public FLAGS16_T m_grf;
        public DAYLIGHT_SAVINGS_T m_daylight_savings;
        public byte m_default_eol;
        public byte m_min_pin;
        public byte m_max_pin;
        public byte m_num_insight;
        public P2P_PROG_T m_p2p_prog;
        public SKY_PROG_T m_sky_prog;
        private fixed byte m_clk_auth_ip_addr1[16];
        private fixed byte m_clk_auth_ip_addr2[16];

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }

        // The clock authority's two IPv6 addresses (16 bytes each).
        public byte[] GetClkAuthIpAddr1(int start, int length)
        {
            var result = new byte[length];
            fixed (byte* p = m_clk_auth_ip_addr1) for (int i = 0; i < length; i++) result[i] = p[start + i];
            return result;
        }

        public byte[] GetClkAuthIpAddr2(int start, int length)
        {
            var result = new byte[length];
            fixed (byte* p = m_clk_auth_ip_addr2) for (int i = 0; i < length; i++) result[i] = p[start + i];
            return result;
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

        // fields 031's read/write handlers name
        public HOLIDAY_FLAGS_T m_flags;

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

        // fields 031's read/write handlers name
        public BYTE_VALUE_T m_igf;
        public QPAIR_T_dbstruc__COMPLEXARRAY_8 m_qpair;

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

        // fields 031's read/write handlers name
        public byte_dbstruc__COMPLEXARRAY_10 m_ifg;
        public byte_dbstruc__COMPLEXARRAY_8 m_area;
        public byte_dbstruc__COMPLEXARRAY_8 m_pgrp;
        public ushort m_cidmsg;
        public WORD_VALUE_T m_log_time1s;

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

        // fields 031's read/write handlers name
        public BYTE_VALUE_T m_flags;
        public WORD_VALUE_T m_unlock_time;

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

        // fields 031's read/write handlers name
        public WORD_VALUE_T m_btime1_sec;
        public WORD_VALUE_T m_btime2_sec;
        public byte m_device_id;
        public byte m_ems_device_id;
        public byte m_ems_lift_id;
        public U16_100MS_T m_enable_hold_time_100ms;
        public WORD_VALUE_T m_valid_aux_time;
        public LIST_T m_lift_floors;
        public LIFT_OPTIONS_T m_options;
        public byte m_otis_reader_num;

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

        // fields 031's read/write handlers name
        public LIST_T m_llist;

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

        // fields 031's read/write handlers name
        public ACCESS_RULE_T m_enter;
        public ACCESS_RULE_T m_exit;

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

        // fields 031's macro reader and writer name
        public MACRO_FLAGS_T m_flags;
        public ushort m_sequence_num;
        public MACRO_DATA_T m_data;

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

        // fields 031's read/write handlers name
        public FLAGS32_T m_mpf;
        public FLAGS16_T m_spf;
        public FLAGS16_T m_raf;
        public FLAGS8_T m_apf;
        public FLAGS8_T m_akf;
        public FLAGS8_T m_gmf;
        public AREA_FLAGS_T m_enter;
        public AREA_FLAGS_T m_exit;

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

        // fields 031's read/write handlers name
        public BYTE_VALUE_T m_flags;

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

        // fields 031's read/write handlers name
        public BYTE_VALUE_T m_uaf;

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

        // fields 031's read/write handlers name
        public PGF_FLAGS_T m_pgf;
        public PCF_FLAGS_T m_pcf;
        public SSF_FLAGS_T m_ssf;
        public ZONE_STATES_T_dbstruc__COMPLEXARRAY_8 m_aaa;
        public ZONE_STATES_T_dbstruc__COMPLEXARRAY_8 m_aad;
        public byte m_max_swinger;
        public byte m_fp2map;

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

        // fields 031's read/write handlers name
        public QPAIR_T_dbstruc__COMPLEXARRAY_8 m_qpair;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }

        // The name as 031's area, door type and qualifier readers and writers take it.
        public string GetName() { return Name; }
        public void SetName(string name) { Name = name; }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct QGRPP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        // fields 031's read/write handlers name
        public QPAIR_T_dbstruc__COMPLEXARRAY_16 m_qpair;

        public string Name
        {
            get { fixed (byte* p = m_name) return RecordName.Get(p); }
            set { fixed (byte* p = m_name) RecordName.Set(p, value); }
        }

        // The name as 031's area, door type and qualifier readers and writers take it.
        public string GetName() { return Name; }
        public void SetName(string name) { Name = name; }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct QLTYPEP_T
    {
        public DB_RECORD_HEADER_T m_header;
        private fixed byte m_name[RecordName.Length];

        // fields 031's read/write handlers name
        public QPAIR_T_dbstruc__COMPLEXARRAY_8 m_qpair;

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

        // fields 031's read/write handlers name
        public SCHED_FLAGS_T m_flags;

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

        // fields 031's read/write handlers name
        public LIST_T m_holidays;
        public FLAGS8_T m_sfg;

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
        // In the order of the record as ControllerConfigWriter.UserExport describes it (UD_T).
        public byte m_tenancy_area;
        public byte m_default_floor;
        public ushort m_primary_permission;
        public GROUP8_T m_qualifications;
        public QPAIR_T_dbstruc__COMPLEXARRAY_8 m_qpair;
        public CREDENTIAL_T m_credential;
        public ushort m_rf_fplate_id;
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
        // fields 031's read/write handlers name
        public byte_ctask__COMPLEXARRAY_4 m_bank_eol;
        public CM_FLAGS_T m_cm_flags;
        public EXT_READER_PROG_T_modprog__COMPLEXARRAY_8 m_ext_reader_prog;
        public BYTE_VALUE_T m_fax_bypass_time;
        public LIFT_PROG_T_modprog__COMPLEXARRAY_4 m_lift_prog;
        public OSDP_READER_COMMON_T m_osdp_reader_common;
        public RS232P_T m_rfdevice;
        public WORD_VALUE_T m_ring_cadence_time;
        public RS232P_T m_serial_reader_port;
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
        // fields 031's read/write handlers name
        public AREA_RECORD_T m_aarea;
        public ushort m_attempt_time_OBSOLETE_V_4_0_1;
        public EOL_RECORD_T m_bank_eol;
        public FLAGS8_T m_bcast_display;
        public FLAGS16_T m_lgf;
        public FLAGS8_T m_llf;
        public ushort m_lockout_time;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct PM_MODP_T
    {
        public MODCOMP_T m_np;
        public byte m_num_slaves;
        // fields 031's read/write handlers name
        public byte m_auxi;
        public byte m_bati;
        public byte m_deti;
        public FLAGS8_T m_ref;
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
        // fields 031's read/write handlers name
        public AREA_RECORD_T m_aarea;
        public ushort m_attempt_time_OBSOLETE_V_4_0_1;
        public EOL_RECORD_T m_bank_eol;
        public GT_STATUS_FLAGS_T m_bcast_display;
        public FLAGS16_T m_lgf;
        public FLAGS8_T m_llf;
        public ushort m_lockout_time;
        public byte m_aaircon;
        public ushort m_dcode_time;
        public byte m_lockout_attempts;
        public QPAIR_T_modprog__COMPLEXARRAY_2 m_qpair;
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
        // fields 031's read/write handlers name
        public EOL_RECORD_T m_bank_eol;
        public DOOR_DEVICE_MAP_T_modprog__COMPLEXARRAY_2 m_door_map;
        public DOOR_PROG_T_modprog__COMPLEXARRAY_2 m_door_prog;
        public EXT_READER_PROG_T_modprog__COMPLEXARRAY_8 m_ext_reader_prog;
        public FLAGS8_T m_gpg;
        public LIFT_PROG_T_modprog__COMPLEXARRAY_4 m_lift_prog;
        public ACCESS_OFFLINE_FLAGS_T_modprog__COMPLEXARRAY_4 m_offline_flags;
        public OSDP_READER_COMMON_T m_osdp_reader_common;
        public FLAGS8_T m_random_flags;
        public RDR_T_modprog__COMPLEXARRAY_8 m_rdr;
        public RDR_T_modprog__COMPLEXARRAY_2 m_rdr_OBSOLETE_V3_3_1;
        public RS232P_T m_serial_reader_port;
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
        // fields 031's read/write handlers name
        public EOL_RECORD_T m_bank_eol;
        public EXT_READER_PROG_T_modprog__COMPLEXARRAY_8 m_ext_reader_prog;
        public FLAGS8_T m_gpg;
        public BYTE_VALUE_T m_historic_pace;
        public LIFT_PROG_T_modprog__COMPLEXARRAY_4 m_lift_prog;
        public ACCESS_OFFLINE_FLAGS_T_modprog__COMPLEXARRAY_4 m_offline_flags;
        public OSDP_READER_COMMON_T m_osdp_reader_common;
        public RS232P_T m_rfdevice;
        public RS232P_T m_serial_reader_port;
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
        // fields 031's read/write handlers name
        public CRED_TYPE_T m_cred_type;
        public CREDENTIAL_DATA_T m_data;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct EXT_READER_PROG_T
    {
        // fields 031's reader builder reads
        public READER_AREA_STATUS_T m_area_status;
        public READER_FEEDBACK_MODE_T m_feedback_mode;
        public READER_IDLE_DISPLAY_T m_idle_display;
        public byte m_custom_display_text;
        public READER_STAT_PROG_T m_stat_prog;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DOOR_PROG_T
    {
        public DOORS_T m_door;
        // fields 031's read/write handlers name
        public DPG_FLAGS_T m_dpg;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct EUSERP_T
    {
        // fields 031's read/write handlers name
        public EXT_USER_TYPE_T m_euser_type;
        public EUSER_DATA_T m_data;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LIFT_PROG_T
    {
        // fields 031's read/write handlers name
        public ENTITY_T m_lift;
        public LIFTP_FLAGS_T m_lpg;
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
