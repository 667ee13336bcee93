/*
 * Builds a fixed lookup table that links each structure-type code to its .NET type and, where one
 * exists, to an entity-type code, a module-type code and an entity .NET type. The static
 * constructor creates the entries, and the private Register overloads index each one in up to four
 * dictionaries, one per kind of key, so the same Entry can be reached from any of its keys. The
 * public Get overloads read those dictionaries and return the shared None entry on a miss, never
 * null. Registration order matters, because some calls look up entries registered earlier, and a
 * key added twice to one dictionary makes Add throw inside the static constructor, which leaves
 * the class unusable.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Util;
using MatrixCommonCodebase;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public static class StructInfo
    {
        /// <summary>
        /// Holds every entry registered with a struct type other than STRUCT_T_NONE, so entries
        /// linked only by entity or CLR type never appear here.
        /// </summary>
        private static Dictionary<STRUCT_TYPE_T, Entry> _mMapByStructType = new Dictionary<STRUCT_TYPE_T, Entry>();
        /// <summary>
        /// Module entries are kept out of this map, so ET_MODULE resolves to the entry registered
        /// for MODULE_T rather than to any single module structure.
        /// </summary>
        private static Dictionary<ENTITY_ENUM_T, Entry> _mMapByEntityType = new Dictionary<ENTITY_ENUM_T, Entry>();
        /// <summary>
        /// Filled only by entries whose ModuleType is set, which in the shown registrations are the
        /// ET_MODULE structure entries.
        /// </summary>
        private static Dictionary<MOD_TYPES_T, Entry> _mMapByModuleType = new Dictionary<MOD_TYPES_T, Entry>();
        /// <summary>
        /// One map holds both structure CLR types and entity CLR types, so a Type may appear in
        /// only one registration; a second Add of the same Type throws.
        /// </summary>
        private static Dictionary<Type, Entry> _mMapByClrType = new Dictionary<Type, Entry>();
        /// <summary>
        /// Fallback returned by every Get on a miss; it has STRUCT_T_NONE, no CLR types, ET_NONE
        /// and MOD_NONE, so callers can test StructType instead of checking for null.
        /// </summary>
        public static readonly Entry None = new Entry(STRUCT_TYPE_T.STRUCT_T_NONE, null);

        /// <summary>
        /// Immutable record of one registration: the setters are private and only the constructors
        /// assign them, so an entry shared across several maps can't drift out of step.
        /// </summary>
        public class Entry
        {
            private STRUCT_TYPE_T _mStructType;
            private ENTITY_ENUM_T _mEntityType;
            private MOD_TYPES_T _mModuleType;
            private Type _mClrType;
            private Type _mEntityClrType;

            /// <summary>
            /// Entity and module type are forced to their NONE values and EntityCLRType stays null,
            /// so Register indexes this entry only by struct type and, if given, CLR type.
            /// </summary>
            public Entry(STRUCT_TYPE_T structType, Type clrType)
            {
                StructType = structType;
                CLRType = clrType;
                ModuleType = MOD_TYPES_T.MOD_NONE;
                EntityType = ENTITY_ENUM_T.ET_NONE;
            }

            /// <summary>
            /// Used for structures that have an entity counterpart; ModuleType stays MOD_NONE, so
            /// the entry never enters the module map.
            /// </summary>
            public Entry(STRUCT_TYPE_T structType, Type structClrType,
                    ENTITY_ENUM_T entityType, Type entityClrType)
            {
                StructType = structType;
                CLRType = structClrType;
                EntityCLRType = entityClrType;
                EntityType = entityType;
                ModuleType = MOD_TYPES_T.MOD_NONE;
            }

            /// <summary>
            /// Module form: no entity CLR type is taken, so EntityCLRType stays null and the entry
            /// is indexed by struct, module and (if not null) CLR type.
            /// </summary>
            public Entry(STRUCT_TYPE_T structType, Type clrType,
                    ENTITY_ENUM_T entityType, MOD_TYPES_T moduleType)
            {
                StructType = structType;
                CLRType = clrType;
                EntityType = entityType;
                ModuleType = moduleType;
            }

            public STRUCT_TYPE_T StructType
            {
                get { return _mStructType; }
                private set { _mStructType = value; }
            }

            public ENTITY_ENUM_T EntityType
            {
                get { return _mEntityType; }
                private set { _mEntityType = value; }
            }

            public MOD_TYPES_T ModuleType
            {
                get { return _mModuleType; }
                private set { _mModuleType = value; }
            }

            /// <summary>
            /// Null for the module entries registered without a structure class and for entity-only
            /// entries, which is why Register checks it before indexing.
            /// </summary>
            public Type CLRType
            {
                get { return _mClrType; }
                private set { _mClrType = value; }
            }

            public Type EntityCLRType
            {
                get { return _mEntityClrType; }
                private set { _mEntityClrType = value; }
            }
        }


        /// <summary>
        /// Runs once before first use; an exception here makes every later access to the class
        /// fail, so duplicate or invalid keys in this list are fatal.
        /// </summary>
        static StructInfo()
        {
            // Example: Get(typeof(USERID_T)) and Get(typeof(USERP_T)) both return this entry,
            // whose StructType is STRUCT_T_USERP and EntityType is ET_USER.
            Register(STRUCT_TYPE_T.STRUCT_T_USERP,        typeof(USERP_T),        ENTITY_ENUM_T.ET_USER,     typeof(USERID_T));
            Register(STRUCT_TYPE_T.STRUCT_T_INPUTP,       typeof(INPUTP_T),       ENTITY_ENUM_T.ET_INPUT,    typeof(INPUT_T));
            Register(STRUCT_TYPE_T.STRUCT_T_DTYPEP,       typeof(DTYPEP_T),       ENTITY_ENUM_T.ET_DTYPE,    typeof(DTYPE_T));
            Register(STRUCT_TYPE_T.STRUCT_T_MGRPP,        typeof(MGRPP_T),        ENTITY_ENUM_T.ET_MGRP,     typeof(MGRP_T));
            Register(STRUCT_TYPE_T.STRUCT_T_PGRPP,        typeof(PGRPP_T),        ENTITY_ENUM_T.ET_PGRP,     typeof(PGRP_T));
            Register(STRUCT_TYPE_T.STRUCT_T_QGRPP,        typeof(QGRPP_T),        ENTITY_ENUM_T.ET_QGRP,     typeof(QGRP_T));
            Register(STRUCT_TYPE_T.STRUCT_T_FPLATEP,      typeof(FPLATEP_T),      ENTITY_ENUM_T.ET_FPLATE,   typeof(FPLATE_T));
            Register(STRUCT_TYPE_T.STRUCT_T_TPERIODP,     typeof(TPERIODP_T),     ENTITY_ENUM_T.ET_TPERIOD,  typeof(TPERIOD_T));
            Register(STRUCT_TYPE_T.STRUCT_T_SCHEDULEP,    typeof(SCHEDULEP_T),    ENTITY_ENUM_T.ET_SCHEDULE, typeof(SCHEDULE_T));
            Register(STRUCT_TYPE_T.STRUCT_T_LCDMSGP,      typeof(LCDMSGP_T),      ENTITY_ENUM_T.ET_LCDMSG,   typeof(LCDMSG_T));
            Register(STRUCT_TYPE_T.STRUCT_T_GVARP,        typeof(GVARP_T),        ENTITY_ENUM_T.ET_GVAR,     typeof(GVAR_T));
            Register(STRUCT_TYPE_T.STRUCT_T_AREAP,        typeof(AREAP_T),        ENTITY_ENUM_T.ET_AREA,     typeof(AREA_T));
            Register(STRUCT_TYPE_T.STRUCT_T_ALISTP,       typeof(ALISTP_T),       ENTITY_ENUM_T.ET_ALIST,    typeof(ALIST_T));
            Register(STRUCT_TYPE_T.STRUCT_T_DOORP,        typeof(DOORP_T),        ENTITY_ENUM_T.ET_DOOR,     typeof(DOOR_T));
            Register(STRUCT_TYPE_T.STRUCT_T_DLISTP,       typeof(DLISTP_T),       ENTITY_ENUM_T.ET_DLIST,    typeof(DLIST_T));
            Register(STRUCT_TYPE_T.STRUCT_T_FLOORP,       typeof(FLOORP_T),       ENTITY_ENUM_T.ET_FLOOR,    typeof(FLOOR_T));
            Register(STRUCT_TYPE_T.STRUCT_T_FLISTP,       typeof(FLISTP_T),       ENTITY_ENUM_T.ET_FLIST,    typeof(FLIST_T));
            Register(STRUCT_TYPE_T.STRUCT_T_LIFTP,        typeof(LIFTP_T),        ENTITY_ENUM_T.ET_LIFT,     typeof(LIFT_T));
            Register(STRUCT_TYPE_T.STRUCT_T_LGROUPP,      typeof(LGROUPP_T),      ENTITY_ENUM_T.ET_LGROUP,   typeof(LGROUP_T));
            Register(STRUCT_TYPE_T.STRUCT_T_LLISTP,       typeof(LLISTP_T),       ENTITY_ENUM_T.ET_LLIST,    typeof(LLIST_T));
            Register(STRUCT_TYPE_T.STRUCT_T_AUXP,         typeof(AUXP_T),         ENTITY_ENUM_T.ET_AUX,      typeof(AUX_T));
            Register(STRUCT_TYPE_T.STRUCT_T_XLISTP,       typeof(XLISTP_T),       ENTITY_ENUM_T.ET_XLIST,    typeof(XLIST_T));
            Register(STRUCT_TYPE_T.STRUCT_T_ILOCKP,       typeof(ILOCKP_T),       ENTITY_ENUM_T.ET_ILOCK,    typeof(ILOCK_T));
            Register(STRUCT_TYPE_T.STRUCT_T_TNUMP,        typeof(TNUMP_T),        ENTITY_ENUM_T.ET_TELNUM,   typeof(TELNUM_T));
            Register(STRUCT_TYPE_T.STRUCT_T_TLISTP,       typeof(TLISTP_T),       ENTITY_ENUM_T.ET_TLIST,    typeof(TLIST_T));
            Register(STRUCT_TYPE_T.STRUCT_T_CARD_FORMATP, typeof(CARD_FORMATP_T), ENTITY_ENUM_T.ET_CARDFORMAT, typeof(CARDFORMAT_T));
            Register(STRUCT_TYPE_T.STRUCT_T_GTIMERP,      typeof(GTIMERP_T),      ENTITY_ENUM_T.ET_GTIMER,   typeof(GTIMER_T));
            Register(STRUCT_TYPE_T.STRUCT_T_AIRCONP,      typeof(AIRCONP_T),      ENTITY_ENUM_T.ET_AIRCON,   typeof(AIRCON_T));
            Register(STRUCT_TYPE_T.STRUCT_T_MACROP,       typeof(MACROP_T),       ENTITY_ENUM_T.ET_PROCEDURE, typeof(PROCEDURE_T));
            Register(STRUCT_TYPE_T.STRUCT_T_PACTIONP,     typeof(PACTIONP_T),     ENTITY_ENUM_T.ET_PACTION,  typeof(PACTION_T));
            Register(STRUCT_TYPE_T.STRUCT_T_COMPAREP,     typeof(COMPAREP_T),     ENTITY_ENUM_T.ET_COMPARE,  typeof(COMPARE_T));
            Register(STRUCT_TYPE_T.STRUCT_T_EOLP,         typeof(EOLP_T),         ENTITY_ENUM_T.ET_EOL,      typeof(EOL_T));
            Register(STRUCT_TYPE_T.STRUCT_T_CARD_TEMPLATEP, typeof(CARD_TEMPLATEP_T), ENTITY_ENUM_T.ET_CARDTEMPLATE, typeof(CARDTEMPLATE_T));
            Register(STRUCT_TYPE_T.STRUCT_T_QDTYPEP,      typeof(QDTYPEP_T),      ENTITY_ENUM_T.ET_QDTYPE,   typeof(QDTYPE_T));

            Register(STRUCT_TYPE_T.STRUCT_T_HOLIDAYP,     typeof(HOLIDAYP_T),     ENTITY_ENUM_T.ET_HOLIDAY,  typeof(HOLIDAY_T));
            Register(STRUCT_TYPE_T.STRUCT_T_LTYPEP,       typeof(LTYPEP_T),       ENTITY_ENUM_T.ET_LTYPE,    typeof(LTYPE_T));
            Register(STRUCT_TYPE_T.STRUCT_T_QLTYPEP,      typeof(QLTYPEP_T),      ENTITY_ENUM_T.ET_QLTYPE,   typeof(QLTYPE_T));
            Register(STRUCT_TYPE_T.STRUCT_T_CTASKP,       typeof(CTASKP_T),       ENTITY_ENUM_T.ET_CTASK,    typeof(CTASK_T));
            Register(STRUCT_TYPE_T.STRUCT_T_DNSP,         typeof(DNSP_T),         ENTITY_ENUM_T.ET_DNS,      typeof(DNS_T));
            Register(STRUCT_TYPE_T.STRUCT_T_APARTMENTP,   typeof(APARTMENTP_T),   ENTITY_ENUM_T.ET_APARTMENT, typeof(APARTMENT_T));
            Register(STRUCT_TYPE_T.STRUCT_T_FOREIGNP,     typeof(FOREIGNP_T),     ENTITY_ENUM_T.ET_FOREIGN,  typeof(FOREIGN_T));
            Register(STRUCT_TYPE_T.STRUCT_T_CENTITYP,     typeof(CENTITYP_T),     ENTITY_ENUM_T.ET_CENTITY,  typeof(CENTITY_T));
            Register(STRUCT_TYPE_T.STRUCT_T_ACTIONLISTP,  typeof(ACTIONLISTP_T),  ENTITY_ENUM_T.ET_ACTIONLIST, typeof(ACTIONLIST_T));
            Register(STRUCT_TYPE_T.STRUCT_T_LOCKERP,      typeof(LOCKERP_T),      ENTITY_ENUM_T.ET_LOCKER,   typeof(LOCKER_T));
            Register(STRUCT_TYPE_T.STRUCT_T_LBANKP,       typeof(LBANKP_T),       ENTITY_ENUM_T.ET_LBANK,    typeof(LOCKER_BANK_T));

            // Not in ENTITY_T types
            Register(STRUCT_TYPE_T.STRUCT_T_GPRGP,       typeof(GPRGP_T));
            // These entries carry ET_NONE and MOD_NONE, so they can be found only by struct type
            // or by their structure CLR type.
            Register(STRUCT_TYPE_T.STRUCT_T_AUTOP,       typeof(AUTOP_T));
            Register(STRUCT_TYPE_T.STRUCT_T_NICP,        typeof(NICP_T));
            Register(STRUCT_TYPE_T.STRUCT_T_ALOGCALP,     typeof(ALOGCALP_T));

            // All module entries share ET_MODULE, which Register skips for the entity map;
            // otherwise the second module registration would collide on the same key and throw.
            Register(STRUCT_TYPE_T.STRUCT_T_CM_MODP,      typeof(CM_MODP_T),      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_CM);
            Register(STRUCT_TYPE_T.STRUCT_T_LT_MODP,      typeof(LT_MODP_T),      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_LT);
            Register(STRUCT_TYPE_T.STRUCT_T_PM_MODP,      typeof(PM_MODP_T),      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_PM);
            Register(STRUCT_TYPE_T.STRUCT_T_GT_MODP,      typeof(GT_MODP_T),      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_GT);
            Register(STRUCT_TYPE_T.STRUCT_T_ZE_MODP,      typeof(ZE_MODP_T),      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_ZE);
            Register(STRUCT_TYPE_T.STRUCT_T_TR_MODP,      typeof(TR_MODP_T),      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_TR);
            Register(STRUCT_TYPE_T.STRUCT_T_FR_MODP,      typeof(FR_MODP_T),      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_FR);
            Register(STRUCT_TYPE_T.STRUCT_T_RE_MODP,      typeof(RE_MODP_T),      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_RE);
            Register(STRUCT_TYPE_T.STRUCT_T_VM_MODP,      typeof(VM_MODP_T),      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_VM);

            // With a null CLR type these entries are reachable only through Get by struct type or
            // by module type, and their CLRType reads null.
            Register(STRUCT_TYPE_T.STRUCT_T_HE_MODP,      null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_HE);
            Register(STRUCT_TYPE_T.STRUCT_T_DA_MODP,      null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_DA);
            Register(STRUCT_TYPE_T.STRUCT_T_DB_MODP,      null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_DB);
            Register(STRUCT_TYPE_T.STRUCT_T_DC_MODP,      null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_DC);
            Register(STRUCT_TYPE_T.STRUCT_T_DD_MODP,      null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_DD);
            Register(STRUCT_TYPE_T.STRUCT_T_CD_MODP,      null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_CD);
            Register(STRUCT_TYPE_T.STRUCT_T_ET_MODP,      null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_ET);
            Register(STRUCT_TYPE_T.STRUCT_T_ZB_MODP,      null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_ZB);
            Register(STRUCT_TYPE_T.STRUCT_T_RM_MODP,      null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_RM);
            Register(STRUCT_TYPE_T.STRUCT_T_OP_MODP,      null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_OP);
            Register(STRUCT_TYPE_T.STRUCT_T_BM_MODP,      null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_BM);
            Register(STRUCT_TYPE_T.STRUCT_T_LM_MODP,      null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_LG);
            Register(STRUCT_TYPE_T.STRUCT_T_SM_MODP,      null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_SM);
            Register(STRUCT_TYPE_T.STRUCT_T_NX_MODP,      null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_NX);
            Register(STRUCT_TYPE_T.STRUCT_T_Q1_MODP,      null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_Q1);
            Register(STRUCT_TYPE_T.STRUCT_T_AR_MODP,      null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_AR);
            Register(STRUCT_TYPE_T.STRUCT_T_OC_MODP,      null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_OC);
            Register(STRUCT_TYPE_T.STRUCT_T_ZN_MODP,      null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_ZN);
            Register(STRUCT_TYPE_T.STRUCT_T_M29_MODP,     null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_M29);
            Register(STRUCT_TYPE_T.STRUCT_T_M30_MODP,     null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_M30);
            Register(STRUCT_TYPE_T.STRUCT_T_M31_MODP,     null,      ENTITY_ENUM_T.ET_MODULE, MOD_TYPES_T.MOD_M31);

            // These link an entity and its CLR type to an entry already in the struct map; if the
            // struct type was not registered before, Get supplies None and None itself is what
            // gets indexed.
            Register(STRUCT_TYPE_T.INPUT_S, ENTITY_ENUM_T.ET_ALOG, typeof(ALOG_T));
            Register(STRUCT_TYPE_T.COUNT_S, ENTITY_ENUM_T.ET_COUNT, typeof(COUNT_T));
            Register(STRUCT_TYPE_T.ALOGAUX_S, ENTITY_ENUM_T.ET_ALOGAUX, typeof(ALOGAUX_T));

            // These types are neither entities nor have a struct, so we can only link by CLR type
            Register(ENTITY_ENUM_T.ET_SIREN, typeof(SIREN_T));
            Register(ENTITY_ENUM_T.ET_ATIMER, typeof(ATIMER_T));
            Register(ENTITY_ENUM_T.ET_PRESET, typeof(PRESET_T));
            Register(ENTITY_ENUM_T.ET_PROCESS, typeof(PROCESSID_T));
            Register(ENTITY_ENUM_T.ET_BUTTON, typeof(BUTTON_T));
            Register(ENTITY_ENUM_T.ET_READER, typeof(READER_T));
            Register(ENTITY_ENUM_T.ET_GENTITY, typeof(GENTITY_T));
            // ET_MODULE is free in the entity map only because every module entry above was kept
            // out of it; Get(ET_MODULE) returns this entry with StructType STRUCT_T_NONE.
            Register(ENTITY_ENUM_T.ET_MODULE, typeof(MODULE_T));
            Register(ENTITY_ENUM_T.ET_CONSTANT, typeof(CONSTANT_T));
            Register(ENTITY_ENUM_T.ET_FILE, typeof(FILE_ID_T));
            Register(ENTITY_ENUM_T.ET_FATFILE, typeof(FATFILE_T));
            Register(ENTITY_ENUM_T.ET_QUALIFICATION, typeof(QUALIFICATION_T));
            Register(ENTITY_ENUM_T.ET_LOCATION, typeof(LOCATION_T));
        }

        /// <summary>
        /// Registers a structure with no entity or module link; the NONE guard keeps the None
        /// sentinel's key out of the struct map.
        /// </summary>
        private static void Register(STRUCT_TYPE_T structType, Type clrType)
        {
            // Rejected because STRUCT_T_NONE is the key every miss reports; an entry stored under
            // it would be indistinguishable from None.
            if (STRUCT_TYPE_T.STRUCT_T_NONE == structType)
                throw new ArgumentException(string.Format(("Structure type"), STRUCT_TYPE_T.STR000_S), ("Invalid value"));

            Register(new Entry(structType, clrType));
        }

        /// <summary>
        /// Builds an entry that links a structure to its entity and indexes it by struct type,
        /// entity type and both CLR types.
        /// </summary>
        private static void Register(STRUCT_TYPE_T structType, Type structClrType,
                ENTITY_ENUM_T entityType, Type entityClrType)
        {
            if (STRUCT_TYPE_T.STRUCT_T_NONE == structType)
                throw new ArgumentException(string.Format(("Structure type"), STRUCT_TYPE_T.STR000_S), ("Invalid value"));

            Register(new Entry(structType, structClrType, entityType, entityClrType));
        }

        /// <summary>
        /// Module variant; the entry goes into the struct, module and (when not null) CLR maps but
        /// not the entity map, since its entity type is ET_MODULE.
        /// </summary>
        private static void Register(STRUCT_TYPE_T structType, Type clrType,
                ENTITY_ENUM_T entityType, MOD_TYPES_T modType)
        {
            if (STRUCT_TYPE_T.STRUCT_T_NONE == structType)
                throw new ArgumentException(string.Format(("Structure type"), STRUCT_TYPE_T.STR000_S), ("Invalid value"));

            Register(new Entry(structType, clrType, entityType, modType));
        }

        /// <summary>
        /// Entity-only registration: the entry bypasses Register(Entry), so it is never added to
        /// the struct map and STRUCT_T_NONE stays unused there.
        /// </summary>
        private static void Register(ENTITY_ENUM_T entityType, Type entityClrType)
        {
            Entry e = new Entry(STRUCT_TYPE_T.STRUCT_T_NONE, null, entityType, entityClrType);

            // Add throws on a duplicate, so each entity type and each entity CLR type can be
            // registered once across all overloads.
            _mMapByEntityType.Add(entityType, e);
            _mMapByClrType.Add(entityClrType, e);
        }

        /// <summary>
        /// Does not create an entry; it adds extra entity and CLR keys that point at whatever Get
        /// returns for the struct type, so it must run after that struct is registered.
        /// </summary>
        private static void Register(STRUCT_TYPE_T structType,
                ENTITY_ENUM_T entityType, Type entityClrType)
        {
            Entry e = Get(structType);

            _mMapByEntityType.Add(entityType, e);
            _mMapByClrType.Add(entityClrType, e);
        }

        /// <summary>
        /// Central indexing step shared by the three struct-based overloads; each Add throws
        /// ArgumentException on a duplicate key, stopping initialization.
        /// </summary>
        private static void Register(Entry e)
        {
            // Index the entry by struct
            _mMapByStructType.Add(e.StructType, e);

            // Index the entry by entity CLR type
            if (null != e.CLRType)
            {
                _mMapByClrType.Add(e.CLRType, e);
            }

            // An entry can be added to the CLR map twice, once for the structure type and once for
            // the entity type, so both Types must be distinct and unused.
            if (null != e.EntityCLRType)
            {
                _mMapByClrType.Add(e.EntityCLRType, e);
            }

            // ET_NONE means no entity link, and ET_MODULE is left out so that many module
            // structures don't compete for one key.
            if (ENTITY_ENUM_T.ET_NONE != e.EntityType)
            {
                if (ENTITY_ENUM_T.ET_MODULE != e.EntityType)
                {
                    _mMapByEntityType.Add(e.EntityType, e);
                }
            }

            // Only module structure entries set ModuleType, so Get by module type finds nothing
            // for ordinary structures and returns None.
            if (MOD_TYPES_T.MOD_NONE != e.ModuleType)
            {
              _mMapByModuleType.Add(e.ModuleType, e);
            }
        }


        /// <summary>
        /// Returns None for STRUCT_T_NONE and for any struct type not registered, including those
        /// linked only through entity registrations.
        /// </summary>
        public static Entry Get(STRUCT_TYPE_T structType)
        {
            Entry e;
            if (_mMapByStructType.TryGetValue(structType, out e))
                return e;
            return None;
        }

        /// <summary>
        /// Returns None on a miss; for ET_MODULE it returns the MODULE_T entry, not a module
        /// structure entry.
        /// </summary>
        public static Entry Get(ENTITY_ENUM_T entityType)
        {
            Entry e;
            if (_mMapByEntityType.TryGetValue(entityType, out e))
                return e;
            return None;
        }

        /// <summary>
        /// For example Get(MOD_TYPES_T.MOD_CM) returns the entry whose CLRType is CM_MODP_T and
        /// StructType is STRUCT_T_CM_MODP.
        /// </summary>
        public static Entry Get(MOD_TYPES_T moduleType)
        {
            Entry e;
            if (_mMapByModuleType.TryGetValue(moduleType, out e))
                return e;
            return None;
        }

        /// <summary>
        /// The key may be either a structure class or an entity class; a null Type makes
        /// TryGetValue throw ArgumentNullException instead of returning None.
        /// </summary>
        public static Entry Get(Type clrType)
        {
            Entry e;
            if (_mMapByClrType.TryGetValue(clrType, out e))
                return e;
            return None;
        }

    }
}
