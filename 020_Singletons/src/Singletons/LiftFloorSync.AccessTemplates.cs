/*
 * Fetches the access templates from the elevator client and turns each one into a permission group
 * for the given site, storing its lift settings as JSON notes and in custom fields. Templates
 * whose ID starts with the emergency prefix are handled differently: they update a controller
 * variable instead. The sync needs both the API ID and lift entries custom field definitions to
 * exist, and stops early without them. Any exception ends the whole run and is only logged.
 */
namespace Singletons
{
    using System;
    using System.Linq;

    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
    using IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2;
    using IXLAVO.Logging;
    using IXLAVO.ORM;
    using Newtonsoft.Json;

    public partial class LiftFloorSync
    {
        private void SyncAccessTemplates(ISession s, SiteKeyword sKeyword)
        {
            try
            {
                var accessTemplateIdList = this.elevatorClient.GetAccessTemplates();

                // A null or empty list ends the sync here, before the field definitions are looked
                // up.
                if (accessTemplateIdList == null || (accessTemplateIdList.Count < 1))
                {
                    SafeLog.Log(LogLevel.Debug, "ModuleSpecificLogicSVC.cs", "Found no Access Template Id custom fields to migrate to permission groups");
                    return;
                }

                var apiFieldDefinition = s.CreateLinqQuery<CustomFieldDefinition>().FirstOrDefault(d => d.Name == Constants.IdCustomFieldName);
                var lifEntriesDefinition = s.CreateLinqQuery<CustomFieldDefinition>().FirstOrDefault(d => d.Name == Constants.LiftEntriesCustomFieldName);

                if (apiFieldDefinition == null)
                {
                    SafeLog.Log(LogLevel.Debug, "ModuleSpecificLogicSVC.cs", "Couldn't find API ID Field Definition");
                    return;
                }

                if (lifEntriesDefinition == null)
                {
                    SafeLog.Log(LogLevel.Debug, "ModuleSpecificLogicSVC.cs", "Couldn't find Scheindler Lift Entries Field Definition");
                    return;
                }

                // Each template is handled on its own: an empty ID is skipped, and the other cases
                // are exclusive.
                foreach (var accTempId in accessTemplateIdList)
                {
                    var templateName = accTempId.Id;

                    if (string.IsNullOrEmpty(templateName))
                    {
                        continue;
                    }
                    
                    // This lists every permission group on each pass and compares names exactly
                    // against the ID as received.
                    if (s.CreateQuery<PermissionGroup>().List().Any(pg => pg.Name == templateName))
                    {
                        SafeLog.Log(LogLevel.Warning, "ModuleSpecificLogicSVC.cs", $"Permission group with API ID {templateName} already exists in Integriti, skipping creation.");
                    }
                    else if (templateName.StartsWith(Constants.EmergencyAccessPrefix, StringComparison.OrdinalIgnoreCase))
                    {
                        var prefixLength = Constants.EmergencyAccessPrefix.Length;
                        // Passes only the text after the prefix; for example, with a 5-character
                        // prefix and an 8-character ID, the last 3 characters are passed.
                        if (this.SyncControllerVariable(s, templateName.Substring(prefixLength, templateName.Length - prefixLength)))
                        {
                            SafeLog.Log(LogLevel.Debug, "ModuleSpecificLogicSVC.cs", $"Updated controller variable for Schindler Emerg API Template: {accTempId.Id}");
                        }
                        else
                        {
                            SafeLog.Log(LogLevel.Debug, "ModuleSpecificLogicSVC.cs", $"Could not update controller variable for Schindler Emerg API Template: {accTempId.Id}");
                        }
                    }
                    else
                    {
                        var liftEntries = new { AccessIn = accTempId.AccessIn, Validity = accTempId.Validity, DoorMobilityForAccessTemplates = accTempId.DoorMobilityForAccessTemplates, AccessToBeUsed = accTempId.AccessToBeUsed };

                        // Null values are left out of the JSON, so unset template properties
                        // produce no keys in the notes.
                        string permissionGroupLiftEntriesJson = JsonConvert.SerializeObject(liftEntries, Formatting.Indented, new JsonSerializerSettings
                        {
                            NullValueHandling = NullValueHandling.Ignore
                        });

                        var perm = new PermissionGroup();
                        perm.Name = templateName.Trim();
                        perm.Notes = permissionGroupLiftEntriesJson;
                        perm.Site = sKeyword;
                        // The ID comes from the allocator for this site, with the site ID narrowed
                        // to ushort.
                        perm.ID = (int)ControllerIdAllocator.FindAllocatedId(s, (ushort)sKeyword.ID, typeof(PermissionGroup));
                        var customValues = perm.CustomFieldAccessor;
                        // Uses the second preset of the API ID field; if there are fewer than two
                        // presets, ElementAt throws and the catch below ends the run.
                        customValues.SetValue(apiFieldDefinition.Name, apiFieldDefinition.Presets.ElementAt(1).Value, FieldType.String);
                        customValues.SetValue(lifEntriesDefinition.Name, templateName.Trim(), FieldType.String);
                        s.Save(perm);
                    }
                }

                SafeLog.Log(LogLevel.Debug, "ModuleSpecificLogicSVC.cs", $"Migration of Access Template IDs => Permission Group completed.");
            }
            catch (Exception ex)
            {
                // An exception here also skips any templates left in the loop.
                SafeLog.Log(LogLevel.Error, "ModuleSpecificLogicSVC.cs", ex, $"Copy Over Access Template IDs => Error creating new one.");
            }
        }
    }
}
