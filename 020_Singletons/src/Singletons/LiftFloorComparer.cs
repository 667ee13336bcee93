/*
 * Treats two LiftFloor objects as equal when both their ID and Area match, and hashes those same
 * two fields so that equal floors hash alike in hash-based collections.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using System.Collections.Generic;

namespace Singletons
{
    public class LiftFloorComparer : IEqualityComparer<LiftFloor>
    {
        public bool Equals(LiftFloor x, LiftFloor y)
        {
            // The same reference, including two nulls, counts as equal.
            if (ReferenceEquals(x, y)) return true;
            if (x is null || y is null) return false;

            return x.ID == y.ID &&
                   x.Area == y.Area;
        }

        public int GetHashCode(LiftFloor obj)
        {
            if (obj == null) return 0;

            unchecked
            {
                int hash = 17;
                hash = (hash * 23) + obj.ID.GetHashCode();
                // A null Area adds 0 instead of throwing.
                hash = (hash * 23) + (obj.Area?.GetHashCode() ?? 0);
                return hash;
            }
        }
    }
}
