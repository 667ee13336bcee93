using System;
using System.Collections.Generic;

namespace Singletons
{
    public partial class AclFilterBuilder
    {
        /// <summary>
        /// The groups granted per right type: BuildLookups fills one for direct and one for inherited
        /// rights, CollectPermissionGroups and the type checks read them.
        /// </summary>
        internal class PermissionLookup : Dictionary<Type, List<int>>
        {
            internal void AddRightType(Type rightType, int right)
            {
                if (!TryGetValue(rightType, out List<int> groupIds))
                    this[rightType] = groupIds = new List<int>();
                groupIds.Add(right);
            }
        }

        private static System.Collections.Concurrent.ConcurrentDictionary<long, int> CreateCache() => new System.Collections.Concurrent.ConcurrentDictionary<long, int>();

        private partial class AclEntityIndex
        {
            /// <summary>Files an explicit entry under the id of the object it names.</summary>
            internal void AddTypeHandle(string typeName, IXLAVO.Integriti.DbObjects.Permissions.ACLEntity entry)
            {
                if (!TryGetValue(entry.Entity.ID, out List<IXLAVO.Integriti.DbObjects.Permissions.ACLEntity> entries))
                    this[entry.Entity.ID] = entries = new List<IXLAVO.Integriti.DbObjects.Permissions.ACLEntity>();
                entries.Add(entry);
            }
        }
    }
}

namespace Singletons
{
    /// <summary>Call proxy: whether a permission lookup holds groups for a type.</summary>
    internal static class SingletonHolder0509
    {
        internal static bool Contains(AclFilterBuilder.PermissionLookup lookup, System.Type type) => lookup.ContainsKey(type);
    }

    /// <summary>Call proxy: the group ids a permission lookup holds for a type.</summary>
    internal static class SingletonHolder10213
    {
        internal static System.Collections.Generic.List<int> Get(AclFilterBuilder.PermissionLookup lookup, System.Type type) => lookup[type];
    }
}
