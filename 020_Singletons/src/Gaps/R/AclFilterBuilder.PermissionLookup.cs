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
