/*
 * Keeps an external lock server's media whitelists in step with users. It also prunes cached
 * keyplans and registers the plugin's custom fields. SyncUser first revokes cached rights that no
 * longer apply and stops if any revoke fails. It then builds grants from the shared stateData
 * caches, sends them through the request manager and records what was sent in
 * UserToDoorKeyplanMap. DeleteUser revokes from that same cached record and then drops it.
 * RemoveEmptyKeyplans drops ControllerToKeyplanMap entries with no referenced doors, and
 * DefineRequiredCustomFields adds fields to the User, TimePeriod and Door types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Util;
using Support;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace TorreNo
{
    public partial class DormakabaEntityManager : CustomFieldManager
    {
        private void RemoveEmptyKeyplans(DormakabaRequestManager requestManager)
        {
            // The map is copied with ToList so entries can be removed inside the loop; removing
            // from the dictionary while enumerating it directly would throw
            // InvalidOperationException.
            foreach (KeyValuePair<int, DormakabaKeyplanInfo> keyplanDataToCheck in stateData.ControllerToKeyplanMap.ToList())
            {
                if (!keyplanDataToCheck.Value.ReferencedDoors.Any())
                {
                    // The keyplan partition no longer holds any keys
                    try
                    {
                        stateData.ControllerToKeyplanMap.Remove(keyplanDataToCheck.Key);
                    }
                    catch (Exception e)
                    {
                        // A failed removal is only logged, and the loop goes on checking the
                        // remaining keyplans.
                        logger.WriteExceptionToLog("Exception occurred when trying to remove keyplan access partition " + keyplanDataToCheck.Value + ": ", e);
                    }
                }
            }
        }

        /// <summary>
        ///     Update users whose site memberships have changed - only exposed partitions can be granted or revoked
        /// </summary>
        private EntitySyncResult SyncUser(PendingEntitySync change, DormakabaUserToSync userToSync, DormakabaRequestManager requestManager)
        {
            // Every early return below hands back this object with only Success and WarningDetails
            // set, so callers can tie the outcome to the pending change.
            EntitySyncResult result = new EntitySyncResult {Change = change, EntityId = change.EntityId};

            // These are the grants sent to the server, and on success they also become the user's
            // new cached DoorInfo.
            List<(Guid mediaID, int keyplanID, int zoneID)> mediasToSyncKeyplanAccess = new List<(Guid mediaID, int keyplanID, int zoneID)>();

            // Step 1: Send list of updated media access right(s) (Invoke one UpdateUserMedia or one of RevokeUserMediaRights) to Dormakaba
            // Step 2: If no success, return failure.

            // If we have them cached, check to see if we can revoke user media rights
            if (stateData.UserToDoorKeyplanMap.TryGetValue(change.EntityId, out DormakabaUserInfo cachedUserInfo))
            {
                // If the user ID changed, revoke all of their previous permissions in all cases
                if (cachedUserInfo.CardCSN != userToSync.DTO.CardId)
                {
                    // A changed card ID revokes every cached tuple under the old card. Anything
                    // short of AllSucceeded aborts before any grant, and the cache is left
                    // untouched so the next cycle retries the revoke.
                    if (requestManager.RemoveUserFromWhitelists(cachedUserInfo.CardCSN, cachedUserInfo.DoorInfo) != UserMediaSyncResult.AllSucceeded)
                    {
                        result.Success = false;

                        string detailedError = "User " + userToSync.EntityName + ": A media of this User has previously been granted access to a keyplan at one of the sites they should be revoked from, and the Plugin is unable to " +
                                               "communicate with the CES Server to revoke this. For security purposes, this User will not be updated this cycle, but will be re-attempted for access removal.";

                        result.WarningDetails = new EntitySyncWarning { Description = "Revoking of User Media failed", Details = detailedError, Type = ErrorType.Unknown };

                        return result;
                    }
                }
                else // Check whether some of the keyplans they should access have changed
                {
                    // Hashset lookups substantially quicker than ((x and x and x) or (x and x) or x etc)
                    var updatedSitesSet = userToSync.PermittedDoorToControllerIDMap.Keys.ToHashSet();

                    List<(Guid mediaID, int keyplanID, int zoneID)> updatedKeyplanData = new List<(Guid mediaID, int keyplanID, int zoneID)>();

                    // Collect cached keyplan/zone mappings that will be removed
                    foreach ((Guid mediaID, int keyplanID, int zoneID) in cachedUserInfo.DoorInfo)
                    {
                        // A cached tuple is kept for revoking when its media Guid is no longer a
                        // key of the permitted map; with cached guids A and B and permitted keys
                        // {A}, only B's tuple is revoked.
                        if (!updatedSitesSet.Contains(mediaID)) // only add cached keyplan/zone if they will no longer be granted access
                        {
                            updatedKeyplanData.Add((mediaID, keyplanID, zoneID));
                        }
                    }

                    // The server is only called when at least one cached right has to go.
                    if (updatedKeyplanData.Any())
                    {
                        if (requestManager.RemoveUserFromWhitelists(cachedUserInfo.CardCSN, updatedKeyplanData) != UserMediaSyncResult.AllSucceeded)
                        {
                            result.Success = false;

                            string detailedError = "User " + userToSync.EntityName + ": Detected that this User has previously " +
                                                   "been granted media keyplan access which they should not have at one of their current sites. The Plugin is unable to communicate with the CES Server to revoke this. " +
                                                   "For security purposes, this User will not be updated this cycle, but will be re-attempted for access removal.";

                            result.WarningDetails = new EntitySyncWarning { Description = "Detected Site Grant updates required before Site Revoke causing failure", Details = detailedError, Type = ErrorType.Unknown };

                            return result;
                        }
                    }
                }
            }

            // Build the full list of rights to grant
            foreach (KeyValuePair<Guid, PermittedDoorInfo> value in userToSync.PermittedDoorToControllerIDMap)
            {
                // A permitted controller missing from ControllerToKeyplanMap throws instead of
                // being skipped, so the whole sync fails and nothing is granted or cached for this
                // user.
                if (!stateData.ControllerToKeyplanMap.TryGetValue(value.Value.ControllerID, out DormakabaKeyplanInfo cachedKeyplanInfo))
                {
                    // This failure should not occur
                    throw new Exception("Detected that site with partition " + (value.Value.ControllerName ?? value.Value.ControllerID.ToString()) +
                                        " has not been cached where it should have been. Aborting User Rights Update.");
                }

                int zoneId;
                // TimePeriodID 0 maps straight to zone 0 without a cache lookup.
                if (value.Value.TimePeriodID == 0)
                {
                    zoneId = 0;
                }
                else if (!stateData.TimeProfileToControllerUserMap.TryGetValue(value.Value.TimePeriodID, out IXLAVO.Integration.Util.XmlDictionary<int, (int zone, HashSet<long> keyplans)> xmlDoorToZoneIds))
                {
                    // The time period has no cached mapping, so this entry is skipped; it gets no
                    // grant and is not written to the cache.
                    logger.WriteToLog(LogLevel.Warning, "Keyplan assignments check complete: Detected Door " + (value.Value.TimePeriodName ?? value.Value.TimePeriodID.ToString()) +
                                                 " was not stored in local cache, failing-safe to not putting user in this door's keyplan zone.");

                    // The continue leaves mediasToSyncKeyplanAccess without this entry, so the
                    // later cache write will not list it either.
                    continue;
                }
                else if (!xmlDoorToZoneIds.TryGetValue(value.Value.ControllerID, out (int zone, HashSet<long> keyplans) keyplansPerPartition))
                {
                    // The time period is cached but has no entry for this controller, so this
                    // entry is skipped in the same way.
                    logger.WriteToLog(LogLevel.Warning, "Keyplan assignments check complete: Detected Door " + (value.Value.TimePeriodName ?? value.Value.TimePeriodID.ToString()) + " and " +
                                                 "Partition " + (value.Value.ControllerName ?? value.Value.ControllerID.ToString()) +
                                                 " was not stored in local cache, failing-safe to not putting user in this door's keyplan zone.");

                    // Skipping here also keeps the entry out of the cached DoorInfo.
                    continue;
                }
                else
                {
                    // Only the zone is used from the per-controller entry; its keyplans set is not
                    // read here.
                    zoneId = keyplansPerPartition.zone;
                }

                // If time period 5 maps controller 3 to zone 2 and that controller's keyplan has
                // Index 7, the tuple is (media guid, 7, 2).
                mediasToSyncKeyplanAccess.Add((value.Key, cachedKeyplanInfo.Index, zoneId));
            }

            // The result is AllSucceeded, AllFailed, or a partial value that is handled after the
            // AllFailed check.
            var enumModeResult = requestManager.AddUserToWhitelists(userToSync.DTO, mediasToSyncKeyplanAccess);

            // On total failure the cache keeps its earlier contents, so later revokes still see
            // what was previously recorded.
            if (enumModeResult == UserMediaSyncResult.AllFailed)
            {
                result.Success = false;

                string detailedError = "Failed to update User Grant Rights. The Plugin is unable to " +
                                       "communicate with the CES Server to grant User rights.";

                result.WarningDetails = new EntitySyncWarning { Type = ErrorType.Unknown, Description = "Failed to fully update User Grant Rights or detected incomplete sync", Details = detailedError };

                return result;
            }

            // ThirdPartyId is set to the card ID, and DeleteUser later passes change.ThirdPartyId
            // as the user ID for revoking.
            result.ThirdPartyId = userToSync.DTO.CardId;
            result.Success = true;

            // A partial result still counts as Success but carries a warning built from the enum's
            // description text.
            if (enumModeResult != UserMediaSyncResult.AllSucceeded)
            {
                string resultDescription = EnumDescriptionTypeConverter.GetEnumDescription(enumModeResult);

                result.WarningDetails = new EntitySyncWarning
                {
                    Type = ErrorType.Unknown,
                    Description = "Failed to fully update User Grant Rights for a subset of required rights",
                    Details = StringTable.LookupString(62023) + resultDescription + StringTable.LookupString(62096)
                };
            }

            // This assignment runs last, so a missing-permissions message replaces any
            // partial-grant warning set just above.
            if (userToSync.MissingPermissions)
            {
                result.WarningDetails = new EntitySyncWarning { Type = ErrorType.ImportantMessage, Description = StringTable.LookupString(62199), Details = StringTable.LookupString(62254) };
            }

            // Populate cache
            stateData.UserToDoorKeyplanMap[change.EntityId] = new DormakabaUserInfo
            {
                CardCSN = userToSync.DTO.CardId,
                DoorInfo = mediasToSyncKeyplanAccess.Select(media => (media.mediaID, media.keyplanID, media.zoneID)).ToList()
            };

            // The cached DoorInfo now lists every tuple sent to AddUserToWhitelists, even under
            // partial success, so later revokes also cover rights that may not have been applied.
            return result;
        }

        /// <summary>
        /// Revoke all cached medias of a removed User and drop the User from the cache.
        /// </summary>
        private EntitySyncResult DeleteUser(PendingEntitySync change, DormakabaUserToSync userToSync, DormakabaRequestManager requestManager)
        {
            EntitySyncResult result = new EntitySyncResult {Change = change, EntityId = change.EntityId};

            // With no cached entry there is nothing to revoke, and the delete reports success
            // without contacting the server.
            if (!stateData.UserToDoorKeyplanMap.TryGetValue(change.EntityId, out DormakabaUserInfo cachedUserInfo))
            {
                // No media is registered for this User
                result.Success = true;
                return result;
            }

            // The revoke uses the change's ThirdPartyId rather than the cached CardCSN.
            string userIdString = change.ThirdPartyId;
            // On any failure the cache entry stays in place, so a later attempt can revoke the
            // same tuples again.
            if (requestManager.RemoveUserFromWhitelists(userIdString, cachedUserInfo.DoorInfo) != UserMediaSyncResult.AllSucceeded)
            {
                result.Success = false;
                return result;
            }

            // At this point we've confirmed all medias were revoked
            stateData.UserToDoorKeyplanMap.Remove(change.EntityId);

            // The user's entry is gone from UserToDoorKeyplanMap by this point, and a repeat
            // delete takes the early-success path.
            result.Success = true;
            return result;
        }

        /// <summary>
        ///     Define the Entity-specific custom fields that the Integration Plugin will create.
        /// </summary>
        protected override void DefineRequiredCustomFields()
        {
            // The device attributes are deserialized only to get the known gateways for the door
            // field's preset list.
            DormakabaSystemData systemData = IntegrationSerializeHelper.DeserializeItem<DormakabaSystemData>(m_deviceInfo.Attributes);

            // Fields are grouped per entity type, and each Add returns the created field's data.
            CustomFieldData urleFieldSet = GetCustomFieldData(typeof(User));

            // User config is a single struct list, whereas the time period and door fields below
            // allow multiple entries.
            FieldEntryInfo dormakabaUserData = new FieldEntryInfo("Dormakaba User Config", "", FieldRole.None, CustomFieldEditorType.StructList);
            dormakabaUserData.Description = StringTable.LookupString(62523);

            CustomFieldData dormakabaUserDataField = urleFieldSet.Add(dormakabaUserData);

            CustomFieldData timProFieldSet = GetCustomFieldData(typeof(TimePeriod));

            // Per-time-period keyplan assignments are the data that
            // stateData.TimeProfileToControllerUserMap holds when SyncUser resolves zones.
            FieldEntryInfo timeProData = new FieldEntryInfo("CES Keyplan Assignments", "", FieldRole.None, CustomFieldEditorType.StructListMulti);
            timeProData.Description = StringTable.LookupString(62734);

            // Set up reusable functionality
            timeProData.ComboBoxPresetList = m_timeProFunctions;

            CustomFieldData timeProDataField = timProFieldSet.Add(timeProData);

            CustomFieldData doorFieldSet = GetCustomFieldData(typeof(Door));

            FieldEntryInfo dormakabaGatewayData = new FieldEntryInfo(StringTable.LookupString(63874), "", FieldRole.None, CustomFieldEditorType.StructListMulti);
            dormakabaGatewayData.Description = StringTable.LookupString(63909);

            // Each gateway key serves as both the preset's key and its value, so the door field
            // offers the known gateway keys as its choices.
            dormakabaGatewayData.ComboBoxPresetList = systemData.KnownGateways.ToDictionary(x => x.Key, x => (object) x.Key);
            CustomFieldData dormakabaGatewayDataField = doorFieldSet.Add(dormakabaGatewayData);
        }
    }
}
