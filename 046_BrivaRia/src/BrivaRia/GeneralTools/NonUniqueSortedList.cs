/*
 * Keeps key-value pairs sorted by key while allowing several values per key. Each key's slot in
 * the SortedList holds a bare TValue, or a List<TValue> once a second value arrives. Add is the
 * only mutator and raises Count once per value. GetEnumerator and GetKeyValuePairs flatten the
 * slots in ascending key order, keeping insertion order within a key.
 */
using System.Collections;
using System.Collections.Generic;

/*  This basically mimics: http://msdn.microsoft.com/en-us/library/f7fta44c.aspx, only it allows 
 *   duplicate keys and doesn't handle exceptions..
 *    
 */

namespace BrivaRia.GeneralTools
{
    public partial class NonUniqueSortedList<TKey, TValue> : IEnumerable
    {
        int count = 0;
        public int Count
        {
            get { return count; }
            private set { count = value; }
        }

        readonly SortedList<TKey, object> sortedEntries = new SortedList<TKey, object>();

        public NonUniqueSortedList()
        { }


        /// <summary>
        /// A new key stores the bare value, a key holding one value becomes a two-element list, and
        /// a list gets the value appended: Add(5,"a"), Add(5,"b") leaves 5 mapped to ["a","b"] and
        /// Count at 2.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            if (sortedEntries.ContainsKey(key))
            {
                object objCurrentValue = sortedEntries[key]; // TValue or List<TValue>
                if (objCurrentValue is TValue)
                {
                    bool bRemoved = sortedEntries.Remove(key);

                    List<TValue> lstTValues = new List<TValue>();
                    lstTValues.Add((TValue)objCurrentValue);
                    lstTValues.Add(value);

                    sortedEntries.Add(key, lstTValues);
                }
                else // objCurrentValue is an IEnumerable<TValue>
                {
                    (objCurrentValue as List<TValue>).Add(value);
                }
            }
            else
            {
                sortedEntries.Add(key, value);
            }

            Count++;
        }

        public IEnumerator GetEnumerator()
        {
            List<TValue> lstValuesForSortedList = new List<TValue>();
            foreach (object objValues in sortedEntries.Values)
            {
                if (objValues is TValue)
                {
                    lstValuesForSortedList.Add((TValue)objValues);
                }
                else
                {
                    foreach (TValue objValue in (objValues as List<TValue>))
                    {
                        lstValuesForSortedList.Add(objValue);
                    }
                }
            }

            // The enumerator walks a list built here, so Adds made after this call are not seen by
            // it.
            return new ListEnumerator(lstValuesForSortedList);

        }

        /// <summary>
        /// Returns one pair per value, repeating the key: Add(2,"b"), Add(1,"a"), Add(2,"c") yields
        /// (1,a), (2,b), (2,c).
        /// </summary>
        public List<KeyValuePair<TKey, TValue>> GetKeyValuePairs()
        {
            List<KeyValuePair<TKey, TValue>> lstKvpsForSortedList = new List<KeyValuePair<TKey, TValue>>();
            foreach (KeyValuePair<TKey, object> kvp in sortedEntries)
            {
                if (kvp.Value is TValue)
                {
                    lstKvpsForSortedList.Add(new KeyValuePair<TKey, TValue>(kvp.Key, (TValue)kvp.Value));
                }
                else
                {
                    foreach (TValue objValue in (kvp.Value as List<TValue>))
                    {
                        lstKvpsForSortedList.Add(new KeyValuePair<TKey, TValue>(kvp.Key, objValue));
                    }
                }
            }

            return lstKvpsForSortedList;

        }


        /// <summary>
        /// Returns the stored slot as is: a TValue, the internal List&lt;TValue&gt;, or null for a
        /// missing key. Callers must test the type, and changes to a returned list bypass Count.
        /// </summary>
        public object this[TKey key] 
        {
            get
            {
                // if key exists - return values (return null if nothing exists) 
                if (sortedEntries.ContainsKey(key))
                    return sortedEntries[key];
                else
                    return null;
            }
           
        }


        public bool ContainsKey(TKey key)
        {
            return sortedEntries.ContainsKey(key);
        }
        

    }
}
