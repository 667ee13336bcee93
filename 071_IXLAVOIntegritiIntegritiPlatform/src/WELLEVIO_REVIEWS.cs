using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // Review (event log) records and the commands that carry them. Sizes follow the wellevio minimum
    // sub-packet sizes: one review is MIN_REVIEW_SUB (48) less the sub-packet header (8) = 40 bytes; a
    // second-revision item is MIN_REVIEW2_SUB (224) less 8 = 216 bytes (the review and its text); the
    // run-length form adds RLE_DATA (8) bytes of review information. Only the fields callers read are named.

    /// <summary>
    /// Review record type (031's review processor casts numbers to it). The emulator's (006) names take
    /// the number of the 031 handler that reads the same review data view.
    /// </summary>
    public enum REVIEW_TYPE_T : byte
    {
        IRT_USER_ACCESS_REV = 6,
        REVIEW_CINFO = 7,
        RV_INPUTS = 10,
        IRT_XMIT_ON_OFF = 12,
        RV_ISOLATE = 13,
        RVT_AUX_TIMED_CONTROL = 14,
        RVT_AREA_CHANGE = 16,
        RV_MSGACK = 17,
        RVT_ATIMER = 18,
        RV_GTIMER = 19,
        IRT_SIREN_REV = 22,
        RV_MODULE = 23,
        RV_DOOR = 24,
        RVT_AREA_COUNT = 25,
        IRT_TPERIOD_REV = 26,
        IRT_SCHEDULE_REV = 27,
        IRT_SYS_TIME_REV = 32,
        IRT_TIMEZONE_REV = 33,
        RV_HOLIDAY = 34,
        RVT_COUNT_CHANGE = 38,
        RVT_AREA_INPUT_COUNT = 64,
        IRT_NEW_XMIT_INPUT = 66,
        ALOG_AUX_CHANGE = 70,
        RV_LOCATION = 75,
    }

    /// <summary>
    /// One review: sequence number, time stamp, record type and the type's data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct REVIEW_T
    {
        public uint m_sequence;
        public TSTAMP_T m_tstamp;
        public REVIEW_TYPE_T m_rtype;
        public REV_CLASS_FLAGS_T m_rclassify;
        public RLEVEL_T m_rlevel;
        public IRR_PRIORITY_T m_rpriority_OBSOLETE_V_4_2_1;
        public REVIEW_DATA_T m_rdata;
        // Set by the emulator (006) on each review it sends.
        public byte m_controller_id;
        public REVIEW_FLAGS_T m_rfg;
    }

    /// <summary>
    /// Review flags byte; the emulator (006) marks each review it sends as present.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct REVIEW_FLAGS_T
    {
        private byte m_byte;

        public bool Present { get { return (m_byte & 0x01) != 0; } set { m_byte = (byte)(value ? m_byte | 0x01 : m_byte & ~0x01); } }
    }

    /// <summary>
    /// Review level of a record (callers convert it to the database's review level).
    /// </summary>
    public enum RLEVEL_T : byte
    {
        // Named by the emulator (006); their numbering is not pinned by any caller.
        AUXILIARY,
        IRLEVEL_0,
        IRLEVEL_2,
        IRLEVEL_3,
        IRLEVEL_4,
        RLEVEL_0,
        RLEVEL_3,
        RLEVEL_ALARM_LOG,
        RLEVEL_LOW_HIGH,
        RLEVEL_NORM,
        RLEVEL_VERBOSE,
        RL_ENG_WALKTEST_ENG_MODS_4,
        RL_GTIMERS_5,
        RL_HOLIDAYS_TIMEZONES_2,
        RL_INPUTS_TIMEZONES_2,
        RL_ISOLATE_1,
        RL_LOCATION_ATTENDANCE_3,
        RL_MESSAGE_ACKS_3,
    }

    /// <summary>
    /// Priority of a record; no longer used from version 4.2.1.
    /// </summary>
    public enum IRR_PRIORITY_T : byte
    {
        // Named by the emulator (006); its number is not pinned by any caller.
        IRPRIORITY_NULL,
    }

    /// <summary>
    /// Classification flags of a review record, one bit per classification (031 reads m_bits as
    /// ReviewBase.ClassificationFlags, which gives the bits the emulator's names stand for).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct REV_CLASS_FLAGS_T
    {
        public uint m_bits;

        public bool Input { get { return Get(0x1); } set { Set(0x1, value); } }
        public bool Area { get { return Get(0x2); } set { Set(0x2, value); } }
        public bool User { get { return Get(0x4); } set { Set(0x4, value); } }
        public bool Aux { get { return Get(0x400); } set { Set(0x400, value); } }
        public bool Door { get { return Get(0x800); } set { Set(0x800, value); } }
        public bool Acount { get { return Get(0x200000); } set { Set(0x200000, value); } }

        private bool Get(uint bit) { return (m_bits & bit) != 0; }
        private void Set(uint bit, bool value) { m_bits = value ? m_bits | bit : m_bits & ~bit; }
    }

    /// <summary>
    /// The type's data of a review record: one view per review type over the same 23 bytes that
    /// follow the record's header (40 bytes in all).
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 23)]
    [HardwareClass]
    public struct REVIEW_DATA_T
    {
        [FieldOffset(0)]
        public PUP_REV_T m_pup_rev;
        [FieldOffset(0)]
        public XMIT_INPUT_REV_T m_xmit_input_rev;
        [FieldOffset(0)]
        public XMIT_ONOFF_REV_T m_xmit_onoff_rev;
        [FieldOffset(0)]
        public XMIT_NEW_INPUT_REV_T m_xmit_new_input_rev;
        [FieldOffset(0)]
        public ZST_REV_T m_zst_rev;
        [FieldOffset(0)]
        public ACCESS_REV_T m_access_rev;
        [FieldOffset(0)]
        public ACOUNT_REV_T m_acount_rev;
        [FieldOffset(0)]
        public AIRCON_REV_T m_aircon_rev;
        [FieldOffset(0)]
        public ALOG_AUX_REV_T m_alog_aux_rev;
        [FieldOffset(0)]
        public AMNESTY_REV_T m_amnesty_rev;
        [FieldOffset(0)]
        public AMNESTY_USER_REV_T m_amnesty_user_rev;
        [FieldOffset(0)]
        public APROCESS_REV_T m_aprocess_rev;
        [FieldOffset(0)]
        public AREA_COUNT_REV_T m_area_count_rev;
        [FieldOffset(0)]
        public AREA_REV_T m_area_rev;
        [FieldOffset(0)]
        public ATIMER_REV_T m_atimer_rev;
        [FieldOffset(0)]
        public AUX_REV_T m_aux_rev;
        [FieldOffset(0)]
        public BACKUP_CARDS_REV_T m_backup_cards_rev;
        [FieldOffset(0)]
        public RV_BTEST_REV_T m_btest_rev;
        [FieldOffset(0)]
        public CGI_REVIEW_T m_cgi_rev;
        [FieldOffset(0)]
        public CINFO_REV_T m_cinfo_rev;
        [FieldOffset(0)]
        public COUNT_REV_T m_count_rev;
        [FieldOffset(0)]
        public COM_REV_T m_ct_rev;
        [FieldOffset(0)]
        public DOOR_REV_T m_door_rev;
        [FieldOffset(0)]
        public DOOR_SETUP_REV_T m_door_setup_rev;
        [FieldOffset(0)]
        public DOTL_TONE_REV_T m_dotl_tone_rev;
        [FieldOffset(0)]
        public EN50131_REV_T m_enstuff_rev;
        [FieldOffset(0)]
        public FLOOR_REV_T m_floor_rev;
        [FieldOffset(0)]
        public FWARE_BCAST_T m_fware_bcast_rev;
        [FieldOffset(0)]
        public GTIMER_REV_T m_gtimer_rev;
        [FieldOffset(0)]
        public GVAR_REV_T m_gvar_rev;
        [FieldOffset(0)]
        public HISTORIC_ACCESS_REV_T m_historic_access_review;
        [FieldOffset(0)]
        public HISTORIC_DOOR_REV_T m_historic_door_review;
        [FieldOffset(0)]
        public HISTORIC_GENERIC_REV_T m_historic_generic_review;
        [FieldOffset(0)]
        public HOLIDAY_REV_T m_holiday_rev;
        [FieldOffset(0)]
        public INPUT_REV_T m_inp_rev;
        [FieldOffset(0)]
        public ISOLATE_REV_T m_isolate_rev;
        [FieldOffset(0)]
        public RT_LAN_EVENTS_T m_lan_event_rev;
        [FieldOffset(0)]
        public LICENSE_USAGE_REV_T m_license_usage_rev;
        [FieldOffset(0)]
        public LICENSED_REV_T m_licensed_rev;
        [FieldOffset(0)]
        public LIFT_BUTTON_REV_T m_lift_button_rev;
        [FieldOffset(0)]
        public LIFT_CALL_REV_T m_lift_call_rev;
        [FieldOffset(0)]
        public LIFT_ENABLE_REV_T m_lift_enable_rev;
        [FieldOffset(0)]
        public LOC_CNG_REV_T m_location_rev;
        [FieldOffset(0)]
        public LOCKER_REV_T m_locker_rev;
        [FieldOffset(0)]
        public LOG_INPUT_REV_T m_log_inp_rev;
        [FieldOffset(0)]
        public MACRO_REV_T m_macro_rev;
        [FieldOffset(0)]
        public MANAGER_REV_T m_manager_rev;
        [FieldOffset(0)]
        public RT_MODULE_INFO_T m_minfo_rev;
        [FieldOffset(0)]
        public MOD_EXTRAS_REV_T m_mod_extras_rev;
        [FieldOffset(0)]
        public MOD_REV_T m_mod_rev;
        [FieldOffset(0)]
        public MSGACK_REV_T m_msgack_rev;
        [FieldOffset(0)]
        public MTIMER_REV_T m_mtimer_rev;
        [FieldOffset(0)]
        public RT_OSDP_INFO_T m_osdp_info_rev;
        [FieldOffset(0)]
        public PEER_REVIEW_T m_peer_rev;
        [FieldOffset(0)]
        public PINCHG_REV_T m_pin_chg_rev;
        [FieldOffset(0)]
        public POWER_REVIEW_POWERED_T m_pow_rev_powered;
        [FieldOffset(0)]
        public REPORTED_REV_T m_reported_rev;
        [FieldOffset(0)]
        public RF_EVENT_REV_T m_rf_event;
        [FieldOffset(0)]
        public RF_PARADOXRTX_REV_T m_rf_paradoxrtx_rev;
        [FieldOffset(0)]
        public RF_REMOTE_REV_T m_rf_remote;
        [FieldOffset(0)]
        public RF_ZONE_REV_T m_rf_zone;
        [FieldOffset(0)]
        public SALTO_REV_T m_salto_rev;
        [FieldOffset(0)]
        public SCHEDULE_REV_T m_schedule_rev;
        [FieldOffset(0)]
        public SER_REV_T m_ser_rev;
        [FieldOffset(0)]
        public SIM_CARD_REVIEW_T m_sim_card_rev;
        [FieldOffset(0)]
        public SIREN_REV_T m_siren_rev;
        [FieldOffset(0)]
        public SKY_REV_T m_sky_rev;
        [FieldOffset(0)]
        public SYSTEM_MSG_REV_T m_system_msg_rev;
        [FieldOffset(0)]
        public SYSTIME_REV_T m_systime_rev;
        [FieldOffset(0)]
        public TIMEZONE_REV_T m_timezone_rev;
        [FieldOffset(0)]
        public TPERIOD_REV_T m_tperiod_rev;
        [FieldOffset(0)]
        public RT_UNIBUS_INFO_T m_uinfo_rev;
        [FieldOffset(0)]
        public USER_CREATE_DELETE_REV_T m_user_rev;
        [FieldOffset(0)]
        public RV_WALKTEST_REV_T m_walktest_rev;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_REVIEW_T
    {
        public REVIEW_T m_content;
    }

    /// <summary>
    /// A second-revision review item: the review and its message text (176 bytes, terminal encoding).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct WELLEVIO_REVIEW2_ITEM_T
    {
        public const int TextLength = 176;

        public WELLEVIO_REVIEW_T m_review;
        public fixed byte m_text[TextLength];

        public string GetMessage()
        {
            fixed (byte* p = m_text) return WellevioText.Get(p, TextLength);
        }

        public string text
        {
            get { return GetMessage(); }
            set
            {
                byte[] bytes = CommonCodebase.ConvertToTerminalString(value);
                fixed (byte* p = m_text)
                    for (int i = 0; i < TextLength; i++) p[i] = i < bytes.Length ? bytes[i] : (byte)0;
            }
        }
    }

    /// <summary>
    /// Reviews, first revision: up to MAX_REVIEW (25).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_REVIEW_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)wellevio__ENTRIESs.MAX_REVIEW)]
        public WELLEVIO_REVIEW_T[] m_review;

        // A new review packet has room for its reviews.
        public WELLEVIO_REVIEW_CMD_T() { m_review = new WELLEVIO_REVIEW_T[(int)wellevio__ENTRIESs.MAX_REVIEW]; }
    }

    /// <summary>
    /// Reviews, second revision: up to MAX_REVIEW2 (4) items.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_REVIEW2_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public WELLEVIO_REVIEW2_ITEM_T_wellevio__COMPLEXARRAY_4 m_items;
    }

    /// <summary>
    /// Run-length information of a compressed review command: the size of the items once expanded.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_REVIEW_RLE_INFO_T
    {
        public ushort m_uncompressed_size;
        public ushort m_compressed_size;
    }

    /// <summary>
    /// Reviews, second revision, run-length coded: the RLE information, then the (expanded) items.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_REVIEW_RLE_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public WELLEVIO_REVIEW_RLE_INFO_T m_review_info;
        public WELLEVIO_REVIEW2_ITEM_T_wellevio__COMPLEXARRAY_4 m_items;
    }

    /// <summary>
    /// The sequence and time of the newest contiguous review.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_REV_CONTIGUOUS_T
    {
        public uint m_sequence;
        public TSTAMP_T m_timestamp;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_RV_STAT_DATA_T
    {
        public WELLEVIO_REV_CONTIGUOUS_T m_rev_contiguous;
    }

    /// <summary>
    /// Review status: what the controller's review store holds, and its newest contiguous review.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_REVIEW_STAT_CMD_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public WELLEVIO_RV_STAT_T m_type;
        public WELLEVIO_RV_STAT_DATA_T m_data;
    }
}
