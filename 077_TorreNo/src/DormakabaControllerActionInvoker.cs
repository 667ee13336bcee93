/*
 * Turns an Integriti door control action into Dormakaba door commands and sends one command for
 * each linked door. InvokeAction checks the action type and maps it through MapDoorAction. It then
 * checks that a keyplan exists for the controller and resolves the request manager, the client and
 * the gateway stream from the instance's configuration. Each entry in the action's controller info
 * goes to ExecuteActionSingleDoor, which finds the gateway and actuator by GUID and sends the
 * matching command. Setup problems throw, while per-door failures are logged and counted so the
 * remaining doors are still tried.
 */
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using static TorreNo.DormakabaControllerActionInvoker;
using static TorreNo.DormakabaPersistedConnection;
using System.Drawing.Design;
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
        /// Returns 4 when at least one door command fails and 0 when all succeed; any setup check
        /// that fails throws before a command is sent.
        /// </summary>
        public static int InvokeAction(DeviceInfo device, IntegratedDeviceControllerAction action, DormakabaInstance instance)
        {
            // The pattern match also binds doorAction, which the later steps use for the action
            // type, the duration and the controller id.
            if (!(action is IntegratedDeviceControllerDoorAction doorAction))
            {
                //only supporting door actions at the moment
                throw new Exception("Action type not supported.");
            }

            //convert integriti actiontype into the dormakaba doors action
            var dormAction = MapDoorAction(doorAction.ActionType, doorAction.Duration.TotalSeconds > 0);

            //find which keyplan the represents the door/garage door/lift we will be calling

            if (!instance.StateData.ControllerToKeyplanMap.TryGetValue(doorAction.DeviceController.DeviceController.Id, out var keyplan))
            {
                // The lookup is keyed by the controller's Id, but the message reports the action's
                // DeviceID.
                throw new Exception($"A keyplan was not found for Device ID {action.DeviceID}");
            }

            //find the request manager which is associated with the interface id
            var requestManager = DormakabaConnectionManager.GetOrCreateRequestManager(instance.Device);
            // The request manager is per interface device, so every door in this action shares one
            // manager and connection.
            if (requestManager == null) throw new Exception($"Request manager for interface {instance.Device.DeviceId} not found to handle call.  See for task status raised errors");


            //may have multiple streams, but for right now only determine we need to call user on single stream

            if (requestManager.Configuration == null || !requestManager.Configuration.TryGetValue(instance.SystemData.DeviceData.ClientName, out var client))
            {
                // Reached when the manager has no configuration at all, or has one without an
                // entry keyed by the instance's ClientName.
                throw new Exception($"Client for this instance {instance.Device.DeviceId} not found in connection manager");
            }

            // Picks the gateway stream, the one whose name equals the configured gateway stream
            // name.
            var stream = client.Streams.Where(c => c.StreamName.Equals(instance.SystemData.DeviceData.GatewayStreamName)).FirstOrDefault();
            // FirstOrDefault gives null when no stream name matches, so a configuration that lacks
            // the gateway stream fails here rather than later.
            if (stream == null) throw new Exception($"Stream for this instance {instance.Device.DeviceId} not found");


            // Holds the keys of the info entries whose door call failed; only whether the list has
            // any entries affects the return value.
            List<long> failedCalls = new List<long>();
            foreach (var kvp in action.InternalControllerActionInfo)
            {
                // Each entry's ControllerLinkID is the door GUID string that
                // ExecuteActionSingleDoor parses to find the actuator.
                if (!ExecuteActionSingleDoor(instance, requestManager, stream, doorAction, dormAction, kvp.Value.ControllerLinkID))
                {
                    failedCalls.Add(kvp.Key);
                }
            }

            return failedCalls.Any() ? 4 : 0;
        }


        /// <summary>
        /// isTimed is true when the requested duration is above zero seconds. For example,
        /// Momentary with 5 s gives DoorOpenOnce, and with 0 s it gives DoorUnlockMode.
        /// </summary>
        private static DormakabaDoorAction MapDoorAction(IntegratedDeviceControllerActionType actionType, bool isTimed)
        {
            switch (actionType)
            {
                case IntegratedDeviceControllerActionType.Momentary:
                return isTimed?DormakabaDoorAction.DoorOpenOnce:DormakabaDoorAction.DoorUnlockMode;
                case IntegratedDeviceControllerActionType.Unlock:
                return DormakabaDoorAction.DoorUnlockMode;
                case IntegratedDeviceControllerActionType.ClearAutomatic:
                // ClearAutomatic with a 30 s duration gives the timed lock-shutdown mode; with no
                // duration it gives normal operation.
                return isTimed ? DormakabaDoorAction.DoorLockShutdownWithTimeoutMode : DormakabaDoorAction.DoorNormalOperationMode;
                case IntegratedDeviceControllerActionType.Lock:
                return DormakabaDoorAction.DoorNormalOperationMode;
                case IntegratedDeviceControllerActionType.Disable:
                return DormakabaDoorAction.DoorLockShutdownMode;
                case IntegratedDeviceControllerActionType.Unlatch:
                return DormakabaDoorAction.DoorOpenOnce;
                case IntegratedDeviceControllerActionType.LockShutdownWithTimeout:
                return DormakabaDoorAction.DoorLockShutdownWithTimeoutMode;
                
                // Any action type not listed throws, and InvokeAction passes the exception to its
                // caller before a door is contacted.
                default:
                throw new Exception($"Key Plan mode '{EnumDescriptionTypeConverter.GetEnumDescription(actionType)}' not handled.");

            }
        }

        /// <summary>
        /// Returns false, after logging a warning, for a missing gateway, a missing actuator, an
        /// unhandled action, a refused call or an exception during the call.
        /// </summary>
        private static bool ExecuteActionSingleDoor(DormakabaInstance instance, DormakabaRequestManager requestManager, DormakabaStream stream, IntegratedDeviceControllerDoorAction integratedDeviceControllerDoorAction, DormakabaDoorAction doorAction,string keyplanDoorGuid)
        {
            // Guid.Parse throws on a null or malformed string, and this call sits outside the try,
            // so the exception leaves InvokeAction and the remaining doors are not tried.
            var parseAsGuid = Guid.Parse(keyplanDoorGuid);
            // Picks the first gateway in the stream that lists an actuator with this GUID.
            var gateway = stream.Gateways.Where((c) => c.Actuators.Any((a) => a.RealGUID == parseAsGuid)).FirstOrDefault();
            if (gateway == null)
            {
                instance.LoggingOracle.WriteToLog(LogLevel.Warn, $"Gateway for actuator with provisioning guid {parseAsGuid} not found.  Check actuator is configured to use gateway on Doorlog Mobile");
                return false;
            }

            // Deferred LINQ query over the chosen gateway's actuators; it is evaluated when
            // FirstOrDefault runs.
            var matchingActuators = gateway.Actuators.Where((a) => a.RealGUID == parseAsGuid);
            // Every actuator the plug-in syncs is a door, so the first one with the id is driven.
            var actuator = matchingActuators.FirstOrDefault();
            if (actuator == null)
            {
                instance.LoggingOracle.WriteToLog(LogLevel.Warn, $"Door Actuator with provisioning guid { matchingActuators.First().LogicalName } not found on gateway {gateway.IPAddress}.");
                return false;
            }


            try
            {

                bool callOutcome;
                // Each case passes the actuator's logical name, its keyplan index and the gateway
                // IP to the request manager. The timed cases also pass the duration in seconds.
                switch (doorAction)
                {

                    case DormakabaDoorAction.DoorOpenOnce:
                    // The duration is sent as text; TotalSeconds.ToString() uses the current
                    // culture, so 5 seconds becomes "5".
                    callOutcome = requestManager.SendDoorOpenOnceCommand(actuator.LogicalName, actuator.KeyplanIndex, integratedDeviceControllerDoorAction.Duration.TotalSeconds.ToString(),gateway.IPAddress);
                    break;
                    case DormakabaDoorAction.DoorNormalOperationMode:
                    callOutcome = requestManager.SendDoorNormalOperationModeCommand(actuator.LogicalName, actuator.KeyplanIndex,gateway.IPAddress);
                    break;
                    case DormakabaDoorAction.DoorUnlockMode:
                    callOutcome = requestManager.SendDoorUnlockModeCommand(actuator.LogicalName, actuator.KeyplanIndex, gateway.IPAddress);
                    break;
                    case DormakabaDoorAction.DoorUnlockWithTimeoutMode:
                    callOutcome = requestManager.SendDoorUnlockWithTimeoutModeCommand(actuator.LogicalName, actuator.KeyplanIndex, integratedDeviceControllerDoorAction.Duration.TotalSeconds.ToString(), gateway.IPAddress);
                    break;
                    case DormakabaDoorAction.DoorLockShutdownMode:
                    callOutcome = requestManager.SendDoorLockShutdownModeCommand(actuator.LogicalName, actuator.KeyplanIndex, gateway.IPAddress);
                    break;
                    case DormakabaDoorAction.DoorLockShutdownWithTimeoutMode:
                    callOutcome = requestManager.SendDoorLockShutdownWithTimeoutModeCommand(actuator.LogicalName, actuator.KeyplanIndex, integratedDeviceControllerDoorAction.Duration.TotalSeconds.ToString(), gateway.IPAddress);
                    break;

                    default:
                    instance.LoggingOracle.WriteToLog(LogLevel.Warn, $"Door Action {EnumDescriptionTypeConverter.GetEnumDescription(doorAction)} for {actuator.LogicalName}");
                    return false;
                }
                // A false outcome means the manager did not complete the request; the warning
                // points to the gateway's connection to the Hub.
                if (!callOutcome)
                {
                    instance.LoggingOracle.WriteToLog(LogLevel.Warn, $"Door Action {EnumDescriptionTypeConverter.GetEnumDescription(doorAction)} request aborted for actuator '{actuator.LogicalName}'. Check status of gateway '{gateway.Name}' is online/connected with Hub.");
                }
                // Only a true result from the request manager counts as success for this door.
                return callOutcome;


            }
            catch (Exception ex)
            {
                // Exceptions from the send call are logged here and counted as a failed door
                // instead of stopping the loop in InvokeAction.
                instance.LoggingOracle.WriteExceptionToLog($"Door Action {EnumDescriptionTypeConverter.GetEnumDescription(doorAction)} for {actuator.LogicalName} failed", ex);
                return false;
            }

        }


        /// <summary>
        /// The type converter lets EnumDescriptionTypeConverter.GetEnumDescription read the
        /// IRDescription text that appears in the log messages.
        /// </summary>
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
