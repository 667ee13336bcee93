/*
 * Adapters that turn delegates into comparer objects. One wraps a Comparison<T>, one compares keys
 * taken by a selector using the default comparer for the key type, and one builds an
 * IEqualityComparer<T> from an equality delegate and a hash delegate.
 */
using System.Collections.Generic;

namespace IXLAVO.Util
{
  /// <summary>
  /// Implements IComparer<T> that takes a Comparison<T> delegate
  /// </summary>
  public class ComparerDelegateAdapter<T> : Comparer<T>
  {
    private readonly System.Comparison<T> func;

    public ComparerDelegateAdapter(System.Comparison<T> func)
    {
      this.func = func;
    }

    public override int Compare(T x, T y)
    {
      return func(x, y);
    }
  }

  /// <summary>
  /// Implements IComparer<T> that takes a Func<T, TResult> delegate
  /// </summary>
  public class ComparerOrderByAdapter<T, TResult> : Comparer<T>
  {
    private readonly System.Func<T, TResult> keySelector;
    private Comparer<TResult> defaultDefaultComparer = Comparer<TResult>.Default;

    public ComparerOrderByAdapter(System.Func<T, TResult> keySelector)
    {
      this.keySelector = keySelector;
    }

    public override int Compare(T x, T y)
    {
      // Both keys go through Comparer<TResult>.Default; for example, a selector returning Length
      // compares strings by their length.
      return defaultDefaultComparer.Compare(keySelector(x), keySelector(y));
    }
  }

  /// <summary>
  /// Implements IEqualityComparer<T> using a pair of delegates
  /// </summary>
  public class EqualityComparerAdapter<T> : IEqualityComparer<T>
  {
    System.Func<T, T, bool> equalCompare;
    System.Func<T, int> reCalcHash;

    /// <summary>
    /// The hash delegate must give equal hashes for items the equality delegate calls equal, or
    /// hashed lookups will miss them.
    /// </summary>
    public EqualityComparerAdapter(System.Func<T, T, bool> equals, System.Func<T, int> getHasCode)
    {
      this.equalCompare = equals;
      this.reCalcHash = getHasCode;
    }

    public bool Equals(T x, T y)
    {
      return equalCompare(x, y);
    }

    public int GetHashCode(T obj)
    {
      return reCalcHash(obj);
    }
  }
}
