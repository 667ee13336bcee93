/*
 * Moves door access from one door to another and looks up the controller linked to a connection
 * instance. ReassignDoorAccess rewrites door lists, user permissions and permission group
 * permissions in memory. It deletes each replaced permission through the session at once and
 * returns the changed owners for the caller to save. FindController resolves the first related
 * controller ID of an instance to a stored controller, throwing when none can be found.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.Integration.ServerInterface;
using IXLAVO.Integriti.Integration.ServerInterface.BackgroundTasks;
using IXLAVO.Integriti.Integration.ServerInterface.Imports;
using IXLAVO.Integriti.Common;

namespace SaltoPlugin
{
    public static partial class SaltoEntityImporter
    {
        /// <summary>
        /// Returns door lists, then users, then permission groups; each user or group is listed
        /// once, whatever number of permissions it held on the old door.
        /// </summary>
        static List<Entity> ReassignDoorAccess(Door selectedDoor, Door door, IApiSession api)
        {
            List<Entity> entitiesToSave = new List<Entity>();

            List<DoorList> groupsSharingDoor = api.Query<DoorList>().Where(x => x.Doors.Any(doorEntry => doorEntry.ID == door.ID)).ToList();
            // Each door list containing the old door gets the new door added before the old one is
            // removed.
            foreach (DoorList group in groupsSharingDoor)
            {
                group.Doors.Add(selectedDoor);
                bool removed = group.Doors.Remove(door);
            }

            // Only the first permission on the old door is paired with each user, so any further
            // permissions that user has on that door stay unchanged.
            List<(User, UserPermission)> usersWithDoorPermissions = api.Query<User>().Where(u => u.Permissions.Any(p => p.What.ID == door.ID)).ToList().Select(u => (u, u.Permissions.First(p => p.What.ID == door.ID))).ToList();

            foreach ((User user, UserPermission permission) in usersWithDoorPermissions)
            {
                List<UserPermission> userPermissions = user.Permissions;
                UserPermission newPermission = new UserPermission();
                // The copy keeps the original's settings and is then pointed at the new door and
                // its owner.
                newPermission.CloneFrom(permission);
                newPermission.What = selectedDoor;
                newPermission.User = user;
                userPermissions.Add(newPermission);
                bool removed = user.Permissions.Remove(permission);
                // The old permission is deleted through the session straight away, while its
                // replacement is stored only when the caller saves the returned user.
                api.Delete(permission);
            }

            List<(PermissionGroup, PermissionGroupPermission)> groupsWithDoorPermissions = api.Query<PermissionGroup>().Where(g => g.Permissions.Any(p => p.What.ID == door.ID)).ToList().Select(g => (g, g.Permissions.First(p => p.What.ID == door.ID))).ToList();
            foreach ((PermissionGroup group, PermissionGroupPermission permission) in groupsWithDoorPermissions)
            {
                
                // Same replacement as for users, applied to the first matching permission group
                // entry.
                List<PermissionGroupPermission> groupPermissions = group.Permissions;
                PermissionGroupPermission newPermission = new PermissionGroupPermission();
                newPermission.CloneFrom(permission);
                newPermission.What = selectedDoor;
                newPermission.PermissionGroup = group;
                groupPermissions.Add(newPermission);
                bool removed = group.Permissions.Remove(permission);
                api.Delete(permission);
            }

            entitiesToSave.AddRange(groupsSharingDoor);
            entitiesToSave.AddRange(usersWithDoorPermissions.Select(x => x.Item1));
            entitiesToSave.AddRange(groupsWithDoorPermissions.Select(x => x.Item1));

            return entitiesToSave;
        }
        private static SaltoController FindController(SaltoPersistedConnection.SaltoInstance instance, IApiSession api)
        {
            // A null or empty ID list throws, as does an ID with no matching controller; any IDs
            // after the first are ignored.
            if (instance.RelatedControllerIDs == null)
            {
                throw new Exception("");
            }
            if (!instance.RelatedControllerIDs.Any())
            {
                throw new Exception("");
            }

            int controllerId = instance.RelatedControllerIDs.First();
            SaltoController controller = api.Query<SaltoController>()
                .FirstOrDefault(sc => sc.ID == controllerId);
            if (controller == null)
            {
                throw new Exception("");
            }

            return controller;
        }
    }
}
