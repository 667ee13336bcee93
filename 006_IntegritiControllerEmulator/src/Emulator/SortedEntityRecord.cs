/*
 * Orders controller entity records so that a list of them can be sorted type by type. Each record
 * wraps an entity descriptor, built directly or from a record the server wrote. Compare first
 * orders records by the numeric value of their entity type. When the types are equal, it orders
 * them by that type's identifying fields, for some types in several levels such as module type,
 * then module number, then item number. CompareTo(object) routes through the same Compare, so
 * sorting with an instance as the comparer or with default comparison gives one order. GetSortKey
 * and GetModuleType give callers a single number and a module type per record; Compare itself uses
 * neither.
 */
using System;
using System.Collections.Generic;
using ENTITY_ENUM_T = IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T;

namespace Emulator
{
    /// <summary>
    /// FOR SORTING SFTOKENS, AS SOME TYPES REQUIRE A PARTICULAR ORDER
    /// </summary>
    public sealed class SortedEntityRecord : Comparer<SortedEntityRecord>, IComparable
    {
        /// <summary>
        /// Every key and comparison reads this through Info.EntityData, so it must be set, with its
        /// Info filled in, before the record is sorted or keyed.
        /// </summary>
        public EntityLookup.EntityDescriptor Entity;
        public bool IsFlagged;

        /// <summary>
        /// Stores the descriptor as given without any check; the record-based constructor below
        /// chains here, so both paths set Entity the same way.
        /// </summary>
        public SortedEntityRecord(EntityLookup.EntityDescriptor entity)
        {
            this.Entity = entity;
        }

        /// <summary>
        /// A record the server wrote: its key and data are the entity's.
        /// </summary>
        public SortedEntityRecord(IXLAVO.Integriti.WELLEVIO.EntityRecordCommand.EntityRecord record)
            : this(new EntityLookup.EntityDescriptor { Info = record.TheId, RecordData = record.FetchData })
        {
        }

        /// <summary>
        /// Get the value so we can sort them by something that the comparer is smart enough to understand
        /// when comparing the SFToken items
        /// </summary>
        /// <returns></returns>
        public uint GetSortKey()
        {
            // Starts at 0, so an entity type with no case below returns 0, as does a listed type
            // whose identifying fields are zero.
            uint comparableID = 0;
            // Each case turns the type's identifying fields into one number. The byte or ushort
            // casts narrow each field before it is widened to uint; in the default unchecked
            // context a value too wide for the cast keeps only its low bits.
            switch (Entity.Info.EntityData.TYPE)
            {
                case ENTITY_ENUM_T.ET_USER:
                    // Packs the three parts into one value: msb 1, isb 2, lsb 3 gives 65536 + 512
                    // + 3 = 66051. When each part is below 256, the key orders by msb, then isb,
                    // then lsb.
                    comparableID =
                        (uint)(Entity.Info.EntityData.m_user.m_msb << 16) +
                        (uint)(Entity.Info.EntityData.m_user.m_isb << 8) +
                        Entity.Info.EntityData.m_user.m_lsb;
                    break;
                case ENTITY_ENUM_T.ET_INPUT:
                    // Multiplies input number by module number rather than packing them. Input 5
                    // on module 3 gives 15, and a zero input or module number gives 0.
                    comparableID =
                        (uint)((byte)Entity.Info.EntityData.m_input.m_input_num * (byte)Entity.Info.EntityData.m_input.m_mod_num);
                    break;
                case ENTITY_ENUM_T.ET_MODULE:
                    // Module keys use only the module number; the module type, which Compare
                    // checks first for modules, is left out here and is available from
                    // GetModuleType.
                    comparableID = (byte)Entity.Info.EntityData.m_module.m_mod_num;
                    break;
                case ENTITY_ENUM_T.ET_DTYPE:
                    // Most remaining types key on a single number field, narrowed by the cast
                    // shown before it becomes the uint key.
                    comparableID = (ushort)Entity.Info.EntityData.m_dtype.m_num;
                    break;
                case ENTITY_ENUM_T.ET_MGROUP:
                    comparableID = (ushort)Entity.Info.EntityData.m_mgrp.m_num;
                    break;
                case ENTITY_ENUM_T.ET_PGRP:
                    comparableID = (ushort)Entity.Info.EntityData.m_pgrp.m_num;
                    break;
                case ENTITY_ENUM_T.ET_AGRP:
                    comparableID = (ushort)Entity.Info.EntityData.m_mgrp.m_num;
                    break;
                case ENTITY_ENUM_T.ET_SGRP:
                    comparableID = (ushort)Entity.Info.EntityData.m_mgrp.m_num;
                    break;
                case ENTITY_ENUM_T.ET_READER:
                    // Reader key is head times module number: head 2 on module 6 gives 12.
                    comparableID = (uint)((byte)Entity.Info.EntityData.m_reader.m_rdr_head * (byte)Entity.Info.EntityData.m_reader.m_mod_num);
                    break;
                case ENTITY_ENUM_T.ET_BUTTON:
                    comparableID = (uint)((byte)Entity.Info.EntityData.m_button.m_button * (byte)Entity.Info.EntityData.m_button.m_mod_num);
                    break;
                case ENTITY_ENUM_T.ET_GENERIC:
                    // Indices 0 to 2 are read, so Clone_m_detail must hand back at least three
                    // bytes; fewer would throw IndexOutOfRangeException.
                    byte[] arr = Entity.Info.EntityData.m_generic.Clone_m_detail(0, 3);
                    // Places byte 0 lowest, byte 1 in the middle and byte 2 highest: bytes {1, 2,
                    // 3} give 3 × 65536 + 2 × 256 + 1 = 197121.
                    comparableID = (uint)((arr[1] << 8) + (arr[2] << 16) + arr[0]);
                    break;
                case ENTITY_ENUM_T.ET_TPERIOD:
                    comparableID = (ushort)Entity.Info.EntityData.m_tperiod.m_num;
                    break;
                case ENTITY_ENUM_T.ET_LCDMSG:
                    // With no cast, the field is taken whole and only needs to convert implicitly
                    // to uint; the gvar, paction, gtimer, aircon, ctask and user_qual cases below
                    // work the same way.
                    comparableID = (Entity.Info.EntityData.m_lcdmsg.m_num);
                    break;
                case ENTITY_ENUM_T.ET_SCHEDULE:
                    comparableID = (ushort)Entity.Info.EntityData.m_schedule.m_num;
                    break;
                case ENTITY_ENUM_T.ET_GVAR:
                    comparableID = (Entity.Info.EntityData.m_gvar.m_num);
                    break;
                case ENTITY_ENUM_T.ET_AREA:
                    comparableID = (byte)Entity.Info.EntityData.m_area.m_num;
                    break;
                case ENTITY_ENUM_T.ET_ALIST:
                    comparableID = (ushort)Entity.Info.EntityData.m_alist.m_num;
                    break;
                case ENTITY_ENUM_T.ET_DOOR:
                    comparableID = (byte)Entity.Info.EntityData.m_door.m_num;
                    break;
                case ENTITY_ENUM_T.ET_DLIST:
                    comparableID = (ushort)Entity.Info.EntityData.m_dlist.m_num;
                    break;
                case ENTITY_ENUM_T.ET_FLOOR:
                    comparableID = (byte)Entity.Info.EntityData.m_floor.m_floor;
                    break;
                case ENTITY_ENUM_T.ET_FLIST:
                    comparableID = (ushort)Entity.Info.EntityData.m_flist.m_num;
                    break;
                case ENTITY_ENUM_T.ET_LIFT:
                    comparableID = (byte)Entity.Info.EntityData.m_lift.m_num;
                    break;
                case ENTITY_ENUM_T.ET_LLIST:
                    comparableID = (ushort)Entity.Info.EntityData.m_llist.m_num;
                    break;
                case ENTITY_ENUM_T.ET_AUX:
                    // Aux key is aux number times module number, each narrowed to a byte first:
                    // aux 3 on module 4 gives 12.
                    comparableID = (uint)((byte)Entity.Info.EntityData.m_aux.m_aux_num * (byte)Entity.Info.EntityData.m_aux.m_mod_num);
                    break;
                case ENTITY_ENUM_T.ET_XLIST:
                    comparableID = (ushort)Entity.Info.EntityData.m_xlist.m_num;
                    break;
                case ENTITY_ENUM_T.ET_SIREN:
                    // Siren key is module number times module type: module 4 of type 2 gives 8,
                    // and a module type of 0 gives 0 for any module number.
                    comparableID = (byte)Entity.Info.EntityData.m_siren.m_mod_num * (uint)Entity.Info.EntityData.m_siren.m_mod_type;
                    break;
                case ENTITY_ENUM_T.ET_PACTION:
                    comparableID = (Entity.Info.EntityData.m_paction.m_num);
                    break;
                case ENTITY_ENUM_T.ET_ILOCK:
                    comparableID = (ushort)Entity.Info.EntityData.m_ilock.m_num;
                    break;
                case ENTITY_ENUM_T.ET_COUNT:
                    comparableID = (uint)((byte)Entity.Info.EntityData.m_count.m_input_num * (byte)Entity.Info.EntityData.m_count.m_mod_num);
                    break;
                case ENTITY_ENUM_T.ET_PRESET:
                    // Preset key is message times index, multiplied before the uint cast: message
                    // 3, index 7 gives 21.
                    comparableID = (uint)(Entity.Info.EntityData.m_preset.m_msg * Entity.Info.EntityData.m_preset.m_index);
                    break;
                case ENTITY_ENUM_T.ET_ATIMER:
                    // Timer key is number times type; a type of 0 makes the key 0 whatever the
                    // number.
                    comparableID = (Entity.Info.EntityData.m_atimer.m_number * (uint)Entity.Info.EntityData.m_atimer.m_type);
                    break;
                case ENTITY_ENUM_T.ET_TELNUM:
                    comparableID = (ushort)Entity.Info.EntityData.m_telnum.m_number;
                    break;
                case ENTITY_ENUM_T.ET_TELLIST:
                    comparableID = (ushort)Entity.Info.EntityData.m_tellist.m_number;
                    break;
                case ENTITY_ENUM_T.ET_PROCESSID:
                    // Both factors are widened to uint before multiplying, so the product is
                    // computed in uint: number 10 of type 3 gives 30.
                    comparableID = ((uint)Entity.Info.EntityData.m_processid.m_num * (uint)Entity.Info.EntityData.m_processid.m_type);
                    break;
                case ENTITY_ENUM_T.ET_FILEID:
                    // File id key is item times file: item 5 in file 2 gives 10.
                    comparableID = ((uint)Entity.Info.EntityData.m_fileid.m_item * (uint)Entity.Info.EntityData.m_fileid.m_file);
                    break;
                case ENTITY_ENUM_T.ET_CFORMAT:
                    comparableID = ((uint)Entity.Info.EntityData.m_cformat.m_num);
                    break;
                case ENTITY_ENUM_T.ET_GTIMER:
                    comparableID = (Entity.Info.EntityData.m_gtimer.m_num);
                    break;
                case ENTITY_ENUM_T.ET_ALOG:
                    comparableID = (uint)((byte)Entity.Info.EntityData.m_alog.m_input_num * (byte)Entity.Info.EntityData.m_alog.m_mod_num);
                    break;
                case ENTITY_ENUM_T.ET_AIRCON:
                    comparableID = (Entity.Info.EntityData.m_aircon.m_unit);
                    break;
                case ENTITY_ENUM_T.ET_CONSTANT:
                    // Built the same way as the user key: msb 0, isb 1, lsb 10 gives 256 + 10 =
                    // 266.
                    comparableID = (uint)(Entity.Info.EntityData.m_constant.m_msb << 16) + (uint)(Entity.Info.EntityData.m_constant.m_isb << 8) + Entity.Info.EntityData.m_constant.m_lsb;
                    break;
                case ENTITY_ENUM_T.ET_PROCEDURE:
                    comparableID = (byte)Entity.Info.EntityData.m_procedure.m_num;
                    break;
                case ENTITY_ENUM_T.ET_COMPARE:
                    comparableID = (ushort)Entity.Info.EntityData.m_compare.m_num;
                    break;
                case ENTITY_ENUM_T.ET_EOL:
                    comparableID = (byte)Entity.Info.EntityData.m_eol.m_num;
                    break;
                case ENTITY_ENUM_T.ET_CTEMPLATE:
                    comparableID = (byte)Entity.Info.EntityData.m_ctemplate.m_num;
                    break;
                case ENTITY_ENUM_T.ET_CTASK:
                    comparableID = (Entity.Info.EntityData.m_ctask.m_num);
                    break;
                case ENTITY_ENUM_T.ET_QDTYPE:
                    comparableID = (ushort)Entity.Info.EntityData.m_qdtype.m_num;
                    break;
                case ENTITY_ENUM_T.ET_LTYPE:
                    comparableID = (ushort)Entity.Info.EntityData.m_ltype.m_num;
                    break;
                case ENTITY_ENUM_T.ET_DETECTOR:
                    comparableID = (byte)Entity.Info.EntityData.m_procedure.m_num;
                    break;
                case ENTITY_ENUM_T.ET_HOLIDAY:
                    comparableID = (byte)Entity.Info.EntityData.m_holiday.m_num;
                    break;
                case ENTITY_ENUM_T.ET_DNS:
                    comparableID = (byte)Entity.Info.EntityData.m_dns.m_number;
                    break;
                case ENTITY_ENUM_T.ET_FOREIGN:
                    comparableID = (ushort)Entity.Info.EntityData.m_foreign.m_reference;
                    break;
                case ENTITY_ENUM_T.ET_CENTITY:
                    comparableID = (ushort)Entity.Info.EntityData.m_centity.m_num;
                    break;
                case ENTITY_ENUM_T.ET_FATFILE:
                    // FAT file key is number times drive: file 12 on drive 2 gives 24.
                    comparableID = (uint)Entity.Info.EntityData.m_fatfile.m_num * (uint)Entity.Info.EntityData.m_fatfile.m_drive;
                    break;
                case ENTITY_ENUM_T.ET_LGROUP:
                    comparableID = (byte)Entity.Info.EntityData.m_lgroup.m_num;
                    break;
                case ENTITY_ENUM_T.ET_OFFLINE:
                    comparableID = (byte)Entity.Info.EntityData.m_offline.m_num;
                    break;
                case ENTITY_ENUM_T.ET_APARTMENT:
                    comparableID = (ushort)Entity.Info.EntityData.m_apartment.m_num;
                    break;
                case ENTITY_ENUM_T.ET_USER_QUAL:
                    comparableID = (Entity.Info.EntityData.m_user_qual.m_number);
                    break;
                case ENTITY_ENUM_T.ET_LOCATION:
                    comparableID = (ushort)Entity.Info.EntityData.m_location.m_number;
                    break;
                case ENTITY_ENUM_T.ET_ACTIONS:
                    comparableID = (byte)Entity.Info.EntityData.m_procedure.m_num;
                    break;
                case ENTITY_ENUM_T.ET_ACTIONLIST:
                    comparableID = (ushort)Entity.Info.EntityData.m_actionlist.m_item;
                    break;
                case ENTITY_ENUM_T.ET_LOCKER:
                    comparableID = (ushort)Entity.Info.EntityData.m_locker.m_item;
                    break;
                case ENTITY_ENUM_T.ET_LBANK:
                    comparableID = (byte)Entity.Info.EntityData.m_lbank.m_item;
                    break;
            }
            // The computed key, or 0 when the entity type matched no case.
            return comparableID;
        }

        /// <summary>
        /// For types that require a secondary property to sort the types into groups, we can find it here
        /// then do secondary compare evaluation
        /// </summary>
        /// <returns></returns>
        internal byte GetModuleType()
        {
            // Only the eight module-based types have a case; they are the same types whose
            // secondary comparison in CompareSecondaryID starts with module type.
            switch (Entity.Info.EntityData.TYPE)
            {
                case ENTITY_ENUM_T.ET_INPUT:
                    // Each case narrows the module type to a byte before returning it.
                    return (byte)Entity.Info.EntityData.m_input.m_mod_type;

                case ENTITY_ENUM_T.ET_MODULE:
                    return (byte)Entity.Info.EntityData.m_module.m_mod_type;

                case ENTITY_ENUM_T.ET_AUX:
                    return (byte)Entity.Info.EntityData.m_aux.m_mod_type;

                case ENTITY_ENUM_T.ET_SIREN:
                    return (byte)Entity.Info.EntityData.m_siren.m_mod_type;

                case ENTITY_ENUM_T.ET_READER:
                    return (byte)Entity.Info.EntityData.m_reader.m_mod_type;

                case ENTITY_ENUM_T.ET_BUTTON:
                    return (byte)Entity.Info.EntityData.m_button.m_mod_type;

                case ENTITY_ENUM_T.ET_COUNT:
                    return (byte)Entity.Info.EntityData.m_count.m_mod_type;

                case ENTITY_ENUM_T.ET_ALOG:
                    return (byte)Entity.Info.EntityData.m_alog.m_mod_type;
                // Every other type returns 0, so a 0 alone doesn't show whether the type lacks a
                // module type or has one equal to 0.
                default:
                    return 0;
            };
        }

        /// <summary>
        /// Orders by entity type first, then by the identifiers of that type
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public override int Compare(SortedEntityRecord x, SortedEntityRecord y)
        {
            // Reads only x and y, never this, so any instance can serve as the comparer handed to
            // a sort.
            int retval = CompareTokenTypeID(x, y);
            // The secondary comparison runs only when the types tie, which is what lets
            // CompareSecondaryID switch on x's type alone.
            if (retval == 0)
            {
                retval = CompareSecondaryID(x, y);
            }
            return retval;
        }

        /// <summary>
        /// Compares the entity types of the two tokens
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int CompareTokenTypeID(SortedEntityRecord x, SortedEntityRecord y)
        {

            // Casts the enum to int so types order by their numeric values, not by name: every
            // record of a lower-valued type sorts before every record of a higher one.
            return ((int)x.Entity.Info.EntityData.TYPE).CompareTo((int)y.Entity.Info.EntityData.TYPE);

        }
        /// <summary>
        /// For token types that need additional sorting to make sense, then make the secondary ID number
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int CompareSecondaryID(SortedEntityRecord x, SortedEntityRecord y)
        {
            // Stays 0 for any type without a case, so two records of such a type compare equal and
            // keep whatever relative order the sort algorithm leaves them in.
            int retval = 0;
            // Only x is switched on; Compare calls this right after the types matched, so y's
            // fields for the same type are read in each case.
            switch (x.Entity.Info.EntityData.TYPE)
            {
                case ENTITY_ENUM_T.ET_USER:
                    // Same packing as the user key in GetSortKey, done in int: msb 0, isb 1, lsb 2
                    // gives 258, which sorts after msb 0, isb 0, lsb 255 at 255.
                    int xuserint = (x.Entity.Info.EntityData.m_user.m_msb << 16) + (x.Entity.Info.EntityData.m_user.m_isb << 8) + x.Entity.Info.EntityData.m_user.m_lsb;
                    int yuserint = (y.Entity.Info.EntityData.m_user.m_msb << 16) + (y.Entity.Info.EntityData.m_user.m_isb << 8) + y.Entity.Info.EntityData.m_user.m_lsb;
                    retval = xuserint.CompareTo(yuserint);
                    break;
                case ENTITY_ENUM_T.ET_INPUT:
                    // Inputs order by module type, then module number, then input number; each
                    // later field is checked only when the earlier ones tie. Type 1, module 2,
                    // input 9 sorts before type 1, module 3, input 1, because the module numbers
                    // already differ.
                    retval = ((byte)x.Entity.Info.EntityData.m_input.m_mod_type).CompareTo((byte)y.Entity.Info.EntityData.m_input.m_mod_type);
                    if (retval == 0)
                    {
                        retval = ((byte)x.Entity.Info.EntityData.m_input.m_mod_num).CompareTo((byte)y.Entity.Info.EntityData.m_input.m_mod_num);
                        if (retval == 0)
                        {
                            retval = ((byte)x.Entity.Info.EntityData.m_input.m_input_num).CompareTo((byte)y.Entity.Info.EntityData.m_input.m_input_num);
                        }
                    }
                    break;

                case ENTITY_ENUM_T.ET_MODULE:
                    // Modules order by module type, then module number.
                    retval = ((byte)x.Entity.Info.EntityData.m_module.m_mod_type).CompareTo((byte)y.Entity.Info.EntityData.m_module.m_mod_type);
                    if (retval == 0)
                    {
                        retval = ((byte)x.Entity.Info.EntityData.m_module.m_mod_num).CompareTo((byte)y.Entity.Info.EntityData.m_module.m_mod_num);
                    }
                    break;
                case ENTITY_ENUM_T.ET_DTYPE:
                    retval = ((ushort)x.Entity.Info.EntityData.m_dtype.m_num).CompareTo((ushort)y.Entity.Info.EntityData.m_dtype.m_num);
                    break;
                case ENTITY_ENUM_T.ET_MGROUP:
                    retval = ((ushort)x.Entity.Info.EntityData.m_mgrp.m_num).CompareTo((ushort)y.Entity.Info.EntityData.m_mgrp.m_num);
                    break;
                case ENTITY_ENUM_T.ET_PGRP:
                    retval = ((ushort)x.Entity.Info.EntityData.m_pgrp.m_num).CompareTo((ushort)y.Entity.Info.EntityData.m_pgrp.m_num);
                    break;
                case ENTITY_ENUM_T.ET_AGRP:
                    retval = ((ushort)x.Entity.Info.EntityData.m_mgrp.m_num).CompareTo((ushort)y.Entity.Info.EntityData.m_mgrp.m_num);
                    break;
                case ENTITY_ENUM_T.ET_SGRP:
                    retval = ((ushort)x.Entity.Info.EntityData.m_mgrp.m_num).CompareTo((ushort)y.Entity.Info.EntityData.m_mgrp.m_num);
                    break;
                case ENTITY_ENUM_T.ET_READER:
                    // Readers use the same three levels as inputs, with reader head as the last.
                    retval = ((byte)x.Entity.Info.EntityData.m_reader.m_mod_type).CompareTo((byte)y.Entity.Info.EntityData.m_reader.m_mod_type);
                    if (retval == 0)
                    {
                        retval = ((byte)x.Entity.Info.EntityData.m_reader.m_mod_num).CompareTo((byte)y.Entity.Info.EntityData.m_reader.m_mod_num);
                        if (retval == 0)
                        {
                            retval = ((byte)x.Entity.Info.EntityData.m_reader.m_rdr_head).CompareTo((byte)y.Entity.Info.EntityData.m_reader.m_rdr_head);
                        }
                    }
                    break;
                case ENTITY_ENUM_T.ET_BUTTON:
                    // Buttons use the same three levels, with button number last.
                    retval = ((byte)x.Entity.Info.EntityData.m_button.m_mod_type).CompareTo((byte)y.Entity.Info.EntityData.m_button.m_mod_type);
                    if (retval == 0)
                    {
                        retval = ((byte)x.Entity.Info.EntityData.m_button.m_mod_num).CompareTo((byte)y.Entity.Info.EntityData.m_button.m_mod_num);
                        if (retval == 0)
                        {
                            retval = ((byte)x.Entity.Info.EntityData.m_button.m_button).CompareTo((byte)y.Entity.Info.EntityData.m_button.m_button);
                        }
                    }
                    break;
                case ENTITY_ENUM_T.ET_GENERIC:
                    // Both records must yield at least three detail bytes, since indices 0 to 2
                    // are read from each.
                    byte[] xarr = x.Entity.Info.EntityData.m_generic.Clone_m_detail(0, 3);
                    byte[] yarr = y.Entity.Info.EntityData.m_generic.Clone_m_detail(0, 3);
                    // Compares byte 0 first, then byte 1, then byte 2: {1, 9, 9} sorts before {2,
                    // 0, 0} because byte 0 already differs.
                    retval = xarr[0].CompareTo(yarr[0]);
                    if (retval == 0)
                    {
                        retval = xarr[1].CompareTo(yarr[1]);
                        if (retval == 0)
                        {
                            retval = xarr[2].CompareTo(yarr[2]);
                        }
                    }
                    break;
                case ENTITY_ENUM_T.ET_TPERIOD:
                    retval = ((ushort)x.Entity.Info.EntityData.m_tperiod.m_num).CompareTo((ushort)y.Entity.Info.EntityData.m_tperiod.m_num);
                    break;
                case ENTITY_ENUM_T.ET_LCDMSG:
                    // Fields with no cast compare with their own type's CompareTo.
                    retval = (x.Entity.Info.EntityData.m_lcdmsg.m_num).CompareTo(y.Entity.Info.EntityData.m_lcdmsg.m_num);
                    break;
                case ENTITY_ENUM_T.ET_SCHEDULE:
                    retval = ((ushort)x.Entity.Info.EntityData.m_schedule.m_num).CompareTo((ushort)y.Entity.Info.EntityData.m_schedule.m_num);
                    break;
                case ENTITY_ENUM_T.ET_GVAR:
                    retval = (x.Entity.Info.EntityData.m_gvar.m_num).CompareTo(y.Entity.Info.EntityData.m_gvar.m_num);
                    break;
                case ENTITY_ENUM_T.ET_AREA:
                    retval = ((byte)x.Entity.Info.EntityData.m_area.m_num).CompareTo((byte)y.Entity.Info.EntityData.m_area.m_num);
                    break;
                case ENTITY_ENUM_T.ET_ALIST:
                    retval = ((ushort)x.Entity.Info.EntityData.m_alist.m_num).CompareTo((ushort)y.Entity.Info.EntityData.m_alist.m_num);
                    break;
                case ENTITY_ENUM_T.ET_DOOR:
                    retval = ((byte)x.Entity.Info.EntityData.m_door.m_num).CompareTo((byte)y.Entity.Info.EntityData.m_door.m_num);
                    break;
                case ENTITY_ENUM_T.ET_DLIST:
                    retval = ((ushort)x.Entity.Info.EntityData.m_dlist.m_num).CompareTo((ushort)y.Entity.Info.EntityData.m_dlist.m_num);
                    break;
                case ENTITY_ENUM_T.ET_FLOOR:
                    retval = ((byte)x.Entity.Info.EntityData.m_floor.m_floor).CompareTo((byte)y.Entity.Info.EntityData.m_floor.m_floor);
                    break;
                case ENTITY_ENUM_T.ET_FLIST:
                    retval = ((ushort)x.Entity.Info.EntityData.m_flist.m_num).CompareTo((ushort)y.Entity.Info.EntityData.m_flist.m_num);
                    break;
                case ENTITY_ENUM_T.ET_LIFT:
                    retval = ((byte)x.Entity.Info.EntityData.m_lift.m_num).CompareTo((byte)y.Entity.Info.EntityData.m_lift.m_num);
                    break;
                case ENTITY_ENUM_T.ET_LLIST:
                    retval = ((ushort)x.Entity.Info.EntityData.m_llist.m_num).CompareTo((ushort)y.Entity.Info.EntityData.m_llist.m_num);
                    break;
                case ENTITY_ENUM_T.ET_AUX:
                    // Aux outputs order by module type, module number, then aux number.
                    retval = ((byte)x.Entity.Info.EntityData.m_aux.m_mod_type).CompareTo((byte)y.Entity.Info.EntityData.m_aux.m_mod_type);
                    if (retval == 0)
                    {
                        retval = ((byte)x.Entity.Info.EntityData.m_aux.m_mod_num).CompareTo((byte)y.Entity.Info.EntityData.m_aux.m_mod_num);
                        if (retval == 0)
                        {
                            retval = ((byte)x.Entity.Info.EntityData.m_aux.m_aux_num).CompareTo((byte)y.Entity.Info.EntityData.m_aux.m_aux_num);
                        }
                    }
                    break;
                case ENTITY_ENUM_T.ET_XLIST:
                    retval = ((ushort)x.Entity.Info.EntityData.m_xlist.m_num).CompareTo((ushort)y.Entity.Info.EntityData.m_xlist.m_num);
                    break;
                case ENTITY_ENUM_T.ET_SIREN:

                    // Sirens use two levels only: module type, then module number.
                    retval = ((byte)x.Entity.Info.EntityData.m_siren.m_mod_type).CompareTo((byte)y.Entity.Info.EntityData.m_siren.m_mod_type);
                    if (retval == 0)
                    {
                        retval = ((byte)x.Entity.Info.EntityData.m_siren.m_mod_num).CompareTo((byte)y.Entity.Info.EntityData.m_siren.m_mod_num);
                    }
                    break;
                case ENTITY_ENUM_T.ET_PACTION:
                    retval = (x.Entity.Info.EntityData.m_paction.m_num).CompareTo(y.Entity.Info.EntityData.m_paction.m_num);
                    break;
                case ENTITY_ENUM_T.ET_ILOCK:
                    retval = ((ushort)x.Entity.Info.EntityData.m_ilock.m_num).CompareTo((ushort)y.Entity.Info.EntityData.m_ilock.m_num);
                    break;
                case ENTITY_ENUM_T.ET_COUNT:
                    // Counters order by module type, module number, then input number, like
                    // inputs.
                    retval = ((byte)x.Entity.Info.EntityData.m_count.m_mod_type).CompareTo((byte)y.Entity.Info.EntityData.m_count.m_mod_type);
                    if (retval == 0)
                    {
                        retval = ((byte)x.Entity.Info.EntityData.m_count.m_mod_num).CompareTo((byte)y.Entity.Info.EntityData.m_count.m_mod_num);
                        if (retval == 0)
                        {
                            retval = ((byte)x.Entity.Info.EntityData.m_count.m_input_num).CompareTo((byte)y.Entity.Info.EntityData.m_count.m_input_num);
                        }
                    }
                    break;
                case ENTITY_ENUM_T.ET_PRESET:
                    // Presets order by index first, then message: index 1 with message 9 sorts
                    // before index 2 with message 0.
                    retval = (x.Entity.Info.EntityData.m_preset.m_index).CompareTo(y.Entity.Info.EntityData.m_preset.m_index);
                    if (retval == 0)
                    {
                        retval = (x.Entity.Info.EntityData.m_preset.m_msg).CompareTo(y.Entity.Info.EntityData.m_preset.m_msg);
                    }
                    break;
                case ENTITY_ENUM_T.ET_ATIMER:
                    // Timers order by type, narrowed to a byte, then by number.
                    retval = ((byte)x.Entity.Info.EntityData.m_atimer.m_type).CompareTo((byte)y.Entity.Info.EntityData.m_atimer.m_type);
                    if (retval == 0)
                    {
                        retval = (x.Entity.Info.EntityData.m_atimer.m_number).CompareTo(y.Entity.Info.EntityData.m_atimer.m_number);
                    }
                    break;
                case ENTITY_ENUM_T.ET_TELNUM:
                    retval = ((ushort)x.Entity.Info.EntityData.m_telnum.m_number).CompareTo((ushort)y.Entity.Info.EntityData.m_telnum.m_number);
                    break;
                case ENTITY_ENUM_T.ET_TELLIST:
                    retval = ((ushort)x.Entity.Info.EntityData.m_tellist.m_number).CompareTo((ushort)y.Entity.Info.EntityData.m_tellist.m_number);
                    break;
                case ENTITY_ENUM_T.ET_PROCESSID:
                    // Process ids order by type, narrowed to a byte, then by number.
                    retval = ((byte)x.Entity.Info.EntityData.m_processid.m_type).CompareTo((byte)y.Entity.Info.EntityData.m_processid.m_type);
                    if (retval == 0)
                    {
                        retval = (x.Entity.Info.EntityData.m_processid.m_num).CompareTo(y.Entity.Info.EntityData.m_processid.m_num);
                    }
                    break;
                case ENTITY_ENUM_T.ET_FILEID:
                    // File ids order by file, then by item within the file.
                    retval = ((byte)x.Entity.Info.EntityData.m_fileid.m_file).CompareTo((byte)y.Entity.Info.EntityData.m_fileid.m_file);
                    if (retval == 0)
                    {
                        retval = (x.Entity.Info.EntityData.m_fileid.m_item).CompareTo(y.Entity.Info.EntityData.m_fileid.m_item);
                    }
                    break;
                case ENTITY_ENUM_T.ET_CFORMAT:
                    retval = ((byte)x.Entity.Info.EntityData.m_cformat.m_num).CompareTo((byte)y.Entity.Info.EntityData.m_cformat.m_num);
                    break;
                case ENTITY_ENUM_T.ET_GTIMER:
                    retval = (x.Entity.Info.EntityData.m_gtimer.m_num).CompareTo(y.Entity.Info.EntityData.m_gtimer.m_num);
                    break;
                case ENTITY_ENUM_T.ET_ALOG:
                    // Analog logs order by module type, module number, then input number.
                    retval = ((byte)x.Entity.Info.EntityData.m_alog.m_mod_type).CompareTo((byte)y.Entity.Info.EntityData.m_alog.m_mod_type);
                    if (retval == 0)
                    {
                        retval = ((byte)x.Entity.Info.EntityData.m_alog.m_mod_num).CompareTo((byte)y.Entity.Info.EntityData.m_alog.m_mod_num);
                        if (retval == 0)
                        {
                            retval = ((byte)x.Entity.Info.EntityData.m_alog.m_input_num).CompareTo((byte)y.Entity.Info.EntityData.m_alog.m_input_num);
                        }
                    }
                    break;
                case ENTITY_ENUM_T.ET_AIRCON:
                    retval = (x.Entity.Info.EntityData.m_aircon.m_unit).CompareTo(y.Entity.Info.EntityData.m_aircon.m_unit);
                    break;
                case ENTITY_ENUM_T.ET_CONSTANT:
                    // Same packing as the user case, compared as int: msb 2, isb 0, lsb 0 gives
                    // 131072 and sorts after any value with msb 1.
                    int xlangint = (x.Entity.Info.EntityData.m_constant.m_msb << 16) + (x.Entity.Info.EntityData.m_constant.m_isb << 8) + x.Entity.Info.EntityData.m_constant.m_lsb;
                    int ylangint = (y.Entity.Info.EntityData.m_constant.m_msb << 16) + (y.Entity.Info.EntityData.m_constant.m_isb << 8) + y.Entity.Info.EntityData.m_constant.m_lsb;
                    retval = xlangint.CompareTo(ylangint);
                    break;
                case ENTITY_ENUM_T.ET_PROCEDURE:
                    retval = ((byte)x.Entity.Info.EntityData.m_procedure.m_num).CompareTo((byte)y.Entity.Info.EntityData.m_procedure.m_num);
                    break;
                case ENTITY_ENUM_T.ET_COMPARE:
                    retval = ((ushort)x.Entity.Info.EntityData.m_compare.m_num).CompareTo((ushort)y.Entity.Info.EntityData.m_compare.m_num);
                    break;
                case ENTITY_ENUM_T.ET_EOL:
                    retval = ((byte)x.Entity.Info.EntityData.m_eol.m_num).CompareTo((byte)y.Entity.Info.EntityData.m_eol.m_num);
                    break;
                case ENTITY_ENUM_T.ET_CTEMPLATE:
                    retval = ((byte)x.Entity.Info.EntityData.m_ctemplate.m_num).CompareTo((byte)y.Entity.Info.EntityData.m_ctemplate.m_num);
                    break;
                case ENTITY_ENUM_T.ET_CTASK:
                    retval = (x.Entity.Info.EntityData.m_ctask.m_num).CompareTo(y.Entity.Info.EntityData.m_ctask.m_num);
                    break;
                case ENTITY_ENUM_T.ET_QDTYPE:
                    retval = ((ushort)x.Entity.Info.EntityData.m_qdtype.m_num).CompareTo((ushort)y.Entity.Info.EntityData.m_qdtype.m_num);
                    break;
                case ENTITY_ENUM_T.ET_LTYPE:
                    retval = ((ushort)x.Entity.Info.EntityData.m_ltype.m_num).CompareTo((ushort)y.Entity.Info.EntityData.m_ltype.m_num);
                    break;
                case ENTITY_ENUM_T.ET_DETECTOR:
                    retval = ((byte)x.Entity.Info.EntityData.m_procedure.m_num).CompareTo((byte)y.Entity.Info.EntityData.m_procedure.m_num);
                    break;
                case ENTITY_ENUM_T.ET_HOLIDAY:
                    retval = ((byte)x.Entity.Info.EntityData.m_holiday.m_num).CompareTo((byte)y.Entity.Info.EntityData.m_holiday.m_num);
                    break;
                case ENTITY_ENUM_T.ET_DNS:
                    retval = ((byte)x.Entity.Info.EntityData.m_dns.m_number).CompareTo((byte)y.Entity.Info.EntityData.m_dns.m_number);
                    break;
                case ENTITY_ENUM_T.ET_FOREIGN:
                    retval = ((ushort)x.Entity.Info.EntityData.m_foreign.m_reference).CompareTo((ushort)y.Entity.Info.EntityData.m_foreign.m_reference);
                    break;
                case ENTITY_ENUM_T.ET_CENTITY:
                    retval = ((ushort)x.Entity.Info.EntityData.m_centity.m_num).CompareTo((ushort)y.Entity.Info.EntityData.m_centity.m_num);
                    break;
                case ENTITY_ENUM_T.ET_FATFILE:
                    // FAT files order by drive, then number: drive 1, number 500 sorts before
                    // drive 2, number 1.
                    retval = ((byte)x.Entity.Info.EntityData.m_fatfile.m_drive).CompareTo((byte)y.Entity.Info.EntityData.m_fatfile.m_drive);
                    if (retval == 0)
                    {
                        retval = (x.Entity.Info.EntityData.m_fatfile.m_num).CompareTo(y.Entity.Info.EntityData.m_fatfile.m_num);
                    }
                    break;
                case ENTITY_ENUM_T.ET_LGROUP:
                    retval = ((byte)x.Entity.Info.EntityData.m_lgroup.m_num).CompareTo((byte)y.Entity.Info.EntityData.m_lgroup.m_num);
                    break;
                case ENTITY_ENUM_T.ET_OFFLINE:
                    retval = ((byte)x.Entity.Info.EntityData.m_offline.m_num).CompareTo((byte)y.Entity.Info.EntityData.m_offline.m_num);
                    break;
                case ENTITY_ENUM_T.ET_APARTMENT:
                    retval = ((ushort)x.Entity.Info.EntityData.m_apartment.m_num).CompareTo((ushort)y.Entity.Info.EntityData.m_apartment.m_num);
                    break;
                case ENTITY_ENUM_T.ET_USER_QUAL:
                    retval = (x.Entity.Info.EntityData.m_user_qual.m_number).CompareTo(y.Entity.Info.EntityData.m_user_qual.m_number);
                    break;
                case ENTITY_ENUM_T.ET_LOCATION:
                    retval = ((ushort)x.Entity.Info.EntityData.m_location.m_number).CompareTo((ushort)y.Entity.Info.EntityData.m_location.m_number);
                    break;
                case ENTITY_ENUM_T.ET_ACTIONS:
                    retval = ((byte)x.Entity.Info.EntityData.m_procedure.m_num).CompareTo((byte)y.Entity.Info.EntityData.m_procedure.m_num);
                    break;
                case ENTITY_ENUM_T.ET_ACTIONLIST:
                    retval = ((ushort)x.Entity.Info.EntityData.m_actionlist.m_item).CompareTo((ushort)y.Entity.Info.EntityData.m_actionlist.m_item);
                    break;
                case ENTITY_ENUM_T.ET_LOCKER:
                    retval = ((ushort)x.Entity.Info.EntityData.m_locker.m_item).CompareTo((ushort)y.Entity.Info.EntityData.m_locker.m_item);
                    break;
                case ENTITY_ENUM_T.ET_LBANK:
                    retval = ((byte)x.Entity.Info.EntityData.m_lbank.m_item).CompareTo((byte)y.Entity.Info.EntityData.m_lbank.m_item);
                    break;
            }
            // Negative, zero or positive as x sorts before, ties with or after y; 0 also for types
            // with no case.
            return retval;
        }
        /// <summary>
        /// The sorting function of IComparable. It functions just like the Compare function above;
        /// anything that is not of this type sorts first.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // The as cast gives null both for a null argument and for an object of any other type,
            // so both take the next branch.
            var other = obj as SortedEntityRecord;
            // Returning 1 puts this record after the other object.
            if (other == null)
                return 1;

            // Passes this as the first record to Compare, so the result matches a sort that uses
            // an instance as its comparer.
            return Compare(this, other);
        }


    }
}
