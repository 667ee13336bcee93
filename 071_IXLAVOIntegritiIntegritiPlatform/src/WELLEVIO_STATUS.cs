using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // Entity status records of the status streams (012's IrStreamStatusMessage and EntityStatusDescriber,
    // 031's StatusMapper). Flag names are those 031 reads; bit positions follow 031's order.

    /// <summary>
    /// Sub-packet header and time stamp common to the status streams (the emulator, 006, sets the
    /// header through m_common).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_STATUS_COMMON_T
    {
        public WELLEVIO_SUBPKT_HDR_T m_header;
        public TSTAMP_T m_tstamp;
    }

    /// <summary>
    /// Status stream: header and time stamp, number of entries, the entries.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_STREAM_STATUS_T
    {
        public const int MAX_ITEMS = 82;

        public WELLEVIO_STATUS_COMMON_T m_common;
        public ushort m_number;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_ITEMS)]
        public WELLEVIO_STATUS_ENTRY_T[] m_item;

        // A new status packet has room for its items.
        public WELLEVIO_STREAM_STATUS_T() { m_item = new WELLEVIO_STATUS_ENTRY_T[MAX_ITEMS]; }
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
        [FieldOffset(0)] public WELLEVIO_AREA_STATUS_T m_area;
        [FieldOffset(0)] public WELLEVIO_INPUT_STATUS_T m_input;
        [FieldOffset(0)] public WELLEVIO_DOOR_STATUS_T m_door;
        [FieldOffset(0)] public WELLEVIO_AUX_STATUS_T m_aux;
        [FieldOffset(0)] public WELLEVIO_USER_STATUS_T m_user;
        [FieldOffset(0)] public WELLEVIO_MACRO_STATUS_T m_macro;
        [FieldOffset(0)] public WELLEVIO_TPERIOD_STATUS_T m_tperiod;
        [FieldOffset(0)] public WELLEVIO_SCHEDULE_STATUS_T m_schedule;
        [FieldOffset(0)] public WELLEVIO_HOLIDAY_STATUS_T m_holiday;
        [FieldOffset(0)] public WELLEVIO_CTASK_STATUS_T m_ctask;
        [FieldOffset(0)] public WELLEVIO_ALOG_STATUS_T m_alog;
        [FieldOffset(0)] public WELLEVIO_MODULE_STATUS_T m_module;
        [FieldOffset(0)] public WELLEVIO_COUNT_STATUS_T m_count;
        [FieldOffset(0)] public WELLEVIO_GVAR_STATUS_T m_gvar;
        [FieldOffset(0)] public LOCKER_STATUS_T m_locker;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_AREA_STATUS_T
    {
        public WELLEVIO_AREA_STATUS_FLAGS_T m_flags;
    }

    /// <summary>
    /// Area flags: 031 reads the first eleven, the emulator (006) sets the rest; where both name the
    /// same state (area on / secured, entry, exit, warning) the two names share one bit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_AREA_STATUS_FLAGS_T
    {
        private uint m_bits;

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
        public bool Confirm { get { return Get(11); } set { Set(11, value); } }
        public bool Defer { get { return Get(12); } set { Set(12, value); } }
        public bool Holdup { get { return Get(13); } set { Set(13, value); } }
        public bool Pulse { get { return Get(14); } set { Set(14, value); } }
        public bool Siren { get { return Get(15); } set { Set(15, value); } }
        public bool Siren_holdoff { get { return Get(16); } set { Set(16, value); } }
        public bool _24h_on { get { return Get(17); } set { Set(17, value); } }
        public bool Area_on { get { return Secured; } set { Secured = value; } }
        public bool Entry { get { return EntryDelay; } set { EntryDelay = value; } }
        public bool Exit { get { return ExitDelay; } set { ExitDelay = value; } }
        public bool Warn { get { return Warning; } set { Warning = value; } }

        private bool Get(int bit) { return (m_bits & (1u << bit)) != 0; }
        private void Set(int bit, bool value) { m_bits = value ? m_bits | (1u << bit) : m_bits & ~(1u << bit); }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_INPUT_STATUS_T
    {
        public ZONE_STATES_T m_state;
        public WELLEVIO_INPUT_STATUS_FLAGS_T m_flags;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_INPUT_STATUS_FLAGS_T
    {
        private byte m_byte;

        public bool Isolated { get { return Get(0x01); } set { Set(0x01, value); } }
        public bool Disabled { get { return Get(0x02); } set { Set(0x02, value); } }
        public bool Unlicensed { get { return Get(0x04); } set { Set(0x04, value); } }
        public bool Sticky_isolate { get { return Get(0x08); } set { Set(0x08, value); } }

        private bool Get(byte bit) { return (m_byte & bit) != 0; }
        private void Set(byte bit, bool value) { m_byte = (byte)(value ? m_byte | bit : m_byte & ~bit); }
    }

    /// <summary>
    /// Roller door state (006 sets it, 031 converts it by name); values not pinned by any caller.
    /// </summary>
    public enum ROLLER_DOOR_STATE_T : byte { }

    /// <summary>
    /// Door overlay state (006 sets it, 031 converts it by name); values not pinned by any caller.
    /// </summary>
    public enum DOOR_OVERLAY_STATE_T : byte { }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_DOOR_STATUS_T
    {
        public DOOR_STATE_T m_state;
        public ROLLER_DOOR_STATE_T m_roller_state;
        public DOOR_OVERLAY_STATE_T m_overlay_state;
        public WELLEVIO_DOOR_STATUS_FLAGS_T m_flags;
    }

    /// <summary>
    /// Door flags: 031 reads the first seven, the emulator (006) sets the rest; open, forced and
    /// open-too-long (held open) share one bit under both names.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_DOOR_STATUS_FLAGS_T
    {
        private ushort m_bits;

        public bool Open { get { return Get(0); } set { Set(0, value); } }
        public bool Forced { get { return Get(1); } set { Set(1, value); } }
        public bool HeldOpen { get { return Get(2); } set { Set(2, value); } }
        public bool Locked { get { return Get(3); } set { Set(3, value); } }
        public bool Tamper { get { return Get(4); } set { Set(4, value); } }
        public bool Isolated { get { return Get(5); } set { Set(5, value); } }
        public bool Offline { get { return Get(6); } set { Set(6, value); } }
        public bool Door_dotl_silent { get { return Get(7); } set { Set(7, value); } }
        public bool Door_overridden { get { return Get(8); } set { Set(8, value); } }
        public bool Module_missing { get { return Get(9); } set { Set(9, value); } }
        public bool Unlicensed { get { return Get(10); } set { Set(10, value); } }
        public bool Door_open { get { return Open; } set { Open = value; } }
        public bool Door_forced { get { return Forced; } set { Forced = value; } }
        public bool Door_dotl { get { return HeldOpen; } set { HeldOpen = value; } }

        private bool Get(int bit) { return (m_bits & (1 << bit)) != 0; }
        private void Set(int bit, bool value) { m_bits = (ushort)(value ? m_bits | (1 << bit) : m_bits & ~(1 << bit)); }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_AUX_STATUS_T
    {
        public WELLEVIO_AUX_STATUS_FLAGS_T m_flags;
    }

    /// <summary>
    /// Aux flags: 031 reads On, the emulator (006) sets State; one bit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_AUX_STATUS_FLAGS_T
    {
        private byte m_byte;

        public bool On { get { return (m_byte & 0x01) != 0; } set { m_byte = (byte)(value ? m_byte | 0x01 : m_byte & ~0x01); } }
        public bool State { get { return On; } set { On = value; } }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_USER_STATUS_T
    {
        public ushort m_user_location;
    }

    /// <summary>
    /// Error of a macro (procedure) run.
    /// </summary>
    public enum MACRO_PROD_ERROR_T : byte
    {
        MACRO_PROD_ERROR_NONE = 0,
    }

    /// <summary>
    /// State of a macro (procedure) run; values not pinned by any caller.
    /// </summary>
    public enum MACRO_PROD_STATE_T : byte { }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_MACRO_STATUS_T
    {
        public MACRO_PROD_STATE_T m_macro_state;
        public MACRO_PROD_ERROR_T m_macro_error;
        public ushort m_err_line;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_TPERIOD_STATUS_T
    {
        public WELLEVIO_TPERIOD_STATUS_FLAGS_T m_flags;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_TPERIOD_STATUS_FLAGS_T
    {
        private byte m_byte;

        public bool Valid { get { return (m_byte & 0x01) != 0; } set { m_byte = (byte)(value ? m_byte | 0x01 : m_byte & ~0x01); } }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_SCHEDULE_STATUS_T
    {
        public WELLEVIO_SCHEDULE_STATUS_FLAGS_T m_flags;
    }

    /// <summary>
    /// Schedule flags: 031 reads Active, the emulator (006) sets Valid; one bit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_SCHEDULE_STATUS_FLAGS_T
    {
        private byte m_byte;

        public bool Active { get { return (m_byte & 0x01) != 0; } set { m_byte = (byte)(value ? m_byte | 0x01 : m_byte & ~0x01); } }
        public bool Valid { get { return Active; } set { Active = value; } }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_HOLIDAY_STATUS_T
    {
        public WELLEVIO_HOLIDAY_STATUS_FLAGS_T m_flags;
    }

    /// <summary>
    /// Holiday flags: 031 reads Active, the emulator (006) sets Valid; one bit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_HOLIDAY_STATUS_FLAGS_T
    {
        private byte m_byte;

        public bool Active { get { return (m_byte & 0x01) != 0; } set { m_byte = (byte)(value ? m_byte | 0x01 : m_byte & ~0x01); } }
        public bool Valid { get { return Active; } set { Active = value; } }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_CTASK_STATUS_T
    {
        public WELLEVIO_CTASK_STATUS_FLAGS_T m_flags;
        public byte m_running_type;
    }

    /// <summary>
    /// Comms task flags: 031 reads Running, the emulator (006) sets Active; one bit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_CTASK_STATUS_FLAGS_T
    {
        private byte m_byte;

        public bool Active { get { return (m_byte & 0x01) != 0; } set { m_byte = (byte)(value ? m_byte | 0x01 : m_byte & ~0x01); } }
        public bool Running { get { return Active; } set { Active = value; } }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_ALOG_STATUS_T
    {
        public int m_cal_alog;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_MODULE_STATUS_T
    {
        public WELLEVIO_MODULE_STATUS_FLAGS_T m_flags;
    }

    /// <summary>
    /// Module flags: 031 reads the first six, the emulator (006) sets the rest.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_MODULE_STATUS_FLAGS_T
    {
        private ushort m_bits;

        public bool Tamper { get { return Get(0); } set { Set(0, value); } }
        public bool Offline { get { return Get(1); } set { Set(1, value); } }
        public bool LowBattery { get { return Get(2); } set { Set(2, value); } }
        public bool MainsFail { get { return Get(3); } set { Set(3, value); } }
        public bool FuseFail { get { return Get(4); } set { Set(4, value); } }
        public bool Busy { get { return Get(5); } set { Set(5, value); } }
        public bool Present { get { return Get(6); } set { Set(6, value); } }
        public bool Unlicensed { get { return Get(7); } set { Set(7, value); } }
        public bool Secured { get { return Get(8); } set { Set(8, value); } }
        public bool PS1_present { get { return Get(9); } set { Set(9, value); } }
        public bool Data_crc_bad { get { return Get(10); } set { Set(10, value); } }
        public bool Disabled { get { return Get(11); } set { Set(11, value); } }

        private bool Get(int bit) { return (m_bits & (1 << bit)) != 0; }
        private void Set(int bit, bool value) { m_bits = (ushort)(value ? m_bits | (1 << bit) : m_bits & ~(1 << bit)); }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_COUNT_STATUS_T
    {
        public uint m_count;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_GVAR_STATUS_T
    {
        public int m_value;
    }

    /// <summary>
    /// Locker status: the emulator (006) sets Mode, User_item and Unlicensed; 031 reads the mode as
    /// AllocationMode, the user as UserId, and Unlocked and Open.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LOCKER_STATUS_T
    {
        private LOCKER_MODE_T m_mode;
        private uint m_user;
        private byte m_byte;

        public LOCKER_MODE_T Mode { get { return m_mode; } set { m_mode = value; } }
        public LOCKER_MODE_T AllocationMode { get { return m_mode; } set { m_mode = value; } }
        public uint User_item { get { return m_user; } set { m_user = value; } }
        public uint UserId { get { return m_user; } set { m_user = value; } }
        public bool Unlocked { get { return Get(0x01); } set { Set(0x01, value); } }
        public bool Open { get { return Get(0x02); } set { Set(0x02, value); } }
        public bool Unlicensed { get { return Get(0x04); } set { Set(0x04, value); } }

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
    /// Big-status report: header and time stamp, report type and the records of that type (012's
    /// StreamBigStatusMessage, 015's status poller).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WELLEVIO_STREAM_BIG_STATUS_T
    {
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
