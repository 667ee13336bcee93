/*
 * Returns a dictionary's value for a key when the key is present, otherwise the default of the
 * value type.
 */
using System.Runtime.CompilerServices;

namespace Singletons
{
    public static class DictionaryExtensions
    {
        public static TValue GetValueOrDefault<TKey, TValue>(this System.Collections.Generic.Dictionary<TKey, TValue> dictionary, TKey key) {
            if (dictionary.ContainsKey(key)) {
                return dictionary[key];
            }
            return default;
        }
    }
}
