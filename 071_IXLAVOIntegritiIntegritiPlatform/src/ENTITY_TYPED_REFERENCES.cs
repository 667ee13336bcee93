using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // Typed entity references (ENTITY_T overlays), after the pattern of QGRP_T, ALIST_T and READER_T:
    // the entity type byte, then the record number (one spare byte before a single number), or the
    // module type and number and the item on the module. Field names from their callers (012 EntityKey,
    // 006, 015, 031).

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AREA_T
    {
        public ENTITY_TYPE_T m_etf;
        // The permission flags of a qualifier pair (031), in the byte the door reference keeps its flags in.
        public DOOR_FLAGS_T m_flags;
        public AREA_RECORD_T m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DOOR_T
    {
        public ENTITY_TYPE_T m_etf;
        // The door state flags the emulator (006) sets in a door status (the byte after the type).
        public DOOR_FLAGS_T m_flags;
        public DOOR_RECORD_T m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DOOR_FLAGS_T
    {
        public DOOR_FLAG_BITS_T m_bits;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DOOR_FLAG_BITS_T
    {
        private byte m_byte;

        public bool Enter_allowed { get { return (m_byte & 0x01) != 0; } set { m_byte = (byte)(value ? m_byte | 0x01 : m_byte & ~0x01); } }
        public bool Exit_allowed { get { return (m_byte & 0x02) != 0; } set { m_byte = (byte)(value ? m_byte | 0x02 : m_byte & ~0x02); } }

        // A permission pair's flags on an area, door or list (031's QPairConverter); no caller pins the bits.
        public bool m_access { get { return (m_byte & 0x04) != 0; } set { m_byte = (byte)(value ? m_byte | 0x04 : m_byte & ~0x04); } }
        public bool m_override { get { return (m_byte & 0x08) != 0; } set { m_byte = (byte)(value ? m_byte | 0x08 : m_byte & ~0x08); } }
        public bool m_actions { get { return (m_byte & 0x10) != 0; } set { m_byte = (byte)(value ? m_byte | 0x10 : m_byte & ~0x10); } }
        public bool m_enabled { get { return (m_byte & 0x80) != 0; } set { m_byte = (byte)(value ? m_byte | 0x80 : m_byte & ~0x80); } }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SCHEDULE_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public SCHEDULE_RECORD_T m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct FPLATE_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public FPLATE_RECORD_T m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct PGRP_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public PGRP_RECORD_T m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct MGRP_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DTYPE_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LCDMSG_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GVAR_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct FLIST_T
    {
        public ENTITY_TYPE_T m_etf;
        // The lift the floor list belongs to (the byte after the type).
        public LIFT_RECORD_T m_lift;
        public LIST_RECORD_T m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LLIST_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public LIST_RECORD_T m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LIFT_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LGROUP_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GTIMER_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ILOCK_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct PACTION_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct PROCEDURE_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_num;

        // The macro action holds this reference; 012's action summary prints it as the macro number.
        public override string ToString() { return m_num.ToString(); }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct COMPARE_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CTASK_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CENTITY_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CARDFORMAT_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public CARDFORMAT_ITEM_NO_T m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CARDTEMPLATE_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LTYPE_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct APARTMENT_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DNS_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_number;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct TELNUM_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public TELEPHONE_RECORD_T m_number;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LOCATION_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public LOCATION_RECORD_T m_number;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AIRCON_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_unit;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct FLOOR_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_floor;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct FOREIGN_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_reference;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ACTIONLIST_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_item;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LOCKER_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public LOCKER_RECORD_T m_item;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct LOCKER_BANK_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public LBANK_RECORD_T m_item;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AUX_T
    {
        public ENTITY_TYPE_T m_etf;
        public MOD_TYPES_T m_mod_type;
        public MOD_RECORD_T m_mod_num;
        public AUX_RECORD_T m_aux_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ALOG_T
    {
        public ENTITY_TYPE_T m_etf;
        public MOD_TYPES_T m_mod_type;
        public MOD_RECORD_T m_mod_num;
        public INPUT_RECORD_T m_input_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct COUNT_T
    {
        public ENTITY_TYPE_T m_etf;
        public MOD_TYPES_T m_mod_type;
        public MOD_RECORD_T m_mod_num;
        public INPUT_RECORD_T m_input_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ALOGAUX_T
    {
        public ENTITY_TYPE_T m_etf;
        public MOD_TYPES_T m_mod_type;
        public MOD_RECORD_T m_mod_num;
        public AUX_RECORD_T m_aux_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct BUTTON_T
    {
        public ENTITY_TYPE_T m_etf;
        public MOD_TYPES_T m_mod_type;
        public MOD_RECORD_T m_mod_num;
        public byte m_button;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SIREN_T
    {
        public ENTITY_TYPE_T m_etf;
        public MOD_TYPES_T m_mod_type;
        public MOD_RECORD_T m_mod_num;
        [SpareBit]
        private byte m_spare;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CONSTANT_T
    {
        public ENTITY_TYPE_T m_etf;
        public byte m_msb;
        public byte m_isb;
        public byte m_lsb;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ATIMER_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_type;
        public byte m_number;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct PRESET_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_msg;
        public byte m_index;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct PROCESSID_T
    {
        public ENTITY_TYPE_T m_etf;
        public RTOS_PROCESS_TYPES_T m_type;
        public byte m_subtype;
        public byte m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct FATFILE_T
    {
        public ENTITY_TYPE_T m_etf;
        public DRIVES_T m_drive;
        public ushort m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GENTITY_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_num;

        /// <summary>
        /// The detail bytes after the type byte, as a copy.
        /// </summary>
        public byte[] Clone_m_detail(int start, int length)
        {
            byte[] all = CommonCodebase.ToBytes(this);
            byte[] result = new byte[length];
            for (int i = 0; i < length && 1 + start + i < all.Length; i++) result[i] = all[1 + start + i];
            return result;
        }
    }
}

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // Number-only views of ENTITY_T that 006 and 012 read as m_tellist.m_number, m_eol.m_num and m_offline.m_num.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct TELLIST_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_number;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct EOLNUM_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct OFFLINE_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public byte m_num;
    }
}
