using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // Types the platform structures (Platform_Definitions, GOTO_STATE_T) name and nothing else declares.
    // Where no caller pins a layout, the type is one byte (or the width its overlay names) and carries
    // only the members callers use.

    // Flag bytes overlaid on one byte (or word) in their owner structs.
    [Flags] public enum VISONIC_SIGNAL_FLAGS_T : byte { }
    [Flags] public enum VISONIC_FOB_FLAGS_T : byte { }
    [Flags] public enum VISONIC_ZONE_FLAGS_T : byte { }
    [Flags] public enum XA_FLAGS_DATA_T : byte { }
    [Flags] public enum VMANAGE_FLAGS_T : byte { }
    [Flags] public enum PROG_ALLARM_DATA_T : byte { }
    [Flags] public enum ALOG_STATE_DATA_T : byte { }
    [Flags] public enum XALOG_FLAGS_DATA_T : byte { }
    [Flags] public enum QLTYPE_FLAGS_DATA_T : byte { }
    [Flags] public enum ALARM_DATA_T : byte { }
    [Flags] public enum ZE_MOD_FLAGS_T : byte { }
    [Flags] public enum DAY_OF_WEEK_T : byte { }
    [Flags] public enum SCH_MONTH_T : ushort { }

    // Plain values.
    public enum RV_INPUT_XMIT_FLAGS_T : byte { }
    // Named by the emulator (006); their numbering is not pinned by any caller.
    public enum AREA_CONTROL_TYPE_T : byte
    {
        ACT_ARM,
        ACT_ARM_ALL_NON_24HOUR,
        ACT_BORROW,
        ACT_DEFER_ARM,
        ACT_DISARM,
        ACT_FORCE_SECURE,
        ACT_FORCE_UNSECURE,
        ACT_NEW_DAY,
        ACT_PART_SET,
        ACT_QUIET_ALARM,
        ACT_READY,
        ACT_SET,
        ACT_SET_OVERRIDE,
        ACT_SET_PART_SET,
        ACT_TIMER_CLEAR,
        ACT_TIMER_INC,
        ACT_UNSET,
        AREA_CONTROL_ARM,
        AREA_CONTROL_ARM_24HR,
        AREA_CONTROL_ARM_ABORT,
        AREA_CONTROL_DISARM,
        AREA_CONTROL_DISARM_24HR,
        // Named by the model translator's (031) area control and group transmit handlers.
        LATCH,
        PAD_LOCK,
        MAG_LOCK,
        MAN_TRIG,
        DOOR_ALARM,
        IMODE,
        STRIKE,
        X10_CONTROL,
        UNUSED,
        SECURITY_CTRLR,
        SPEED_COMMUNICATIONS,
        TIMEZONE_SETTINGS,
        PICTURE_VERIFICATION,
        SECURE_PIN_VERIFICATION,
        PIN_VERIFICATION,
        LOCKDOWN,
        AREA_CONTROL_GROUP_ARM_E,
        AREA_CONTROL_GROUP_DISARM_E,
        AREA_CONTROL_GROUP_IN_CHIME_E,
        AREA_CONTROL_GROUP_IN_DE_CHIME_E,
        AREA_CONTROL_GROUP_OUT_CHIME_E,
        AREA_CONTROL_GROUP_OUT_DE_CHIME_E,
        AREA_CONTROL_GROUP_PART_SET_A_E,
        AREA_CONTROL_GROUP_PART_UNSET_A_E,
        AREA_CONTROL_GROUP_PART_SET_B_E,
        AREA_CONTROL_GROUP_PART_UNSET_B_E,
        AREA_CONTROL_GROUP_TOGGLE_E,
        AREA_CONTROL_GROUP_FORCE_ARM_E,
        AREA_CONTROL_GROUP_FORCE_PART_SET_A_E,
        AREA_CONTROL_GROUP_FORCE_PART_SET_B_E,
        AREA_CONTROL_GROUP_FORCE_TOGGLE_E,
        AREA_CONTROL_GROUP_STRICT_ARM_E,
    }
    public enum AM_ALOG_MODE_T : byte { }
    public enum SCH_EXTENDED_PASS_T : byte { }
    public enum EOLB_T : byte { }
    public enum EOL_RECORD_T : byte { }
    public enum NODE_T : byte { }
    public enum CHK_T : byte { }
    public enum KEX_VER_T : ushort { }
    public enum VOLTS10_T : ushort { }
    public enum AKT_REVS_T : ushort { }
    public enum TIME_T : ushort { }
    public enum VOLTAGE_T : uint { }
    public enum GENERIC_ADDR_T : uint { }
    public enum TS_STATE_AREA_T : byte { }
    public enum TS_STATE_DOOR_T : byte { }
    public enum TS_STATE_INPUT_T : byte { }
    public enum TS_STATE_OUTPUT_T : byte { }
    public enum TS_STATE_MODULE_T : byte { }

    /// <summary>
    /// Expansion kit state in its big status (015 reads these three).
    /// </summary>
    public enum EXPANSION_KIT_STATE_T : byte
    {
        UEK_OFFLINE,
        UEK_ONLINE,
        UEK_FLASHING,
    }

    /// <summary>
    /// How an action was done (the emulator, 006, and 012 name these).
    /// </summary>
    public enum DOER_CONTEXT_T : byte
    {
        CONTEXT_READ,
        CONTEXT_FROM_EMULATOR,
        // An action sent over the WELLEVIO link (012's ActionCommand).
        DC_WELLEVIO,
        DOERCONT_LOCAL_CACHE,
        DOER_NOT_SET,
    }

    /// <summary>
    /// Who did something: the entity and the context.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DOER_T
    {
        public ENTITY_T m_entity;
        public DOER_CONTEXT_T m_context;
        public DRF_T m_drf;
        public DOER_DATA_T m_ddata;
    }

    /// <summary>
    /// Doer detail by context; a programmed input's message type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DOER_DATA_T
    {
        public DOER_PROINP_T m_proinp;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DOER_PROINP_T
    {
        public PROINP_MSG_T m_msg;
    }

    /// <summary>
    /// Doer flags: duress (012's DoerDrf, 031's duress test).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DRF_T
    {
        private byte m_byte;

        public bool Duress
        {
            get { return (m_byte & 0x01) != 0; }
            set { m_byte = (byte)(value ? m_byte | 0x01 : m_byte & ~0x01); }
        }

        public bool Assert
        {
            get { return (m_byte & 0x02) != 0; }
            set { m_byte = (byte)(value ? m_byte | 0x02 : m_byte & ~0x02); }
        }

        /// <summary>
        /// The change was made by the controller itself, not by a person (031's pin-change review).
        /// </summary>
        public bool IsAutomatic()
        {
            return (m_byte & 0x04) != 0;
        }
    }

    /// <summary>
    /// Reference to an output: entity type, module type and number, output number (as INPUT_T).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct OUTPUT_T
    {
        public ENTITY_TYPE_T m_etf;
        public MOD_TYPES_T m_mod_type;
        public MOD_RECORD_T m_mod_num;
        public byte m_output_num;
    }

    /// <summary>
    /// A macro label: its 16-byte name (031 writes GoTo targets and labels with the same 16-byte encoding).
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    [HardwareClass]
    public unsafe struct LABEL_T
    {
        [FieldOffset(0)]
        public fixed byte m_name[16];
        // The same 16 bytes under the name 031's GoTo writer uses.
        [FieldOffset(0)]
        public fixed byte m_text[16];

        public byte[] GetBytes(int offset, int count)
        {
            var result = new byte[count];
            fixed (byte* p = m_name) for (int i = 0; i < count; i++) result[i] = p[offset + i];
            return result;
        }
    }

    /// <summary>
    /// A macro expression (031's macro reader): a single value, or up to eight entity operands with up to
    /// eight operators; operator b is applied after operand g when nibble b of the 4-byte order (low nibble
    /// first) is g (0 leaves the slot unused, as no operator can follow the first operand alone).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct EXPRESSION_T
    {
        public EXPRESSION_FLAGS_T m_flags;
        public EXPRESSION_DATA_T m_edata;
        public OPERATOR_T_dbstruc__COMPLEXARRAY_8 m_oper;
        private fixed byte m_order[4];

        public byte[] GetOperatorOrder(int offset, int count)
        {
            var result = new byte[count];
            fixed (byte* p = m_order) for (int i = 0; i < count; i++) result[i] = p[offset + i];
            return result;
        }
    }

    /// <summary>An expression's option byte (bit 0: the expression is a single value).</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct EXPRESSION_FLAGS_T
    {
        private byte m_bits;
        public bool IsValue { get { return (m_bits & 0x01) != 0; } set { m_bits = (byte)(value ? m_bits | 0x01 : m_bits & ~0x01); } }
    }

    /// <summary>An expression's operands: a value, or the entities.</summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    [HardwareClass]
    public struct EXPRESSION_DATA_T
    {
        [FieldOffset(0)] public int m_value;
        [FieldOffset(0)] public ENTITY_T_dbstruc__COMPLEXARRAY_8 m_ent;
    }

    /// <summary>
    /// An expression operator: its code (m_data) and its flags (bit 0 negate the left, bit 1 the right operand).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct OPERATOR_T
    {
        public byte m_data;
        public byte m_flags;

        public byte OperatorId { get { return m_data; } }
        public bool NegateLeft { get { return (m_flags & 0x01) != 0; } }
        public bool NegateRight { get { return (m_flags & 0x02) != 0; } }
    }

    /// <summary>
    /// Big status of an expansion kit (015 reads the module, version, build and state).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_UEK_BIG_STATUS_T
    {
        public ENTITY_T m_entity;
        public EXPANSION_KIT_STATE_T m_current_state;
        public uint m_current_version;
        public uint m_current_build;
    }

    // Views of reader data and reader information that no caller reads; their layouts are not pinned.

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct OLD_RDR_DATA_T
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct FR_RDR_INFO_T
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GEN_RDR_INFO_T
    {
    }

    /// <summary>
    /// The sixteen state bits of an input (zone); the emulator (006) reads them together as RawBits.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ZONE_STATE_FLAGS
    {
        private ushort m_bits;

        public ushort RawBits { get { return m_bits; } set { m_bits = value; } }

        // Bit n stands for GLOBAL_STATES_T value n + 1 (GLOBAL_STATE_12 is bit 12); the emulator (006) names them.
        private bool Get(int bit) { return (m_bits & (1 << bit)) != 0; }
        private void Set(int bit, bool on) { m_bits = (ushort)(on ? m_bits | (1 << bit) : m_bits & ~(1 << bit)); }
        public bool Alarm { get { return Get(0); } set { Set(0, value); } }
        public bool State_1 { get { return Get(1); } set { Set(1, value); } }
        public bool State_2 { get { return Get(2); } set { Set(2, value); } }
        public bool State_4 { get { return Get(4); } set { Set(4, value); } }
        public bool State_5 { get { return Get(5); } set { Set(5, value); } }
        public bool State_6 { get { return Get(6); } set { Set(6, value); } }
        public bool Tamper { get { return Get(7); } set { Set(7, value); } }
        public bool Zst { get { return Get(8); } set { Set(8, value); } }
        public bool State_9 { get { return Get(9); } set { Set(9, value); } }
        public bool State_10 { get { return Get(10); } set { Set(10, value); } }
        public bool State_11 { get { return Get(11); } set { Set(11, value); } }
        public bool State_12 { get { return Get(12); } set { Set(12, value); } }
        public bool Soaking { get { return Get(13); } set { Set(13, value); } }
        public bool Soak_fail { get { return Get(14); } set { Set(14, value); } }
        public bool Isolated { get { return Get(15); } set { Set(15, value); } }
    }
}
