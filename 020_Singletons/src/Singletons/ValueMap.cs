/*
 * Holds one PermissionRule per key. Put adds or overwrites, the indexer throws
 * KeyNotFoundException for an absent key, and Values exposes every stored rule.
 */
using System.Collections.Generic;

namespace Singletons
{
    public class ValueMap<TKey>
    {
        private Dictionary<TKey, PermissionRule> map = new Dictionary<TKey, PermissionRule>();

        public IEnumerable<PermissionRule> Values
        {
            get
            {
                return map.Values;
            }
        }

        public void Put(TKey key, PermissionRule value)
        {
            map[key] = value;
        }

        public PermissionRule this[TKey key]
        {
            get
            {
                return map[key];
            }
        }
    }
}
