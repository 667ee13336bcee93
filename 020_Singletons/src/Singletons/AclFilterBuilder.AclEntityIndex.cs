/*
 * Maps ids to their access-control entry lists and looks up an object's entries, giving an empty
 * list when the type is not an Entity or the id has no entries.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using System.Collections.Generic;

namespace Singletons
{
    public partial class AclFilterBuilder
    {
        private partial class AclEntityIndex : Dictionary<long, List<ACLEntity>>
        {
            internal List<ACLEntity> GetEntityAcl(System.Type objectType, object objectId)
            {
                List<ACLEntity> temp;

                // The type check short-circuits first, so the unboxing cast only runs for Entity
                // types; then objectId must be a boxed long, or the cast throws.
                if (!typeof(Entity).IsAssignableFrom(objectType) || !TryGetValue((long)objectId, out temp))
                {
                    return new List<ACLEntity>();
                }
                // This is the stored list itself, so changing it changes the index.
                return temp;
            }
        }
    }
}
