/*
 * Turns a plugin command for an Axis intercom into HTTP requests to the device and reports the
 * outcome through the host's logging. InvokeCommand checks licensing and finds the node device,
 * meaning the device itself if it is an Audio device and its parent otherwise. It reads connection
 * and intercom details from the attributes, builds a logger, and acts only if that node has an
 * entry in the persisted active connections. For each command it opens an HTTP manager, reads the
 * product variant, sends the request and then either logs success and returns true or throws with
 * the device's error code and description. The CallIntercom path also uses the helpers below to
 * turn a workstation host name into an intercom serial number and to build a SIP dial string for
 * the target station.
 */
using System;
using System.Linq;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace Axis2NPlugin.PluginDescription
{
    public static class Axis2NCommandInvoker
    {
        #region Methods

        /// <summary>
        /// Returns false only when the node has no active persisted connection; otherwise every
        /// supported command returns true or throws. Each case reads commandData through an "as"
        /// cast to the type that matches commandType, so callers must pass that pairing.
        /// </summary>
        public static bool InvokeCommand(DeviceInfo deviceInfo, Axis2NCommandType commandType, BaseCommand commandData)
        {
            // The licensing check comes before any deserialization, lookup or device traffic.
            Licensing.EnsureVersionLicensed(Axis2NPluginDescription.HostInterface, 21, false);
            // For example, a station device whose ParentDevice is the Audio node resolves to that
            // parent, while the Audio node passed directly resolves to itself. The
            // connection-level attributes and the active-connection key both come from this node.
            var nodeDeviceInfo = deviceInfo.DeviceType == DeviceType.Audio ? deviceInfo : deviceInfo.ParentDevice;
            // Connection-wide settings come from the node, and device-specific details come from
            // the device passed in; only the latter is null-checked here.
            var intercomData = IntegrationSerializeHelper.DeserializeItem<IntercomConnectionDetails>(nodeDeviceInfo.Attributes);
            var deviceData = IntegrationSerializeHelper.DeserializeItem<Axis2NIntercomDetails>(deviceInfo.Attributes);
            if (deviceData == null)
                throw new Exception($"Couldn't deserialize DeviceInfo data : deviceInfo={deviceInfo.Name}");

            // Logging verbosity is taken from the node's connection details, so every message for
            // one connection shares a setting.
            var loggingTarget = GetLoggingTargetForConnection(nodeDeviceInfo);

            Axis2NPersistedConnection.Axis2NConnectionDetails connectionDetails;
            // The lookup is keyed by the node's ID. With no active entry, nothing is logged or
            // sent and the method falls through to return false.
            if (Axis2NPersistedConnection.ActiveConnections.TryGetValue(nodeDeviceInfo.ID, out connectionDetails))
            {
                // A new HTTP manager is created for each invocation and disposed when the switch
                // exits, whether it returns or throws.
                using (var httpManager = new Axis2NHTTPManager(loggingTarget, deviceData, intercomData))
                {
                    // The product variant prefixes every log line and exception message so failures
                    // can be traced to a model.
                    var commandLogMessage = httpManager.SendSystemInfoRequest().Result.Variant;
                    // The system info request above runs before the switch, so it is also sent for
                    // a command type that the default case then rejects.
                    switch (commandType)
                    {
                        case Axis2NCommandType.CallIntercom:
                        {
                            // Only DestinationIntercomId is read from this payload.
                            var callIntercomData = commandData as Axis2NCallIntercomCommandData;

                            // This deserializes the same node attributes as intercomData; the copy
                            // is what the two lookup helpers search.
                            var targetIntercomDeviceInfo = IntegrationSerializeHelper.DeserializeItem<IntercomConnectionDetails>(nodeDeviceInfo.Attributes);
                            // The destination is first tried as a workstation host name; if it
                            // matches an intercom of the system, its serial number is read live from
                            // that intercom, otherwise the raw value is used as the serial number.
                            var fromCallerNumber = GetAssociatedIntercomIdFromWorkstation(callIntercomData.DestinationIntercomId, targetIntercomDeviceInfo);
                            // For example, "ws-01" matching a workstation host name yields that
                            // intercom's live serial number, while "ABC123" with no host name
                            // match is used directly as the serial number key.
                            var customerId = fromCallerNumber != null ? GetCustomerIdByCallerNumber(fromCallerNumber, targetIntercomDeviceInfo) : callIntercomData.DestinationIntercomId;
                            // The target must already be one of this connection's stations, keyed
                            // by serial number.
                            if (!connectionDetails.DeviceConnections.TryGetValue(customerId, out var targetIntercomHttpManager))
                            {
                                // The message names which resolution path was taken rather than
                                // the destination value itself.
                                throw new Exception(commandLogMessage + " Couldn't find an Axis intercom device for DestinationIntercomId : " + (fromCallerNumber != null ? "caller matched from workstation" : "caller number"));
                            }

                            // The attempt is logged before the call is placed, so a later
                            // exception still leaves this entry in the log.
                            loggingTarget.LogInvokeCommand(deviceInfo, commandType.ToString(), commandLogMessage + " InvokeCommand Fanout command, targeting Intercom " + callIntercomData.DestinationIntercomId);
                            
                            // The dial goes out from the commanding device's manager, and the
                            // manager stored for the target is used only to read its SIP account.
                            var sessionId = SendCallIntercomCommand(connectionDetails, httpManager, targetIntercomHttpManager, customerId);
                            if (sessionId.Success)
                            {
                                loggingTarget.LogInvokeCommandExecuted(deviceInfo);
                            }
                            else
                            {
                                // Success depends on the reply flag alone; on failure the
                                // destination and the device's error fields go into the exception.
                                throw new Exception(commandLogMessage + " Failed to call Axis Intercom device " + callIntercomData.DestinationIntercomId + " : " + GetErrorMessage(sessionId));
                            }
                            return true;
                        }
                        case Axis2NCommandType.CallNumber:
                        {
                            var callNumberData = commandData as Axis2NCallNumberCommandData;
                            // TargetNumber is logged and dialled unchanged, with no formatting or
                            // validation here.
                            loggingTarget.LogInvokeCommand(deviceInfo, commandType.ToString(), commandLogMessage + " InvokeCommand calling number " + callNumberData.TargetNumber);
                            
                            // The commanding device itself dials, so the target number must be
                            // something it can resolve.
                            var sessionId = httpManager.SendCallDialCommand(callNumberData.TargetNumber);
                            if (sessionId.Success)
                            {
                                loggingTarget.LogInvokeCommandExecuted(deviceInfo);
                            }
                            else
                            {
                                throw new Exception(commandLogMessage + " Failed to call number " + callNumberData.TargetNumber + " : " + GetErrorMessage(sessionId));
                            }
                            return true;
                        }
                        case Axis2NCommandType.AnswerCall:
                        {
                            // An explicit SessionId wins; otherwise the first incoming session in
                            // the ringing state from the intercom's call status is answered.
                            var sessionId = (commandData as Axis2NAnswerCallCommandData)?.SessionId
                                            ?? httpManager.SendCallStatusRequest()?.Result?.Sessions?.FirstOrDefault(x => x.Direction == "incoming" && x.State == "ringing")?.SessionID.ToString();

                            // With no explicit ID and no ringing session, nothing is answered.
                            if (sessionId == null)
                                throw new Exception($"{commandLogMessage} SessionId not specified and no ringing calls were found : ");

                            // The summary reads the same whether the session ID was supplied or
                            // found from call status.
                            var commandSummary = "Session id = " + sessionId;
                            loggingTarget.LogInvokeCommand(deviceInfo, commandType.ToString(), "InvokeCommand Answer call on Node Device " + commandLogMessage + " : " + commandSummary);
                            
                            // The session ID is passed as a string; one found from call status was
                            // converted with ToString above.
                            var reply = httpManager.SendCallAnswerCommand(sessionId);
                            if (reply.Success)
                            {
                                loggingTarget.LogInvokeCommandExecuted(deviceInfo);
                            }
                            else
                            {
                                throw new Exception("Answer call " + commandLogMessage + " Failed to AnswerCall " + commandSummary + " : " + GetErrorMessage(reply));
                            }
                            return true;
                        }
                        case Axis2NCommandType.EndCall:
                        {
                            // Without an explicit SessionId, the first session in the call status
                            // is ended whatever its direction or state.
                            var sessionId = (commandData as Axis2NEndCallCommandData)?.SessionId
                                            ?? httpManager.SendCallStatusRequest()?.Result?.Sessions?.FirstOrDefault()?.SessionID.ToString();

                            if (sessionId == null)
                                throw new Exception($"{commandLogMessage} SessionId not specified and no active calls were found : ");

                            // As with AnswerCall, the summary and the hangup request use the same
                            // resolved session ID.
                            var commandSummary = "Session id = " + sessionId;
                            loggingTarget.LogInvokeCommand(deviceInfo, commandType.ToString(), "InvokeCommand End call on Node Device " + commandLogMessage + " : " + commandSummary);
                            
                            // Only the one resolved session is hung up, even if the call status
                            // lists several.
                            var reply = httpManager.SendCallHangupCommand(sessionId);
                            if (reply.Success)
                            {
                                loggingTarget.LogInvokeCommandExecuted(deviceInfo);
                            }
                            else
                            {
                                throw new Exception($"{commandLogMessage} Failed to End Call {commandSummary} : " + GetErrorMessage(reply));
                            }
                            return true;
                        }
                        case Axis2NCommandType.SetOutputState:
                        {
                            var outputCommandData = commandData as Axis2NSetOutputStateCommandData;

                            // The summary records the boolean Status before it is mapped to the
                            // device's wording.
                            var commandSummary = $"OutputKey={outputCommandData.PortIdentifier}, State={outputCommandData.Status}";
                            loggingTarget.LogInvokeCommand(deviceInfo, commandType.ToString(), "InvokeCommand Set output on Node Device " + commandLogMessage + " : " + commandSummary);
                            
                            // True maps to "active" and false to "inactive"; PortIdentifier is
                            // passed through unchanged.
                            var reply = httpManager.SendChangeOutputControlCommand(outputCommandData.PortIdentifier, outputCommandData.Status ? "active" : "inactive");
                            if (reply.Success)
                            {
                                loggingTarget.LogInvokeCommandExecuted(deviceInfo);
                            }
                            else
                            {
                                throw new Exception("Failed to Set output " + commandLogMessage + " : " + commandSummary + " : " + GetErrorMessage(reply));
                            }
                            return true;
                        }
                        case Axis2NCommandType.SwitchControl:
                        {
                            var setState = commandData as Axis2NSwitchControlCommandData;
                            // The enum name of Action is sent as-is, so renaming enum members
                            // changes what the device receives.
                            var stateValue = setState.Action.ToString();
                            var commandSummary = $"Switch Key={setState.SwitchId}, State={stateValue}";
                            loggingTarget.LogInvokeCommand(deviceInfo, commandType.ToString(), "InvokeCommand Executing command on Node Device " + commandLogMessage + " Switch " + commandSummary);
                            
                            // SwitchId is converted to a string for the request, alongside the
                            // enum name computed above.
                            var replyChange = httpManager.SendSwitchControlCommand(setState.SwitchId.ToString(), stateValue);
                            if (replyChange.Success)
                            {
                                loggingTarget.LogInvokeCommandExecuted(deviceInfo);
                            }
                            else
                            {
                                throw new Exception($"{commandLogMessage} Failed to Toggle switch {commandSummary} : " + GetErrorMessage(replyChange));
                            }

                            return true;
                        }
                        case Axis2NCommandType.RestartSystem:
                        {
                            // This command carries no payload, so commandData is not read.
                            loggingTarget.LogInvokeCommand(deviceInfo, commandType.ToString(), "InvokeCommand Restart System command on Node Device " + commandLogMessage);

                            // Success here reflects only the reply to the restart request.
                            var response = httpManager.SendRestartSystemCommand();

                            if (response.Success)
                            {
                                loggingTarget.LogInvokeCommandExecuted(deviceInfo);
                            }
                            else
                            {
                                throw new Exception($"{commandLogMessage} Failed to Execute System Restart : " + GetErrorMessage(response));
                            }
                            return true;
                        }
                        case Axis2NCommandType.AudioTest:
                        {
                            // Like RestartSystem, this case takes no parameters from commandData.
                            loggingTarget.LogInvokeCommand(deviceInfo, commandType.ToString(), "InvokeCommand Audio Test on Node Device " + commandLogMessage);
                            
                            var response = httpManager.SendAudioTestCommand();

                            if (response.Success)
                            {
                                loggingTarget.LogInvokeCommandExecuted(deviceInfo);
                            }
                            else
                            {
                                // The failure text has the same error fields as the other cases,
                                // from GetErrorMessage.
                                throw new Exception("Failed to Execute ExecuteAudioTestRequest " + commandLogMessage + " : " + GetErrorMessage(response));
                            }
                            return true;
                        }
                        default:
                            // This throws inside the using block, so the HTTP manager is still
                            // disposed.
                            throw new Exception("Unsupported command type: " + commandType.ToString());
                    }
                }
            }
            // Reached only when the node ID had no entry in the active connections.
            return false;
        }

        /// <summary>
        /// The target's SIP number comes from its live phone status and its address from the
        /// persisted device map. Both lookups use the same serial number key, so DeviceMap and
        /// DeviceConnections must agree on it. For example, SipNumber "1001" and Address
        /// "intercom-b" give "SIP:1001@intercom-b", dialled from the commanding device. The target
        /// is expected to report at least one account, and only the first is used.
        /// </summary>
        private static Axis2NCallSessionId SendCallIntercomCommand(Axis2NPersistedConnection.Axis2NConnectionDetails persistedConnection, Axis2NHTTPManager commandPhone, Axis2NHTTPManager targetPhone, string targetCustomerId)
        {
            var targetPhoneStatus = targetPhone.SendSystemPhoneStatusRequest();
            var targetIntercomDetails = IntegrationSerializeHelper.DeserializeItem<Axis2NIntercomDetails>(persistedConnection.DeviceMap[targetCustomerId].Attributes);
            var targetCustomerUsername = targetPhoneStatus.Result.Accounts.FirstOrDefault().SipNumber;
            return commandPhone.SendCallDialCommand("SIP:" + targetCustomerUsername + "@" + targetIntercomDetails.Address);
        }

        /// <summary>
        /// Each part tolerates a null Error. For example, Code 5 with Description "busy" gives
        /// "ErrorCode=5 ErrorInfo=busy", and a null Error gives "ErrorCode= ErrorInfo=".
        /// </summary>
        private static string GetErrorMessage(Axis2NHTTPReply response)
        {
            return "ErrorCode=" +
                   response.Error?.Code + " ErrorInfo=" +
                   response.Error?.Description;
        }
        #endregion
        
        /// <summary>
        /// Applies the audio-or-parent rule to the device it receives and builds a logger at that
        /// connection's LogVerbosity under the plugin's integration name and host interface.
        /// </summary>
        private static LoggingOracle GetLoggingTargetForConnection(DeviceInfo deviceInfo)
        {
            var intercomData = IntegrationSerializeHelper.DeserializeItem<IntercomConnectionDetails>((deviceInfo.DeviceType == DeviceType.Audio ? deviceInfo : deviceInfo.ParentDevice).Attributes);
            return new LoggingOracle(Axis2NPluginDescription.IntegrationName, Axis2NPluginDescription.HostInterface, intercomData.LogVerbosity);
        }

        #region Support Methods

        /// <summary>
        /// The match ignores case using the current culture, and entries with an empty Hostname
        /// are never matched; returns null when none match.
        /// </summary>
        public static string GetAssociatedIntercomIdFromWorkstation(string workstationHostName, IntercomConnectionDetails intercomData)
        {
            // Only the first match is used. The stored Hostname is returned rather than the input,
            // so "WS-01" matching a stored "ws-01" returns "ws-01".
            var intercom = intercomData.AllIntercoms.FirstOrDefault(x => !string.IsNullOrEmpty(x.Hostname) && x.Hostname.Equals(workstationHostName, StringComparison.CurrentCultureIgnoreCase));
            return intercom == null ? null : intercom.Hostname;
        }

        /// <summary>
        /// Opens a short-lived HTTP manager to the associated intercom just to read its serial
        /// number; returns null if system info is missing.
        /// </summary>
        private static string GetCustomerIdByCallerNumber(string intercomId, IntercomConnectionDetails intercomData)
        {
            // This match uses case-sensitive ==, which works because the caller passes the stored
            // Hostname returned by GetAssociatedIntercomIdFromWorkstation.
            var intercom = intercomData.AllIntercoms.FirstOrDefault(x => x.Hostname == intercomId);
            // The logger here is built without the connection's LogVerbosity, unlike the one from
            // GetLoggingTargetForConnection.
            using (var httpManager = new Axis2NHTTPManager(new LoggingOracle(Axis2NPluginDescription.IntegrationName, Axis2NPluginDescription.HostInterface), intercom, intercomData))
            {
                // The manager is disposed as soon as the serial number has been read.
                return httpManager.SendSystemInfoRequest()?.Result?.SerialNumber;
            }
        }

        #endregion
    }
}
