/*
 * Keeps a permission group's third-party mapping in step with the model named in one of its custom
 * fields. The group's field text is compared, trimmed and case-insensitively, against entries 0, 2
 * and 4 of a custom field definition's presets. On an entry 0 match, the ThirdPartyEntityId row
 * for the group and HandlerId is updated, or created if none exists, from text built by
 * errorHandler. Each save then records the group's RowVersion in lastEntityId, calls
 * TrySyncRowVersion and adds a review entry. An entry 2 match applies floor states through
 * reviewService instead, and an entry 4 match is only logged.
 */
using System;
using System.Linq;

using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Util;
using IXLAVO.ORM;

namespace Singletons
{
    internal partial class CardCodeExporter : ISyncState
    {
        /// <summary>
        /// Updates the third party mapping of a permission group to match the Schindler configuration
        /// </summary>
        /// <param name="group">Permission group</param>
        /// <param name="databaseConnection"></param>
        public void SyncPermissionGroup(PermissionGroup group, ISession databaseConnection)
        {
            // Get the current CF value
            string groupModelName = codeFormatter.GetCustomFieldText(group, ResourceStrings.FromMilliseconds(186888));

            // A null field text stops the sync before any controller is looked up or created; the
            // message logs the group's Address.
            if (groupModelName == null)
            {
                this.LogDebug($"Controller {group.Address} can't properly configure, Schindler Service Instance is NOT set");
                return;
            }

            // now get the schindler controller
            long? serviceInstance = reviewService?._schindlerStatusData?.SchindlerControllerId;
            // Passes the controller id last published in the status data, which may be null; isNew
            // reports whether a new controller record was made.
            SchindlerController schindlerController = LiftFloorRepository.GetOrCreateController(databaseConnection, MachineSettings.MachineId, serviceInstance, out bool isNew);
            // The id of a newly created controller is written back into the status data and
            // published.
            if (isNew && schindlerController != null)
            {
                reviewService._schindlerStatusData.SchindlerControllerId = schindlerController.ID;
                reviewService.PublishStatus();
            }

            // FieldIds is indexed with the same resource key as the group's field text, so the
            // presets read below belong to the field that was just read.
            int modelFieldId = CustomFieldSeeder.FieldIds[ResourceStrings.FromMilliseconds(186888)];
            CustomFieldDefinition cf = databaseConnection.GetObject<CustomFieldDefinition>(modelFieldId);
            if (cf == null || cf?.Presets == null)
            {
                this.LogError($"Can't find custom field definition for Subpanel Model!");
                return;
            }

            // ElementAtOrDefault gives null when a preset index is out of range, so with only
            // three presets modelNameSlim is null and its check below is skipped; presets 1 and 3
            // are never compared.
            var modelName = cf?.Presets.ElementAtOrDefault(0)?.Value;
            var modelNameOld = cf?.Presets.ElementAtOrDefault(2)?.Value;
            var modelNameSlim = cf?.Presets.ElementAtOrDefault(4)?.Value;

            if (!string.IsNullOrEmpty(modelName))
            {
                // Example: a field text of " abc " trims to "abc" and matches a preset of "ABC"
                // under OrdinalIgnoreCase.
                if (string.Equals(groupModelName?.Trim(), modelName, StringComparison.OrdinalIgnoreCase))
                {
                    int slavePortFieldId = CustomFieldSeeder.FieldIds[ResourceStrings.FromMilliseconds(123262)];
                    // A missing definition for this second field ends the sync before any mapping
                    // is read or written.
                    if (databaseConnection.GetObject<CustomFieldDefinition>(slavePortFieldId) == null)
                    {
                        this.LogDebug($"{group.Address} Can't find custom field definition for Slave Port!");
                        return;
                    }
                    // FirstOrDefault takes only the first row for this group and handler; null
                    // sends control to the branch that creates a new row.
                    var thirdPartyEntityId = databaseConnection.CreateLinqQuery<ThirdPartyEntityId>().Where(e => e.Entity_ID == group.ID && e.IntegratedDevice_ID == HandlerId).FirstOrDefault();

                    if (thirdPartyEntityId != null)
                    {
                        try
                        {
                            var existingData = thirdPartyEntityId.ThirdPartyId;
                            // The stored ThirdPartyId is passed in with the group and controller
                            // to build the replacement text.
                            var integrationData = errorHandler.BuildGroupAccess(group, existingData, schindlerController);

                            // Empty or null text leaves the stored mapping unchanged and writes
                            // nothing.
                            if (!string.IsNullOrEmpty(integrationData))
                            {
                                thirdPartyEntityId.ThirdPartyId = integrationData;
                                databaseConnection.Save(thirdPartyEntityId);
                                // lastEntityId is set only after a successful save, before
                                // TrySyncRowVersion is called.
                                lastEntityId = group.RowVersion;
                                TrySyncRowVersion();

                                //we want to log any changes made by this process.
                                reviewService.AddReviewEntry(ReviewBase.Levels.Standard, ReviewBase.Transitions.ThirdPartyChange, string.Format(Strings.ThirdPartyOtherListUpdateFormat, group.Address, integrationData));
                                this.LogDebug($"{group.Address} was synced with third party creator with integrationData:{integrationData}");
                            }
                            else
                            {
                                this.LogDebug($"{group.Address} thirdPartyEntityId data is NULL or invalid (schindler panel not known?)");
                            }
                        }
                        catch (Exception e)
                        {
                            // Exceptions are logged rather than rethrown, so a failure before the
                            // review entry also skips it.
                            this.LogException(e);
                        }
                    }
                    else
                    {
                        try
                        {
                            var integrationData = errorHandler.BuildGroupSummary(group, schindlerController);
                            if (!string.IsNullOrEmpty(integrationData))
                            {
                                ThirdPartyEntityId thirdPartyEntityId1 = new ThirdPartyEntityId();
                                thirdPartyEntityId1.Entity_ID = group.ID;
                                thirdPartyEntityId1.IntegratedDevice_ID = HandlerId;
                                thirdPartyEntityId1.ThirdPartyId = integrationData;
                                // New mappings are created as BiDirectional.
                                thirdPartyEntityId1.SyncDirection = ThirdPartySyncDirection.BiDirectional;

                                databaseConnection.Save(thirdPartyEntityId1);

                                lastEntityId = group.RowVersion;
                                TrySyncRowVersion();

                                //we want to log any changes made by this process.
                                reviewService.AddReviewEntry(ReviewBase.Levels.Standard, ReviewBase.Transitions.ThirdPartyChange, string.Format(Strings.ThirdPartyOtherListUpdateFormat, group.Address, integrationData));
                                this.LogDebug($"{group.Address} was synced with third party creator with new integrationData:{integrationData}");
                            }
                            else
                            {
                                this.LogDebug($"{group.Address} integrationData data is NULL or invalid (schindler panel not known?)");
                            }
                        }
                        catch (Exception e)
                        {
                            this.LogException(e);
                        }
                    }
                    
                    // Any entry 0 match ends here, whatever the outcome, so the later model checks
                    // never run for that group.
                    return;
                }
            } 
            
            if (!string.IsNullOrEmpty(modelNameOld))
            {
                if (string.Equals(groupModelName?.Trim(), modelNameOld, StringComparison.OrdinalIgnoreCase))
                {
                    this.LogDebug($"{group.Address} Unsupported Controller Model type: {modelNameOld}!");
                    // Passes true to ApplyGroupFloorStates for the group; no mapping is written on
                    // this path.
                    reviewService.ApplyGroupFloorStates(group, databaseConnection, true);
                    return;
                }
            }
            
            // An entry 4 match only logs; a group matching no entry returns with nothing done.
            if (!string.IsNullOrEmpty(modelNameSlim))
            {
                if (string.Equals(groupModelName?.Trim(), modelNameSlim, StringComparison.OrdinalIgnoreCase))
                {
                    this.LogDebug($"{group.Address} Unsupported Controller Model type: {modelNameSlim}!");
                }
            }
        }
    }
}
