/*
 * Represents a door as a wrapped entity record, which can be linked to an inside area and an
 * outside area and carries a last-used timestamp. Ordering goes through EntityCompare on the
 * wrapped entity, so two doors order the same way their entities do.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IntegritiControllerEmulator;

namespace Emulator
{
    /// <summary>
    /// A Door
    /// </summary>
    public sealed class DoorEntry : IComparer<DoorEntry>,
        IComparable<DoorEntry>
    {
        //The entity associated with this door
        private ENTITY_T entity;
        private AreaEntry insideArea;
        private AreaEntry outsideArea;
        private long lastUsed;

        public DoorEntry(ENTITY_T entity)
        {
            Entity = entity;
        }

        public DoorEntry(byte doorNumber)
        {
            // The door number is stored in a DOOR_T record placed into a fresh ENTITY_T, and
            // DoorNumber reads it back from the entity's door field.
            DOOR_T c = new DOOR_T { m_num = (DOOR_RECORD_T)doorNumber };
            ENTITY_T d = new ENTITY_T();
            d.Set(c);
            Entity = d;
        }

        public ENTITY_T Entity
        {
            get { return entity; }
            private set { entity = value; }
        }

        /// <summary>
        /// The number of the door
        /// </summary>
        public byte DoorNumber => (byte)entity.m_door.m_num;

        /// <summary>
        /// Either side having an area is enough; the door counts as detached only when both areas
        /// are null.
        /// </summary>
        public bool IsAttached => InsideArea != null || OutsideArea != null;

        internal AreaEntry InsideArea
        {
            get => insideArea;
            set => insideArea = value;
        }

        internal AreaEntry OutsideArea
        {
            get => outsideArea;
            set => outsideArea = value;
        }

        /// <summary>
        /// The time at which this object was last used/accessed
        /// </summary>
        internal long LastUsed
        {
            get => lastUsed;
            set => lastUsed = value;
        }

        /// <summary>
        /// Both arguments are dereferenced, so neither may be null.
        /// </summary>
        public int Compare(DoorEntry x, DoorEntry y)
        {
            return new EntityCompare(x.Entity).CompareTo(y.Entity);
        }

        public int CompareTo(DoorEntry other)
        {
            return Compare(this, other);
        }
    }
}
