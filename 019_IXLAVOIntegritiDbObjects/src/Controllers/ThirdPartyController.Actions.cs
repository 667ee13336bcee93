// The action a third-party controller hands to its plug-in (030 IntegrationBridge, IControllerActionInvoker).
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Interface;

namespace IXLAVO.Integriti.DbObjects.Controllers
{
    public static class ThirdPartyControllerActions
    {
        /// <summary>
        /// The plug-in's form of the message's action on this controller's entities: a door action
        /// for a door or door list action; null for any other action, which the plug-ins cannot take.
        /// </summary>
        public static IntegratedDeviceControllerAction GetControllerAction(this ThirdPartyController controller, InvokeActionMessage cmd)
        {
            if (!(cmd.Action is DoorActionBase doorAction))
                return null;
            bool assert = cmd.EdgeType == ActionEdgeType.Assert;
            var result = new IntegratedDeviceControllerDoorAction
            {
                ActionType = GetDoorActionType(assert ? doorAction.OnAssert : doorAction.OnDeAssert, doorAction.Genre),
                Duration = assert ? doorAction.UnlockTime : TimeSpan.Zero,
                DeviceID = controller.ThirdPartySystemDevice?.ID ?? Guid.Empty,
                DeviceController = new IntegratedDeviceControllerLink
                {
                    DeviceController = new IntegratedDeviceControllerInfo { Id = controller.ID, Name = controller.Name },
                },
            };
            // Only the doors of this controller (the entity itself, or the members of a list).
            IEnumerable<Entity> doors = doorAction.Entity is IListEntity list ? list.Items.OfType<Entity>() : new[] { doorAction.Entity };
            foreach (Entity door in doors.Where(door => door is IControllerEntity member && member.Controller?.ID == controller.ID))
            {
                result.SubscribedIndexes.Add(door.ID);
                result.InternalControllerActionInfo[door.ID] = new ControllerActionEntityInfo { EntityId = door.ID };
            }
            return result;
        }

        private static IntegratedDeviceControllerActionType GetDoorActionType(ActionPredicate predicate, DoorActionGenre genre)
        {
            if (genre == DoorActionGenre.Override)
                return predicate == ActionPredicate.TurnOff ? IntegratedDeviceControllerActionType.OverrideLockDoor : IntegratedDeviceControllerActionType.OverrideUnlockDoor;
            if (genre == DoorActionGenre.Resume)
                return IntegratedDeviceControllerActionType.OverrideResume;
            switch (predicate)
            {
                case ActionPredicate.TurnOff:
                    return IntegratedDeviceControllerActionType.LockDoor;
                case ActionPredicate.Toggle:
                    return IntegratedDeviceControllerActionType.ToggleDoorUnlockState;
                default:
                    return IntegratedDeviceControllerActionType.UnlockDoor;
            }
        }
    }
}
