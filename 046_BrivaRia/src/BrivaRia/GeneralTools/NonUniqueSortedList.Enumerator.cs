/*
 * Gives NonUniqueSortedList an index-based, resettable enumerator over a List of values. It holds
 * a reference to the caller's list rather than its own copy, so Current reads whatever the list
 * holds at that index when called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BrivaRia.GeneralTools
{
    public partial class NonUniqueSortedList<TKey, TValue> : IEnumerable
    {
        private partial class ListEnumerator : IEnumerator
        {
            private List<TValue> items;
            private int position;

            public ListEnumerator(List<TValue> list)
            {
                items = list;
                position = -1;
            }
            public void Reset()
            {
                position = -1;
            }
            public object Current
            {
                get { return items[position]; }
            }
            public bool MoveNext()
            {
                position++;
                // With three items, MoveNext returns true at positions 0, 1 and 2, and returns
                // false on the fourth call, when position reaches 3.
                if (position >= (items.Count))
                {
                    return false;
                }
                return true;
            }
        }
    }
}
