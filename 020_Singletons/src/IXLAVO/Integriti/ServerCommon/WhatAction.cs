/*
 * Pairs an entity id with a PermissionAbilities value and compares instances by both, so it can
 * key PermissionSummary's dictionary.
 */
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.ServerCommon
{
    /// <summary>
    /// Defines what action can be performed on a given entity
    /// </summary>
    public class WhatAction
    {
        public WhatAction(long entityID, PermissionAbilities thingToDo)
        {
            EntityId = entityID;
            ThingToDo = thingToDo;
        }

        public long EntityId { get; private set; }
        public PermissionAbilities ThingToDo { get; private set; }

        public override bool Equals(object obj)
        {
            if (obj is WhatAction other)
            {
                // Example: WhatAction(5, a) equals a separately built WhatAction(5, a), and a
                // difference in either field makes them unequal.
                return (this.EntityId, this.ThingToDo) ==
                    
                    (other.EntityId, other.ThingToDo);
            }

            return false;
        }

        public override int GetHashCode()
        { 
            // Hashes the same tuple that Equals compares, so equal keys always hash alike.
            return (EntityId, ThingToDo).GetHashCode();
        }


      
    }
}
