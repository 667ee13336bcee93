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
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct AREA_ACTION_T { public ENTITY_T m_object; public AREA_ACTION_TYPE_T m_atype; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct AUX_ACTION_T { public ENTITY_T m_object; public ACTION_TIME_T m_on_time; public ACTION_TIME_T m_off_time; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct DOOR_ACTION_T { public ENTITY_T m_object; public ACTION_TIME_T m_time; }
    /// <summary>An action time (its value as 012 and 031 read it).</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct ACTION_TIME_T { public ushort m_value; public ushort Value { get { return m_value; } set { m_value = value; } } public override string ToString() { return m_value.ToString(); } }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct LIFT_ACTION_T { public ENTITY_T m_floor; public ENTITY_T m_lift; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct TRGINPUT_ACTION_T { public INPUT_T m_input; public GLOBAL_STATES_T m_desired_global_state; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct ACOUNT_ACTION_T { public AREA_T m_area; public ushort m_num_users; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct ICOUNT_ACTION_T { public INPUT_T m_input; public uint m_count; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct SIREN_ACTION_T { public SIREN_T m_siren; public ushort m_siren_time_100ms; public SIREN_TONE_T m_tone; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct GTIMER_ACTION_T { public GTIMER_T m_gtimer; public uint m_etime_100ms; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct AIR_ACTION_T { public byte m_unit; public byte m_mode; public ushort m_run_time; public ushort m_delay_time; public byte m_zone_enables; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct AIR_ACTION2_T { public byte m_unit; public short m_set_temp; public byte m_zone; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct MACRO_ACTION_T { public byte m_procedure; public byte m_variable; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct ISOLATE_ACTION_T { public INPUT_T m_input; }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct CTASK_ACTION_T { public byte m_ct_number; }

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

    // Action records the model translator's action registry (031) names; only the type is named so far.
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct AMNESTY_ACTION_T { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct ALOG_AUX_ACTION_T { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct ACTIONLIST_ACTION_T { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct ALOG_INPUT_ACTION_T { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct MAKE_XMITS_ACTION_T { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct EN_FUNCTION_ACTION_T { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct OVERRIDE_DOOR_T { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct LOCKER_ACTION_T { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct BAT_TEST_ACTION_T { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct DOTL_ACT_ACTION_T { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct LOCATION_BUZZ_ACTION_T { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct OSDP_READER_LED_ACTION_T { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)] public struct OSDP_READER_TEXT_ACTION_T { }
}
