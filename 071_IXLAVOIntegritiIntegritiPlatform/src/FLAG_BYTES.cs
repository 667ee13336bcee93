using System;
using System.Runtime.InteropServices;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // Option bytes of reader, report and GSM records. No caller names a bit, so none is listed here.

    /// <summary>
    /// A reader's module options: bit 0 can disable, bit 1 can learn, bits 2-3 the feedback mode (031's reader builder).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMF_FLAGS_T
    {
        private byte m_bits;
        public bool CanDisable { get { return (m_bits & 0x01) != 0; } set { m_bits = (byte)(value ? m_bits | 0x01 : m_bits & ~0x01); } }
        public bool CanLearn { get { return (m_bits & 0x02) != 0; } set { m_bits = (byte)(value ? m_bits | 0x02 : m_bits & ~0x02); } }
        public READER_FEEDBACK_MODE_T FeedbackMode { get { return (READER_FEEDBACK_MODE_T)((m_bits >> 2) & 0x03); } set { m_bits = (byte)((m_bits & ~0x0C) | (((byte)value & 0x03) << 2)); } }
    }

    /// <summary>
    /// A reader's options: bits 0-1 the challenge mode, bit 2 keypad enabled, bit 3 form held enabled (031's reader builder).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RDR_FLAGS_T
    {
        private byte m_bits;
        public RDR_CHALLENGE_MODE_T m_challenge_mode { get { return (RDR_CHALLENGE_MODE_T)(m_bits & 0x03); } set { m_bits = (byte)((m_bits & ~0x03) | ((byte)value & 0x03)); } }
        public bool m_keypad_enabled { get { return (m_bits & 0x04) != 0; } set { m_bits = (byte)(value ? m_bits | 0x04 : m_bits & ~0x04); } }
        public bool m_formheld_enabled { get { return (m_bits & 0x08) != 0; } set { m_bits = (byte)(value ? m_bits | 0x08 : m_bits & ~0x08); } }
    }

    // A reader's challenge mode; 031 converts it by name, no caller names a value.
    public enum RDR_CHALLENGE_MODE_T : byte { }

    [Flags]
    public enum REPORT_BUFFERING_FLAGS_T : byte { }

    /// <summary>
    /// Bit view of GSM_CT_DESTINATION_T (one byte).
    /// </summary>
    [Flags]
    public enum GSM_CT_DESTINATION_BITS_T : byte { }

    /// <summary>
    /// Second byte of the two-byte GSM_CT_MODIFY_PATH_T.
    /// </summary>
    [Flags]
    public enum GSM_CT_MODIFY_FLAGS_T : byte { }

    /// <summary>
    /// A reader display preset. No caller names a value.
    /// </summary>
    public enum DISPLAY_PRESET_T : byte { }

    /// <summary>
    /// A time span in minutes held in 16 bits (shown as days, hours and minutes).
    /// </summary>
    public enum U16_DD_HH_MM_MIN : ushort { }
}
