using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;

namespace SaltoPlugin
{
    public static partial class SaltoEntityImporter
    {
        /// <summary>
        /// Creates or matches a door list for each zone read from the lock server, adds the zone's
        /// imported doors, then saves the list, saves its external link and records the import (as
        /// ImportGroups does for groups).
        /// </summary>
        private static void ImportZones(SaltoPersistedConnection.SaltoInstance saltoInstance, IApiSession apiSession)
        {
            var rawZones = saltoInstance.Connection.ReadAllSaltoEntities<SaltoZoneReadResponse>(new List<(string, string)>(),
                typeof(SaltoDBZone).Name, nameof(SaltoDBZone.ExtZoneID));

            foreach (var rawZone in rawZones.SelectMany(x => x.SaltoDBZoneList))
            {
                var doorList = FindDoorList(saltoInstance, apiSession, rawZone.ExtZoneID);
                ThirdPartyEntityId thirdPartyEntityId;
                if (doorList == null)
                {
                    doorList = new DoorList();
                    doorList.Name = rawZone.Name;
                    thirdPartyEntityId = new ThirdPartyEntityId();
                    thirdPartyEntityId.IntegratedDevice_ID = saltoInstance.Device.ID;
                }
                else
                {
                    thirdPartyEntityId = apiSession.Query<ThirdPartyEntityId>().FirstOrDefault(x => x.Entity_ID == doorList.ID
                                                                 && x.IntegratedDevice_ID == saltoInstance.Device.ID);
                    if (thirdPartyEntityId == null)
                    {
                        thirdPartyEntityId = new ThirdPartyEntityId();
                        thirdPartyEntityId.Entity_ID = doorList.ID;
                        thirdPartyEntityId.IntegratedDevice_ID = saltoInstance.Device.ID;
                    }
                }
                thirdPartyEntityId.ThirdPartyId = rawZone.ExtZoneID;

                foreach (var membership in rawZone.DoorMemberships ?? new List<SaltoDBZoneDoorMembership>())
                {
                    var door = FindDoor(saltoInstance, apiSession, membership.ExtDoorID);
                    if (door == null) continue;
                    if (!doorList.Doors.Any(d => d.ID == door.ID))
                        doorList.Doors.Add(door);
                }

                apiSession.Save(doorList);
                thirdPartyEntityId.Entity_ID = doorList.ID;
                apiSession.Save(thirdPartyEntityId);
                saltoInstance.EntityManager.QueueEntity(typeof(DoorList),
                        doorList.ID, rawZone.ExtZoneID, SaltoEntityType.Zone, doorList.Name);
            }
        }
    }
}
