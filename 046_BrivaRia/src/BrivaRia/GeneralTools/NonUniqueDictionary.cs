using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;


namespace BrivaRia.GeneralTools
{
    // This is a _(hashtable backed)_ List<TValue> implementation (with no constraint on 
    //   sorting mechanism...)

public partial class NonUniqueDictionary<TKey, TValue> : IEnumerable
{
    /// <summary>
    /// Each key maps either to a single TValue or to a List&lt;TValue&gt; once it has two or more
    /// values. A key is never stored with an empty list, since the remove paths drop the key
    /// instead.
    /// </summary>
    readonly Dictionary<TKey, object> entries = new Dictionary<TKey, object>();

    public NonUniqueDictionary()
    { }

    /// <summary>
    /// Returns the value that was replaced, or the value passed in when a duplicate is refused, or
    /// default(TValue) when the value was added. With default arguments, adding 5 twice under key
    /// "a" keeps both 5s.
    /// </summary>
    public TValue Add(TKey key, TValue value, bool bAllowDuplicatedValuesUnderSameKey = true,
                                              bool bNewValueReplacesOldValue = false)
    {
        if (entries.ContainsKey(key)) // A value under this key already exists
        {
            object objCurrentValue = entries[key]; // TValue or List<TValue>
            // If TValue is itself List<T> or object, this type test cannot tell a single value
            // from a list, so the stored shape becomes ambiguous.
            if (objCurrentValue == null || objCurrentValue is TValue) // If we have 2 values under the same key...
            {
                // The check calls Equals on the stored value, so a null stored value throws here
                // when duplicates are refused.
                if (!bAllowDuplicatedValuesUnderSameKey) // Truly duplicated keys are not allowed...
                    if (objCurrentValue.Equals(value)) // If both values are the same...
                        if (bNewValueReplacesOldValue)
                        {
                            TValue tValue_Current = (TValue)objCurrentValue;
                            entries[key] = value;
                            return tValue_Current;
                        }
                        else
                            return value;

                // The second value under a key turns the single stored value into a list that
                // holds both, with the old value first.
                List<TValue> lstTValues = new List<TValue>();
                lstTValues.Add((TValue)objCurrentValue);
                lstTValues.Add(value);

                entries[key] = lstTValues;

                return default(TValue); // No value was replaced (the new value was added next to the existing one)
            }
            else // objCurrentValue is an IEnumerable<TValue>
            {
                var valuesUnderKey = objCurrentValue as List<TValue>;
                if (!bAllowDuplicatedValuesUnderSameKey) // Truly duplicated keys are not allowed...
                    if (valuesUnderKey.Contains(value)) // If the value already exists...
                        if (bNewValueReplacesOldValue)
                        {
                            // The equal element is taken out and the new one appended, so the
                            // replaced value moves to the end of the list.
                            TValue tValue_Current = valuesUnderKey.Where(c => c.Equals(value)).FirstOrDefault();
                            valuesUnderKey.Remove(tValue_Current);
                            valuesUnderKey.Add(value);

                            return tValue_Current;
                        }
                        else
                            return value;

                valuesUnderKey.Add(value);

                return default(TValue); // No value was replaced (the new value was added next to the existing ones)
            }
        }

        entries.Add(key, value);

        return default(TValue); // There was no value under this key before adding
    }


    // Completely removes all values for a certain key:
    public void RemoveAllValuesUnderKey(TKey key)
    {
        bool bRemoved = entries.Remove(key);
    }
    
    // Removes the value stored under the specified key ONLY if the key-value pair is found.
    // Returns true if no values remain under the key (the key doesn't exist or was removed)
    public bool RemoveValueUnderKey(TKey key, TValue value, out List<TValue> lstRemovedValues)
    {
        lstRemovedValues = new List<TValue>();
        if (entries.ContainsKey(key))  // A value under this key already exists
        {
            object objCurrentValue = entries[key]; // TValue or List<TValue>
            if (objCurrentValue is TValue)
            {
                TValue currValue = (TValue)objCurrentValue;
                if (currValue.Equals(value))
                {
                    lstRemovedValues.Add((TValue)objCurrentValue);
                    bool bRemoved = entries.Remove(key);
                    return true;
                }

                return false;
            }
            else
            {
                var valuesUnderKey = objCurrentValue as List<TValue>;
                foreach (var val in valuesUnderKey)
                    if (val.Equals(value))
                    {
                        lstRemovedValues.Add(val);
                    }

                // List.Remove drops only the first match, so the loop repeats until none is left.
                // With [1,2,1] and value 1, two passes remove both and leave [2].
                bool bRemovedOneOrMore = true;
                while (bRemovedOneOrMore)
                    bRemovedOneOrMore = valuesUnderKey.Remove(value); // O(n)

                switch (valuesUnderKey.Count)
                {
                    case 0:
                        bool bRemoved = entries.Remove(key);
                        return true;
                    case 1:
                        entries[key] = valuesUnderKey[0];
                        return false;
                }

                return false;
            }
        }

        // A missing key counts as "no values remain", so this also returns true when nothing was
        // removed.
        return true;
    }


    /// <summary>
    /// This scans every key. Changes to the dictionary's own entries are collected during the loop
    /// and applied after it, because changing a Dictionary while enumerating it throws.
    /// </summary>
    public void RemoveValue(TValue value, out List<TKey> lstRemovedKeys,
                                           out List<TValue> lstRemovedValues)
    {
        lstRemovedValues = new List<TValue>();
        lstRemovedKeys = new List<TKey>();
        List<KeyValuePair<TKey, TValue>> lstSingleValueEntries = new List<KeyValuePair<TKey, TValue>>();

        // For a single-value entry, only the key is recorded here. The entry is removed after the
        // loop.
        foreach (KeyValuePair<TKey, object> kvp in entries)// O(n): Looking through entire dictionary
        {
            if (kvp.Value is TValue)
            {
                TValue currValue = (TValue)kvp.Value;
                if (currValue.Equals(value))
                {
                    lstRemovedValues.Add(currValue);
                    lstRemovedKeys.Add(kvp.Key);
                }
            }
            else // IEnumerable<TValue>
            {
                var valuesUnderKey = kvp.Value as List<TValue>;

                foreach (var val in valuesUnderKey)
                    if (val.Equals(value))
                    {

                        lstRemovedValues.Add(val);
                    }

                bool bRemovedOneOrMore = true;
                while (bRemovedOneOrMore)
                    bRemovedOneOrMore = valuesUnderKey.Remove(value); // O(n)

                if (valuesUnderKey.Count == 0)
                    lstRemovedKeys.Add(kvp.Key);
                else if (valuesUnderKey.Count == 1)
                {
                    // Stores the key with the only child left (no need for List<>...)
                    lstSingleValueEntries.Add(new KeyValuePair<TKey, TValue>(kvp.Key, valuesUnderKey[0]));
                }
            }
        }

        foreach (KeyValuePair<TKey, TValue> kvpSingleValue in lstSingleValueEntries)
            entries[kvpSingleValue.Key] = kvpSingleValue.Value;

        foreach (TKey key in lstRemovedKeys)
        {
            bool bRemoved = entries.Remove(key);
        }
    }
        
    /// <summary>
    /// This enumerates a snapshot built by GetValues, so changes made during the loop do not affect
    /// it.
    /// </summary>
    public IEnumerator GetEnumerator()
    {
        return GetValues().GetEnumerator();       
    }
    
    
    /// <summary>
    /// Values are returned key by key in Dictionary enumeration order, which is not guaranteed to
    /// match insertion order.
    /// </summary>
    public ReadOnlyCollection<TValue> GetValues()
    {
        List<TValue> lstValues = new List<TValue>();
        foreach (object objValues in entries.Values)
        {
            if (objValues == null || objValues is TValue)
            {
                lstValues.Add((TValue)objValues);
            }
            else
            {   
                foreach (TValue objValue in (objValues as List<TValue>))
                {
                    lstValues.Add(objValue);
                }
            }
        }

        return lstValues.AsReadOnly();
    }
    
    public int KeysCount
    {
        get { return entries.Count; }
    }

    public int ValuesCount
    {
        get
        {
            int iTotalNumOfValues = 0;
            foreach (object objValues in entries.Values)
            {
                if (objValues == null || objValues is TValue)
                {
                    iTotalNumOfValues++;
                }
                else
                {
                    iTotalNumOfValues += (objValues as List<TValue>).Count;
                }
            }

            return iTotalNumOfValues;
        }
    }
    
    /// <summary>
    /// This always returns a collection: empty for a missing key, and a one-element copy for a
    /// single value. For a list it returns a read-only view over the live list, which later adds
    /// will change.
    /// </summary>
    public ReadOnlyCollection<TValue> this[TKey key] // Indexer: O(1)
    {
        get
        {
            if (entries.ContainsKey(key))
            {
                object objCurrentValue = entries[key]; // TValue or List<TValue>
                if (objCurrentValue is List<TValue>)
                {
                    return ((List<TValue>)objCurrentValue).AsReadOnly();
                }
                else
                {
                    return new List<TValue>(new TValue[1] { (TValue)objCurrentValue }).AsReadOnly();
                }
            }
            // When key doesn't exist:
            return new List<TValue>().AsReadOnly(); // Returns an empty (read-only) List
        }
    }


    public bool ContainsKey(TKey key)
    {
        return entries.ContainsKey(key);
    }
    
    
    /// <summary>
    /// The list yielded for a multi-value key is the internal list itself, so changing it changes
    /// the dictionary. For a single value, the list is a fresh copy.
    /// </summary>
    public IEnumerable<KeyValuePair<TKey, List<TValue>>> GetKeyValuePairs()
    {
        foreach (KeyValuePair<TKey, object> kvp in entries)
        {
            List<TValue> lstTValuesUnderKey = null;

            object objCurrentValue = kvp.Value; // TValue or List<TValue>
            if (objCurrentValue == null || objCurrentValue is TValue)
            {
                lstTValuesUnderKey = new List<TValue>();
                lstTValuesUnderKey.Add((TValue)objCurrentValue);
            }
            else
            {
                lstTValuesUnderKey = objCurrentValue as List<TValue>;
            }

            yield return new KeyValuePair<TKey, List<TValue>>(kvp.Key, lstTValuesUnderKey);
        }
    }

    public IEnumerable<TKey> GetKeys()
    {
        return entries.Keys;
    }
}
}
