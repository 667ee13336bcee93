/*
 * Routes pending door, time-period and user changes to their sync routines, and creates, moves and
 * deletes doors through the Dormakaba request manager. Door work relies on shared state:
 * stateData.ControllerToKeyplanMap must already hold a keyplan for the door's controller, and
 * stateData.DoorToSyncedGatewayNameMap records the gateway each door was last mapped to, so a
 * later update can detach it. The door routines return an EntitySyncResult holding the change, the
 * entity id, success and any warning. A missing keyplan raises an exception instead.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using Support;
using System;
using System.Collections.Generic;
using System.Linq;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace TorreNo {
    public partial class DormakabaEntityManager : CustomFieldManager {
        #region Private Methods

        /// <summary>
        /// Picks the handler by entity type and the Delete flag. For time periods, a delete goes to
        /// SyncTimePeriodEntries and anything else goes to SyncTimeProfiles. Any other type gives a
        /// failed result with an UnsupportedEntityType warning rather than an exception.
        /// </summary>
        private EntitySyncResult DispatchEntitySync(
            PendingEntitySync changeBase,
            DormakabaEntityToSync entity,
            DormakabaRequestManager requestManager) {
            switch (entity.Type) {
                case EntityType.Door:
                    if (entity.Delete) {
                        return DeleteDoor(changeBase, entity as DormakabaDoorToSync, requestManager);
                    } else {
                        return UpdateDoor(changeBase, entity as DormakabaDoorToSync, requestManager);
                    }
                case EntityType.TimePeriod:
                    if (entity.Delete) {
                        return SyncTimePeriodEntries(changeBase, entity as DormakabaTimePeriodToSync, requestManager);
                    } else {
                        return SyncTimeProfiles(changeBase, entity as DormakabaTimePeriodToSync, requestManager);
                    }
                case EntityType.User:
                    if (entity.Delete) {
                        return DeleteUser(changeBase, entity as DormakabaUserToSync, requestManager);
                    } else {
                        return SyncUser(changeBase, entity as DormakabaUserToSync, requestManager);
                    }
                default:
                    return new EntitySyncResult {
                        Change = changeBase,
                        EntityId = entity.EntityID,
                        Success = false,
                        WarningDetails = new EntitySyncWarning {
                            Description = "Trying to add unsupported entity type: " +
                                          IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(entity.Type),
                            Type = ErrorType.UnsupportedEntityType
                        }
                    };
            }
        }

        /// <summary>
        /// Exceptions from CheckConfiguredSettings are logged and swallowed, so the caller carries
        /// on.
        /// </summary>
        private void ProcessRequestSafely(
            DormakabaRequestManager requestManager) {
            try {
                requestManager.CheckConfiguredSettings();
            } catch (Exception err) {
                logger.WriteExceptionToLog("Couldn't sync timePeriodRef: ", err);
            }
        }

        private EntitySyncResult UpdateDoor(
            PendingEntitySync change,
            DormakabaDoorToSync entity,
            DormakabaRequestManager requestManager) {
            // Get the keyplan info from the hashset
            if (!stateData.ControllerToKeyplanMap.TryGetValue(
                entity.ControllerID,
                out DormakabaKeyplanInfo keyplanInfo)) {

                // Thrown before any local or remote state is changed, so nothing needs undoing.
                throw new Exception(
                    "Error updating door: couldn't find keyplan reference stored for " +
                    entity.DTO.LogicalName);
            }

            // Add the door to the correct DormakabaKeyplanInfo in our data
            if (!keyplanInfo.ReferencedDoors.Contains(change.EntityId)) {
                bool addDoorSuccess = keyplanInfo.ReferencedDoors.Add(change.EntityId);
            }

            // With keyplan index 3, Keyplan becomes "Keyplan 3" and KeyplanIndex becomes "3".
            entity.DTO.Keyplan = string.Format("Keyplan {0}", keyplanInfo.Index);
            entity.DTO.KeyplanIndex = keyplanInfo.Index.ToString();

            // Computed once and used twice: to decide whether the old gateway must be detached,
            // and whether a new one is mapped.
            bool hasGateway = entity.DTO.Gateway != null;

            // Remove the door from the gateway it was assigned to before
            if (stateData.DoorToSyncedGatewayNameMap.TryGetValue(
                change.EntityId,
                out string previousGatewayKey)) {

                // If the stored key is not in KnownGateways, nothing is detached and the old
                // mapping entry stays.
                if (systemData.KnownGateways.TryGetValue(
                    previousGatewayKey,
                    out DormakabaGatewayInfo previousGateway)) {

                    // The door is detached only if it now has no gateway or its gateway index
                    // changed. If removal fails, only a warning is logged and the mapping is kept,
                    // so a later update finds the old gateway again.
                    if (!hasGateway || entity.DTO.Gateway.Index != previousGateway.Index) {
                        if (!requestManager.RemoveDoorFromGateway(previousGateway.Index, entity.DTO.RealGUID)) {
                            logger.WriteToLog(
                                LogLevel.Warning,
                                "Couldn't remove door " + entity.EntityName +
                                " from gateway " + previousGatewayKey);
                        } else {
                            bool removeGatewaySuccess =
                                stateData.DoorToSyncedGatewayNameMap.Remove(change.EntityId);
                        }
                    }
                }
            }

            EntitySyncResult syncResult = new EntitySyncResult {
                Change = change,
                EntityId = entity.EntityID
            };

            // Looks up the same keyplan as keyplanInfo. On failure it returns before any gateway
            // mapping, leaving ThirdPartyId unset.
            if (!requestManager.AddDoor(entity.DTO, stateData.ControllerToKeyplanMap[entity.ControllerID])) {
                syncResult.Success = false;

                syncResult.WarningDetails = new EntitySyncWarning {
                    Description = "Failed to create door in Dormakaba's system",
                    Details = "Couldn't sync door",
                    Type = ErrorType.SyncFailed
                };
                return syncResult;
            }

            // DeleteDoor later turns change.ThirdPartyId back into a Guid, so it must stay the
            // door's RealGUID text.
            syncResult.ThirdPartyId = entity.DTO.RealGUID.ToString();

            try {
                if (hasGateway) {
                    // The stored value has the form "Name (IPAddress)", the same key shape the
                    // next update looks up in KnownGateways.
                    if (!requestManager.AddDoorToGateway(entity.DTO)) {
                        throw new Exception(
                            "Couldn't map door " + entity.EntityName +
                            " with gateway " + entity.DTO.Gateway.Name);
                    }

                    // Update the mapping
                    stateData.DoorToSyncedGatewayNameMap[change.EntityId] =
                        entity.DTO.Gateway.Name + " (" + entity.DTO.Gateway.IPAddress + ")";
                }
            } catch (Exception mapEx) {
                // A mapping failure only adds a warning: the door already exists remotely and the
                // gateway mapping is left unchanged.
                syncResult.WarningDetails = new EntitySyncWarning {
                    Description = "Couldn't map door to Dormakaba system",
                    Details = "Couldn't map door for " + entity.EntityName + "\n\n" + mapEx.Message
                };

                logger.WriteExceptionToLog(
                    "Couldn't map door for " + entity.EntityName,
                    mapEx
                );
            }

            // Reached both on full success and after a caught mapping failure, so a warning can go
            // with Success true.
            syncResult.Success = true;
            return syncResult;
        }

        /// <summary>
        /// Returns the lowest number from 0 to 255 that is not a key of ControllerToKeyplanMap. For
        /// example, keys {0, 1, 3} give 2. An empty map returns 0 at once, and all 256 taken
        /// throws.
        /// </summary>
        private int FindFreeKeyplanSlot() {
            if (!stateData.ControllerToKeyplanMap.Any())
                return 0;

            HashSet<int> usedKeyplans = stateData.ControllerToKeyplanMap.Select(x => x.Key).ToHashSet();

            for (int i = 0; i <= byte.MaxValue; i++) {
                if (!usedKeyplans.Contains(i)) {
                    return i;
                }
            }

            throw new Exception("Couldn't find any unused keyplan slots. All slots filled up [0,255]");
        }

        private EntitySyncResult DeleteDoor(
            PendingEntitySync change,
            DormakabaDoorToSync entity,
            DormakabaRequestManager requestManager) {
            // Get the keyplan info from the hashset
            if (!stateData.ControllerToKeyplanMap.TryGetValue(
                entity.ControllerID,
                out DormakabaKeyplanInfo keyplanInfo)) {

                // Names the controller for the error message, falling back to its id when no name
                // is set.
                string gatewayDescription = !string.IsNullOrEmpty(entity.ControllerName)
                    ? entity.ControllerName
                    : string.Format("SiteGateway with Id {0}", entity.ControllerID);

                // Falls back to the change's entity id when the DTO or its logical name is null.
                string doorName = entity?.DTO?.LogicalName ?? change.EntityId.ToString();

                throw new Exception(
                    "Error deleting door: couldn't find keyplan reference stored for " +
                    gatewayDescription + ", door " + doorName);
            }

            // Throws if ThirdPartyId is null or not a Guid.
            Guid thirdPartyGuid = Guid.Parse(change.ThirdPartyId);

            EntitySyncResult syncResult = new EntitySyncResult {
                Change = change,
                EntityId = entity.EntityID
            };

            // A failed remote removal returns an unsuccessful result with no warning and leaves
            // local keyplan and gateway records untouched.
            if (!requestManager.RemoveDoor(keyplanInfo.Index, thirdPartyGuid)) {
                syncResult.Success = false;
                return syncResult;
            }

            // Remove the door from the keyplan in our data
            if (keyplanInfo.ReferencedDoors.Contains(change.EntityId)) {
                // Local bookkeeping changes only after the remote removal has succeeded.
                keyplanInfo.ReferencedDoors.Remove(change.EntityId);
            }

            // Remove the mapping
            if (stateData.DoorToSyncedGatewayNameMap.TryGetValue(
                change.EntityId,
                out string gatewayKey)) {

                // Clears the gateway record so a later update of an entity with this id does not
                // try to detach it from its old gateway.
                bool removeMappingSuccess =
                    stateData.DoorToSyncedGatewayNameMap.Remove(change.EntityId);
            }

            syncResult.Success = true;
            return syncResult;
        }
        #endregion
    }
}
