/*
 * Wraps a controller entity that identifies a user, built either from an existing ENTITY_T or from
 * a numeric id split into three bytes. Ordering, entity equality and hashing all go through an
 * EntityCompare over that wrapped entity. The area, last-used value and last door are plain
 * mutable fields kept beside the entity and never checked or cleared here.
 */
using System;
using System.Collections.Generic;
using IntegritiControllerEmulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Emulator
{
    public sealed class UserEntry : IComparer<UserEntry>,IComparable<UserEntry>
    {
        /// <summary>
        /// Every comparison, equality check and hash in this class reads the entity through this
        /// object.
        /// </summary>
        private EntityCompare _entityCompare;
        private AreaEntry currentArea;
        private long lastUsed;

        private DoorEntry lastDoor;

        #region Constructors

        public UserEntry(ENTITY_T e)
        {
            _entityCompare = new EntityCompare(e);
        }

        /// <summary>
        /// Only the low 24 bits survive: for 0x12345678, lsb is 0x78, isb 0x56, msb 0x34, and 0x12
        /// is dropped.
        /// </summary>
        public UserEntry(uint userId)
        {
            var newUser = new USERID_T()
            {
                m_lsb = (byte) (userId & 0xFF),
                m_isb = (byte) ((userId >> 8) & 0xFF),
                m_msb = (byte) ((userId >> 16) & 0xFF),
            };

            // The bytes are stored into a fresh ENTITY_T through its USERID_T Set overload, and
            // that entity is what the id properties read back.
            var ent = new ENTITY_T();
            ent.Set(newUser);
            _entityCompare = new EntityCompare(ent);
        }
        #endregion

        #region Properties

        public ENTITY_T Entity
        {
            get { return _entityCompare.Entity; }
        }

        public uint UserId
        {
            // Reassembles the three bytes, so the result is at most 0xFFFFFF; bytes 0x78, 0x56,
            // 0x34 give 0x345678.
            get { return ((uint)_entityCompare.Entity.m_user.m_lsb | (uint)((uint)_entityCompare.Entity.m_user.m_isb << 8) | (uint)((uint)_entityCompare.Entity.m_user.m_msb << 16)); }
        }

        public int UserIdAsInt
        {
            // Same assembly as UserId; with at most 24 bits set, the int can never be negative.
            get { return ((int)_entityCompare.Entity.m_user.m_lsb | (int)((int)_entityCompare.Entity.m_user.m_isb << 8) | (int)((int)_entityCompare.Entity.m_user.m_msb << 16)); }
        }

        internal AreaEntry CurrentArea
        {
            get { return currentArea; }
            set { currentArea = value; }
        }

        internal long LastUsed
        {
            get { return lastUsed; }
            set { lastUsed = value; }
        }

        internal DoorEntry LastDoor
        {
            get { return lastDoor; }
            set { lastDoor = value;}
        }
        #endregion

        #region Compare

        /// <summary>
        /// Nulls sort first: two nulls compare equal, a null x gives -1, a null y gives 1;
        /// otherwise the wrapped entities decide.
        /// </summary>
        public int Compare(UserEntry x, UserEntry y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                
                return -1;
                
            }
            
            if (y == null)
            {
                return 1;
            }

            return new EntityCompare(x.Entity).CompareTo(y.Entity);
        }

        public int CompareTo(UserEntry other)
        {
            return Compare(this, other);
        }
        #endregion

        #region Equals

        /// <summary>
        /// Matches a raw ENTITY_T or an EntityCompare by entity; any other object, including
        /// another UserEntry, falls back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is ENTITY_T)
            {
                var entity = (ENTITY_T)obj;
                return _entityCompare.Equals(new EntityCompare(entity));
            }

            var compare = obj as EntityCompare;
            if (compare != null)
            {
                return _entityCompare.Equals(compare);
            }

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return _entityCompare.GetHashCode();
        }
        #endregion
    }
}
