/*
 * Applies time-period changes to keyplans in Dormakaba through a DormakabaRequestManager, and
 * keeps the plugin's cached controller maps in step. SyncTimePeriodEntries takes a time period off
 * every keyplan it is cached against, on both the user-profile side and the Time_Pro door side.
 * SyncTimeProfiles pushes each DTO of a time period to the keyplan of its controller and gathers
 * the failures into a warning. ProcessQueuedUpdates drains PendingUpdates and passes each item to
 * ApplyQueuedUpdate, which chooses between add/update and remove. Every path turns a controller id
 * into keyplan info through stateData.ControllerToKeyplanMap, and an unknown controller is logged
 * and skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using Support;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace TorreNo
{
    public partial class DormakabaEntityManager : CustomFieldManager
    {
        /// <summary>
        /// Removes the time period from keyplans, using the two cache maps keyed by time period
        /// EntityID. Failures are logged and noted but do not stop the loop, so every cached
        /// controller is tried.
        /// </summary>
        private EntitySyncResult SyncTimePeriodEntries(PendingEntitySync entityChange,
            DormakabaTimePeriodToSync timePeriodToSync, DormakabaRequestManager dormakabaActivities)
        {
            // Set by any failed or throwing remote call in either loop and turned into the
            // result's Success flag.
            bool errors = false;
            // A time period with no entry here skips straight to the door-side map below.
            if (stateData.TimeProfileToControllerUserMap.TryGetValue(timePeriodToSync.EntityID, out var keyplanToGroups))
            {
                foreach (var keys in keyplanToGroups)
                {
                    // Each key is a controller id that must map to a known keyplan. The first item
                    // of the value tuple is passed as the index of the entry to remove.
                    if (stateData.ControllerToKeyplanMap.TryGetValue(keys.Key, out DormakabaKeyplanInfo keyplanInfo))
                    {
                        try
                        {
                            if (dormakabaActivities.RemoveTimeProfileFromKeyplan(keyplanInfo.Index, keys.Value.Item1))
                            {
                                // Drops the whole cache entry for this time period on the first
                                // success. The loop keeps enumerating the local collection it
                                // already holds, so the remaining controllers are still processed.
                                stateData.TimeProfileToControllerUserMap.Remove(timePeriodToSync.EntityID);
                            }
                            else
                            {
                                logger.WriteToLog(LogLevel.Warn,
                                    $"Unable to update keyplan {timePeriodToSync.EntityName} with new time plan group {keyplanInfo.Name} : {keyplanInfo.Index}");
                                errors = true;
                            }
                        }
                        catch (Exception e)
                        {
                            logger.WriteExceptionToLog(
                                $"Failed to sync Keyplan {timePeriodToSync.EntityName} with group {keyplanInfo.Name} : {keyplanInfo.Index}", e);
                            errors = true;
                        }
                        // Skips the cache clear below, so a failed removal on a known keyplan
                        // leaves the entry cached unless another iteration has removed it.
                        continue;
                    }

                    // if somehow we don't know the keyplan it has been removed, clear the cache (can occur if a keyplan is removed but group is added back afterwards)
                    stateData.TimeProfileToControllerUserMap.Remove(timePeriodToSync.EntityID);
                }
            }

            // Door-side cache for Time_Pro periods, handled the same way as the user-side map but
            // with a second call on success.
            if (stateData.TimeProToControllerDoorMap.TryGetValue(timePeriodToSync.EntityID, out var keyplans))
            {
                foreach (var keys in keyplans)
                {
                    if (stateData.ControllerToKeyplanMap.TryGetValue(keys.Key, out DormakabaKeyplanInfo keyplanInfo))
                    {
                        try
                        {
                            // The cache entry is removed only when both calls succeed.
                            // ClearUserFromDoors runs only after the Time_Pro removal reports
                            // success.
                            if (dormakabaActivities.RemoveTimeProToKeyplan(keyplanInfo.Index, keys.Value.Item1))
                            {
                                if (dormakabaActivities.ClearUserFromDoors(keyplanInfo.Index, keys.Value.Item1))
                                {
                                    stateData.TimeProToControllerDoorMap.Remove(timePeriodToSync.EntityID);
                                }
                                else
                                {
                                    logger.WriteToLog(LogLevel.Warn,
                                        "Unable to update keyplan " + timePeriodToSync.EntityName + " with new time plan group");
                                    errors = true;
                                }
                            }
                            else
                            {
                                logger.WriteToLog(LogLevel.Warn,
                                    $"Keyplan with name {timePeriodToSync.EntityName} was out of sync, it will be updated with the group {keyplanInfo.Name} : {keyplanInfo.Index}");
                                errors = true;
                            }
                        }
                        catch (Exception e)
                        {
                            logger.WriteExceptionToLog(
                                $"Failed to sync Keyplan {timePeriodToSync.EntityName} with group {keyplanInfo.Name} : {keyplanInfo.Index}", e);
                            errors = true;
                        }
                        continue;
                    }

                    // if somehow we don't know the keyplan it has been removed, clear the cache (can occur if a keyplan is removed but group is added back afterwards)
                    stateData.TimeProToControllerDoorMap.Remove(timePeriodToSync.EntityID);
                }
            }

            // Success is true when every call succeeded, and also when neither map holds the id,
            // because then no call is made.
            return new EntitySyncResult()
            {
                Change = entityChange,
                EntityId = entityChange.EntityId,
                Success = !errors,
            };
        }



        /// <summary>
        /// Adds or updates each DTO of the time period on its controller's keyplan. The result
        /// carries a warning that lists every DTO that could not be applied.
        /// </summary>
        private EntitySyncResult SyncTimeProfiles(PendingEntitySync entityChange,
            DormakabaTimePeriodToSync timePeriodToSync, DormakabaRequestManager dormakabaActivities)
        {
            // Collects one message per failed DTO. The list doubles as the failure flag for
            // Success and WarningDetails.
            List<string> exceptionDescriptions = new List<string>();

            // apply the access rights.
            foreach (var portal in timePeriodToSync.DTOs)
            {
                // The type test picks the label used in warnings and, below, the pair of calls to
                // make.
                bool isTimePro = portal is DormakabaTimePro;

                // With no keyplan for the controller nothing can be sent, so the DTO is recorded
                // as a warning and the loop moves on.
                if (!stateData.ControllerToKeyplanMap.TryGetValue(portal.ControllerID, out var keyplanInfo))
                {
                    var warning = "In order to sync time periods to " +
                                  (isTimePro ? "Time_Pro" : "Cliq Meca") +
                                  " diagrams, the keyplan " +
                                  portal.ToString() +
                                  " must first exist in Integriti with the valid type ID set, Click to sync from Dormakaba Physical Site " +
                                  (portal.ControllerName ?? portal.ControllerID.ToString()) +
                                  ".";

                    exceptionDescriptions.Add(warning);
                    logger.WriteToLog(LogLevel.Warn, warning);

                    continue;
                }

                try
                {   
                    bool success = false;

                    // A Time_Pro DTO needs two steps, storing the profile on the keyplan and then
                    // applying it to the keyplan doors. Any other DTO needs one call.
                    if (portal is DormakabaTimePro timePro)
                    {
                        success = dormakabaActivities.AddOrUpdateTimeProToKeyplan(keyplanInfo, timePro);

                        if (success)
                        {
                            // Runs only if the first step succeeded, so a failed store never
                            // touches the doors.
                            success = dormakabaActivities.ApplyTimeProToKeyplanDoors(keyplanInfo, timePro);
                        }
                    }
                    else
                    {
                        success = dormakabaActivities.AddOrUpdateTimeProfileToKeyplan(keyplanInfo, portal);
                    }

                    // A false return, unlike an exception, is logged at warning level without
                    // exception details.
                    if (!success)
                    {
                        var warning =
                            $"Unable to update diagram with time profile {(isTimePro ? "Time_Pro" : "Cliq Meca")} {portal.ToString()} : {keyplanInfo.Name} : {keyplanInfo.Index}";

                        exceptionDescriptions.Add(warning);

                        logger.WriteToLog(LogLevel.Warn, warning);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged with its own stack while the description list only
                    // gets the formatted text.
                    string warning = string.Format(
                        "Failed to update diagram with time profile {0} {1}: {2} : {3}",
                        isTimePro ? "Time_Pro" : "Cliq Meca",
                        portal.ToString(), keyplanInfo.Name, keyplanInfo.Index);

                    exceptionDescriptions.Add(@"" + warning + ".");
                    logger.WriteExceptionToLog(warning, ex);
                }
            }

            // Example: with three DTOs of which one has no known keyplan, one message is
            // collected, so Success is false while the other two DTOs were still applied.
            EntitySyncResult result = new EntitySyncResult()
            {
                Change = entityChange,

                Success = !exceptionDescriptions.Any(),
                EntityId = entityChange.EntityId,
                ThirdPartyId = entityChange.EntityId.ToString(),
            };

            // The description always names the first DTO, even when the failures came from later
            // ones. Details joins all messages with the LineBreak tag, so two failures give two
            // lines.
            if (exceptionDescriptions.Any())
            {
                result.WarningDetails = new EntitySyncWarning()
                {
                    Description = "The time period '" + timePeriodToSync.DTOs.First().ToString() +
                                  "' is no longer valid in Dormakaba Physical Site.",

                    Details = string.Join("<LineBreak />", exceptionDescriptions),
                    Type = ErrorType.ApplicationConfigurationError
                };
            }

            return result;
        }

        /// <summary>
        /// Drains the queued time-period changes and returns one result per change whose controller
        /// resolves to a known keyplan.
        /// </summary>
        private List<EntitySyncResult> ProcessQueuedUpdates(DormakabaRequestManager dormakabaManager)
        {
            List<EntitySyncResult> resultList = new List<EntitySyncResult>();

            // An empty queue gives an empty list, not null.
            if (!PendingUpdates.Any())
            {
                return resultList;
            }

            // The snapshot is taken and the queue cleared before any remote call. Items queued
            // during processing wait for the next call, and failed items are not put back.
            var deleteChanges = PendingUpdates.ToList();
            PendingUpdates.Clear();


            foreach (var deleteChange in deleteChanges)
            {
                // Builds a minimal change record so the result can report whether the item was a
                // removal and why.
                EntityChange keyplanEntityChange = EntityChange.Create(null);
                keyplanEntityChange.RemoveFromThirdPartySystem = deleteChange.DeleteReason != 0;
                keyplanEntityChange.DeleteReason = deleteChange.DeleteReason;

                // EntityId comes from the queued TimePeriodID, not from a pending sync.
                EntitySyncResult deleteResult = new EntitySyncResult()
                {
                    Change = PendingEntitySync.Create(keyplanEntityChange, null),
                    EntityId = deleteChange.TimePeriodID,
                };

                DormakabaKeyplanInfo info;
                // An unknown controller is logged and skipped with no result added, so the
                // returned list can be shorter than the queue.
                if (!stateData.ControllerToKeyplanMap.TryGetValue(deleteChange.ControllerID, out info))
                {
                    logger.WriteToLog(LogLevel.Warn, "Unable to delete diagram " + deleteChange.toSync.ControllerName +
                                              " as it is not known by the plugin : " + deleteChange.toSync.ToString());

                    continue;
                }

                // Any exception is caught inside ApplyQueuedUpdate and comes back as false, so one
                // bad item does not stop the rest.
                bool success = ApplyQueuedUpdate(dormakabaManager, deleteChange, info);
                deleteResult.Success = success;
                if (!success)
                {
                    logger.WriteToLog(LogLevel.Warn, string.Format("Failed to delete Keyplan {0}", deleteChange.TimePeriodID));
                }

                resultList.Add(deleteResult);
            }

            return resultList;
        }

        /// <summary>
        /// Picks one remote call from two flags: IsTimePro selects the Time_Pro or the profile
        /// calls, and DeleteReason None means add or update while any other value means remove by
        /// Index.
        /// </summary>
        private bool ApplyQueuedUpdate(DormakabaRequestManager dormakabaManager,
            QueuedTimePeriodUpdate dormakabaTimePeriodChange, DormakabaKeyplanInfo info)
        {
            try
            {
                // For Time_Pro only the keyplan entry is added, with no door application, unlike
                // SyncTimeProfiles.
                if (dormakabaTimePeriodChange.IsTimePro)
                {
                    if (dormakabaTimePeriodChange.DeleteReason ==
                        EntityChangeDeleteType.None)
                    {
                        return dormakabaManager.AddOrUpdateTimeProToKeyplan(info, dormakabaTimePeriodChange.toSync as DormakabaTimePro);
                    }
                    else
                    {
                        // The removal is addressed by keyplan index and the queued item's Index,
                        // so toSync is not used here.
                        return dormakabaManager.RemoveTimeProToKeyplan(info.Index,
                            dormakabaTimePeriodChange.Index);
                    }
                }

                // Reached only for non-Time_Pro items, because each Time_Pro branch returns.
                if (dormakabaTimePeriodChange.DeleteReason == EntityChangeDeleteType.None)
                {
                    return dormakabaManager.AddOrUpdateTimeProfileToKeyplan(info, dormakabaTimePeriodChange.toSync);
                }
                else
                {
                    return dormakabaManager.RemoveTimeProfileFromKeyplan(info.Index, dormakabaTimePeriodChange.Index);
                }
            }
            catch (Exception e)
            {
                logger.WriteExceptionToLog(string.Format("Failed to {0} Keyplan {1} {2} : {3} with group {4} : {5}",
                    dormakabaTimePeriodChange.DeleteReason == EntityChangeDeleteType.None ? "sync" : "delete",
                    dormakabaTimePeriodChange.IsTimePro ? "Cliq Meca" : "Time_Pro",
                    dormakabaTimePeriodChange.toSync.ToString(),
                    dormakabaTimePeriodChange.TimePeriodID,
                    info.Name,
                    info.Index), e);
                // A thrown call is reported as failure so the caller can mark the result
                // unsuccessful.
                return false;
            }
        }
    }
}
