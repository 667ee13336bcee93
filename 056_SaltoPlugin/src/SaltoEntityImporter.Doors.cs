using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Doors;
using IXLAVO.Integriti.DbObjects.Integrations;

namespace SaltoPlugin
{
    public static partial class SaltoEntityImporter
    {
        /// <summary>
        /// Creates or matches a door on the lock server's controller for each door read from the
        /// lock server, copies the door's settings onto its lock door configuration and unlock
        /// times, then saves the door, saves its external link and records the import (as
        /// ImportGroups does for groups). A new door takes the controller's next free number.
        /// </summary>
        private static void ImportDoors(SaltoPersistedConnection.SaltoInstance saltoInstance, IApiSession apiSession, SaltoController saltoController)
        {
            var rawDoors = saltoInstance.Connection.ReadAllSaltoEntities<SaltoDoorReadResponse>(new List<(string, string)>(),
                typeof(SaltoDBDoor).Name, nameof(SaltoDBDoor.ExtDoorID));

            foreach (var rawDoor in rawDoors.SelectMany(x => x.SaltoDBDoorList))
            {
                var door = FindDoor(saltoInstance, apiSession, rawDoor.ExtDoorID);
                ThirdPartyEntityId thirdPartyEntityId = null;
                if (door == null)
                {
                    var nextNumber = apiSession.Query<Door>().ToList()
                        .Where(d => d.ControllerID == saltoController.ID)
                        .Select(d => d.Number).DefaultIfEmpty(0).Max() + 1;
                    door = new Door(saltoController, nextNumber);
                    door.Name = rawDoor.Name;
                }
                else
                {
                    thirdPartyEntityId = apiSession.Query<ThirdPartyEntityId>().FirstOrDefault(x => x.Entity_ID == door.ID
                                                                 && x.IntegratedDevice_ID == saltoInstance.Device.ID);
                }
                if (thirdPartyEntityId == null)
                {
                    thirdPartyEntityId = new ThirdPartyEntityId();
                    thirdPartyEntityId.IntegratedDevice_ID = saltoInstance.Device.ID;
                }
                thirdPartyEntityId.ThirdPartyId = rawDoor.ExtDoorID;

                var configuration = door.Configuration as SaltoDoorConfiguration;
                if (configuration != null)
                {
                    configuration.OpenMode = rawDoor.OpeningModeEnum;
                    configuration.KeypadCode = rawDoor.KeypadCode;
                    configuration.EnableAntipassback = rawDoor.AntipassbackEnabledBool;
                    configuration.AntipassbackAccessDirection = rawDoor.OutwardAntipassbackEnum;
                    configuration.AutomaticChangesTableID = rawDoor.AutomaticChangesTableID;
                    configuration.SaltoExternalID = rawDoor.ExtDoorID;
                    if (rawDoor.TimedPeriodsTableID > 0)
                        configuration.TimedPeriodsTable = FindTimePeriod(saltoInstance,
                            SaltoEntityType.TimedPeriodTable, apiSession, rawDoor.TimedPeriodsTableID.ToString());
                    configuration.UnlockTimeStandard = rawDoor.OpenTimeSpan;
                    configuration.UnlockTimeHandicapped = rawDoor.OpenTimeADASpan;
                }

                apiSession.Save(door);
                thirdPartyEntityId.Entity_ID = door.ID;
                apiSession.Save(thirdPartyEntityId);
                saltoInstance.EntityManager.QueueEntity(typeof(Door),
                        door.ID, rawDoor.ExtDoorID, SaltoEntityType.Door, door.Name);
            }
        }
    }
}
