/*
 * Syncs lift floors with the zones the elevator client reports. For each floor in each returned
 * zone, it finds the controller's LiftFloor whose two custom field values match the floor ID and
 * zone name, and makes sure a permission group exists that holds only that floor, creating and
 * saving one if not. Three custom field definitions must exist, and the "Assigned Floors"
 * definition's NumberValue must be above 4, or the run stops early with an info log. Any exception
 * is caught and logged as an error, so a failed run does not propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs;
using IXLAVO.Logging;
using IXLAVO.ORM;

namespace Singletons
{
    public partial class LiftFloorSync
    {
        /// <summary>
        /// filterSite supplies the site used to allocate IDs for new groups, and it becomes the
        /// Site of each group created.
        /// </summary>
        private void SyncLiftFloors(ISession session, SchindlerController controller,
            SiteKeyword filterSite)
        {
            try
            {
                configuration.Refresh();

                // ZoneDefinition ("Assigned Schindler Zones") is later compared with the numeric
                // floor ID, and FloorDefinition ("Schindler Zone") with the zone name.
                var ZoneDefinition =
                    session.CreateLinqQuery<CustomFieldDefinition>()
                        .FirstOrDefault(x => x.Name == "Assigned Schindler Zones");
                if (ZoneDefinition == null)
                {
                    SafeLog.Log(LogLevel.Info, nameof(LiftFloorSync),
                        "Custom field definition not found");
                    return;
                }

                var FloorDefinition = session.CreateLinqQuery<CustomFieldDefinition>()
                    .FirstOrDefault(x => x.Name == "Schindler Zone");
                if (FloorDefinition == null)
                {
                    SafeLog.Log(LogLevel.Info, nameof(LiftFloorSync),
                        "Custom field definition not found");
                    return;
                }

                // Unlike the two definitions above, this one is fetched by a seeded ID, not by
                // name.
                int fieldId = CustomFieldSeeder.FieldIds["Assigned Floors"];
                var FloorFieldDefinition = session.GetObject<CustomFieldDefinition>(fieldId);
                if (FloorFieldDefinition == null)
                {
                    SafeLog.Log(LogLevel.Info, nameof(LiftFloorSync),
                        "Custom field definition not found");
                    return;
                }

                if (FloorFieldDefinition.NumberValue <= 4)
                {
                    SafeLog.Log(LogLevel.Info, nameof(LiftFloorSync),
                        "Definition ID mismatch");
                    return;
                }

                // For example, a NumberValue of 10 gives 6, which is stored on every group this
                // run creates.
                int ValueLimit = (int)(FloorFieldDefinition.NumberValue - 4);

                // The query is materialised once so the per-floor matching below runs in memory
                // over this controller's floors only.
                var allFloors = session.CreateLinqQuery<LiftFloor>()
                    .Where(floor => floor.Controller.ID == controller.ID).ToList();

                // All groups are loaded, then filtered in memory to those with at least one lift
                // floor permission.
                var allPermissionGroups = session.CreateQuery<PermissionGroup>().List()
                    .Where(g =>
                        g.Permissions.Any(p => p.What is LiftFloor)).ToList();
                var response = elevatorClient.GetZones();
                // A null response aborts the run, but an empty one falls through to the success
                // log.
                if (response == null)
                {
                    SafeLog.Log(LogLevel.Info, nameof(LiftFloorSync),
                        "Failed to retrieve Schindler Lift Table Layout from controller");
                    return;
                }

                foreach (ZoneResponse floorZone in response)
                {
                    // A null zone name becomes empty, and an empty name matches no floor whose
                    // field value is null, because string.Equals(null, "") is false.
                    var floorZoneName = floorZone.ZoneName ?? string.Empty;
                    foreach (FloorData zone in floorZone.Floors)
                    {
                        var FloorNumber = zone.Id.ToString();
                        var ZoneName = floorZoneName;
                        // Both comparisons ignore case and must both succeed. The first floor that
                        // matches wins. For zone "A" with floor ID 3, a floor matches only if its
                        // ZoneDefinition value is "3" and its FloorDefinition value is "a" or "A".
                        var liftFloor = allFloors.FirstOrDefault(c =>
                            string.Equals(c.CustomFieldAccessor.GetValue(ZoneDefinition.KeyIdentifier)?.ToString(), FloorNumber, StringComparison.OrdinalIgnoreCase)
                            && string.Equals(c.CustomFieldAccessor.GetValue(FloorDefinition.KeyIdentifier)?.ToString(), ZoneName, StringComparison.OrdinalIgnoreCase));

                        if (liftFloor == null)
                        {
                            SafeLog.Log(LogLevel.Info, nameof(LiftFloorSync),
                                $"Skipping floor for zone \"{ZoneName}\" because no matching LiftFloor was found for floor ID {FloorNumber}.");
                            continue;
                        }

                        var floorMatch = false;
                        foreach (var floor in allPermissionGroups.ToList())
                        {
                            List<LiftFloor> floors = new List<LiftFloor>();
                            foreach (var perm in floor.Permissions)
                            {
                                if (perm.What != null && perm.What.Type == EntityType.LiftFloor)
                                {
                                    floors.Add((LiftFloor)perm.What);
                                }
                            }

                            // Only groups holding exactly one lift floor count as existing. A
                            // group covering two or more floors never satisfies the check, even if
                            // one of them matches.
                            if (floors != null && floors.Count == 1)
                            {
                                var fa = floors[0];
                                if (fa != null)
                                {
                                    var flr = (fa.CustomFieldAccessor);
                                    var des = flr.GetValue(ZoneDefinition.KeyIdentifier)?.ToString();
                                    var zon = flr.GetValue(FloorDefinition.KeyIdentifier)?.ToString();
                                    if (string.Equals(des, FloorNumber, StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (string.Equals(zon, ZoneName,
                                                StringComparison.OrdinalIgnoreCase))
                                        {
                                            SafeLog.Log(LogLevel.Trace, nameof(LiftFloorSync),
                                                $"Permission group with  Description=\"{ZoneName}\" and CustomField={FloorNumber} already exists {floor.ID}.");

                                            floorMatch = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }


                        if (!floorMatch)
                        {
                            // The group ID comes from the controller ID allocator for this site,
                            // and the site ID is narrowed to ushort.
                            var controllerAccessLevelId = (int)ControllerIdAllocator.FindAllocatedId(session, (ushort)filterSite.ID, typeof(PermissionGroup));
                            var description = $"Description={ZoneName} and CustomField={FloorNumber}";

                            var permissionGroup = new PermissionGroup
                            {
                                Name = description,
                                Site = filterSite,
                                ID = controllerAccessLevelId
                            };

                            // The derived limit is written under the Assigned Floors field, tagged
                            // as a string field type.
                            permissionGroup.CustomFieldAccessor.SetValue(FloorFieldDefinition.KeyIdentifier, ValueLimit, IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.FieldType.String);

                            permissionGroup.Permissions.Add(new PermissionGroupPermission(liftFloor, null));

                            session.Save(permissionGroup);
                            // Adding the new group to the in-memory list lets a repeat of the same
                            // zone and floor later in this run find it instead of creating a
                            // duplicate.
                            allPermissionGroups.Add( permissionGroup);

                            SafeLog.Log(LogLevel.Trace, nameof(LiftFloorSync),
                                $"Permission Group {description} with Description {ZoneName} and CustomField {FloorNumber} not found, created new Permission Group");

                        }
                    }
                }
                // This line is reached even when floors were skipped for lacking a matching
                // LiftFloor.
                SafeLog.Log(LogLevel.Info, nameof(LiftFloorSync),
                    "Zone Sync Successfully called");
            }
            catch (Exception ex)
            {
                // Only a log is written here. Groups already saved to the session before the
                // exception are not removed by this method.
                SafeLog.Log(LogLevel.Error, nameof(LiftFloorSync), ex,
                    "Sync operation failed");
            }
        }
    }
}
