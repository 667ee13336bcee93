/*
 * Orders T values by comparing keys taken from each with the selector, using Comparer<U>.Default
 * for the keys.
 */
using System.Collections.Generic;


namespace Utilities
{
	public class KeySelectorComparer<T, U> : Comparer<T>
	{
		private readonly System.Func<T, U> keySelector;
		private Comparer<U> keyComparer = Comparer<U>.Default;

		public KeySelectorComparer(System.Func<T, U> keySelector)
		{
			this.keySelector = keySelector;
		}

		public override int Compare(T x, T y)
		{
			return keyComparer.Compare(keySelector(x), keySelector(y));
		}
	}
}
