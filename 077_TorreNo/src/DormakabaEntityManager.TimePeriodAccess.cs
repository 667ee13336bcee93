using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using TorreNo.DormakabaDLLWrapper;
using TorreNo.Util;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Doors;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.Common;

namespace TorreNo
{
    public partial class DormakabaEntityManager : CustomFieldManager
    {
        #region Private Methods

        #region TimePeriodLookup

        /// <summary>
        /// Handles tasks to take place whenever a door's time period is changed
        /// </summary>
        /// <param name="entitySyncData">Entity being synchronised</param>
        /// <param name="change">Change event</param>
        private void HandleDoorTimePeriodChange(DormakabaEntityToSync entitySyncData, EntityChange change)
        {
            // A door with no recorded time period is treated as 0, which means "none", so nothing
            // is removed from the old mapping.
            long previousTPID;
            if (!stateData.DoorToTimePeriodMap.TryGetValue(change.EntityId, out previousTPID))
                previousTPID = 0;

            // The controller part of the door's entity ID is its controller key in the
            // time-period map, the same ControllerID that RegisterDoorTimePeriod stored for the
            // door.
            ushort controllerID = NaturalKey.GetPartitionOrControllerID(change.EntityId);
            if (change.DeleteReason == EntityChangeDeleteType.None)
            {
                //Get door data
                Door door = change.DBObject as Door;
                DormakabaDoorConfiguration doorData = door.Configuration as DormakabaDoorConfiguration;

                // The door has changed time periods, so we will remove its entry from the old time period
                if (previousTPID != 0 && previousTPID != (doorData.TimeProProfile?.ID ?? 0))
                {
                    (int putDormakabaID, HashSet<long> doorsUsingTP) = stateData.TimeProToControllerDoorMap[previousTPID][controllerID];

                    // When the last door leaves, the controller entry is dropped and a removal is
                    // queued with the stored Dormakaba ID, so the profile is only removed from the
                    // lock controller once no door on it still uses it.
                    doorsUsingTP.Remove(change.EntityId);

                    // If the new set is empty - tell the put device
                    if (!doorsUsingTP.Any())
                    {
                        stateData.TimeProToControllerDoorMap[previousTPID].Remove(controllerID);
                        var removeUpdate = new QueuedTimePeriodUpdate 
                        {
                            Index = putDormakabaID,
                            TimePeriodID = previousTPID,
                            ControllerID = controllerID,
                            DeleteReason = EntityChangeDeleteType.RemovedReference,
                            IsTimePro = true
                        };
                        PendingUpdates.Add(removeUpdate);
                    }
                }
                // If there is a new time period, register the door against it
                if (doorData.TimeProProfile != null)
                {
                    RegisterDoorTimePeriod(door, doorData);
                }

                // This records the time period the door now has, or 0 if it has none, so the next
                // change can tell whether it moved.
                stateData.DoorToTimePeriodMap[door.ID] = doorData.TimeProProfile?.ID ?? 0;
            }
            else 
            {
                // We need to clear the old entities from memory
                if (previousTPID != 0)
                {
                    (int putDormakabaID, HashSet<long> doorsUsingTP) = stateData.TimeProToControllerDoorMap[previousTPID][controllerID];

                    doorsUsingTP.Remove(change.EntityId);

                    // If the new set is empty - tell the put device
                    if (!doorsUsingTP.Any())
                    {
                        stateData.TimeProToControllerDoorMap[previousTPID].Remove(controllerID);
                        var removeUpdate = new QueuedTimePeriodUpdate 
                        {
                            Index = putDormakabaID,
                            TimePeriodID = previousTPID,
                            ControllerID = controllerID,
                            DeleteReason = EntityChangeDeleteType.RemovedReference,
                            IsTimePro = true
                        };
                        PendingUpdates.Add(removeUpdate);
                        
                    }
                }
                // The door is deleted, so it stops being tracked; a later change for the same ID
                // starts again from "no previous time period".
                stateData.DoorToTimePeriodMap.Remove(change.EntityId); // Remove time period entry
            }
        }

        /// <summary>
        /// Register a door against the time period of its configuration
        /// </summary>
        /// <param name="door">The door to register</param>
        /// <param name="doorData">The door's configuration</param>
        private void RegisterDoorTimePeriod(Door door, DormakabaDoorConfiguration doorData)
        {
            // Doors are tracked in TimePeriodsToControllersAndDoors, while users are tracked
            // separately in TimePeriodsToPuts; the two maps are never mixed.
            if (!stateData.TimeProToControllerDoorMap.TryGetValue(doorData.TimeProProfile.ID, out IXLAVO.Integration.Util.XmlDictionary<int, (int, HashSet<long>)> timePeriodMap))
            {
                timePeriodMap = new();
                stateData.TimeProToControllerDoorMap[doorData.TimeProProfile.ID] = timePeriodMap;
            }

            // The first door on a controller for this time period allocates an access group ID and
            // queues the profile to be added; later doors on the same controller only join the
            // set.
            if (!timePeriodMap.TryGetValue(door.ControllerID, out (int, HashSet<long>) controllerMap))
            {
                int accessGroupId = AllocateAccessGroupId(door.Controller);
                controllerMap = new(accessGroupId, []);
                timePeriodMap[door.ControllerID] = controllerMap;

                PendingUpdates.Add(new() 
                { 
                    TimePeriodID = doorData.TimeProProfile.ID, 
                    ControllerID = door.ControllerID,
                    IsTimePro = true,
                    // A time pro entry: the queue sends it as a DormakabaTimePro.
                    toSync = new DormakabaTimePro(doorData.TimeProProfile)
                    {
                        ControllerID = door.ControllerID,
                        ControllerName = door.Controller.Name,
                        Function = GetProFunctionFromTimePeriod(doorData.TimeProProfile).ToString(),
                        Index = accessGroupId
                    }
                });
            }
            if (!controllerMap.Item2.Contains(door.ID))
            {
                controllerMap.Item2.Add(door.ID);
            }
        }
        #endregion

        /// <summary>
        /// Compares the user's previous controller-to-time-period map with the current one, queues
        /// additions and removals, and then stores the current map as the new baseline.
        /// </summary>
        private void SyncUserTimeProfiles(DormakabaUserToSync entitySyncData, UserChange change, IXLAVO.Integration.Util.XmlDictionary<int, List<long>> currentControllers, IApiSession session)
        {
            // Get the user's previous controllers
            if (!stateData.UserToTimePeriodMap.TryGetValue(change.EntityId, out IXLAVO.Integration.Util.XmlDictionary<int, List<long>> oldControllers))
            {
                // Handle case when user is not in the Put device
                oldControllers = new();
            }

            // Controllers that have dropped out of the user's map entirely lose every time period
            // the user had on them.
            IEnumerable<int> removedControllers = oldControllers == null ? new List<int>() : oldControllers.Keys.Except(currentControllers.Keys);
            foreach (int diff in removedControllers)
            {
                foreach (long controller in oldControllers[diff])
                {
                    RemoveTimeProfile(controller, change.EntityId, diff);
                }
            }

            foreach (var kv in currentControllers)
            {
                (List<long> add, List<long> remove) = oldControllers.TryGetValue(kv.Key, out List<long> oldList) ? (kv.Value.Except(oldList).ToList(), oldList.Except(kv.Value).ToList()) : (kv.Value, []);

                foreach (long timePeriodID in add)
                {
                    // A time period that cannot be loaded aborts the sync before the new map is
                    // stored, so stateData.UserToTimePeriodMap keeps the old map.
                    TimePeriod timePeriod = session.GetObject<TimePeriod>(timePeriodID) ?? throw new Exception($"Timeperiod {timePeriodID} from userChange {entitySyncData.EntityID}");
                    var controllerObj = session.GetObject<ControllerBase>(kv.Key);
                    AddUserToTimePeriod(timePeriod, entitySyncData.EntityID, controllerObj);
                }

                foreach (long timePeriodID in remove)
                {
                    RemoveTimeProfile(timePeriodID, entitySyncData.EntityID, kv.Key);
                }
            }
            // This is stored last, so the recorded map only changes after every add and remove
            // step has completed.
            stateData.UserToTimePeriodMap[change.EntityId] = currentControllers;
        }

        /// <summary>
        /// Remove all time period assignments of a user from every controller
        /// </summary>
        /// <param name="userID">The ID of the user to remove</param>
        private void RemoveEntityAccess(long userID)
        {
            // A user with no recorded controllers was never registered, so there is nothing to
            // remove.
            if (!stateData.UserToTimePeriodMap.TryGetValue(userID, out IXLAVO.Integration.Util.XmlDictionary<int, List<long>> userToPut))
            {
                return; // Nothing to remove, if the user has no controllers
            }

            foreach (var kv1 in userToPut)
            {
                foreach (long timePeriodId in kv1.Value)
                {
                    RemoveTimeProfile(timePeriodId, userID, kv1.Key);
                }
            }

            stateData.UserToTimePeriodMap.Remove(userID);
        }

        /// <summary>
        /// Add a user to a time period on a controller
        /// </summary>
        /// <param name="timePeriod">Timeperiod to add</param>
        /// <param name="userID">UserID</param>
        /// <param name="controller">Controller the time period is used on</param>
        private void AddUserToTimePeriod(TimePeriod timePeriod, long userID, ControllerBase controller)
        {
            if (!stateData.TimeProfileToControllerUserMap.TryGetValue(timePeriod.ID, out IXLAVO.Integration.Util.XmlDictionary<int, (int, HashSet<long>)> timePeriodMap))
            {
                timePeriodMap = new();
                stateData.TimeProfileToControllerUserMap[timePeriod.ID] = timePeriodMap;
            }

            // The first user on a controller for this time period allocates a key plan ID and
            // queues the profile to be added; the queued entry leaves Applied unset, unlike the
            // door path.
            if (!timePeriodMap.TryGetValue(controller.ID, out (int, HashSet<long>) controllerMap))
            {
                int keyPlanId = AllocateKeyPlanId(controller);
                controllerMap = new(keyPlanId, []);
                timePeriodMap[controller.ID] = controllerMap;
                PendingUpdates.Add(new QueuedTimePeriodUpdate 
                { 
                    TimePeriodID = timePeriod.ID, 
                    ControllerID = controller.ID,
                    toSync = new DormakabaTimeProfile(timePeriod)
                    {
                        ControllerID = controller.ID,
                        ControllerName = controller.Name,
                        Index = keyPlanId
                    }
                });
            }
            // The HashSet already ignores duplicates, so repeated adds leave a single entry.
            if (!controllerMap.Item2.Contains(userID))
            {
                controllerMap.Item2.Add(userID);
            }
        }

        /// <summary>
        /// Remove a timeprofile pairing to a controller, user etc.
        /// </summary>
        /// <param name="timePeriodID">Timeperiod to remove</param>
        /// <param name="userID">UserID</param>
        /// <param name="controllerID">Controller both, door and put-device are ok to remove</param>
        public void RemoveTimeProfile(long timePeriodID, long userID, int controllerID)
        {
            // Only the user map, TimePeriodsToPuts, is looked up here; an unknown time period or
            // controller is ignored without queuing anything.
            if (!stateData.TimeProfileToControllerUserMap.TryGetValue(timePeriodID, out IXLAVO.Integration.Util.XmlDictionary<int, (int, HashSet<long>)> timePeriodMap))
            {
                return;
            }

            if (!timePeriodMap.TryGetValue(controllerID, out (int, HashSet<long>) controllerMap))
            {
                return;
            }

            if (controllerMap.Item2.Contains(userID))
            {
                controllerMap.Item2.Remove(userID);
            }
            // The profile stays on the controller while any user in the set still uses it.
            if (controllerMap.Item2.Any())
            {
                return;
            }

            // The removal carries the Dormakaba ID that was allocated when the pairing was
            // created, so the lock controller can identify which profile to drop.
            PendingUpdates.Add(new()
            {
                Index = controllerMap.Item1,
                TimePeriodID = timePeriodID,
                ControllerID = controllerID,
                DeleteReason = EntityChangeDeleteType.RemovedReference
            });

            // The controller entry is removed after queuing, so a later add for the same pair
            // allocates a fresh ID and queues a new profile. An empty time-period map is left in
            // place.
            timePeriodMap.Remove(controllerID);
        }
        #endregion
    }
}
