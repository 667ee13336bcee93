/*
 * Abstract ordered key for diffing: Equals holds exactly when CompareTo returns 0, and GetHashCode
 * defers to ComputeHashCode, so subclasses must give equal-comparing keys the same hash.
 */
using System;

namespace App.Differencing
{
    public abstract class DiffKey
       : IComparable<DiffKey>

    {
        protected abstract int ComputeHashCode();

        public abstract bool Matches( DiffKey other, ExportLoader.MatchMode mode );
        public abstract int CompareTo( DiffKey other );

        public override bool Equals( object obj )
        {
            DiffKey n = obj as DiffKey;
            return n != null && CompareTo( n ) == 0;
        }

        public override int GetHashCode()
        {
            return ComputeHashCode();
        }
    }
}
