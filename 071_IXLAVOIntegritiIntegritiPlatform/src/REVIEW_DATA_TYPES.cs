using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // The type's data of each review record type (the views of REVIEW_DATA_T). Only the fields the
    // model translator's review handlers read are given.

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ACCESS_REV_T
    {
        public ENTITY_T m_access_item;
        public UACCESS_RESULT_T m_access_result;
        public UACCESS_TYPE_T m_access_type;
        public ENTITY_T m_input_device;
        public USERID_T m_user;
        // Direction: 1 entering, 0 leaving.
        public byte m_emode;

        public bool IsCardAccess()
        {
            return m_access_type == UACCESS_TYPE_T.ACCESS_VIA_CARD || m_access_type == UACCESS_TYPE_T.LOGON_VIA_CARD;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ACOUNT_REV_T
    {
        public AREA_RECORD_T m_area_num;
        public uint m_count;
        public DOER_T m_doer;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AIRCON_REV_T
    {
        public DOER_T m_doer;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ALOG_AUX_REV_T
    {
        public AUX_T m_aux;
        public int m_cal_alog;
        public DOER_T m_doer;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AMNESTY_REV_T
    {
        public byte m_grant;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AMNESTY_USER_REV_T
    {
        public USERID_T m_user;
        public byte m_grant;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct APROCESS_REV_T
    {
        public DOER_T m_doer;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AREA_COUNT_REV_T
    {
        public AREA_RECORD_T m_area;
        public INPUT_T m_input;
        public RT_AREA_COUNT_T m_type;
        public ushort m_count;
        public ushort m_max;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AREA_REV_T
    {
        public AREA_RECORD_T m_area_num;
        public DOER_T m_doer;
        public AREA_CONTROL_TYPE_T m_type;
        public AREA_REV_FLAGS_T m_arf;
    }

    /// <summary>
    /// Area review flags byte: whether the area is a sub-area.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AREA_REV_FLAGS_T
    {
        private byte m_byte;

        public bool Sub_area { get { return (m_byte & 0x01) != 0; } set { m_byte = (byte)(value ? m_byte | 0x01 : m_byte & ~0x01); } }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ATIMER_REV_T
    {
        public AREA_RECORD_T m_area_num;
        public DOER_T m_doer;
        public RV_ATIMER_TYPE_T m_type;
        public ushort m_time_L;
        public ushort m_time_H;
        public TR_FLAGS_T m_trf;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AUX_REV_T
    {
        public AUX_T m_aux;
        public DOER_T m_doer;
        public AUX_CONTROL_T m_type;
        public ushort m_time;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct BACKUP_CARDS_REV_T
    {
        public uint m_userNumber;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CGI_REVIEW_T
    {
        public USERID_T m_user;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CINFO_REV_T
    {
        public MOD_RECORD_T m_mod_num;
        public MOD_TYPES_T m_mod_type;
        public RDRHEAD_RECORD_T m_rdr_num;
        public CARD_DATA_T m_card;
        public CTYPE_REV_TABLE_T m_type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct COM_REV_T
    {
        public CTASK_REVIEW_TYPE_T m_review_type;
        public ushort m_ctask_num;
        public byte m_ctask_type;
        public COM_REV_DETAIL_T m_detail;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct COUNT_REV_T
    {
        public uint m_count;
        public DOER_T m_doer;
        public ENTITY_T m_entity;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DOOR_REV_T
    {
        public DOER_T m_doer;
        public DOOR_RECORD_T m_door_num;
        public DOOR_REVIEW_T m_type;
        public ushort m_time;
        public DOOR_REVIEW_GENRE_T m_override;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DOOR_SETUP_REV_T
    {
        public AUX_T m_aux;
        public DOOR_RECORD_T m_door;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DOTL_TONE_REV_T
    {
        public ENTITY_T m_door_or_door_list;
        public DOTL_TONE_SILENCE_T m_event_type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct EN50131_REV_T
    {
        public EN50131_MSG_T m_type1;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct FLOOR_REV_T
    {
        public DOER_T m_doer;
        public byte m_floor_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct FWARE_BCAST_T
    {
        public ENTITY_T m_entity;
        public FWARE_BCAST_RESULT_T m_result;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GTIMER_REV_T
    {
        public DOER_T m_doer;
        public GTIMER_T m_gtimer;
        public uint m_etime;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GVAR_REV_T
    {
        public DOER_T m_doer;
        public GVAR_T m_gvar;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct HISTORIC_ACCESS_REV_T
    {
        public UACCESS_RESULT_T m_access_result;
        public UACCESS_TYPE_T m_access_type;
        public byte m_access_item;
        public byte m_user_lsb;
        public byte m_user_isb;
        public byte m_user_msb;
        public byte m_module_num;
        public byte m_input_device;
        public HIST_ACCESS_FLAGS_T m_flags;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct HISTORIC_DOOR_REV_T
    {
        public byte m_door;
        public byte m_door_state;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct HISTORIC_GENERIC_REV_T
    {
        public fixed byte m_tick[5];
        public FR_HTYPE_T m_review_type;

        /// <summary>
        /// Count bytes of the record from offset (031 reads the event time from the first five).
        /// </summary>
        public byte[] GetBytes(int offset, int count)
        {
            byte[] data = new byte[count];
            Array.Copy(CommonCodebase.ToBytes(this), offset, data, 0, count);
            return data;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct HOLIDAY_REV_T
    {
        public DOER_T m_doer;
        public HOLIDAY_RECORD_T m_holiday;
        public byte m_state;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct INPUT_REV_T
    {
        public DOER_T m_doer;
        public GLOBAL_STATES_T m_global_state_id;
        public INPUT_T m_input;
        public ushort m_local_states;
        public RV_INPUT_CHG_T m_change;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ISOLATE_REV_T
    {
        public DOER_T m_doer;
        public GLOBAL_STATES_T m_global_new_state;
        public INPUT_T m_input;
        public RV_ISOLATE_MODE_T m_mode;
        public byte m_sticky;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LICENSED_REV_T
    {
        public ENTITY_T m_entity;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LICENSE_USAGE_REV_T
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LIFT_BUTTON_REV_T
    {
        public USERID_T m_user;
        public MODULE_T m_module;
        public LIFT_RECORD_T m_lift;
        public BUTTON_FBACK_T m_fback_type;
        public byte m_floor;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LIFT_CALL_REV_T
    {
        public LIFT_RECORD_T m_lift;
        public byte m_floor;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LIFT_ENABLE_REV_T
    {
        public USERID_T m_user;
        public LIFT_RECORD_T m_lift;
        public FMAP_TYPE_T m_fmap_type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LOCKER_REV_T
    {
        public DOER_T m_doer;
        public USERID_T m_user;
        public LAM_T m_access_mode;
        public short m_locker;
        public short m_bank;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LOC_CNG_REV_T
    {
        public AREA_RECORD_T m_new_area;
        public LOCATION_RECORD_T m_new_location;
        public USERID_T m_user;
        [MarshalAs(UnmanagedType.U1)]
        public bool m_global;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LOG_INPUT_REV_T
    {
        public INPUT_T m_input;
        public RV_LOG_INPUT_T m_type;
        public uint m_count;
        public float m_cal_alog;
        public byte m_unlicensed;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct MACRO_REV_T
    {
        public DOER_T m_doer;
        public byte m_procedure;
        public MACRO_CONTROL_T m_type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct MANAGER_REV_T
    {
        public MANAGER_GENERIC_T m_generic;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct MOD_EXTRAS_REV_T
    {
        public DOER_T m_doer;
        public MOD_RECORD_T m_module_num;
        public MOD_TYPES_T m_mod_type;
        public MOD_EXTRAS_MSG_T m_msg;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct MOD_REV_T
    {
        public MOD_TYPES_T m_mod_type;
        public MOD_RECORD_T m_module_num;
        public MOD_MSG_T m_msg;
        public uint m_current_version;
        public uint m_current_build;
        public MOD_DETAIL_T m_detail;
        public byte m_address;
        public byte m_poll_time;
        public fixed byte m_mac[2];

        public void Update_m_mac(byte[] value)
        {
            fixed (byte* p = m_mac)
            {
                for (int i = 0; i < 2 && i < value.Length; i++)
                {
                    p[i] = value[i];
                }
            }
        }

        public byte[] Clone_m_mac(int start, int length)
        {
            byte[] result = new byte[length];
            fixed (byte* p = m_mac)
            {
                for (int i = 0; i < length; i++)
                {
                    result[i] = p[start + i];
                }
            }
            return result;
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct MSGACK_REV_T
    {
        public AREA_RECORD_T m_area_num;
        public DOER_T m_doer;
        public INPUT_T m_input;
        public ushort m_state;
        public ACK_FLAGS_T m_ack_type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct MTIMER_REV_T
    {
        public DOER_T m_doer;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct PEER_REVIEW_T
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct PINCHG_REV_T
    {
        public DOER_T m_doer;
        public USERID_T m_user;
        public PINCHG_REVIEW_T m_type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct POWER_REVIEW_POWERED_T
    {
        public RT_POWER_REVIEW_T m_type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct REPORTED_REV_T
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RF_EVENT_REV_T
    {
        public ENTITY_T m_module;
        public uint m_device_ID;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RF_PARADOXRTX_REV_T
    {
        public MODULE_T m_module;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RF_REMOTE_REV_T
    {
        public USERID_T m_user;
        public RF_DEVICE_COMMON_T m_common;
        public FPLATE_RECORD_T m_fob_template_rec;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RF_ZONE_REV_T
    {
        public RF_DEVICE_COMMON_T m_common;
        public byte m_zone_index;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RT_LAN_EVENTS_T
    {
        public RT_LAN_STATE_T m_lan_state;
        public RT_LAN_CATEGORY_T m_category;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RT_MODULE_INFO_T
    {
        public MOD_TYPES_T m_mod_type;
        public byte m_mod_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RT_OSDP_INFO_T
    {
        public MOD_TYPES_T m_mod_type;
        public byte m_mod_num;
        public byte m_flags;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RT_UNIBUS_INFO_T
    {
        public MOD_TYPES_T m_mod_type;
        public byte m_mod_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RV_BTEST_REV_T
    {
        public DOER_T m_doer;
        public MODULE_T m_module;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RV_WALKTEST_REV_T
    {
        public DOER_T m_doer;
        public ushort m_area;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SALTO_REV_T
    {
        public SALTO_SYSTEM_T m_system;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SCHEDULE_REV_T
    {
        public DOER_T m_doer;
        public SCHEDULE_RECORD_T m_schedule_id;
        public byte m_state;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SER_REV_T
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SIM_CARD_REVIEW_T
    {
        public SIM_LICENSE_REVIEW_T m_type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SIREN_REV_T
    {
        public DOER_T m_doer;
        public SIREN_TONE_T m_tone;
        public SIREN_T m_siren;
        public ushort m_time;
        public SIREN_REVIEW_MSG_T m_msg;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SKY_REV_T
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SYSTEM_MSG_REV_T
    {
        public RT_SYSTEM_MSG_T m_type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SYSTIME_REV_T
    {
        public DOER_T m_doer;
        public ulong m_ms_count;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct TIMEZONE_REV_T
    {
        public DOER_T m_doer;
        public byte m_hours;
        public byte m_minutes;
        public UTC_DIR_T m_offset_dir;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct TPERIOD_REV_T
    {
        public DOER_T m_doer;
        public byte m_state;
        public ushort m_tperiod_id;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct USER_CREATE_DELETE_REV_T
    {
        public DOER_T m_doer;
        public USERID_T m_user;
    }

    /// <summary>
    /// Review codes named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum DOTL_TONE_SILENCE_T : byte { }

    /// <summary>
    /// Review codes named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum RT_POWER_REVIEW_T : byte
    {
        DC_LOW_FAULT,
        DC_NORMAL,
        DC_FAIR,
        AC_FAIL,
    }

    /// <summary>
    /// Review codes named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum MACRO_CONTROL_T : byte
    {
        MACRO_NONE,
        MACRO_ASSIGNED,
        MACRO_UNASSIGNED,
    }

    /// <summary>
    /// Review codes named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum PINCHG_REVIEW_T : byte
    {
        PIN_CHG,
        PINX_CHG,
        GC_CHG,
        NEW_PIN,
        PIN_DEL,
    }

    /// <summary>
    /// Review codes named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum LAM_T : byte
    {
        LAM_FREE,
        LAM_AUTH,
        LAM_MIXED,
    }

    /// <summary>
    /// Review codes named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum MANAGER_TYPE_T : byte
    {
        MAN_ENTITY_E,
        MAN_SERVER_E,
        MAN_DATABASE_E,
        MAN_OPERATOR_E,
        MAN_APROCESS_E,
        MAN_LAN_E,
        MAN_AREA_E,
        MAN_INPUT_E,
        MAN_OUTPUT_E,
        MAN_AUX_E,
        MAN_LCD_E,
        MAN_DOOR_E,
        MAN_ALERT_E,
        MAN_COMMSPATH_E,
        MAN_XMIT_INPUT_E,
        MAN_XMIT_ONOFF_E,
        MAN_INPUTGROUP_E,
        MAN_INTERNET_ADDRESS_DETAILS_E,
        MAN_GROUP_E,
    }

    /// <summary>
    /// Review codes named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum MOD_MSG_T : byte
    {
        BUT_PRESSED,
        REC_CODE_BUT_PRESSED,
        KEYPRESSED,
        ARMED,
        DISARMED,
        PIN_ONLY_PRESSED,
        PIN_THEN_BADGE_PRESSED,
        REC_CODE_PIN_ONLY_PRESSED,
        ARM_REPLY,
        EKEY_CANCELLED,
        KEYPRESSED_NOKEY,
        REAL_ARM,
        REGISTER_SCAN,
        REC_CODE_SCAN,
        STACK_TRIGGERED,
        FINGERPRINT,
    }

    /// <summary>
    /// Review codes named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum RV_ATIMER_TYPE_T : byte
    {
        EXIT_TREE,
        AREA_ARMED,
        AREA_DISARMED,
        ANY_ACCESS_ON_AREA,
        LIFT_FLOORS_EXIT_TREE,
        ALARM_ACTIVE,
        MANUAL_ARM_DISARMED,
        DOOR_OPENED,
        IMODE_AREA_DISARMED,
        ACCESS_RULE,
        PULSE_TRIGGER,
    }

    /// <summary>
    /// Review codes named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum RT_SYSTEM_MSG_T : byte
    {
        RT_SYSTEM_MSG_TGT_RESTART_PLATFORM,
        RT_SYSTEM_MSG_USER_LOGIN,
        RT_SYSTEM_MSG_SERVER_START,
        RT_SYSTEM_MSG_USER_LOGIN_FAILED,
        RT_SYSTEM_MSG_CLIENT_START,
        RT_SYSTEM_MSG_CARD_TEST,
        RT_SYSTEM_MSG_USER_LOGOFF,
        RT_SYSTEM_MSG_USER_LOGIN_REMOTE,
    }

    /// <summary>
    /// Review codes named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum MOD_EXTRAS_MSG_T : byte
    {
        EXTRAS_MSG_MODERPT,
        EXTRAS_MSG_MODMATCH,
        EXTRAS_MSG_MODMISMATCH,
        EXTRAS_MSG_MODFAIL,
        EXTRAS_MSG_INTFAIL,
        EXTRAS_MSG_MODPOWER_FAIL,
        EXTRAS_MSG_MODPOWER_OK,
    }

    /// <summary>
    /// Review codes named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum SIM_LICENSE_REVIEW_T : byte
    {
        SIM_LICENSE_NOTPERMITTED,
        SIM_LICENSE_TRIALACTIVE,
        SIM_LICENSE_ACTIVE,
        SIM_LICENSE_WARNING,
        SIM_LICENSE_EXPIRED,
    }

    /// <summary>
    /// Review codes named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum FMAP_TYPE_T : byte
    {
        LOCK_FMAP_TYPE_SET,
        LOCK_FMAP_TYPE_NORMAL,
        LOCK_FMAP_TYPE_CLEAR,
    }

    /// <summary>
    /// Review codes named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum BUTTON_FBACK_T : byte
    {
        LIFT_BUTTON_REQ_PENDING,
        LIFT_BUTTON_REQ_GRANTED,
        LIFT_BUTTON_REQ_REFUSED,
        LIFT_BUTTON_REQ_SERVED,
    }

    /// <summary>
    /// Review codes named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum RV_XMIT_INPUT_CHT_T : byte
    {
        RV_XMIT_INPUT_CHT_LOCAL_E,
        RV_XMIT_INPUT_CHT_WAS_T,
    }

    /// <summary>
    /// Review codes named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum RV_LOG_INPUT_T : byte
    {
        LOG_INPUT_COUNT,
        LOG_INPUT_ANALOG,
    }

    /// <summary>
    /// Review codes named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum FWARE_BCAST_RESULT_T : byte
    {
        SETUP_ARM_FOR_UPDATE,
        STM_RESET,
        EPOCH_ERROR,
        IMAGE_VERIFY_FAIL,
        SW_UPDATE_STARTED,
        INVALID_IMG_SIZE,
        FIRMWARE_MODIFIED,
        INVALID_FILE,
        STARTED,
        EXIST_NEWER,
        ABORTED,
        UPDATE_SUCCESS,
        UPDATE_FAILED,
        BCAST_XFER_IN_PROGRESS,
        SW_UPDATE_FAILED,
        BCAST_VERIFIED,
        SW_UPDATE_READY,
        INVALID_IMG_FLAG,
        XFER_DONE,
        UNKNOWN,
        NONE,
    }

    /// <summary>
    /// Review codes named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum EN_REVIEW_MSG_T : byte
    {
        EN_ATTACK_ALERT,
        EN_TAMPER_ALERT,
        EN_TAMPER_CLEAR,
        EN_CONFIRMED_ALARM,
    }

    /// <summary>
    /// Review codes named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum RT_LAN_EVENT_CAT_T : byte
    {
        RT_LAN_EVENT_INFORMATION,
        RT_LAN_EVENT_WARNING,
        RT_LAN_EVENT_ERROR,
    }

    /// <summary>
    /// Review codes named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum SALTO_REVIEW_T : byte
    {
        BATTERY_FAIL,
        JAMMING_ATTEMPT,
        RF_PROGRAM_FAIL,
        RF_PROGRAM_SUCCESS,
        DEVICE_SAVED,
    }

    /// <summary>
    /// Review codes and flags named by the emulator (006) review records; no caller names a value, so
    /// their numbering is not pinned.
    /// </summary>
    public enum RT_AREA_COUNT_T : byte { }

    public enum RV_ISOLATE_MODE_T : byte { }

    public enum SIREN_REVIEW_MSG_T : byte { }

    public enum UTC_DIR_T : byte { }

    public enum MOD_DETAIL_T : byte { }

    public enum CTYPE_REV_TABLE_T : byte { }

    // A card read's type byte in a review: the card type table entry in the low seven bits, the
    // top bit set when the reader accredited the card.
    public static class CardTypeReview
    {
        public static CTYPE_TABLE_T GetCardType(this CTYPE_REV_TABLE_T type) => (CTYPE_TABLE_T)((byte)type & 0x7F);

        public static bool IsAccredited(this CTYPE_REV_TABLE_T type) => ((byte)type & 0x80) != 0;
    }

    [Flags] public enum TR_FLAGS_T : byte { }

    [Flags] public enum ACK_FLAGS_T : byte { }

    /// <summary>
    /// Card data as read at a reader: read as site code, card number and issue (m_site) or as raw bits
    /// (m_raw) (015's access request handler reads both views).
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    [HardwareClass]
    public struct CARD_DATA_T
    {
        [FieldOffset(0)] public CARD_DATA_SITE_T m_site;
        [FieldOffset(0)] public CARD_DATA_RAW_T m_raw;
        // The 12 bytes whole (031 stores a card's data and reads it back so).
        [FieldOffset(0)] public CARD_DATA_GENERIC_T m_generic;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CARD_DATA_SITE_T
    {
        public byte m_num_bits;
        public uint m_site_num;
        public uint m_card_num;
        public byte m_issue;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct CARD_DATA_RAW_T
    {
        public byte m_num_bits;
        public fixed byte m_data[11];

        public byte[] GetData(int offset, int count)
        {
            var data = new byte[count];
            fixed (byte* p = m_data)
                for (int i = 0; i < count; i++)
                    data[i] = p[offset + i];
            return data;
        }
    }

    // Parts of the review records above that the model translator's review handlers read (031).
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct EN50131_MSG_T
    {
        public EN_REVIEW_MSG_T m_msg;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RT_LAN_STATE_T
    {
        public DOER_T m_doer;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RT_LAN_CATEGORY_T
    {
        public RT_LAN_EVENT_CAT_T m_type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SALTO_SYSTEM_T
    {
        public SALTO_REVIEW_T m_type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RF_DEVICE_COMMON_T
    {
        public byte m_mod_num;
        public uint m_device_id;
        public RF_DEVICE_MSG_T m_message;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct MANAGER_GENERIC_T
    {
        public MANAGER_TYPE_T m_type;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct COM_REV_DETAIL_T
    {
        public COM_EMS_REV_T m_ems;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct COM_EMS_REV_T
    {
        public EMS_COMMON_T m_common;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct EMS_COMMON_T
    {
        public LIFT_T m_lift;
        public USERID_T m_user_id;
        public EMS_MESSAGE_T m_message;
    }

    /// <summary>
    /// Wireless device responses named by the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum RF_DEVICE_MSG_T : byte
    {
        RV_RF_RESP_NO_LEARN,
        RV_RF_RESP_LEARN_FULL,
        RV_RF_RESP_LTYPE_FULL,
        RV_RF_RESP_LEARN_OK,
        RV_RF_RESP_LEARNED,
        RV_RF_RESP_JAMMED,
        RV_RF_RESP_BATT_LOW,
        RV_RF_RESP_INACTIVE,
    }
    /// <summary>
    /// Flags of a historic access record (031's door access review tests the exit bit).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct HIST_ACCESS_FLAGS_T
    {
        public byte m_bits;

        public bool IsExit()
        {
            return (m_bits & 0x01) != 0;
        }
    }

    /// <summary>
    /// Kinds of historic review a reader module keeps (031's door access review); their numbering is not pinned by any caller.
    /// </summary>
    public enum FR_HTYPE_T : byte
    {
        AWAY_HIST_REVIEW,
        DOOR_HIST_REVIEW,
        ARM_DISARM_REVIEW,
    }
}
