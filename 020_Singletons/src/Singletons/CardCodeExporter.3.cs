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

            if (groupModelName == null)
            {
                this.LogDebug($"Controller {group.PI} can't properly configure, Schindler Service Instance is NOT set");
                return;
            }

            // now get the schindler controller
            long? serviceInstance = reviewService?.ServiceData?.ServiceInstance;
            SchindlerController schindlerController = LiftFloorRepository.GetOrCreateController(databaseConnection, MachineSettings.MachineId, serviceInstance, out bool isNew);
            if (isNew && schindlerController != null)
            {
                reviewService.ServiceData.ServiceInstance = schindlerController.ServiceInstance;
                reviewService.PublishStatus();
            }

            int modelFieldId = CustomFieldSeeder.FieldIds[ResourceStrings.FromMilliseconds(186888)];
            CustomFieldDefinition cf = databaseConnection.GetObject<CustomFieldDefinition>(modelFieldId);
            if (cf == null || cf?.PublicInterface == null)
            {
                this.LogError($"Can't find custom field definition for Subpanel Model!");
                return;
            }

            var modelName = cf?.PublicInterface.ElementAtOrDefault(0)?.AsString();
            var modelNameOld = cf?.PublicInterface.ElementAtOrDefault(2)?.AsString();
            var modelNameSlim = cf?.PublicInterface.ElementAtOrDefault(4)?.AsString();

            if (!string.IsNullOrEmpty(modelName))
            {
                if (string.Equals(groupModelName?.Trim(), modelName, StringComparison.OrdinalIgnoreCase))
                {
                    int slavePortFieldId = CustomFieldSeeder.FieldIds[ResourceStrings.FromMilliseconds(123262)];
                    if (databaseConnection.GetObject<CustomFieldDefinition>(slavePortFieldId) == null)
                    {
                        this.LogDebug($"{group.PI} Can't find custom field definition for Slave Port!");
                        return;
                    }
                    var thirdPartyEntityId = databaseConnection.CreateLinqQuery<ThirdPartyEntityId>().Where(e => e.Entity_ID == group.ID).FirstOrDefault();

                    if (thirdPartyEntityId != null)
                    {
                        try
                        {
                            var existingData = thirdPartyEntityId.ThirdPartyData;
                            var integrationData = errorHandler.BuildGroupAccess(group, existingData, schindlerController);

                            if (!string.IsNullOrEmpty(integrationData))
                            {
                                thirdPartyEntityId.ThirdPartyData = integrationData;
                                databaseConnection.Save(thirdPartyEntityId);
                                lastEntityId = group.GetUserChangesRevision();
                                TrySyncRowVersion();

                                //we want to log any changes made by this process.
                                reviewService.AddReviewEntry(ReviewBase.Levels.Standard, ReviewBase.Transitions.ThirdPartyChange, string.Format(Strings.ThirdPartyOtherListUpdateFormat, group.PI, integrationData));
                                this.LogDebug($"{group.PI} was synced with third party creator with integrationData:{integrationData}");
                            }
                            else
                            {
                                this.LogDebug($"{group.PI} thirdPartyEntityId data is NULL or invalid (schindler panel not known?)");
                            }
                        }
                        catch (Exception e)
                        {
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
                                thirdPartyEntityId1.ClientID = HandlerId;
                                thirdPartyEntityId1.ThirdPartyData = integrationData;
                                thirdPartyEntityId1.ThirdPartySyncDirection = ThirdPartySyncDirection.Both;
                                ThirdPartyEntityId obj = thirdPartyEntityId1;

                                databaseConnection.Save(obj);

                                lastEntityId = group.GetUserChangesRevision();
                                TrySyncRowVersion();

                                //we want to log any changes made by this process.
                                reviewService.AddReviewEntry(ReviewBase.Levels.Standard, ReviewBase.Transitions.ThirdPartyChange, string.Format(Strings.ThirdPartyOtherListUpdateFormat, group.PI, integrationData));
                                this.LogDebug($"{group.PI} was synced with third party creator with new integrationData:{integrationData}");
                            }
                            else
                            {
                                this.LogDebug($"{group.PI} integrationData data is NULL or invalid (schindler panel not known?)");
                            }
                        }
                        catch (Exception e)
                        {
                            this.LogException(e);
                        }
                    }
                    
                    return;
                }
            } 
            
            if (!string.IsNullOrEmpty(modelNameOld))
            {
                if (string.Equals(groupModelName?.Trim(), modelNameOld, StringComparison.OrdinalIgnoreCase))
                {
                    this.LogDebug($"{group.PI} Unsupported Controller Model type: {modelNameOld}!");
                    reviewService.ApplyGroupFloorStates(group, databaseConnection, true);
                    return;
                }
            }
            
            if (!string.IsNullOrEmpty(modelNameSlim))
            {
                if (string.Equals(groupModelName?.Trim(), modelNameSlim, StringComparison.OrdinalIgnoreCase))
                {
                    this.LogDebug($"{group.PI} Unsupported Controller Model type: {modelNameSlim}!");
                }
            }
        }
    }
}
