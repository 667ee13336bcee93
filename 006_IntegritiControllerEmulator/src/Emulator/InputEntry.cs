/*
 * Represents an input or output point as an entity keyed by module type, module number and input
 * number. It holds the point's current and previous global state, the areas it belongs to and a
 * last-used timestamp. Ordering, equality and hashing all derive from the wrapped entity, and
 * EntityCompare decides order and equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IntegritiControllerEmulator;

namespace Emulator
{
    /// <summary>
    /// An Input or Output object
    /// </summary>
    public sealed class InputEntry : IComparer<InputEntry>,
        IComparable<InputEntry>
    {
        //The entity this input/output represents
        private ENTITY_T entity;
        //The state of the input / output
        private GLOBAL_STATES_T inputState;
        /// <summary>
        /// Holds the previous state next to the current one; both constructors start both states at
        /// zero.
        /// </summary>
        private GLOBAL_STATES_T lastInputState;
        private long lastUsed;

        //Any associated areas (may be more than one simultaneously)
        private List<AreaEntry> areas = new List<AreaEntry>();

        public InputEntry(ENTITY_T entity)
        {
            this.entity = entity;
            InputState = 0;
            LastInputState = 0;
        }

        public InputEntry(MOD_TYPES_T moduleType, byte moduleNumber,
            byte inputNumber)
        {
            INPUT_T c = new INPUT_T
            {
                m_mod_type = moduleType,
                m_mod_num = (MOD_RECORD_T)moduleNumber,
                m_input_num = (INPUT_RECORD_T)inputNumber
            };
            // Tags the record as an input before it is stored, matching the type check that Equals
            // applies to raw ENTITY_T values.
            c.m_etf.Type = ENTITY_ENUM_T.ENTITY_INPUT;
            entity = new ENTITY_T();
            entity.Set(c);
            InputState = 0;
            LastInputState = 0;
        }

        public GLOBAL_STATES_T InputState
        {
            get { return inputState; }
            set { inputState = value; }
        }

        public GLOBAL_STATES_T LastInputState
        {
            get => lastInputState;
            set => lastInputState = value;
        }

        public ENTITY_T Entity
        {
            get { return entity; }
            private set { entity = value; }
        }

        /// <summary>
        /// Duplicates are not checked, so adding the same area twice lists it twice, and RemoveArea
        /// then removes only one occurrence.
        /// </summary>
        public void AddArea(AreaEntry area)
        {
            areas.Add(area);
        }

        public void RemoveArea(AreaEntry area)
        {
            areas.Remove(area);
        }

        public bool ContainsArea(AreaEntry area)
        {
            // A null area returns false without searching the list.
            return area != null && areas.Contains(area);
        }

        /// <summary>
        /// Returns a fresh copy each call, so changing the returned list leaves this input's areas
        /// untouched.
        /// </summary>
        public List<AreaEntry> Areas => areas.ToList();

        public int Compare(InputEntry x, InputEntry y)
        {
            return new EntityCompare(x.Entity).CompareTo(y.Entity);
        }

        public int CompareTo(InputEntry other)
        {
            return Compare(this, other);
        }

        public override bool Equals(object obj)
        {
            // A raw ENTITY_T of input type is wrapped in a temporary InputEntry and compared; any
            // other entity type or object gives false.
            if (obj is ENTITY_T)
            {
                ENTITY_T entity_T = (ENTITY_T)obj;
                if (entity_T.TYPE == ENTITY_ENUM_T.ENTITY_INPUT)
                {
                    return Compare(this, new InputEntry(entity_T)) == 0;
                }
            }
            else
            {
                if (obj is InputEntry)
                {
                    InputEntry other = (InputEntry)obj;
                    return Compare(this, other) == 0;
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Addition binds tighter than shifting here: for module type 1, module 2 and input 3,
            // (256 + 2) << 4 is 4128, plus 3 is 4131, and dividing by 101 gives 40.
            return ((((int)entity.m_input.m_mod_type << 8) + (byte)entity.m_input.m_mod_num << 4) + (byte)entity.m_input.m_input_num) / 101;
        }

        /// <summary>
        /// The time at which this object was last used/accessed
        /// </summary>
        internal long LastUsed
        {
            get => lastUsed;
            set => lastUsed = value;
        }
    }
}
