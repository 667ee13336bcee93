using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using static TorreNo.DormakabaControllerActionInvoker;
using static TorreNo.DormakabaPersistedConnection;
using static IXLAVO.Integriti.Integration.Util.IntegrationExtensions;
using System.Drawing.Design;
using static IXLAVO.Util.ExtensionLibrary;
using System.ComponentModel;
using Support;
using LogLevel = IXLAVO.Logging.LogLevel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace TorreNo
{
    public static class DormakabaControllerActionInvoker
    {
        /// <summary>
        /// Runs a door action against every controller link of the device. Setup problems such as a
        /// missing keyplan, request manager, client or stream throw, while failures on individual
        /// doors are folded into the return code.
        /// </summary>
        public static int InvokeAction(DeviceInfo device, IntegratedDeviceControllerAction action, DormakabaInstance instance)
        {
            // Non-door actions are rejected before any lookup is done.
            if (!(action is IntegratedDeviceControllerDoorAction doorAction))
            {
                //only supporting door actions at the moment
                throw new Exception("Action type not supported.");
            }

            //convert integriti actiontype into the dormakaba doors action
            var dormAction = MapDoorAction(doorAction.ActionType, doorAction.Duration.TotalSeconds > 0);

            //find which keyplan the represents the door/garage door/lift we will be calling

            if (!instance.DeviceKeyplanMap.TryGetValue(action.DeviceID, out var keyplan))
            {
                throw new Exception($"A keyplan was not found for Device ID {action.DeviceID}");
            }

            //find the request manager which is associated with the interface id
            var requestManager = DormakabaConnectionManager.GetOrCreateRequestManager(instance.DeviceInfo);
            if (requestManager == null) throw new Exception($"Request manager for interface {instance.DeviceInfo.InterfaceID} not found to handle call.  See for task status raised errors");


            //check that calls are made on current thread
            requestManager.CheckCurrentThreadIsCreationContextThread();

            //may have multiple streams, but for right now only determine we need to call user on single stream

            if (requestManager.Clients == null || !requestManager.Clients.TryGetValue(instance.LastClientURL.ClientUrl(), out var client))
            {
                throw new Exception($"Client for this instance {instance.DeviceInfo.InterfaceID} not found in connection manager");
            }

            // Picks the stream whose provisioning ID string equals the keyplan's project
            // identifier. If the keyplan info file is null, no stream matches and the next line
            // throws.
            var stream = client.Streams.Where(c => c.ProvisioningID.ToString().Equals(instance.KeyplanInfoFile?.ProjectUniqueIdentifier)).FirstOrDefault();
            if (stream == null) throw new Exception($"Stream for this instance {instance.DeviceInfo.InterfaceID} not found");


            List<long> failedCalls = new List<long>();
            foreach (var kvp in action.InternalControllerActionInfo)
            {
                // Each internal controller entry is tried on its own, so one failed door doesn't
                // stop the remaining doors from being attempted.
                if (!ExecuteActionSingleDoor(instance, requestManager, stream, doorAction, dormAction, kvp.Value.ControllerLinkID))
                {
                    failedCalls.Add(kvp.Key);
                }
            }

            // Returns 4 if at least one door failed and 0 only if every door succeeded. Which
            // doors failed is collected by key but never returned.
            return failedCalls.Any() ? 4 : 0;
        }


        /// <summary>
        /// isTimed is true only when the requested duration is greater than zero.
        /// </summary>
        private static DormakabaDoorAction MapDoorAction(IntegratedDeviceControllerActionType actionType, bool isTimed)
        {
            switch (actionType)
            {
                case IntegratedDeviceControllerActionType.Momentary:
                // A Momentary action with a positive duration opens the door once. Without a
                // duration it falls back to holding the door in unlock mode.
                return isTimed?DormakabaDoorAction.DoorOpenOnce:DormakabaDoorAction.DoorUnlockMode;
                case IntegratedDeviceControllerActionType.Unlock:
                return DormakabaDoorAction.DoorUnlockMode;
                case IntegratedDeviceControllerActionType.ClearAutomatic:
                // A timed ClearAutomatic maps to the lock shutdown timeout mode, while an untimed
                // one maps to normal operation, the same result as Lock.
                return isTimed ? DormakabaDoorAction.DoorLockShutdownWithTimeoutMode : DormakabaDoorAction.DoorNormalOperationMode;
                case IntegratedDeviceControllerActionType.Lock:
                return DormakabaDoorAction.DoorNormalOperationMode;
                case IntegratedDeviceControllerActionType.Disable:
                return DormakabaDoorAction.DoorLockShutdownMode;
                case IntegratedDeviceControllerActionType.Unlatch:
                return DormakabaDoorAction.DoorOpenOnce;
                case IntegratedDeviceControllerActionType.LockShutdownWithTimeout:
                return DormakabaDoorAction.DoorLockShutdownWithTimeoutMode;
                
                // Any action type not listed here is refused with an exception rather than mapped
                // to a default mode.
                default:
                throw new Exception($"Key Plan mode '{EnumDescriptionConverter.GetDescription(actionType)}' not handled.");

            }
        }

        private static bool ExecuteActionSingleDoor(DormakabaInstance instance, DormakabaRequestManager requestManager, DormakabaStream stream, IntegratedDeviceControllerDoorAction integratedDeviceControllerDoorAction, DormakabaDoorAction doorAction,string keyplanDoorGuid)
        {
            // Guid.Parse throws on a malformed link ID. That happens outside the try below, so the
            // exception escapes InvokeAction and the rest of the doors are skipped.
            var parseAsGuid = Guid.Parse(keyplanDoorGuid);
            var gateway = stream.Gateways.Where((c) => c.Actuators.Any((a) => a.ProvisioningID == parseAsGuid)).FirstOrDefault();
            if (gateway == null)
            {
                instance.LastClientURL.WriteLogMessage(LogLevel.Warn, $"Gateway for actuator with provisioning guid {parseAsGuid} not found.  Check actuator is configured to use gateway on Doorlog Mobile");
                return false;
            }

            var matchingActuators = gateway.Actuators.Where((a) => a.ProvisioningID == parseAsGuid);
            // Only an actuator whose mapping is "DOOR", compared without regard to case, is
            // driven. Any other mapping on the same provisioning ID is ignored.
            var actuator = matchingActuators.Where((a) => a.GetMapping().ToUpper().Equals("DOOR")).FirstOrDefault();
            if (actuator == null)
            {
                // First() cannot throw here, because the gateway was chosen for having at least
                // one actuator with this ID.
                instance.LastClientURL.WriteLogMessage(LogLevel.Warn, $"Door Actuator with provisioning guid { matchingActuators.First().GetProvisioningID() } not found on gateway {gateway.GetProvisioningID()}.");
                return false;
            }


            try
            {

                bool callOutcome;
                switch (doorAction)
                {

                    case DormakabaDoorAction.DoorOpenOnce:
                    // The duration is passed as whole or fractional seconds in text form. For
                    // example, a 5 second duration is sent as "5".
                    callOutcome = requestManager.Doors.PostDoorOpenOnce(actuator.GetProvisioningID(), instance.LoginAuthentication.ProvisioningToken, integratedDeviceControllerDoorAction.Duration.TotalSeconds.ToString(),gateway.GetProvisioningID());
                    break;
                    case DormakabaDoorAction.DoorNormalOperationMode:
                    callOutcome = requestManager.Doors.PostDoorNormalOperationMode(actuator.GetProvisioningID(), instance.LoginAuthentication.ProvisioningToken,gateway.GetProvisioningID());
                    break;
                    case DormakabaDoorAction.DoorUnlockMode:
                    callOutcome = requestManager.Doors.PostDoorUnlockMode(actuator.GetProvisioningID(), instance.LoginAuthentication.ProvisioningToken, gateway.GetProvisioningID());
                    break;
                    // MapDoorAction never produces this mode, so this case is reached only if the
                    // mapping is extended.
                    case DormakabaDoorAction.DoorUnlockWithTimeoutMode:
                    callOutcome = requestManager.Doors.PostDoorUnlockWithTimeOutMode(actuator.GetProvisioningID(), instance.LoginAuthentication.ProvisioningToken, integratedDeviceControllerDoorAction.Duration.TotalSeconds.ToString(), gateway.GetProvisioningID());
                    break;
                    case DormakabaDoorAction.DoorLockShutdownMode:
                    callOutcome = requestManager.Doors.PostDoorLockShutdownMode(actuator.GetProvisioningID(), instance.LoginAuthentication.ProvisioningToken, gateway.GetProvisioningID());
                    break;
                    case DormakabaDoorAction.DoorLockShutdownWithTimeoutMode:
                    callOutcome = requestManager.Doors.PostDoorLockShutdownWithTimeOutMode(actuator.GetProvisioningID(), instance.LoginAuthentication.ProvisioningToken, integratedDeviceControllerDoorAction.Duration.TotalSeconds.ToString(), gateway.GetProvisioningID());
                    break;

                    default:
                    instance.LastClientURL.WriteLogMessage(LogLevel.Warn, $"Door Action {EnumDescriptionConverter.GetDescription(doorAction)} for {actuator.GetProvisioningID()}");
                    return false;
                }
                // A false outcome means the request was rejected or aborted rather than thrown. It
                // is logged as a likely gateway connectivity problem.
                if (!callOutcome)
                {
                    instance.LastClientURL.WriteLogMessage(LogLevel.Warn, $"Door Action {EnumDescriptionConverter.GetDescription(doorAction)} request aborted for actuator '{actuator.GetProvisioningID()}'. Check status of gateway '{instance.KeyplanInfoFile?.ProjectUniqueIdentifier}' is online/connected with Hub.");
                }
                return callOutcome;


            }
            catch (Exception ex)
            {
                instance.LastClientURL.WriteLogMessage($"Door Action {EnumDescriptionConverter.GetDescription(doorAction)} for {actuator.GetProvisioningID()} failed", ex);
                return false;
            }

        }


        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum DormakabaDoorAction
        {
            [IRDescription("Door Open Once")]
            DoorOpenOnce,
            [IRDescription("Door Lock Shutdown Mode")]
            DoorLockShutdownMode,
            [IRDescription("Door Unlock Mode")]
            DoorUnlockMode,
            [IRDescription("Door Normal Operation Mode")]
            DoorNormalOperationMode,
            [IRDescription("Door Unlock With Timeout Mode")]
            DoorUnlockWithTimeoutMode,
            [IRDescription("Door Lock Shutdown With Timeout Mode")]
            DoorLockShutdownWithTimeoutMode
        }


    }
}
