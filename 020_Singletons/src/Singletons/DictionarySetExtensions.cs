using System.Collections.Generic;

namespace Singletons
{
    internal static class DictionarySetExtensions
    {
        /// <summary>Adds the key or replaces its value.</summary>
        public static void SetSingle<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value) => dictionary[key] = value;
    }
}
