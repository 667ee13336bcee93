/*
 * Looks up a key in a Dictionary and returns its value, or the value type's default (null for
 * reference types) when the key is absent.
 */
using System.Collections.Generic;

namespace Singletons
{
    public static class DictionaryExtensions2
    {
        public static TValue GetValueOrDefault<TKey, TValue>(this System.Collections.Generic.Dictionary<TKey, TValue> dictionary, TKey key)
        {
            if (dictionary.ContainsKey(key))
            {
                return dictionary[key];
            }

            return default;
        }
    }
}
