/*
 * Wraps an ENTITY_T so it can be ordered, tested for equality, hashed and printed by its type and
 * its identifying numbers. Compare, CompareTo and Equals each accept either another wrapper or a
 * bare ENTITY_T. A bare value is wrapped on the spot, and both sides go to Diff, which orders
 * first by the numeric TYPE and then by that type's key fields, most significant field first.
 * ToString prints the same kind of key fields as a type word followed by numbers, and GetHashCode
 * hashes that text. The entity is set only through the constructor, since the Entity setter is
 * private.
 */
using System;
using System.Collections;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;


namespace IntegritiControllerEmulator
{
    /// <summary>
    /// Plays two roles: an IComparer whose Compare accepts mixed wrappers, bare entities and nulls,
    /// and an IComparable whose CompareTo compares this wrapper with another wrapper or entity.
    /// </summary>
    public class EntityCompare : IComparer, IComparable
    {
        /// <summary>
        /// Backing store for Entity, written only through the constructor.
        /// </summary>
        private ENTITY_T m_entity;

        /// <summary>
        /// Also used inside this class to wrap a bare ENTITY_T on the fly, so both sides of a
        /// comparison can go through Diff.
        /// </summary>
        public EntityCompare(ENTITY_T e)
        {
            Entity = e;
        }

        public ENTITY_T Entity
        {
            get { return m_entity; }
            private set { m_entity = value; }
        }
            
        /// <summary>
        /// Puts null first, then needs at least one argument to be an EntityCompare; a bare
        /// ENTITY_T on the other side is wrapped before comparing. Objects that are neither
        /// wrappers nor entities sort before a wrapper. If neither argument is a wrapper, the call
        /// throws.
        /// </summary>
        public int Compare(object x, object y)
        {
            // If a is null and b is null, return 0 (they are equal).
            if (x == null)
            {
                // x is null, so any non-null y sorts after it.
                if(y!=null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }

            // If b is null, return 1 (a is greater than b).
            if (y == null)
                return 1;
            // From here on, both x and y are non-null.
            EntityCompare entityA = x as EntityCompare;
            if (entityA != null)
            {
                EntityCompare entityB;
                entityB = y as EntityCompare;
                if (entityB != null)
                {
                    // entityA is both the receiver and lhs, because Diff's per-type branches read
                    // the receiver's own Entity, not lhs.
                    return entityA.Diff(entityA, entityB);
                }
                else if (y is ENTITY_T)
                {
                    // Compare with ENTITY_T
                    ENTITY_T entityT = (ENTITY_T)y;
                    // A bare ENTITY_T in y is wrapped so the same Diff path applies; the result is
                    // the same as if y had been wrapped by the caller.
                    return entityA.Diff(entityA, new EntityCompare (entityT));
                }
                else
                {
                    // y is some other type: report x as greater, so foreign objects sort before
                    // wrappers.
                    return 1;
                }
            }
            EntityCompare entityB1 = y as EntityCompare;
            if (entityB1 != null)
            {
                // Mirrors the branch above with the roles swapped: a bare ENTITY_T in x is wrapped
                // and becomes both receiver and lhs.
                if (x is ENTITY_T)
                {
                    ENTITY_T entityT = (ENTITY_T)x;
                    EntityCompare entityA1 = new EntityCompare(entityT);
                    return entityA1.Diff(entityA1, entityB1);
                }
                // A foreign x sorts before the wrapper in y, matching the return of 1 in the
                // mirrored case above.
                return -1;
            }
            // Reached when neither argument is a wrapper, including when both are bare ENTITY_T
            // values.
            throw new ArgumentException("Objects are not EntityCompare comparable");
           
        }

        /// <summary>
        /// Returns a signed difference, not just -1, 0 or 1: the TYPE difference first, then, for
        /// equal types, the key fields compared in order until one differs. The TYPE check reads
        /// lhs, but each per-type branch reads this instance's Entity against rhs, so every caller
        /// in this class passes the receiver itself as lhs.
        /// </summary>
        int Diff(EntityCompare lhs, EntityCompare rhs)
        {
            // Example: if lhs.TYPE casts to 3 and rhs.TYPE to 5, the result is -2 and no other
            // field is read.
            int typeDiff = (int)lhs.Entity.TYPE - (int)rhs.Entity.TYPE;

            if (typeDiff != 0)
                return typeDiff;

            // Reached only with equal types, so switching on lhs picks the branch that fits both
            // sides.
            switch (lhs.Entity.TYPE)
            {
                case ENTITY_ENUM_T.ENT_USER:
                    // A user number is built from three parts, shifted by 0, 8 and 16 bits. For
                    // example, lsb 5, isb 1 and msb 0 give 5 + 256 = 261, so comparing user 261
                    // with user 300 returns -39.
                    return Entity.m_user.m_lsb + (Entity.m_user.m_isb << 8) + (Entity.m_user.m_msb << 16) - (rhs.Entity.m_user.m_lsb + (rhs.Entity.m_user.m_isb << 8) + (rhs.Entity.m_user.m_msb << 16));

                case ENTITY_ENUM_T.ENT_INPUT:
                    {
                        // Inputs order by module type, then module number, then input number. Each
                        // field is cast to byte, so each step's difference lies between -255 and
                        // 255.
                        int modDiff = (byte)Entity.m_input.m_mod_type - (byte)rhs.Entity.m_input.m_mod_type;
                        if (modDiff == 0)
                        {
                            int modNumDiff = (byte)Entity.m_input.m_mod_num - (byte)rhs.Entity.m_input.m_mod_num;
                            if (modNumDiff == 0)
                            {
                                // Example: with equal module type and number, inputs 7 and 4 give
                                // 3.
                                return (byte)Entity.m_input.m_input_num - (byte)rhs.Entity.m_input.m_input_num;
                            }
                            else
                            {
                                return modNumDiff;
                            }
                        }
                        else
                        {
                            return modDiff;
                        }
                    }

                case ENTITY_ENUM_T.ENT_MODULE:
                    {
                        // Modules have two keys: module type, then module number.
                        int modDiff = (byte)Entity.m_module.m_mod_type - (byte)rhs.Entity.m_module.m_mod_type;
                        if (modDiff == 0)
                        {
                            return (byte)Entity.m_module.m_mod_num - (byte)rhs.Entity.m_module.m_mod_num;
                        }
                        else
                        {
                            return modDiff;
                        }
                    }

                case ENTITY_ENUM_T.ENT_DTYPE:
                    // Single-number types subtract their numbers after the cast shown. Each UInt16
                    // operand is at most 65535, so the difference fits in an int between -65535
                    // and 65535.
                    return (UInt16)(Entity.m_dtype.m_num) - (UInt16)(rhs.Entity.m_dtype.m_num);

                case ENTITY_ENUM_T.ENT_MGRP:
                    return (UInt16)(Entity.m_mgrp.m_num) - (UInt16)(rhs.Entity.m_mgrp.m_num);

                case ENTITY_ENUM_T.ENT_PGRP:
                    return (UInt16)(Entity.m_pgrp.m_num) - (UInt16)(rhs.Entity.m_pgrp.m_num);

                case ENTITY_ENUM_T.ENT_QGRP:
                    return (UInt16)(Entity.m_qgrp.m_num) - (UInt16)(rhs.Entity.m_qgrp.m_num);

                case ENTITY_ENUM_T.ENT_FPLATE:
                    return (int)(Entity.m_fplate.m_num) - (int)(rhs.Entity.m_fplate.m_num);

                case ENTITY_ENUM_T.ENT_READER:
                    {
                        // Readers use the same three-level order as inputs, with the reader head
                        // as the last key.
                        int modDiff = (byte)Entity.m_reader.m_mod_type - (byte)rhs.Entity.m_reader.m_mod_type;
                        if (modDiff == 0)
                        {
                            int modNumDiff = (byte)Entity.m_reader.m_mod_num - (byte)rhs.Entity.m_reader.m_mod_num;
                            if (modNumDiff == 0)
                            {
                                return (byte)Entity.m_reader.m_rdr_head - (byte)rhs.Entity.m_reader.m_rdr_head;
                            }
                            else
                            {
                                return modNumDiff;
                            }
                        }
                        else
                        {
                            return modDiff;
                        }
                    }

                case ENTITY_ENUM_T.ENT_BUTTON:
                    {
                        // Buttons use the same three-level order, with the button number as the
                        // last key.
                        int modDiff = (byte)Entity.m_button.m_mod_type - (byte)rhs.Entity.m_button.m_mod_type;
                        if (modDiff == 0)
                        {
                            int modNumDiff = (byte)Entity.m_button.m_mod_num - (byte)rhs.Entity.m_button.m_mod_num;
                            if (modNumDiff == 0)
                            {
                                return (byte)Entity.m_button.m_button - (byte)rhs.Entity.m_button.m_button;
                            }
                            else
                            {
                                return modNumDiff;
                            }
                        }
                        else
                        {
                            return modDiff;
                        }
                    }

                case ENTITY_ENUM_T.ENT_TPERIOD:
                    return (UInt16)(Entity.m_tperiod.m_num) - (UInt16)(rhs.Entity.m_tperiod.m_num);

                case ENTITY_ENUM_T.ENT_SCHEDULE:
                    return (UInt16)(Entity.m_schedule.m_num) - (UInt16)(rhs.Entity.m_schedule.m_num);

                case ENTITY_ENUM_T.ENT_GVAR:
                    // Global variable numbers are compared as Int32 rather than UInt16.
                    return (Int32)(Entity.m_gvar.m_num) - (Int32)(rhs.Entity.m_gvar.m_num);

                case ENTITY_ENUM_T.ENT_AREA:
                    // The byte-cast single-number cases, such as area, door, floor and lift, give
                    // differences between -255 and 255.
                    return (byte)(Entity.m_area.m_num) - (byte)(rhs.Entity.m_area.m_num);

                case ENTITY_ENUM_T.ENT_ALIST:
                    return (UInt16)(Entity.m_alist.m_num) - (UInt16)(rhs.Entity.m_alist.m_num);

                case ENTITY_ENUM_T.ENT_DOOR:
                    return (byte)(Entity.m_door.m_num) - (byte)(rhs.Entity.m_door.m_num);

                case ENTITY_ENUM_T.ENT_DLIST:
                    return (UInt16)(Entity.m_dlist.m_num) - (UInt16)(rhs.Entity.m_dlist.m_num);

                case ENTITY_ENUM_T.ENT_FLOOR:
                    return (byte)(Entity.m_floor.m_floor) - (byte)(rhs.Entity.m_floor.m_floor);

                case ENTITY_ENUM_T.ENT_FLIST:
                    {
                        // Floor lists order by list number first and fall back to the lift only
                        // when the numbers match.
                        int numDiff = (UInt16)(Entity.m_flist.m_num) - (UInt16)(rhs.Entity.m_flist.m_num);
                        if (numDiff == 0)
                        {
                            // The lift fields are subtracted as they are, with no cast.
                            return Entity.m_flist.m_lift - rhs.Entity.m_flist.m_lift;
                        }
                        else
                        {
                            return numDiff;
                        }
                    }

                case ENTITY_ENUM_T.ENT_LIFT:
                    return (byte)(Entity.m_lift.m_num) - (byte)(rhs.Entity.m_lift.m_num);

                case ENTITY_ENUM_T.ENT_LLIST:
                    return (UInt16)(Entity.m_llist.m_num) - (UInt16)(rhs.Entity.m_llist.m_num);

                case ENTITY_ENUM_T.ENT_AUX:
                    {
                        // Auxiliaries use the module type, module number, aux number order.
                        int modDiff = (byte)Entity.m_aux.m_mod_type - (byte)rhs.Entity.m_aux.m_mod_type;
                        if (modDiff == 0)
                        {
                            int modNumDiff = (byte)Entity.m_aux.m_mod_num - (byte)rhs.Entity.m_aux.m_mod_num;
                            if (modNumDiff == 0)
                            {
                                return (byte)Entity.m_aux.m_aux_num - (byte)rhs.Entity.m_aux.m_aux_num;
                            }
                            else
                            {
                                return modNumDiff;
                            }
                        }
                        else
                        {
                            return modDiff;
                        }
                    }
                case ENTITY_ENUM_T.ENT_AUX_LIST:
                    return (UInt16)(Entity.m_alist.m_num) - (UInt16)(rhs.Entity.m_alist.m_num);

                case ENTITY_ENUM_T.ENT_SIREN:
                    {
                        // Sirens have two keys, like modules: module type, then module number.
                        int modDiff = (byte)Entity.m_siren.m_mod_type - (byte)rhs.Entity.m_siren.m_mod_type;
                        if (modDiff == 0)
                        {
                            return (byte)Entity.m_siren.m_mod_num - (byte)rhs.Entity.m_siren.m_mod_num;
                        }
                        else
                        {
                            return modDiff;
                        }
                    }

                case ENTITY_ENUM_T.ENT_PACTION:
                    return (int)(Entity.m_paction.m_num) - (int)(rhs.Entity.m_paction.m_num);

                case ENTITY_ENUM_T.ENT_ILOCK:
                    return (UInt16)(Entity.m_ilock.m_num) - (UInt16)(rhs.Entity.m_ilock.m_num);

                case ENTITY_ENUM_T.ENT_COUNT:
                    {
                        // Counters use the module type, module number, input number order.
                        int modDiff = (byte)Entity.m_count.m_mod_type - (byte)rhs.Entity.m_count.m_mod_type;
                        if (modDiff == 0)
                        {
                            int modNumDiff = (byte)Entity.m_count.m_mod_num - (byte)rhs.Entity.m_count.m_mod_num;
                            if (modNumDiff == 0)
                            {
                                return (byte)Entity.m_count.m_input_num - (byte)rhs.Entity.m_count.m_input_num;
                            }
                            else
                            {
                                return modNumDiff;
                            }
                        }
                        else
                        {
                            return modDiff;
                        }
                    }

                case ENTITY_ENUM_T.ENT_PRESET:
                    {
                        // Presets order by index, then by message. Example: equal indexes with
                        // messages 2 and 9 give -7.
                        int indexDiff = (int)(Entity.m_preset.m_index) - (int)(rhs.Entity.m_preset.m_index);
                        if (indexDiff == 0)
                        {
                            return (int)(Entity.m_preset.m_msg) - (int)(rhs.Entity.m_preset.m_msg);
                        }
                        else
                        {
                            return indexDiff;
                        }
                    }

                case ENTITY_ENUM_T.ENT_ATIMER:
                    {
                        // Timers order by timer type first and by number second.
                        int timerTypeDiff = (byte)Entity.m_atimer.m_type - (byte)rhs.Entity.m_atimer.m_type;
                        if (timerTypeDiff == 0)
                        {
                            return (int)(Entity.m_atimer.m_number) - (int)(rhs.Entity.m_atimer.m_number);
                        }
                        else
                        {
                            return timerTypeDiff;
                        }
                    }
                case ENTITY_ENUM_T.ENT_TELNUM:
                    return (UInt16)(Entity.m_telnum.m_number) - (UInt16)(rhs.Entity.m_telnum.m_number);

                case ENTITY_ENUM_T.ENT_TELLIST:
                    return (UInt16)(Entity.m_tellist.m_number) - (UInt16)(rhs.Entity.m_tellist.m_number);

                case ENTITY_ENUM_T.ENT_PROCESSID:
                    return (int)(Entity.m_processid.m_num) - (int)(rhs.Entity.m_processid.m_num);

                case ENTITY_ENUM_T.ENT_CFORMAT:
                    return (int)Entity.m_cformat.m_num - (int)rhs.Entity.m_cformat.m_num;

                case ENTITY_ENUM_T.ENT_GTIMER:
                    return (int)(Entity.m_gtimer.m_num) - (int)(rhs.Entity.m_gtimer.m_num);

                case ENTITY_ENUM_T.ENT_ALOG:
                    {
                        // The alog entity uses the module type, module number, input number order.
                        int modDiff = (byte)Entity.m_alog.m_mod_type - (byte)rhs.Entity.m_alog.m_mod_type;
                        if (modDiff == 0)
                        {
                            int modNumDiff = (byte)Entity.m_alog.m_mod_num - (byte)rhs.Entity.m_alog.m_mod_num;
                            if (modNumDiff == 0)
                            {
                                return (byte)Entity.m_alog.m_input_num - (byte)rhs.Entity.m_alog.m_input_num;
                            }
                            else
                            {
                                return modNumDiff;
                            }
                        }
                        else
                        {
                            return modDiff;
                        }
                    }

                case ENTITY_ENUM_T.ENT_AIRCON:
                    return (int)(Entity.m_aircon.m_unit) - (int)(rhs.Entity.m_aircon.m_unit);

                case ENTITY_ENUM_T.ENT_PROCEDURE:
                    return (byte)(Entity.m_procedure.m_num) - (byte)(rhs.Entity.m_procedure.m_num);

                case ENTITY_ENUM_T.ENT_CTASK:
                    return (int)(Entity.m_ctask.m_num) - (int)(rhs.Entity.m_ctask.m_num);

                case ENTITY_ENUM_T.ENT_QDTYPE:
                    return (UInt16)(Entity.m_qdtype.m_num) - (UInt16)(rhs.Entity.m_qdtype.m_num);

                case ENTITY_ENUM_T.ENT_LTYPE:
                    return (UInt16)(Entity.m_ltype.m_num) - (UInt16)(rhs.Entity.m_ltype.m_num);

                case ENTITY_ENUM_T.ENT_QLTYPE:
                    return (UInt16)(Entity.m_qltype.m_num) - (UInt16)(rhs.Entity.m_qltype.m_num);

                case ENTITY_ENUM_T.ENT_HOLIDAY:
                    return (byte)(Entity.m_holiday.m_num) - (byte)(rhs.Entity.m_holiday.m_num);
                case ENTITY_ENUM_T.ENT_LGROUP:
                    return (byte)(Entity.m_lgroup.m_num) - (byte)(rhs.Entity.m_lgroup.m_num);

                case ENTITY_ENUM_T.ENT_APARTMENT:
                    return (UInt16)(Entity.m_apartment.m_num) - (UInt16)(rhs.Entity.m_apartment.m_num);

                case ENTITY_ENUM_T.ENT_USER_QUAL:
                    return (int)(Entity.m_user_qual.m_number) - (int)(rhs.Entity.m_user_qual.m_number);

                case ENTITY_ENUM_T.ENT_LOCATION:
                    return (UInt16)(Entity.m_location.m_number) - (UInt16)(rhs.Entity.m_location.m_number);

                case ENTITY_ENUM_T.ENT_ALOGAUX:
                    {
                        // The alogaux entity orders by module type, module number, then aux
                        // number, reading the alogaux fields.
                        int modDiff = (byte)Entity.m_alogaux.m_mod_type - (byte)rhs.Entity.m_alogaux.m_mod_type;
                        if (modDiff == 0)
                        {
                            int modNumDiff = (byte)Entity.m_alogaux.m_mod_num - (byte)rhs.Entity.m_alogaux.m_mod_num;
                            if (modNumDiff == 0)
                            {
                                return (byte)Entity.m_alogaux.m_aux_num - (byte)rhs.Entity.m_alogaux.m_aux_num;
                            }
                            else
                            {
                                return modNumDiff;
                            }
                        }
                        else
                        {
                            return modDiff;
                        }
                    }

                case ENTITY_ENUM_T.ENT_ACTIONLIST:
                    // Action lists, lockers and locker banks are keyed by m_item instead of m_num.
                    return (UInt16)(Entity.m_actionlist.m_item) - (UInt16)(rhs.Entity.m_actionlist.m_item);

                case ENTITY_ENUM_T.ENT_LOCKER:
                    return (UInt16)(Entity.m_locker.m_item) - (UInt16)(rhs.Entity.m_locker.m_item);

                case ENTITY_ENUM_T.ENT_LBANK:
                    return (byte)(Entity.m_lbank.m_item) - (byte)(rhs.Entity.m_lbank.m_item);

                // typeDiff is always 0 here, because a nonzero value returned earlier. Any two
                // entities of the same type without a case therefore compare as equal, and Equals
                // reports them as equal.
                default:
                    return typeDiff;

            }
        }

        /// <summary>
        /// Equality means Diff returns 0. Two wrappers with the same TYPE and key fields are equal
        /// even if other fields of their entities differ, and a bare ENTITY_T is accepted as the
        /// other side. null and other types give false rather than throwing.
        /// </summary>
        public override bool Equals(object obj)
        {
            EntityCompare entityB = obj as EntityCompare;
            if (entityB != null)
            {
                return Diff(this, entityB) == 0;
            }
            else if (obj is ENTITY_T)
            {
                ENTITY_T entityT = (ENTITY_T)obj;
                return Diff(this, new EntityCompare(entityT)) == 0;
            }
            else
                return false;
        }

        /// <summary>
        /// Hashes the ToString text, so the hash covers the type word and whatever fields ToString
        /// prints for that type. Every type that reaches ToString's default case shares one hash,
        /// which Equals still tells apart by TYPE.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// Builds the type word plus key fields, joined by colons where a type has several. For
        /// example, an input whose module type, module number and input number print as 1, 2 and 3
        /// becomes "input 1:2:3".
        /// </summary>
        public override String ToString()
        {
            switch (Entity.TYPE)
            {
                case ENTITY_ENUM_T.ENT_USER:
                    // Uses the same 24-bit build as Diff, so parts 5, 1 and 0 print as "user 261".
                    return "user " + ((int)(Entity.m_user.m_lsb + (Entity.m_user.m_isb << 8) + (Entity.m_user.m_msb << 16))).ToString();

                case ENTITY_ENUM_T.ENT_INPUT:
                    // The module fields print in the same order Diff compares them.
                    return "input " + Entity.m_input.m_mod_type.ToString() + ":" + Entity.m_input.m_mod_num.ToString() + ":" + Entity.m_input.m_input_num.ToString();

                case ENTITY_ENUM_T.ENT_MODULE:
                    return "module " + Entity.m_module.m_mod_type.ToString() + ":" + Entity.m_module.m_mod_num.ToString();

                case ENTITY_ENUM_T.ENT_DTYPE:
                    return "dtype " + Entity.m_dtype.m_num.ToString();

                case ENTITY_ENUM_T.ENT_MGRP:
                    return "menugrp " + Entity.m_mgrp.m_num.ToString();

                case ENTITY_ENUM_T.ENT_PGRP:
                    return "prgGrp " + Entity.m_pgrp.m_num.ToString();

                case ENTITY_ENUM_T.ENT_QGRP:
                    return "qGrp " + Entity.m_pgrp.m_num.ToString();

                case ENTITY_ENUM_T.ENT_FPLATE:
                    return "fplate " + Entity.m_pgrp.m_num.ToString();

                case ENTITY_ENUM_T.ENT_READER:
                    return "reader " + Entity.m_reader.m_mod_type.ToString() + ":" + Entity.m_reader.m_mod_num.ToString() + ":" + Entity.m_reader.m_rdr_head.ToString();

                case ENTITY_ENUM_T.ENT_BUTTON:
                    return "button " + Entity.m_button.m_mod_type.ToString() + ":" + Entity.m_button.m_mod_num.ToString() + ":" + Entity.m_button.m_button.ToString();

                case ENTITY_ENUM_T.ENT_TPERIOD:
                    return "tperiod " + Entity.m_tperiod.m_num.ToString();

                case ENTITY_ENUM_T.ENT_SCHEDULE:
                    return "schedule " + Entity.m_schedule.m_num.ToString();

                case ENTITY_ENUM_T.ENT_GVAR:
                    return "gvar " + Entity.m_gvar.m_num.ToString();

                case ENTITY_ENUM_T.ENT_AREA:
                    return "area " + Entity.m_area.m_num.ToString();

                case ENTITY_ENUM_T.ENT_ALIST:
                    return "alist " + Entity.m_alist.m_num.ToString();

                case ENTITY_ENUM_T.ENT_DOOR:
                    return "door " + Entity.m_door.m_num.ToString();

                case ENTITY_ENUM_T.ENT_DLIST:
                    return "door list " + Entity.m_dlist.m_num.ToString();

                case ENTITY_ENUM_T.ENT_FLOOR:
                    return "floor " + Entity.m_floor.m_floor.ToString();

                case ENTITY_ENUM_T.ENT_FLIST:
                    // Prints the list number, then the lift, matching Diff's key order.
                    return "floor list " + Entity.m_flist.m_num.ToString() + ":" + Entity.m_flist.m_lift.ToString();

                case ENTITY_ENUM_T.ENT_LIFT:
                    return "lift " + Entity.m_lift.m_num.ToString();

                case ENTITY_ENUM_T.ENT_LLIST:
                    return "lift list " + Entity.m_llist.m_num.ToString();

                case ENTITY_ENUM_T.ENT_AUX:
                    return "auxiliary " + Entity.m_aux.m_mod_type.ToString() + ":" + Entity.m_aux.m_mod_num.ToString() + ":" + Entity.m_aux.m_aux_num.ToString();

                case ENTITY_ENUM_T.ENT_AUX_LIST:
                    return "aux list " + Entity.m_alist.m_num.ToString();

                case ENTITY_ENUM_T.ENT_SIREN:
                    return "siren " + Entity.m_siren.m_mod_type.ToString() + ":" + Entity.m_siren.m_mod_num.ToString();

                case ENTITY_ENUM_T.ENT_PACTION:
                    return "reader" + Entity.m_paction.m_num.ToString();

                case ENTITY_ENUM_T.ENT_ILOCK:
                    return "interlock " + Entity.m_ilock.m_num.ToString();

                case ENTITY_ENUM_T.ENT_COUNT:
                    return "count " + Entity.m_count.m_mod_type.ToString() + ":" + Entity.m_count.m_mod_num.ToString() + ":" + Entity.m_count.m_input_num.ToString();

                case ENTITY_ENUM_T.ENT_PRESET:
                    // The index prints before the message, as in Diff's order.
                    return "preset " + Entity.m_preset.m_index.ToString() + ":" + Entity.m_preset.m_msg.ToString();

                case ENTITY_ENUM_T.ENT_ATIMER:
                    // The number prints before the type, which is the reverse of Diff's order,
                    // where the type decides first.
                    return "atimer " + Entity.m_atimer.m_number.ToString() + ":" + Entity.m_atimer.m_type.ToString();

                case ENTITY_ENUM_T.ENT_TELNUM:
                    return "telephone " + Entity.m_telnum.m_number.ToString();

                case ENTITY_ENUM_T.ENT_TELLIST:
                    return "telephone list " + Entity.m_tellist.m_number.ToString();

                case ENTITY_ENUM_T.ENT_PROCESSID:
                    return "process " + Entity.m_processid.m_num.ToString();

                case ENTITY_ENUM_T.ENT_CFORMAT:
                    return "card format " + Entity.m_cformat.m_num.ToString();

                case ENTITY_ENUM_T.ENT_GTIMER:
                    return "gtimer " + Entity.m_gtimer.m_num.ToString();

                case ENTITY_ENUM_T.ENT_ALOG:
                    return "alog " + Entity.m_alog.m_mod_type.ToString() + ":" + Entity.m_alog.m_mod_num.ToString() + ":" + Entity.m_alog.m_input_num.ToString();

                case ENTITY_ENUM_T.ENT_AIRCON:
                    // Air-conditioning units are identified by m_unit, the same field Diff
                    // compares.
                    return "air con " + Entity.m_aircon.m_unit.ToString();

                case ENTITY_ENUM_T.ENT_PROCEDURE:
                    return "procedure " + Entity.m_procedure.m_num.ToString();

                case ENTITY_ENUM_T.ENT_CTASK:
                    return "comms task " + Entity.m_ctask.m_num.ToString();

                case ENTITY_ENUM_T.ENT_QDTYPE:
                    return "qdtype " + Entity.m_qdtype.m_num.ToString();

                case ENTITY_ENUM_T.ENT_LTYPE:
                    return "ltype " + Entity.m_ltype.m_num.ToString();

                case ENTITY_ENUM_T.ENT_QLTYPE:
                    return "qltype " + Entity.m_qltype.m_num.ToString();

                case ENTITY_ENUM_T.ENT_HOLIDAY:
                    return "holiday " + Entity.m_holiday.m_num.ToString();
                case ENTITY_ENUM_T.ENT_LGROUP:
                    return "lgroup " + Entity.m_lgroup.m_num.ToString();

                case ENTITY_ENUM_T.ENT_APARTMENT:
                    return "apartment " + Entity.m_apartment.m_num.ToString();

                case ENTITY_ENUM_T.ENT_USER_QUAL:
                    return "qualification " + Entity.m_user_qual.m_number.ToString();

                case ENTITY_ENUM_T.ENT_LOCATION:
                    return "location " + Entity.m_location.m_number.ToString();

                case ENTITY_ENUM_T.ENT_ALOGAUX:
                    // Reads the m_alog fields, while Diff reads m_alogaux for this type.
                    return "alog aux " + Entity.m_alog.m_mod_type.ToString() + ":" + Entity.m_alog.m_mod_num.ToString() + ":" + Entity.m_alog.m_input_num.ToString();

                case ENTITY_ENUM_T.ENT_ACTIONLIST:
                    return "action list " + Entity.m_actionlist.m_item.ToString();

                case ENTITY_ENUM_T.ENT_LOCKER:
                    return "locker " + Entity.m_locker.m_item.ToString();

                case ENTITY_ENUM_T.ENT_LBANK:
                    // Locker banks print m_item, the field Diff compares.
                    return "locker bank " + Entity.m_lbank.m_item.ToString();

                // Every type without a case prints the same text, and so gets the same hash from
                // GetHashCode.
                default:
                    return "Unknown entity";
            }
        }

        /// <summary>
        /// Gives the same result as Compare with this on the left, but has no null handling. A null
        /// obj, like any object that is neither a wrapper nor an ENTITY_T, throws
        /// ArgumentException, while Compare would return 1 for a null.
        /// </summary>
        public int CompareTo(object obj)
        {
            EntityCompare entityB = obj as EntityCompare;
            if (entityB != null)
            {
                return Diff(this, entityB);
            }
            else if (obj is ENTITY_T entityT)
            {
                // The bare entity is wrapped so Diff sees two wrappers, with this as both receiver
                // and lhs, as Diff requires.
                return Diff(this, new EntityCompare(entityT));
            }
            // Reached for null and for any type other than EntityCompare or ENTITY_T.
            throw new ArgumentException("Object are not EntityCompare comparable");
        }
    }
}
