using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // Entity status records of the status streams (012's IrStreamStatusMessage and EntityStatusDescriber,
    // 031's StatusMapper). Flag names are those 031 reads; bit positions follow 031's order.

    /// <summary>
    /// Time stamp common to the status streams.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_STATUS_COMMON_T
    {
        public TSTAMP_T m_tstamp;
    }

    /// <summary>
    /// Status stream: time stamp, number of entries, the entries.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_STREAM_STATUS_T
    {
        public const int MAX_ITEMS = 82;

        public WELLEVIO_SUBPKT_HDR_T m_header;
        public WELLEVIO_STATUS_COMMON_T m_common;
        public ushort m_number;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_ITEMS)]
        public WELLEVIO_STATUS_ENTRY_T[] m_item;
    }

    /// <summary>
    /// One entity and its status.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_STATUS_ENTRY_T
    {
        public ENTITY_T m_entity;
        public WELLEVIO_STATUS_T m_status;
    }

    /// <summary>
    /// An entity's status; the entity type picks the view.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 8)]
    [HardwareClass]
    public struct WELLEVIO_STATUS_T
    {
        [FieldOffset(0)] public AREA_STATUS_T m_area;
        [FieldOffset(0)] public INPUT_STATUS_T m_input;
        [FieldOffset(0)] public DOOR_STATUS_T m_door;
        [FieldOffset(0)] public AUX_STATUS_T m_aux;
        [FieldOffset(0)] public USER_STATUS_T m_user;
        [FieldOffset(0)] public MACRO_STATUS_T m_macro;
        [FieldOffset(0)] public ACTIVE_STATUS_T m_tperiod;
        [FieldOffset(0)] public ACTIVE_STATUS_T m_schedule;
        [FieldOffset(0)] public ACTIVE_STATUS_T m_holiday;
        [FieldOffset(0)] public ACTIVE_STATUS_T m_ctask;
        [FieldOffset(0)] public ALOG_STATUS_T m_alog;
        [FieldOffset(0)] public MODULE_STATUS_T m_module;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AREA_STATUS_T
    {
        public AREA_STATUS_FLAGS_T m_flags;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AREA_STATUS_FLAGS_T
    {
        private ushort m_bits;

        public bool Secured { get { return Get(0); } set { Set(0, value); } }
        public bool Unsecured { get { return Get(1); } set { Set(1, value); } }
        public bool Alarm { get { return Get(2); } set { Set(2, value); } }
        public bool EntryDelay { get { return Get(3); } set { Set(3, value); } }
        public bool ExitDelay { get { return Get(4); } set { Set(4, value); } }
        public bool Tamper { get { return Get(5); } set { Set(5, value); } }
        public bool Fire { get { return Get(6); } set { Set(6, value); } }
        public bool Panic { get { return Get(7); } set { Set(7, value); } }
        public bool Isolated { get { return Get(8); } set { Set(8, value); } }
        public bool Warning { get { return Get(9); } set { Set(9, value); } }
        public bool Ready { get { return Get(10); } set { Set(10, value); } }

        private bool Get(int bit) { return (m_bits & (1 << bit)) != 0; }
        private void Set(int bit, bool value) { m_bits = (ushort)(value ? m_bits | (1 << bit) : m_bits & ~(1 << bit)); }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct INPUT_STATUS_T
    {
        public INPUT_STATE_T m_state;
        public INPUT_STATUS_FLAGS_T m_flags;
    }

    /// <summary>
    /// The sixteen state bits of an input.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct INPUT_STATE_T
    {
        public ushort m_bits;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct INPUT_STATUS_FLAGS_T
    {
        private byte m_byte;

        public bool Isolated { get { return (m_byte & 0x01) != 0; } set { m_byte = (byte)(value ? m_byte | 0x01 : m_byte & ~0x01); } }
        public bool Disabled { get { return (m_byte & 0x02) != 0; } set { m_byte = (byte)(value ? m_byte | 0x02 : m_byte & ~0x02); } }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DOOR_STATUS_T
    {
        public byte m_state;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AUX_STATUS_T
    {
        public AUX_STATUS_FLAGS_T m_flags;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AUX_STATUS_FLAGS_T
    {
        private byte m_byte;

        public bool On { get { return (m_byte & 0x01) != 0; } set { m_byte = (byte)(value ? m_byte | 0x01 : m_byte & ~0x01); } }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct USER_STATUS_T
    {
        public byte m_user_location;
    }

    /// <summary>
    /// Error of a macro (procedure) run.
    /// </summary>
    public enum MACRO_PROD_ERROR_T : byte
    {
        MACRO_PROD_ERROR_NONE = 0,
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct MACRO_STATUS_T
    {
        public byte m_macro_state;
        public MACRO_PROD_ERROR_T m_macro_error;
        public ushort m_err_line;
    }

    /// <summary>
    /// Status of time periods, schedules, holidays and comms tasks: one on/off bit (031 reads it as
    /// Valid for a time period and Active for a schedule).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ACTIVE_STATUS_T
    {
        public ACTIVE_STATUS_FLAGS_T m_flags;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ACTIVE_STATUS_FLAGS_T
    {
        private byte m_byte;

        public bool Active { get { return (m_byte & 0x01) != 0; } set { m_byte = (byte)(value ? m_byte | 0x01 : m_byte & ~0x01); } }
        public bool Valid { get { return Active; } set { Active = value; } }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ALOG_STATUS_T
    {
        public short m_cal_alog;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct MODULE_STATUS_T
    {
        public MODULE_STATUS_FLAGS_T m_flags;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct MODULE_STATUS_FLAGS_T
    {
        private byte m_byte;

        public bool Tamper { get { return Get(0x01); } set { Set(0x01, value); } }
        public bool Offline { get { return Get(0x02); } set { Set(0x02, value); } }
        public bool LowBattery { get { return Get(0x04); } set { Set(0x04, value); } }
        public bool MainsFail { get { return Get(0x08); } set { Set(0x08, value); } }
        public bool FuseFail { get { return Get(0x10); } set { Set(0x10, value); } }
        public bool Busy { get { return Get(0x20); } set { Set(0x20, value); } }

        private bool Get(byte bit) { return (m_byte & bit) != 0; }
        private void Set(byte bit, bool value) { m_byte = (byte)(value ? m_byte | bit : m_byte & ~bit); }
    }
}

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// One analogue reading: the entity and its calibrated value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_ALOG_ENTRY_T
    {
        public ENTITY_T m_entity;
        public short m_cal_alog;
    }

    /// <summary>
    /// Analogue stream: time stamp, number of readings, the readings.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_STREAM_ALOG_T
    {
        public const int MAX_ITEMS = 164;

        public WELLEVIO_SUBPKT_HDR_T m_header;
        public TSTAMP_T m_tstamp;
        public ushort m_number;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_ITEMS)]
        public WELLEVIO_ALOG_ENTRY_T[] m_item;
    }
}

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Big-status report: time stamp, report type and the records of that type (012's
    /// StreamBigStatusMessage, 015's status poller).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_STREAM_BIG_STATUS_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public WELLEVIO_STATUS_COMMON_T m_common;
        public REPORT_STATE_TYPES_T m_type;
        public WELLEVIO_BIG_STATUS_ARRAY_T m_array;
    }

    /// <summary>
    /// The records of a big-status report; m_type picks how they are read.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct WELLEVIO_BIG_STATUS_ARRAY_T
    {
        public const int SIZE = 960;

        private fixed byte m_data[SIZE];

        public WELLEVIO_SIM_BIG_STATUS_T[] m_sim_array { get { return Read<WELLEVIO_SIM_BIG_STATUS_T>(); } }

        public WELLEVIO_LIFT_BIG_STATUS_T[] m_lift_array { get { return Read<WELLEVIO_LIFT_BIG_STATUS_T>(); } }

        /// <summary>
        /// The bytes of the records.
        /// </summary>
        public byte[] ToBytes()
        {
            byte[] result = new byte[SIZE];
            fixed (byte* p = m_data) Marshal.Copy((IntPtr)p, result, 0, SIZE);
            return result;
        }

        /// <summary>
        /// As many records of T as the storage holds.
        /// </summary>
        private T[] Read<T>() where T : struct
        {
            byte[] bytes = ToBytes();
            int size = Marshal.SizeOf(typeof(T));
            T[] items = new T[SIZE / size];
            for (int i = 0; i < items.Length; i++)
                items[i] = CommonCodebase.FromBytes<T>(bytes, i * size);
            return items;
        }
    }

    /// <summary>
    /// Big status of one lift: the lift and, per floor, whether it changed and whether it is free.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_LIFT_BIG_STATUS_T
    {
        public ENTITY_T m_entity;
        public FLOOR_BITS_T m_changed_floors;
        public FLOOR_BITS_T m_free_floors;
    }

    /// <summary>
    /// One bit per floor, floor index 0 in the low bit of the first byte (256 floors).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct FLOOR_BITS_T
    {
        public const int FLOORS = 256;

        private fixed byte m_bits[FLOORS / 8];

        public bool this[int floor]
        {
            get
            {
                fixed (byte* p = m_bits) return (p[floor / 8] & (1 << (floor % 8))) != 0;
            }
            set
            {
                fixed (byte* p = m_bits)
                {
                    if (value) p[floor / 8] |= (byte)(1 << (floor % 8));
                    else p[floor / 8] &= (byte)~(1 << (floor % 8));
                }
            }
        }
    }
}
