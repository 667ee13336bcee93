/*
 * Lets hash-based collections match QPair values through IsEquivilentTo, hashing the What and When
 * IDs together with the Deny and Invert flags.
 */
using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjects
{
    public class QPairContentComparer : IEqualityComparer<QPair>
    {
        public QPairContentComparer() { }
        public bool Equals(QPair x, QPair y)
        {
            // Two nulls count as equal, and a null x never equals a non-null y.
            if(x == null)
                return y == null;

            return x.IsEquivilentTo(y);
        }

        public int GetHashCode(QPair obj)
        {
            var part1 = obj.What != null ? obj.What.ID : 0;
            var part2 = obj.When != null ? obj.When.ID : 0;
            return (int)(part1 ^ part2) ^ obj.Deny.GetHashCode() ^ obj.Invert.GetHashCode();
        }
    }
}
