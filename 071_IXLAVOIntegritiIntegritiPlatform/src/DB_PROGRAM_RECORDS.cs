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
    /// Date and hour of a holiday's start or stop.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DATEREP_T
    {
        public byte m_year;
        public byte m_month;
        public byte m_day;
        public byte m_hour;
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
        public AREA_T m_inside_area;
        public AREA_T m_outside_area;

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
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LT_MODP_T
    {
        public MODCOMP_T m_np;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct PM_MODP_T
    {
        public MODCOMP_T m_np;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GT_MODP_T
    {
        public MODCOMP_T m_np;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct TR_MODP_T
    {
        public MODCOMP_T m_np;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct FR_MODP_T
    {
        public MODCOMP_T m_np;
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
}
