using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// An action: its type, what to do on the initial and reset edge, an option bit, and the
    /// type's data (012's ActionCommand reads the members named here).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ACTION_T
    {
        public enum ActionToTake : byte
        {
            NO_ACTION = 0,
            TAKE_ACTION = 1,
        }

        public ACTION_TYPE_T m_type;
        private byte m_flags;
        public ACTION_DATA_T m_adata;

        // Bits 0-1 the initial edge, bits 2-3 the reset edge, bit 4 the option.
        public ActionToTake InitialAction
        {
            get { return (ActionToTake)(m_flags & 0x03); }
            set { m_flags = (byte)((m_flags & ~0x03) | ((byte)value & 0x03)); }
        }

        public ActionToTake ResetAction
        {
            get { return (ActionToTake)((m_flags >> 2) & 0x03); }
            set { m_flags = (byte)((m_flags & ~0x0C) | (((byte)value & 0x03) << 2)); }
        }

        public bool Option
        {
            get { return (m_flags & 0x10) != 0; }
            set { m_flags = (byte)(value ? m_flags | 0x10 : m_flags & ~0x10); }
        }
    }

    /// <summary>
    /// The data of each action type, over the same 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 12)]
    [HardwareClass]
    public struct ACTION_DATA_T
    {
        [FieldOffset(0)] public AREA_ACTION_T m_area_action;
        [FieldOffset(0)] public AUX_ACTION_T m_aux_action;
        [FieldOffset(0)] public DOOR_ACTION_T m_door_action;
        [FieldOffset(0)] public LIFT_ACTION_T m_lift_action;
        [FieldOffset(0)] public TRGINPUT_ACTION_T m_trginput_action;
        [FieldOffset(0)] public UAREA_ACTION_T m_uarea_action;
        [FieldOffset(0)] public ACOUNT_ACTION_T m_acount_action;
        [FieldOffset(0)] public ICOUNT_ACTION_T m_icount_action;
        [FieldOffset(0)] public SIREN_ACTION_T m_siren_action;
        [FieldOffset(0)] public GTIMER_ACTION_T m_gtimer_action;
        [FieldOffset(0)] public GVAR_ACTION_T m_gvar_action;
        [FieldOffset(0)] public AIR_ACTION_T m_air_action;
        [FieldOffset(0)] public AIR_ACTION2_T m_air_action2;
        [FieldOffset(0)] public MACRO_ACTION_T m_macro_action;
        [FieldOffset(0)] public ISOLATE_ACTION_T m_isolate_action;
        [FieldOffset(0)] public CTASK_ACTION_T m_ctask_action;
        // The forms 031's action translator reads and writes.
        [FieldOffset(0)] public OVERRIDE_DOOR_T m_override_door_action;
        [FieldOffset(0)] public LOCKER_ACTION_T m_locker_action;
        [FieldOffset(0)] public BAT_TEST_ACTION_T m_batt_test_action;
        [FieldOffset(0)] public DOTL_ACT_ACTION_T m_DOTL_warn_action;
        [FieldOffset(0)] public LOCATION_BUZZ_ACTION_T m_location_buzz_action;
        [FieldOffset(0)] public OSDP_READER_LED_ACTION_T m_osdp_reader_led_action;
        [FieldOffset(0)] public OSDP_READER_TEXT_ACTION_T m_osdp_reader_text_action;
        [FieldOffset(0)] public ALOG_AUX_ACTION_T m_alog_aux_action;
        [FieldOffset(0)] public ACTIONLIST_ACTION_T m_actionlist_action;
        [FieldOffset(0)] public ALOG_INPUT_ACTION_T m_alog_input_action;
        [FieldOffset(0)] public AMNESTY_ACTION_T m_amnesty_action;
        [FieldOffset(0)] public MAKE_XMITS_ACTION_T m_make_xmits_action;
        [FieldOffset(0)] public EN_FUNCTION_ACTION_T m_en_function_action;
        [FieldOffset(0)] public RESET_ACTION_T m_reset_action;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct AREA_ACTION_T { public ENTITY_T m_object; public AREA_ACTION_TYPE_T m_atype; public BYTE_VALUE_T m_aaf; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct AUX_ACTION_T { public ENTITY_T m_object; public ACTION_TIME_T m_on_time; public ACTION_TIME_T m_off_time; public AUX_ACTION_REFRESH_T m_refresh; public AUX_ACTION_FLAGS_T m_xaf; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct DOOR_ACTION_T { public ENTITY_T m_object; public ACTION_TIME_T m_time; public DOOR_ACT_T m_act_type; public ACTION_MODE_BITS_T m_flags; }
    /// <summary>An action time (its value as 012 and 031 read it).</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct ACTION_TIME_T { public ushort m_value; public ushort Value { get { return m_value; } set { m_value = value; } } public override string ToString() { return m_value.ToString(); } }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct LIFT_ACTION_T { public ENTITY_T m_floor; public ENTITY_T m_lift; public BYTE_VALUE_T m_action_flags; public ACTION_SECONDS_T m_floor_time; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct TRGINPUT_ACTION_T { public INPUT_T m_input; public GLOBAL_STATES_T m_desired_global_state; public ACTION_BIT_T m_flags; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct ACOUNT_ACTION_T { public AREA_T m_area; public ushort m_num_users; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct ICOUNT_ACTION_T { public INPUT_T m_input; public uint m_count; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct SIREN_ACTION_T { public SIREN_T m_siren; public ACTION_TIME_T m_siren_time_100ms; public SIREN_TONE_T m_tone; public ACTION_MODE_BITS_T m_flags; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct GTIMER_ACTION_T { public GTIMER_T m_gtimer; public ACTION_TIME32_T m_etime_100ms; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct AIR_ACTION_T
    {
        public byte m_unit; public AIRCON_MODE_T m_mode; public ACTION_TIME_T m_run_time; public ACTION_TIME_T m_delay_time; public byte m_zone_enables; private byte m_flags;
        // Low nibble the state flags, high nibble the aircon mode option.
        public byte StateFlags { get { return (byte)(m_flags & 0x0F); } set { m_flags = (byte)((m_flags & 0xF0) | (value & 0x0F)); } }
        public byte AirconMode { get { return (byte)(m_flags >> 4); } set { m_flags = (byte)((m_flags & 0x0F) | ((value & 0x0F) << 4)); } }
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct AIR_ACTION2_T { public byte m_unit; public short m_set_temp; public byte m_zone; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct MACRO_ACTION_T { public PROCEDURE_T m_procedure; public byte m_variable; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct ISOLATE_ACTION_T { public INPUT_T m_input; public BYTE_VALUE_T m_flags; public ACTION_ISOLATE_MODE_T m_mode; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct CTASK_ACTION_T { public byte m_ct_number; public CTASK_ACTION_TYPES_T m_type; }

    /// <summary>
    /// Set a variable: the variable, a flag whether the value is an entity, then the value or the entity.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GVAR_ACTION_T
    {
        public GVAR_T m_gvar;
        private byte m_flags;
        public GVAR_VALUE_T m_entity_or_int;

        public bool IsEntity
        {
            get { return (m_flags & 0x01) != 0; }
            set { m_flags = (byte)(value ? m_flags | 0x01 : m_flags & ~0x01); }
        }

        /// <summary>IsEntity under 031's name.</summary>
        public bool IsEntityValue
        {
            get { return IsEntity; }
            set { IsEntity = value; }
        }
    }

    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 4)]
    public struct GVAR_VALUE_T
    {
        [FieldOffset(0)] public int m_gvar_value;
        [FieldOffset(0)] public ENTITY_T m_entity;
    }

    /// <summary>
    /// Action command: the action and who asked for it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_CMD_ACTION_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public ACTION_T m_action;
        public DOER_T m_doer;
    }

    // Action records the model translator's action registry (031) names, with the fields its action
    // translator reads and writes; each fits the 12 bytes of ACTION_DATA_T.
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct AMNESTY_ACTION_T { public USERID_T m_user; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct ALOG_AUX_ACTION_T { public ENTITY_T m_object; public ushort m_value; public AUX_ACTION_FLAGS_T m_xaf; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct ACTIONLIST_ACTION_T { public ACTIONLIST_T m_actionlist; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct ALOG_INPUT_ACTION_T { public INPUT_T m_input; public int m_value; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct MAKE_XMITS_ACTION_T { public uint m_area_num; public INPUT_T m_input; public ushort m_enables; public XMITS_FLAGS_T m_flags; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct EN_FUNCTION_ACTION_T { public BYTE_VALUE_T m_flags; public EN_FUNCTION_T m_function; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct OVERRIDE_DOOR_T { public ENTITY_T m_object; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct LOCKER_ACTION_T { public ENTITY_T m_object; public ENTITY_T m_user; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct BAT_TEST_ACTION_T { public MODULE_T m_module; public BTEST_TASK_T m_test_mode; public ACTION_TIME_T m_test_time_in_min; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct DOTL_ACT_ACTION_T { public ENTITY_T m_object; public DOTL_ACT_TYPE_T m_act_type; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct LOCATION_BUZZ_ACTION_T { public ENTITY_T m_module_entity; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct OSDP_READER_LED_ACTION_T
    {
        public MOD_TYPES_T m_mod_type; public MOD_RECORD_T m_mod_num; public byte m_reader_index;
        public ACTION_TIME_T m_duration_100ms; public ACTION_TIME_T m_on_time_100ms; public ACTION_TIME_T m_off_time_100ms;
        public IR_COLOUR_T m_on_colour; public IR_COLOUR_T m_off_colour; public ACTION_MODE_BITS_T m_flags;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct OSDP_READER_TEXT_ACTION_T
    {
        public MOD_TYPES_T m_mod_type; public MOD_RECORD_T m_mod_num; public byte m_reader_index;
        public OSDP_TEXT_MODE_T m_text_mode; public PERMANENT_UPDATE_T m_perm_update; public ACTION_TIME_T m_temporary_time_sec; public ushort m_lcd_msg_num;
    }

    // Codes the action records hold; the translator converts them by name to 019's enums, no caller
    // names a value here.
    public enum AUX_ACTION_REFRESH_T : byte { }
    public enum DOOR_ACT_T : byte { }
    public enum AIRCON_MODE_T : byte { }
    public enum ACTION_ISOLATE_MODE_T : byte { }
    public enum BTEST_TASK_T : byte { }
    public enum DOTL_ACT_TYPE_T : byte { }
    public enum IR_COLOUR_T : byte { }
    public enum OSDP_TEXT_MODE_T : byte { }
    public enum PERMANENT_UPDATE_T : byte { }
    public enum CTASK_ACTION_TYPES_T : byte { }
    public enum EN_FUNCTION_T : byte { }

    /// <summary>An option byte read and written whole (its value as 031 reads it).</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BYTE_VALUE_T
    {
        public byte m_value;
        public byte Value { get { return m_value; } set { m_value = value; } }
        public static BYTE_VALUE_T operator |(BYTE_VALUE_T a, byte b) { a.m_value |= b; return a; }
        public override string ToString() { return m_value.ToString(); }
    }

    /// <summary>An action time in whole seconds, read and written as a TimeSpan (a lift action's floor time; the unit is not pinned).</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ACTION_SECONDS_T
    {
        public ushort m_value;
        public System.TimeSpan Value { get { return System.TimeSpan.FromSeconds(m_value); } set { m_value = (ushort)value.TotalSeconds; } }
        public override string ToString() { return m_value.ToString(); }
    }

    /// <summary>A 32-bit action time (a general timer's time in 100 ms).</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct ACTION_TIME32_T { public uint m_value; public uint Value { get { return m_value; } set { m_value = value; } } public override string ToString() { return m_value.ToString(); } }

    /// <summary>A single option bit (bit 0).</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ACTION_BIT_T
    {
        private byte m_byte;
        public bool get() { return (m_byte & 0x01) != 0; }
        public void set(bool value) { m_byte = (byte)(value ? m_byte | 0x01 : m_byte & ~0x01); }
    }

    /// <summary>
    /// Option byte of the door, siren and OSDP LED actions: bits 0-3 the flags, bits 4-5 the mode, bits 6-7 the
    /// door's modifier code (ModCode) or the siren's output state (OutState). No caller pins the bit layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ACTION_MODE_BITS_T
    {
        private byte m_byte;
        public byte Flags { get { return (byte)(m_byte & 0x0F); } set { m_byte = (byte)((m_byte & ~0x0F) | (value & 0x0F)); } }
        public byte Mode { get { return (byte)((m_byte >> 4) & 0x03); } set { m_byte = (byte)((m_byte & ~0x30) | ((value & 0x03) << 4)); } }
        public byte ModCode { get { return (byte)((m_byte >> 6) & 0x03); } set { m_byte = (byte)((m_byte & ~0xC0) | ((value & 0x03) << 6)); } }
        public byte OutState { get { return ModCode; } set { ModCode = value; } }
    }

    /// <summary>Option byte of the aux and analogue aux actions (m_xaf).</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct AUX_ACTION_FLAGS_T { public AUX_ACTION_BITS_T m_bits; }

    /// <summary>Bits 0-3 the flags, bits 4-5 the mode, bit 6 the function change.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AUX_ACTION_BITS_T
    {
        private byte m_byte;
        public byte Flags { get { return (byte)(m_byte & 0x0F); } set { m_byte = (byte)((m_byte & ~0x0F) | (value & 0x0F)); } }
        public byte Mode { get { return (byte)((m_byte >> 4) & 0x03); } set { m_byte = (byte)((m_byte & ~0x30) | ((value & 0x03) << 4)); } }
        public bool FunctionChange { get { return (m_byte & 0x40) != 0; } set { m_byte = (byte)(value ? m_byte | 0x40 : m_byte & ~0x40); } }
    }

    /// <summary>Option byte of the make-transmits action: bits 0-3 the path flags, bits 4-7 the path type.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct XMITS_FLAGS_T
    {
        private byte m_byte;
        public byte Flags { get { return (byte)(m_byte & 0x0F); } set { m_byte = (byte)((m_byte & ~0x0F) | (value & 0x0F)); } }
        public byte Type { get { return (byte)(m_byte >> 4); } set { m_byte = (byte)((m_byte & 0x0F) | ((value & 0x0F) << 4)); } }
    }
}
