/*
 * Adapts a Comparison<T> delegate to Comparer<T>, passing every Compare call straight to it.
 */
using System.Collections.Generic;

namespace Utilities
{
	public class DelegateComparer<T> : Comparer<T>
	{
		private readonly System.Comparison<T> comparison;

		public DelegateComparer(System.Comparison<T> comparison)
		{
			this.comparison = comparison;
		}

		public override int Compare(T x, T y)
		{
			return comparison(x, y);
		}
	}
}
