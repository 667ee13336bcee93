using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.ORM;

namespace Singletons
{
    /// <summary>
    /// The Schindler PORT service's controller and floor lookups (the synchroniser and the card exporter
    /// reached the same lookups as SchindlerLiftQueries, SchindlerControllerStore and LiftFloorCache).
    /// </summary>
    internal static class LiftFloorRepository
    {
        /// <summary>Floors the synchroniser has given a state to since the last floor change.</summary>
        internal static readonly Dictionary<LiftFloor, bool> SeenFloors = new Dictionary<LiftFloor, bool>(new LiftFloorComparer());

        /// <summary>
        /// The controller with the stored ID, else this server's first Schindler controller, else a new one
        /// (saved; created tells the caller to store its ID).
        /// </summary>
        internal static SchindlerController GetOrCreateController(ISession session, Guid machineId, long? controllerId, out bool created)
        {
            created = false;
            var controllers = session.CreateLinqQuery<SchindlerController>().ToList();
            var controller = controllerId.HasValue ? controllers.FirstOrDefault(c => c.ID == controllerId.Value) : null;
            if (controller == null)
                controller = controllers.FirstOrDefault(c => c.ThirdPartySystemDevice?.AssociatedServer?.ID == machineId);
            if (controller != null)
                return controller;

            controller = (SchindlerController)ControllerIdAllocator.GetController(session, machineId, ControllerType.SchindlerController);
            session.Save(controller);
            created = true;
            return controller;
        }

        internal static List<PermissionGroup> GetPermissionGroups(ISession session, IEntityFieldFormatter formatter)
        {
            return session.CreateQuery<PermissionGroup>().ToList();
        }

        /// <summary>The lift floors the group's permissions name that belong to the controller.</summary>
        internal static List<LiftFloor> GetGroupFloors(PermissionGroup group, ISession session, SchindlerController controller)
        {
            return (group.Permissions ?? new List<PermissionGroupPermission>())
                .Select(permission => permission.What as LiftFloor)
                .Where(floor => floor != null && controller != null && floor.Controller?.ID == controller.ID)
                .ToList();
        }

        /// <summary>Each mapped floor's text (the floor mapping field), keyed by floor ID and controller ID.</summary>
        internal static Dictionary<SchindlerLiftService.FloorReviewKey, string> LoadFloorReviewMap(ISession session)
        {
            var map = new Dictionary<SchindlerLiftService.FloorReviewKey, string>();
            int fieldId = CustomFieldSeeder.FieldIds[ResourceStrings.FromMilliseconds(118051)];
            foreach (LiftFloor floor in session.CreateQuery<LiftFloor>().ToList())
            {
                string text = floor.CustomFieldValues?.OfType<StringCustomFieldValue>().FirstOrDefault(value => value.FieldDefinitionID == fieldId)?.Value as string;
                if (!string.IsNullOrEmpty(text) && floor.Controller != null)
                    map[new SchindlerLiftService.FloorReviewKey(floor.ID, floor.Controller.ID)] = text;
            }
            return map;
        }

        /// <summary>Stores the floor's access (enabled is Free) and forced state.</summary>
        internal static void SetFloorState(ISession session, LiftFloor floor, bool enabled, FloorState.FloorForcedState forcedState)
        {
            FloorState state = session.GetObject<FloorState>(floor.ID) ?? new FloorState(floor.ID);
            state.AccessState = enabled ? FloorState.FloorAccessState.Free : FloorState.FloorAccessState.Secure;
            state.ForcedState = forcedState;
            session.Save(state);
        }

        internal static bool TryParseFloorNumber(string text, out int number)
        {
            return int.TryParse(text?.Trim(), out number);
        }

        /// <summary>Forgets the seen floors and tells clients the floor states changed.</summary>
        internal static void NotifyFloorsChanged(DatabaseManager host)
        {
            SeenFloors.Clear();
            host.MessagingServices?.BroadcastMessage(new DataChangedMessage(ChangeType.Update, typeof(FloorState).Name, Enumerable.Empty<object>()));
        }
    }
}
