/*
 * Provides NonUniqueDictionary with a resettable, forward-only enumerator over a read-only
 * collection of values. Its cursor starts before the first item, so callers must call MoveNext
 * before reading Current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace BrivaRia.GeneralTools
{
    public partial class NonUniqueDictionary<TKey, TValue> : IEnumerable
    {
        private partial class ReadOnlyCollectionEnumerator : IEnumerator
        {
            private ReadOnlyCollection<TValue> items;
            private int position;

            public ReadOnlyCollectionEnumerator(ReadOnlyCollection<TValue> list)
            {
                items = list;
                // Minus one puts the cursor before the first element, so the first MoveNext lands
                // on index 0; Reset restores this same state.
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
                // Once position passes the last index, MoveNext returns false; for an empty
                // collection the first call already does so.
                if (position >= (items.Count))
                {
                    return false;
                }
                return true;
            }
        }
    }
}
