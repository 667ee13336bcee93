using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IntegritiControllerEmulator;

namespace Emulator
{
    /// <summary>
    /// An Area
    /// </summary>
    public sealed class AreaEntry : IComparer<AreaEntry>,
        IComparable<AreaEntry>
    {
        //The Area entity it represents
        private ENTITY_T entity;
        //The Controller associated with this area;
        private ControllerBase controller;
        //The links which are a part of this area. Sorted and unique.
        private SortedSet<UserEntry> links = new SortedSet<UserEntry>();
        //The inputs that are a part of this area
        private List<InputEntry> inputs = new List<InputEntry>();
        /// <summary>
        /// Set and read by other code only; this class never updates it itself.
        /// </summary>
        private long lastUsed;

        /// <summary>
        /// Creates an Area.
        /// </summary>
        /// <param name="entity"></param>
        public AreaEntry(ENTITY_T entity)
        {
            Entity = entity;
        }

        /// <summary>
        /// Creates an Area.
        /// </summary>
        /// <param name="areaNumber"></param>
        public AreaEntry(byte areaNumber)
        {
            // Builds an area entity from its number alone, with no other fields set on the record.
            AREA_T c = new AREA_T { m_num = (AREA_RECORD_T)areaNumber };
            ENTITY_T d = new ENTITY_T();
            d.Set(c);
            Entity = d;
        }

        public ControllerBase AreaController
        {
            get { return controller; }
            set { controller = value; }
        }

        /// <summary>
        /// Gets Area entity
        /// </summary>
        public ENTITY_T Entity
        {
            get { return entity; }
            private set { entity = value; }
        }

        /// <summary>
        /// Gets the Area number
        /// </summary>
        public byte AreaNumber => (byte)entity.m_area.m_num;

        /// <summary>
        /// Moves the link here, first detaching it from any area that already holds it, so a link
        /// belongs to at most one area at a time. Any exception is swallowed, which can leave the
        /// link detached from its old area without being added to this one.
        /// </summary>
        public void AttachLink(UserEntry link)
        {
            try
            {
                if (link.CurrentArea != null)
                {
                    link.CurrentArea.DetachLink(link);
                }
                link.CurrentArea = this;
                links.Add(link);
            }
            catch (Exception)
            {
                //ignored
            }
        }

        /// <summary>
        /// Orders by entity. A null sorts before any non-null area, and two nulls compare equal.
        /// </summary>
        public int Compare(AreaEntry x, AreaEntry y)
        {
            if (x == null)
            {
                if (y != null)
                {
                    return -1;
                }
                return 0;
            }
            if (y == null)
            {
                return 1;
            }
            return new EntityCompare(x.Entity).CompareTo(y.Entity);
        }

        /// <summary>
        /// Removes a link from this area
        /// </summary>
        /// <param name="link"></param>
        public void DetachLink(UserEntry link)
        {
            // A null link is ignored. The link's controller is cleared even if the removal throws.
            if (link != null)
            {
                try
                {
                    links.Remove(link);
                }
                catch
                {
                    //ignored
                }
                link.CurrentArea = null;
            }
        }

        /// <summary>
        /// Duplicates and nulls are not rejected here. This does not update the input's own area
        /// list, so both sides must be kept in step by the caller.
        /// </summary>
        public void AddInput(InputEntry input)
        {
            inputs.Add(input);
        }

        /// <summary>
        /// A null input is ignored. Only the first matching occurrence is removed, because the list
        /// allows duplicates.
        /// </summary>
        public void RemoveInput(InputEntry input)
        {
            if (input != null)
            {
                inputs.Remove(input);
            }
        }

        public bool ContainsInput(InputEntry input)
        {
            return inputs.Contains(input);
        }

        /// <summary>
        /// Delegates to Compare, so the null ordering applies to the argument.
        /// </summary>
        public int CompareTo(AreaEntry other)
        {
            return Compare(this,other);
        }

        /// <summary>
        /// Gets the number of links in the area
        /// </summary>
        public uint LinkCount => (uint) links.Count;

        /// <summary>
        /// The time at which this object was last used/accessed
        /// </summary>
        internal long LastUsed
        {
            get => lastUsed;
            set => lastUsed = value;
        }
        /// <summary>
        /// Returns a copy, so changing the returned list does not change this area.
        /// </summary>
        internal List<InputEntry> Inputs => inputs.ToList();
    }
}
