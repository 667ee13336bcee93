/*
 * Flattens a tree depth-first in pre-order, yielding each item before everything its selector
 * returns. A null sequence at any level yields nothing instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace IXLAVO.Util
{
    public static class IEnumerableExtensions
    {
        public static IEnumerable<T> SelectRecursive<T>(this IEnumerable<T> subjects, Func<T, IEnumerable<T>> selector)
        {
            // A null returned by the selector ends that branch here, so leaf items may return
            // null.
            if (subjects != null)
            {
                foreach (var subject in subjects)
                {
                    yield return subject;
                    foreach (var t in SelectRecursive(selector(subject), selector))
                    {
                        yield return t;
                    }
                }
            }
        }
    }
}
