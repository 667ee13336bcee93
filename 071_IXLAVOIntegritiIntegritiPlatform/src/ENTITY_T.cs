using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Entity type byte of an entity reference.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ENTITY_TYPE_T
    {
        private byte m_byte;

        public ENTITY_ENUM_T Type
        {
            get { return (ENTITY_ENUM_T)m_byte; }
            set { m_byte = (byte)value; }
        }

        public ENTITY_ENUM_T Value
        {
            get { return Type; }
            set { Type = value; }
        }

        // 031's macro code sets the type byte from an entity kind.
        public static implicit operator ENTITY_TYPE_T(ENTITY_ENUM_T type)
        {
            return new ENTITY_TYPE_T { Type = type };
        }

        public void Set(ENTITY_ENUM_T type)
        {
            Type = type;
        }

        // The module kind as 031's action translator names it on this type.
        public const ENTITY_ENUM_T MODULE = ENTITY_ENUM_T.ET_MODULE;
    }

    /// <summary>
    /// A file reference: the record type and the item number.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct FILE_ID_T
    {
        public STRUCT_TYPE_T m_file;
        public ushort m_item;
    }

    /// <summary>
    /// A generic entity reference: the type byte, then the record number (or, for a file, the file id).
    /// Every typed reference (AREA_T, DOOR_T, QGRP_T, ...) has this layout.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    [HardwareClass]
    public struct ENTITY_T
    {
        [FieldOffset(0)]
        public ENTITY_TYPE_T m_etf;
        /// <summary>
        /// The type byte read as the entity type (031 compares and switches on it).
        /// </summary>
        [FieldOffset(0)]
        public ENTITY_ENUM_T m_type;
        [FieldOffset(1)]
        public FILE_ID_T m_fileid;
        [FieldOffset(2)]
        public ushort m_num;
        /// <summary>
        /// The record number under the name 031's qualifier pairs store it by (the entity's id on the controller).
        /// </summary>
        [FieldOffset(2)]
        public ushort m_id;

        /// <summary>
        /// Turns this reference into a file reference to the given file id.
        /// </summary>
        public void ChangeStructType(FILE_ID_T fileID)
        {
            m_type = ENTITY_ENUM_T.ENTITY_FILE;
            m_fileid = fileID;
        }

        // The typed views of the same bytes.
        [FieldOffset(0)]
        public AREA_T m_area;
        [FieldOffset(0)]
        public DOOR_T m_door;
        [FieldOffset(0)]
        public SCHEDULE_T m_schedule;
        [FieldOffset(0)]
        public FPLATE_T m_fplate;
        [FieldOffset(0)]
        public PGRP_T m_pgrp;
        [FieldOffset(0)]
        public MGRP_T m_mgrp;
        [FieldOffset(0)]
        public DTYPE_T m_dtype;
        [FieldOffset(0)]
        public LCDMSG_T m_lcdmsg;
        [FieldOffset(0)]
        public GVAR_T m_gvar;
        [FieldOffset(0)]
        public FLIST_T m_flist;
        [FieldOffset(0)]
        public LLIST_T m_llist;
        [FieldOffset(0)]
        public LIFT_T m_lift;
        [FieldOffset(0)]
        public LGROUP_T m_lgroup;
        [FieldOffset(0)]
        public GTIMER_T m_gtimer;
        [FieldOffset(0)]
        public ILOCK_T m_ilock;
        [FieldOffset(0)]
        public PACTION_T m_paction;
        [FieldOffset(0)]
        public PROCEDURE_T m_procedure;
        [FieldOffset(0)]
        public COMPARE_T m_compare;
        [FieldOffset(0)]
        public CTASK_T m_ctask;
        [FieldOffset(0)]
        public CENTITY_T m_centity;
        [FieldOffset(0)]
        public CARDFORMAT_T m_cformat;
        [FieldOffset(0)]
        public CARDTEMPLATE_T m_ctemplate;
        [FieldOffset(0)]
        public LTYPE_T m_ltype;
        [FieldOffset(0)]
        public APARTMENT_T m_apartment;
        [FieldOffset(0)]
        public DNS_T m_dns;
        [FieldOffset(0)]
        public TELNUM_T m_telnum;
        [FieldOffset(0)]
        public LOCATION_T m_location;
        [FieldOffset(0)]
        public AIRCON_T m_aircon;
        [FieldOffset(0)]
        public FLOOR_T m_floor;
        [FieldOffset(0)]
        public FOREIGN_T m_foreign;
        [FieldOffset(0)]
        public ACTIONLIST_T m_actionlist;
        [FieldOffset(0)]
        public LOCKER_T m_locker;
        [FieldOffset(0)]
        public LOCKER_BANK_T m_lbank;
        [FieldOffset(0)]
        public AUX_T m_aux;
        [FieldOffset(0)]
        public ALOG_T m_alog;
        [FieldOffset(0)]
        public COUNT_T m_count;
        [FieldOffset(0)]
        public ALOGAUX_T m_alogaux;
        [FieldOffset(0)]
        public BUTTON_T m_button;
        [FieldOffset(0)]
        public SIREN_T m_siren;
        [FieldOffset(0)]
        public CONSTANT_T m_constant;
        [FieldOffset(0)]
        public ATIMER_T m_atimer;
        [FieldOffset(0)]
        public PRESET_T m_preset;
        [FieldOffset(0)]
        public PROCESSID_T m_processid;
        [FieldOffset(0)]
        public FATFILE_T m_fatfile;
        [FieldOffset(0)]
        public INPUT_T m_input;
        [FieldOffset(0)]
        public MODULE_T m_module;
        [FieldOffset(0)]
        public READER_T m_reader;
        [FieldOffset(0)]
        public QGRP_T m_qgrp;
        [FieldOffset(0)]
        public QDTYPE_T m_qdtype;
        [FieldOffset(0)]
        public QLTYPE_T m_qltype;
        [FieldOffset(0)]
        public QUALIFICATION_T m_user_qual;
        [FieldOffset(0)]
        public USERID_T m_user;
        [FieldOffset(0)]
        public ALIST_T m_alist;
        [FieldOffset(0)]
        public DLIST_T m_dlist;
        [FieldOffset(0)]
        public XLIST_T m_xlist;
        [FieldOffset(0)]
        public TPERIOD_T m_tperiod;
        [FieldOffset(0)]
        public HOLIDAY_T m_holiday;
        [FieldOffset(0)]
        public GENTITY_T m_generic;
        [FieldOffset(0)]
        public TELLIST_T m_tellist;
        [FieldOffset(0)]
        public EOLNUM_T m_eol;
        [FieldOffset(0)]
        public OFFLINE_T m_offline;

        // A generic reference holding the bytes of a typed one (012's action summaries).
        public ENTITY_T(INPUT_T entity) : this() { Set(entity); }
        public ENTITY_T(AREA_T entity) : this() { Set(entity); }
        public ENTITY_T(USERID_T entity) : this() { Set(entity); }
        public ENTITY_T(SIREN_T entity) : this() { Set(entity); }
        public ENTITY_T(GTIMER_T entity) : this() { Set(entity); }
        public ENTITY_T(GVAR_T entity) : this() { Set(entity); }

        /// <summary>
        /// The entity type (as TYPE; 012's status messages call it so).
        /// </summary>
        public ENTITY_ENUM_T EntityType
        {
            get { return m_etf.Type; }
        }

        public ENTITY_ENUM_T TYPE
        {
            get { return m_etf.Type; }
        }

        /// <summary>
        /// The entity type (as TYPE; 012 and 015 call it so).
        /// </summary>
        public ENTITY_ENUM_T GetEntityType()
        {
            return m_etf.Type;
        }

        /// <summary>
        /// Takes the bytes of a typed entity reference.
        /// </summary>
        public void Set<T>(T entity) where T : struct
        {
            this = IXLAVO.Util.StructConverter.FromBytes<ENTITY_T>(IXLAVO.Util.StructConverter.ToBytes(entity));
        }

        /// <summary>Set under 031's name.</summary>
        public void SetBytes<T>(T entity) where T : struct
        {
            Set(entity);
        }

        /// <summary>The entity type (031 reads a qualifier's type so).</summary>
        public ENTITY_ENUM_T Type
        {
            get { return m_etf.Type; }
        }

        /// <summary>The record number on its controller (031's compare records read it so).</summary>
        public ushort LocalId
        {
            get { return m_num; }
            set { m_num = value; }
        }
    }
}
