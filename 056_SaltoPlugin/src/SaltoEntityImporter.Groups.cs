/*
 * Imports permission groups from the connected access system into the local database. One batch
 * read returns pages of group records, and each group is either matched to an existing
 * PermissionGroup by its external ID or created new. Each group is linked to this instance's
 * device through a ThirdPartyEntityId record. Door and zone permissions are attached, and the
 * group is saved before its link so the link can take the group's ID. Each group is then queued
 * with the instance's EntityManager.
 */
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Common;
using Sentinels;

namespace SaltoPlugin
{
    public static partial class SaltoEntityImporter
    {
        private static void ImportGroups(SaltoPersistedConnection.SaltoInstance saltoInstance, IApiSession apiSession)
        {
            // Field list for the group read: each of the three pooled field names is paired with
            // the same pooled second value.
            var readFields = new List<(string, string)>
            {
                (StringPool.ReadPooledString(9145), StringPool.ReadPooledString(5519)),
                (StringPool.ReadPooledString(9214), StringPool.ReadPooledString(5519)),
                (StringPool.ReadPooledString(6930), StringPool.ReadPooledString(5519))
            };
            // The result is a sequence of responses, each holding a group list, so the loop below
            // flattens them with SelectMany.
            var rawBuildingPermissions = saltoInstance.Connection.ReadAllSaltoEntities<SaltoGroupReadResponse>(readFields,
                typeof(SaltoDBGroup).Name, StringPool.ReadPooledString(9283));

            foreach (var rawPermissionGroup in rawBuildingPermissions.SelectMany(x => x.SaltoDBGroupList))
            {
                // A null result means no local group exists for this external group ID yet.
                var permissionGroup = FindPermissionGroup(saltoInstance, apiSession, rawPermissionGroup.ExtGroupID);
                ThirdPartyEntityId thirdPartyEntityId;
                // A new group takes only its name from the remote record, and its link has no
                // Entity_ID until after the save below. Existing groups keep their current name.
                if (permissionGroup == null)
                {
                    var newPermissionGroup = new PermissionGroup();
                    newPermissionGroup.Name = rawPermissionGroup.Name;
                    permissionGroup = newPermissionGroup;
                    var newEntityLink = new ThirdPartyEntityId();
                    newEntityLink.IntegratedDevice_ID = saltoInstance.Device.ID;
                    newEntityLink.ThirdPartyId = rawPermissionGroup.ExtGroupID;
                    thirdPartyEntityId = newEntityLink;
                }
                else
                {
                    // Looks up the link that belongs to this group on this device only, so links
                    // held by other devices are left alone.
                    var tpeI = apiSession.Query<ThirdPartyEntityId>();
                    thirdPartyEntityId = tpeI.FirstOrDefault(x => x.Entity_ID == permissionGroup.ID
                                                                 && x.IntegratedDevice_ID == saltoInstance.Device.ID);
                    //if the third party entity id is not found, but the entity is found, relink it
                    if (thirdPartyEntityId == null)
                    {
                        var newEntityLink = new ThirdPartyEntityId();
                        newEntityLink.Entity_ID = permissionGroup.ID;
                        newEntityLink.IntegratedDevice_ID = saltoInstance.Device.ID;
                        thirdPartyEntityId = newEntityLink;
                    }
                    // Set in both sub-cases, so the link always carries the current external group
                    // ID.
                    thirdPartyEntityId.ThirdPartyId = rawPermissionGroup.ExtGroupID;
                }

                //DO DB Doors
                foreach (var rawPermissions in rawPermissionGroup.DoorAccessPermissions)
                {
                    // Doors that cannot be resolved locally are skipped without error.
                    var door = FindDoor(saltoInstance, apiSession, rawPermissions.ExtDoorID);
                    if (door == null) continue;
                    TimePeriod timeSchedule = null;
                    // Example: a TimezoneTableID of 3 looks up time period "3". A value of 0 or -1
                    // leaves the schedule null, and -1 also marks the permission Greyed.
                    if (rawPermissions.TimezoneTableID > 0)
                        timeSchedule = FindTimePeriod(saltoInstance,
                        SaltoEntityType.TimezoneTable, apiSession, rawPermissions.TimezoneTableID.ToString());
                    var permissionDoor = new PermissionGroupPermission(door, timeSchedule);
                    permissionDoor.Greyed = rawPermissions.TimezoneTableID == -1;
                    permissionDoor.PermissionGroup = permissionGroup;
                    // Matches on What.ID, so a permission already present for this door is kept as
                    // is and its schedule is not updated.
                    if (!permissionGroup.Permissions.Any(p => p.What.ID == permissionDoor.What.ID))
                        permissionGroup.Permissions.Add(permissionDoor);
                }

                //DO Zones
                foreach (var rawPermissions in rawPermissionGroup.ZoneAccessPermissions)
                {
                    // Zones are resolved as door lists, and missing ones are skipped like doors.
                    var zone = FindDoorList(saltoInstance, apiSession, rawPermissions.ExtZoneID);
                    if (zone == null) continue;
                    TimePeriod timeSchedule = null;
                    if (rawPermissions.TimezoneTableID > 0)
                        timeSchedule = FindTimePeriod(saltoInstance,
                        SaltoEntityType.TimezoneTable, apiSession, rawPermissions.TimezoneTableID.ToString());
                    var permissionDoor = new PermissionGroupPermission(zone, timeSchedule);
                    permissionDoor.Greyed = rawPermissions.TimezoneTableID == -1;
                    permissionDoor.PermissionGroup = permissionGroup;
                    // Zones share the Permissions collection with doors, so this check also stops a
                    // zone from being added twice in the same run.
                    if (!permissionGroup.Permissions.Any(p => p.What.ID == permissionDoor.What.ID))
                        permissionGroup.Permissions.Add(permissionDoor);
                }

                apiSession.Save(permissionGroup);
                thirdPartyEntityId.Entity_ID = permissionGroup.ID;
                apiSession.Save(thirdPartyEntityId);
                // Queued with the local ID, external ID and name, so later steps can find the
                // group.
                saltoInstance.EntityManager.QueueEntity(typeof(PermissionGroup),
                        permissionGroup.ID, rawPermissionGroup.ExtGroupID, SaltoEntityType.Group, permissionGroup.Name);
            }
        }
    }
}
