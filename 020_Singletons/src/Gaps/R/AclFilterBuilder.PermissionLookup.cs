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
