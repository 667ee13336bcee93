/*
 * Flattens a tree depth-first in pre-order: each item is yielded before its descendants, and a
 * null child sequence from the selector ends that branch.
 */
using System.Collections.Generic;

namespace Utilities;

public static class RecursiveExtensions
{
    public static IEnumerable<T> Expand<T>(this IEnumerable<T> source, System.Func<T, IEnumerable<T>> selector)
    {
        if (source == null)
        {
            yield break;
        }

        foreach (var item in source)
        {
            yield return item;
            foreach (var child in Expand(selector(item), selector))
            {
                yield return child;
            }
        }
    }
}
