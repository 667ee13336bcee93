using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace Singletons
{
    internal static partial class ControllerIdAllocator
    {
        /// <summary>
        /// The lowest <paramref name="count"/> entity numbers of the type not yet used in the partition,
        /// as global ids (NaturalKey), in ascending order.
        /// </summary>
        internal static List<long> AllocateIds(ISession session, ushort partition, Type type, int count)
        {
            EntityType entityType = EntityManager.GetEntityType(type);
            int max = Entity.Max_GlobalNumberWhenPartitioned(type);
            var used = new HashSet<int>(session.CreateQuery(type).List().Cast<DBObject>()
                .Select(o => (long)o.GetIdentity())
                .Where(id => NaturalKey.GetPartition(id) == partition)
                .Select(NaturalKey.GetNumber));
            var ids = new List<long>();
            for (int number = 1; ids.Count < count; number++)
            {
                if (number > max)
                    throw new InvalidOperationException("No free ids for " + type.Name);
                if (!used.Contains(number))
                    ids.Add(NaturalKey.Create(partition, entityType, (uint)number));
            }
            return ids;
        }
    }
}
