/*
 * Turns host commands for a CellGuard device into text commands and sends them over a connection
 * that is already open for the device's control surface. InvokeCommand checks licensing, picks the
 * control surface (the device itself when it is a TFT control surface, otherwise its parent),
 * reads its connection details for log verbosity, and dispatches on the command type. The call,
 * answer, end and lock handlers look up endpoint addresses through CellGuardPersistedConnection,
 * try a second key when the first lookup is blank, and build a colon-separated command.
 * PushCommandToController prefixes the connection's session id and sends the result, or just logs
 * when no connection is registered.
 */
using System;
using System.Linq;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace CellGuardPlugin
{
    public static class CellGuardCommandInvoker
    {

        private static string PluginName => CellGuardPluginDescription.IntegrationName;

        /// <summary>
        /// Returns false when a handler cannot resolve an address. Advanced commands return true
        /// even when the push only logs a missing connection, and unhandled command types throw.
        /// </summary>
        public static bool InvokeCommand(DeviceInfo deviceInfo, CellGuardCommandType commandType, BaseCommand commandData)
        {
            Licensing.EnsureVersionLicensed(CellGuardPluginDescription.HostInterface, CellGuardPluginDescription.REQUIRED_VERSION_NUMBER, false);
            // A device placed under a TFT control surface uses its parent's attributes and
            // connection, so the parent must be that surface.
            DeviceInfo controlSurface = deviceInfo.DeviceType == DeviceType.Control_Surface_TFT ? deviceInfo : deviceInfo.ParentDevice;
            IntercomConnectionDetails connectionDetails = IntegrationSerializeHelper.DeserializeItem<IntercomConnectionDetails>(controlSurface.Attributes);

            // Verbosity comes from the control surface's serialized attributes, so every command
            // on that surface logs at the same level.
            var log = new LoggingOracle(PluginName, CellGuardPluginDescription.HostInterface, connectionDetails.LogVerbosity);

            switch (commandType)
            {
                case CellGuardCommandType.CallIntercom:
                    {
                        // The cast yields null for any other data type, and the handler reads
                        // Destination and Covert from it, so callers must pass this type.
                        var data = commandData as CellGuardCallIntercomCommandData;
                        return HandleLegacyIntercomConnection(log, deviceInfo, data);
                    }
                case CellGuardCommandType.AnswerCall:
                    {
                        return HandleLegacyAnswerCall(log, deviceInfo);
                    }
                case CellGuardCommandType.EndCall:
                    {
                        return HandleLegacyEndCall(log, deviceInfo);
                    }
                case CellGuardCommandType.SetConsoleLockState:
                    {
                        var data = commandData as CellGuardSetConsoleLockStateCommandData;
                        return HandleLegacySetConsoleLockState(log, deviceInfo, data);
                    }
                case CellGuardCommandType.AdvancedCommand:
                {
                        var data = commandData as CellGuardAdvancedCommandData;
                        // The ToString text of the advanced data is both logged and sent
                        // unchanged, so it is the wire payload.
                        log.LogInvokeCommand(deviceInfo, commandType.ToString(),string.Format("Doing command '{0}'", data.ToString()));

                        
                        PushCommandToController(log,controlSurface, data.ToString());

                        return true;
                    }
                default:
                        throw new Exception(string.Format("Unhandled CommandType '{0}'", commandType));
            }
        }

        
        /// <summary>
        /// The connection is keyed by the control surface's DeviceId. With session "S1" and command
        /// "END_CALL:E1:W1", the text sent is "doc :S1:END_CALL:E1:W1".
        /// </summary>
        private static void PushCommandToController(LoggingOracle log, DeviceInfo controlSurface, string commandString)
        {
            if (!CellGuardPersistedConnection.s_activePersistedConnections.TryGetValue(controlSurface.DeviceId, out var connectionDetails))
            {
                log.LogInvokeCommandUnableToInvoke(controlSurface, "PushCommandToController", "Data missing. This means we couldn't send the command to endpoint!");
                return;
            }

            log.LogInvokeCommandExistingConnection(controlSurface);
            connectionDetails.Client.SendData(string.Format("doc :{0}:{1}", connectionDetails.Client.SessionId, commandString));

            log.LogInvokeCommandExecuted(controlSurface);
        }

        /// <summary>
        /// Tries the device's own Id as the workstation key, with the call address as the custom
        /// field. If that finds no endpoint, the roles swap and the call address becomes the key.
        /// For example, if Id "W1" has no endpoint but destination "D2" maps to "E7", it sends
        /// "CALL:E7:W1:".
        /// </summary>
        private static bool HandleLegacyIntercomConnection(IXLAVO.Integration.Util.LoggingOracle log, DeviceInfo deviceInfo, CellGuardCallIntercomCommandData commandData)
        {
            // The destination is first mapped through the parent's workstation-to-intercom table;
            // without a match it is used unchanged as the address.
            var callAddress = GetOutboundCallString(deviceInfo.ParentDevice, commandData.Destination) ?? commandData.Destination;
            var workstationMacAddress = deviceInfo.Id as string;
            var customMacAddress = callAddress;
            var endpointMacAddress = CellGuardPersistedConnection.GetAddressOfWorkstation(workstationMacAddress);
            if (string.IsNullOrWhiteSpace(endpointMacAddress))
            {
                workstationMacAddress = callAddress;
                customMacAddress = deviceInfo.Id as string;
                endpointMacAddress = CellGuardPersistedConnection.GetAddressOfWorkstation(workstationMacAddress);
            }
            if (string.IsNullOrWhiteSpace(endpointMacAddress))
            {
                log.LogInvokeCommandUnableToInvoke(deviceInfo, CellGuardCommandType.CallIntercom.ToString(), string.Format("Couldn't find intercom Mac Address for '{0}'", workstationMacAddress));
                return false;
            }
            else
            {
                log.LogInvokeCommand(deviceInfo, CellGuardCommandType.CallIntercom.ToString(), string.Format("Found intercom Mac Address for '{0}' is '{1}'. Custom workstation mac is {2}", workstationMacAddress, endpointMacAddress, customMacAddress));
                // The last segment is empty unless Covert is set. This gives "CALL:E1:W1:"
                // or "CALL:E1:W1::startCallWithAudio".
                PushCommandToController(log,deviceInfo.ParentDevice, $"CALL:{endpointMacAddress}:{customMacAddress}:{(commandData.Covert ? ":startCallWithAudio" : "")}");

                return true;
            }
        }

        /// <summary>
        /// Looks up the endpoint by the device's own Id, then by the Id of the call leg last
        /// associated with it. The failure message always names deviceInfo.Id, not the second key.
        /// </summary>
        private static bool HandleLegacyAnswerCall(IXLAVO.Integration.Util.LoggingOracle log, DeviceInfo deviceInfo)
        {
            string workstationMacAddress = deviceInfo.Id as string;
            string endpointMacAddress = CellGuardPersistedConnection.GetAddressOfWorkstation(workstationMacAddress);
            if (string.IsNullOrWhiteSpace(endpointMacAddress))
            {
                workstationMacAddress = GetConnectionDetails(deviceInfo);
                endpointMacAddress = CellGuardPersistedConnection.GetAddressOfWorkstation(workstationMacAddress);
            }
            if (string.IsNullOrWhiteSpace(endpointMacAddress))
            {
                log.LogInvokeCommandUnableToInvoke(deviceInfo, CellGuardCommandType.AnswerCall.ToString(), string.Format("Couldn't find intercom Mac Address for '{0}'", deviceInfo.Id));
                return false;
            }
            else
            {
                log.LogInvokeCommand(deviceInfo, CellGuardCommandType.AnswerCall.ToString(), string.Format("Found intercom Mac Address for '{0}' is '{1}'", endpointMacAddress, workstationMacAddress));
                // The workstation field carries whichever key produced the endpoint, which may be
                // the call leg Id rather than the device Id.
                PushCommandToController(log,deviceInfo.ParentDevice, $"ANSWER_CALL:{endpointMacAddress}:{workstationMacAddress}:");
                return true;
            }
        }
        /// <summary>
        /// Uses the same two-step lookup as answering a call.
        /// </summary>
        private static bool HandleLegacyEndCall(IXLAVO.Integration.Util.LoggingOracle log, DeviceInfo deviceInfo)
        {
            string workstationMacAddress = deviceInfo.Id as string;
            string endpointMacAddress = CellGuardPersistedConnection.GetAddressOfWorkstation(workstationMacAddress);
            if (string.IsNullOrWhiteSpace(endpointMacAddress))
            {
                workstationMacAddress = GetConnectionDetails(deviceInfo);
                endpointMacAddress = CellGuardPersistedConnection.GetAddressOfWorkstation(workstationMacAddress);
            }
            if (string.IsNullOrWhiteSpace(endpointMacAddress))
            {
                log.LogInvokeCommandUnableToInvoke(deviceInfo, CellGuardCommandType.EndCall.ToString(), string.Format("Couldn't find intercom Mac Address for '{0}'", deviceInfo.Id));
                return false;
            }
            else
            {
                log.LogInvokeCommand(deviceInfo, CellGuardCommandType.EndCall.ToString(), string.Format("Found intercom Mac Address '{0}'", endpointMacAddress));
                // Unlike ANSWER_CALL, this command has no trailing colon.
                PushCommandToController(log,deviceInfo.ParentDevice, $"END_CALL:{endpointMacAddress}:{workstationMacAddress}");
                return true;
            }
        }

        /// <summary>
        /// Uses GetMacAddressOfWorkstation rather than GetAddressOfWorkstation, with no second
        /// lookup.
        /// </summary>
        private static bool HandleLegacySetConsoleLockState(IXLAVO.Integration.Util.LoggingOracle log, DeviceInfo deviceInfo, CellGuardSetConsoleLockStateCommandData commandData)
        {
            string macAddress = CellGuardPersistedConnection.GetMacAddressOfWorkstation(deviceInfo.Id as string);
            if (string.IsNullOrWhiteSpace(macAddress))
            {
                log.LogInvokeCommandUnableToInvoke(deviceInfo, CellGuardCommandType.SetConsoleLockState.ToString(), string.Format("Couldn't find intercom Mac Address for '{0}'", deviceInfo.Id));
                return false; //Could not find the Mac Address of this device 
            }
            log.LogInvokeCommand(deviceInfo, CellGuardCommandType.SetConsoleLockState.ToString(), string.Format("Found intercom Mac Address '{0}'. Lock state is {1}", macAddress, (commandData.State)));

            // The lock state is sent as its numeric enum value, not its name.
            PushCommandToController(log, deviceInfo.ParentDevice, $"SET_CONSOLE_LOCK_STATE:{macAddress}:{(int)commandData.State}");

            return true;
        }

        /// <summary>
        /// Returns the Id of the call leg last associated with this device on its parent's
        /// persisted connection. Returns null when the parent has no connection or the device has
        /// no entry.
        /// </summary>
        private static string GetConnectionDetails(DeviceInfo deviceInfo)
        {
            if (!CellGuardPersistedConnection.s_activePersistedConnections.TryGetValue(deviceInfo.ParentDevice.DeviceId, out var connectionDetails))
            {
                return null;
            }

            if (connectionDetails.LastAssociatedDevice.TryGetValue(deviceInfo.Id as string, out var callLeg))
            {
                return callLeg.Id as string;
            }

            return null;
        }

        private static string GetOutboundCallString(DeviceInfo parentDevice, string callAddress)
        {
            // Matches are case-insensitive under the current culture, entries with a null
            // Workstation are skipped, and the first match wins. The attributes are deserialized
            // again on each call.
            var mapping = IntegrationSerializeHelper.DeserializeItem<IntercomConnectionDetails>(parentDevice.Attributes).WorkstationToIntercomMapping.FirstOrDefault(workstationMapping => workstationMapping.Workstation != null && workstationMapping.Workstation.Equals(callAddress, StringComparison.CurrentCultureIgnoreCase));
            // Null when nothing matches, which sends the caller back to the raw destination.
            return mapping?.EndpointId;
        }
    }
}
