/*
 * Holds an ID and a type value in read-only fields and compares pairs by value, so pairs with
 * equal components are equal and hash alike.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace App.Reporting
{
	internal sealed class IdTypePair<TId, TType>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TId id;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TType type;

		public TId ID => id;

		public TType Type => type;

		[DebuggerHidden]
		public IdTypePair(TId id, TType type)
		{
			this.id = id;
			this.type = type;
		}

		[DebuggerHidden]
		public override bool Equals(object value)
		{
			// The as cast gives null for null or any other type; != compares references here, so
			// the same instance returns true at once.
			IdTypePair<TId, TType> other = value as IdTypePair<TId, TType>;
			if (this != other)
			{
				if (other != null && EqualityComparer<TId>.Default.Equals(id, other.id))
				{
					return EqualityComparer<TType>.Default.Equals(type, other.type);
				}
				return false;
			}
			return true;
		}

		[DebuggerHidden]
		public override int GetHashCode()
		{
			// Mixes both component hashes with a fixed seed and multiplier, so pairs that Equals
			// matches always hash the same.
			return (unchecked(-281483537 * -1521134295 + EqualityComparer<TId>.Default.GetHashCode(id)) * -1521134295 + EqualityComparer<TType>.Default.GetHashCode(type));
		}

		[DebuggerHidden]
		public override string ToString()
		{
			return string.Format(null, StringPool.ReadString(1), new object[] { id?.ToString(), type?.ToString() });
		}
	}
}
