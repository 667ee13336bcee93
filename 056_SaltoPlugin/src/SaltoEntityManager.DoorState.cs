using System.Linq;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;

namespace SaltoPlugin
{
    public partial class SaltoEntityManager
    {
        /// <summary>
        /// Once per door, gives a door that has no entry in the entity state its stored entry: the
        /// door's third-party id for this device, as the importer records it.
        /// </summary>
        private void EnsureDoorState(Door door, IApiSession session)
        {
            lock (processedDoorIds)
            {
                if (!processedDoorIds.Add(door.ID)) return;
            }
            if (entityStateManager.GetSaltoEntityMap(typeof(Door)).ContainsKey(door.ID)) return;
            var link = session.Query<ThirdPartyEntityId>().FirstOrDefault(x => x.Entity_ID == door.ID
                                                         && x.IntegratedDevice_ID == m_deviceInfo.ID);
            if (link != null)
                QueueEntity(typeof(Door), door.ID, link.ThirdPartyId, SaltoEntityType.Door, door.Name);
        }
    }
}
