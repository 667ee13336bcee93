using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Util;
using IXLAVO.Util.Flatbuffers;
using IXLAVO.Util.Flatbuffers.Renrara.Enum;
using IXLAVO.Util.Flatbuffers.Renrara.Schema;
using Support;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;

using System.Linq;
using System.Net.NetworkInformation;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace TorreNo
{
    public partial class DormakabaEntityManager : CustomFieldManager
    {
        #region Helpers

        #region Badges

        /// <summary>
        /// Picks a key-plan offset for the controller from the shared index pool, in the range 1 to
        /// 15.
        /// </summary>
        private int AllocateKeyPlanId(ControllerBase controller)
        {
            //No Badges Available, continue...
            if (!stateData.TimeProfileToControllerUserMap.Any())
            {
                // With an empty pool nothing is taken yet, so the first slot is 1 without
                // scanning.
                return 1;
            }

            // Slots are counted per controller across every group in the key-plan pool, so two
            // groups on different controllers can share an index.
            int? offset = FindFreeSlot(controller.ID, stateData.TimeProfileToControllerUserMap);
            if (offset != null)
            {
                return offset.Value;
            }
            else
            {
                // Every offset from 1 to 15 is taken on this controller; the caller gets an
                // exception, not a reused slot.
                throw new Exception("No reference offset available for controller: " + controller.ToString() + ". Please Re-Sync entities");
            }
        }
        /// <summary>
        /// Picks an access-group offset from the badge pool, in the range 1 to 127 because the
        /// bound passed is 128.
        /// </summary>
        private int AllocateAccessGroupId(ControllerBase controller)
        {
            //No Badges Available, continue...
            if (!stateData.TimeProToControllerDoorMap.Any())
            {
                // With an empty pool nothing is taken yet, so the first slot is 1 without
                // scanning.
                return 1;
            }

            int? offset = FindFreeSlot(controller.ID, stateData.TimeProToControllerDoorMap, 128);
            if (offset != null)
            {
                return offset.Value;
            }
            else
            {
                throw new Exception("No badge group offset available for controller: " + controller.ToString());
            }
        }

        /// <summary>
        /// Gets the lowest index that is not yet used for a given controller in the given pool.
        /// </summary>
        /// <param name="controllerButton">The controller Id that's being assigned to</param>
        /// <param name="pool">The shared pool of used indices</param>
        /// <param name="max">The upper bound (exclusive) of the indices</param>
        /// <returns>The free index, or null if none is left</returns>
        private int? FindFreeSlot(int controllerButton, IXLAVO.Integration.Util.XmlDictionary<long, IXLAVO.Integration.Util.XmlDictionary<int, (int index, HashSet<long> badgeIds)>> pool, int max = 16)
        {
            // Each pool entry maps a controller id to the slot it holds, so only the entry for the
            // given controller counts as used.
            var groupSets = pool.Select(p => p.Value);

            HashSet<int> indices = new HashSet<int>();
            foreach (var grp in groupSets)
            {
                if (grp.TryGetValue(controllerButton, out var value))
                {
                    indices.Add(value.index);
                }
            }


            // Index 0 is never handed out; with the default max of 16, the slots are 1 to 15.
            for (int i = 1; i < max; i++)
            {
                if (!indices.Contains(i))
                {
                    // The lowest gap wins: with 1, 2 and 4 used, this returns 3.
                    return i;
                }
            }

            return null;
        }
        #endregion

        #region TimePeriod
        public DormakabaTimeProFunction GetProFunctionFromTimePeriod(TimePeriod period)
        {
            // Only a missing value falls back to Standard below; any other value goes through the
            // custom field parser.
            object? val = period.CustomFieldAccessor.GetValue("Pro Function");


            // If one hasn't been programmed, it should be `Standard`
            if (val == null) return DormakabaTimeProFunction.Standard;


            // A stored value is a string that is parsed against the TimePeriod custom field
            // definition and cast to the enum.
            return (DormakabaTimeProFunction)GetComboBoxValue("Pro Function", (string)val, typeof(TimePeriod));
        }
        #endregion

        #region Doors

        private void MarkDoorChanged(Door door, IApiSession session)
        {
            // Doors with no stored state get a new closed state, so the save below always has a
            // record to enable.
            DoorState? doorState = door.State;
            if (doorState == null)
            {
                doorState = new DoorState(door.ID);
                doorState.State = DoorState.DState.Locked;
            }

            doorState.Licensed = true;
            session.Save(doorState);
            // The door id is queued after its state is saved and enabled.
            changedDoorIds.Add(door.ID);
        }

        #endregion
        #endregion

        #region Pending Changes

        /// <summary>
        /// The method that the GUI Client uses to sync changes, This method handled all the pending changes made in the Renrara GUI
        /// plugin. 
        /// </summary>
        /// <param name="changes">The pending changes to sync for the panel. Represent changes made in the GUI that haven't been
        /// pushed to the physical device.</param>
        /// <returns>The synced change or a warning (Callee decides)</returns>
        public IEnumerable<EntitySyncResult> SyncEntityChanges(IEnumerable<PendingEntitySync> changes)
        {
            DormakabaRequestManager? connection = DormakabaConnectionManager.GetOrCreateRequestManager(m_deviceInfo);

            Dictionary<EntityType, List<PendingEntitySync>> types = new Dictionary<EntityType, List<PendingEntitySync>>
            {
                { EntityType.Card, new List<PendingEntitySync>() },
                { EntityType.Door, new List<PendingEntitySync>() },
                { EntityType.User, new List<PendingEntitySync>()},
                { EntityType.TimePeriod, new List<PendingEntitySync>()}
            };

            foreach (var c in changes)
            {
                // Changes that are not DormakabaEntityToSync, or that are of another type such as
                // RenraraCard, fall into no case and are neither synced nor reported in the
                // results.
                switch ((c.ToSync as DormakabaEntityToSync)?.Type)
                {
                    case EntityType.Door:
                        types[EntityType.Door].Add(c);
                        break;
                    case EntityType.TimePeriod:
                        types[EntityType.TimePeriod].Add(c);
                        break;
                    case EntityType.User:
                        types[EntityType.User].Add(c);
                        break;
                }
            }

            var results = new List<EntitySyncResult>();


            //Ensure all commands are executed
            connection.UpdateConfiguration();
            // The earlier cached changes are sent, then the cache is cleared and the link dropped,
            // so this sync starts from a fresh state on a new link (the dropped one is disposed).
            connection.ClearCache();
            connection.Disconnect();
            connection = DormakabaConnectionManager.GetOrCreateRequestManager(m_deviceInfo);


            //Sync based order of important
            RefreshKeyPlans(connection);
            results.AddRange(ProcessQueuedUpdates(connection));

            //Save the TimeZones first, then doors, then Identities
            connection.UpdateConfiguration();
            // Time zones come first because doors and identities refer to them; changing this
            // order can make the panel reject a reference.
            results.AddRange(SyncChanges(types[EntityType.TimePeriod], connection));
            results.AddRange(SyncChanges(types[EntityType.Door], connection));
            results.AddRange(SyncChanges(types[EntityType.User], connection));

            // Empty key plans are only removed after all entities are synced, once no new entity
            // can still refer to them.
            RemoveEmptyKeyplans(connection);
            ProcessRequestSafely(connection);
            RaiseSyncCompleted();
            return results;
        }

        private void RaiseSyncCompleted()
        {
            PersistStateData?.Invoke(this, null);
        }

        private void RefreshKeyPlans(DormakabaRequestManager connection)
        {
            // A copy is taken and the shared collection cleared, so each pending plan is written
            // once per sync.
            var keyplans = keyPlans.ToList();
            keyPlans.Clear();


            foreach (var keyplan in keyplans)
            {
                var plan = keyplan.Value;
                // A plan seen before keeps its cached panel id; only a new plan is given a free
                // slot.
                if (stateData.ControllerToKeyplanMap.TryGetValue(keyplan.Key, out var info))
                {
                    //Cache Data
                    plan.Index = info.Index;
                }
                else
                {
                    //Default
                    plan.Index = FindFreeKeyplanSlot();
                }

                //Sanity Check
                if (!connection.CheckKeyplanExists(plan.Index.ToString()))
                {
                    if (!connection.WriteKeyplan(new List<DormakabaKeyPlan>() { plan }))
                    {
                        logger.WriteToLog(LogLevel.Error, "Unable to save keyplan (id=" + plan.Index + ")");
                    }
                }
                else if (!connection.UpdateKeyplan(new List<DormakabaKeyPlan>() { plan }))
                {
                    logger.WriteToLog(LogLevel.Error, "Unable to save keyplan (id=" + plan.Index + ")");
                }

                // The local cache is written even when the save or update failed, so the next sync
                // reuses the same id.
                stateData.ControllerToKeyplanMap[keyplan.Key] = new DormakabaKeyplanInfo()
                {
                    Name = plan.Name,

                    Index = plan.Index,
                    TimeZone = plan.TimeZone
                };
            }

        }

        public IEnumerable<EntitySyncResult> SyncChanges(IEnumerable<PendingEntitySync> changes, DormakabaRequestManager connection)
        {


            //Attempt to update the panel
            var results = new List<EntitySyncResult>();
            foreach (var change in changes)
            {
                // Entries with null ToSync, or a ToSync that is not DormakabaEntityToSync, are
                // skipped and get no result.
                if (change.ToSync != null)
                {
                    if (change.ToSync is DormakabaEntityToSync toSync2)
                    {
                        switch (change.ToSync)
                        {
                            default:
                                EntitySyncResult result;
                                //We don't want an exception to cause the whole thread to crash
                                try
                                {
                                    // An exception here produces a failed result marked ambiguous,
                                    // so the remaining changes are still processed.
                                    result = DispatchEntitySync(change, toSync2, connection);
                                }
                                catch (Exception ex)
                                {
                                    result = new EntitySyncResult
                                    {
                                        EntityId = toSync2.EntityID,
                                        Success = false,
                                        Change = change,
                                        WarningDetails = new EntitySyncWarning()
                                        {
                                            Description = "Synchronisation Indeterminate, please re-synchronise and check expected outputs",
                                            Details = string.Format("Entity Id: {0}; Exception: {1}", toSync2.EntityID, ex.Message),
                                            Type = ErrorType.INTEGRITY_AMBIGUOUS
                                        }
                                    };

                                    // Without a name, the cached entity text is used, and then a
                                    // fallback built from the id.
                                    string name = !string.IsNullOrWhiteSpace(toSync2.EntityName) ? toSync2.EntityName : (m_api.GetObject<Entity>(change.EntityId)?.ToString() ?? $"Unknown TimeZone {toSync2.EntityID}");
                                    logger.WriteExceptionToLog($"Failed to sync change: {name}", ex);
                                }


                                //If this was successful then let the integration technical manager (IntegritiDatabase) know so it can
                                //assign the new third party id that the panel gave to the entity
                                if (result.Success)
                                {
                                    PublishThirdPartyUpdate(result, toSync2);
                                }

                                results.Add(result);
                                break;
                        }
                    }
                }
            }
            return results;
        }

        private void PublishThirdPartyUpdate(EntitySyncResult result, DormakabaEntityToSync change)
        {
            // Only identities and doors report external ids; time zones end here.
            if (change.Type != EntityType.User && change.Type != EntityType.Door)
                return;

            // With UpdateIntegriti set, the id comes from the pending change rather than the panel
            // result, and it is flagged as a user id.
            if (change.UpdateIntegriti)
            {
                var tpArgs = new DormakabaThirdPartyIDUpdate();
                tpArgs.IsUserId = true;
                tpArgs.ThirdPartyID = result.Change.ThirdPartyId;
                tpArgs.EntityType = change.Type;

                ThirdPartyIDUpdated?.Invoke(this, tpArgs);
            }
            else
            {
                //Notify the technical manager (probably IntegritiDatabase) of the result
                var args = new DormakabaThirdPartyIDUpdate();
                args.FriendlyName = change.EntityName;
                args.EntityID = result.EntityId;
                args.ThirdPartyID = result.ThirdPartyId;
                args.EntityType = change.Type;

                if (change.Type == EntityType.Door)
                {
                    // For a door, the controller and the in and out ports are added so the
                    // receiver can place the id.
                    DormakabaDoorToSync? doorToSync = change as DormakabaDoorToSync;
                    if (doorToSync != null)
                    {
                        args.ControllerId = doorToSync.ControllerID;
                        args.ReaderId = doorToSync.PortOutId;
                        args.DoorId = doorToSync.PortInId;
                    }
                }

                ThirdPartyIDUpdated?.Invoke(this, (args));
            }
        }

        
        #endregion
    }
}
