/*
 * Turns an intercom command for a device into calls on the native Jacques SDK and reports whether
 * the SDK accepted it. InvokeCommand resolves the intercom system and its deserialised settings,
 * then builds either call data or a message path and value for the command. It hands a closure to
 * ExecuteSDKCommand, which reuses or opens the system's connection handle, runs the closure, and
 * drops the handle afterwards unless a persisted connection is enabled. Call commands go through
 * ControlCall, which maps workstation names to endpoint IDs, looks up the matching queued call and
 * then uses SDK call functions or messages; the other commands become a single message via
 * SendCpaMessage. The closures write the shared opSuccessful flag, which InvokeCommand returns.
 */
using Bindings;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;
using Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace JacquesPlugin.PluginDescription
{
    /// <summary>
    /// Holds no state of its own; connection handles come from JacquesSDKManager and active call
    /// queues from the static JacquesPersistedConnection.s_activePersistedConnections.
    /// </summary>
    public static class JacquesCommandInvoker
    {
        /// <summary>
        /// Returns the flag written by the command's closure. A handled case either runs its
        /// closure through ExecuteSDKCommand or gets an exception from it, and an unhandled command
        /// type throws rather than returning false. Each case casts commandData with as and then
        /// reads it, so commandData must be the concrete type that case expects.
        /// </summary>
        public static bool InvokeCommand(DeviceInfo deviceInfo, JacquesCommandType commandType, BaseCommand commandData)
        {
            // The SDK is initialised on every invocation, before any connection handle is looked
            // up.
            JacquesSDK.InitialiseSDK(null, 20, false);

            // An IntercomSystem device is treated as the intercom system itself. Any other device is a
            // station whose parent holds the system data and connection, so a station with no
            // parent fails here.
            DeviceInfo intercomSystem = deviceInfo.Type != DeviceType.IntercomSystem ? deviceInfo.Parent : deviceInfo;
            // The settings read here come from the system device's serialised attributes, not from
            // the station's. They include the address used to connect and the
            // workstation-to-endpoint mappings.
            JacquesIntercomSystemData systemData = IntegrationSerializeHelper.DeserializeItem<JacquesIntercomSystemData>(intercomSystem.Attributes);
            LoggingOracle logger = new LoggingOracle(JacquesPluginDescription.IntegrationName, JacquesPluginDescription.HostInterface);
            // Captured by every closure below. It stays false if the closure's SDK work is not
            // accepted.
            bool opSuccessful = false;

            switch (commandType)
            {
                case JacquesCommandType.CreateCall:
                case JacquesCommandType.MonitorIntercom:
                    // CallDirection 0 makes Destination the caller and this device the callee, and
                    // any other value reverses that. For example, device 101 with Destination 205
                    // and direction 0 gives TagFrom 205 and TagTo 101.
                    var createCallCommand = commandData as JacquesCreateCallCommandData;

                    JacquesCallCommandData createCallCommandData = new JacquesCallCommandData();
                    // CreateCall maps to call type normal and MonitorIntercom to monitor. Both map
                    // to the CreateCall call command.
                    createCallCommandData.CallType = GetCallType(commandType);
                    createCallCommandData.CommandType = GetCallCommandType(commandType);
                    createCallCommandData.TagFrom = createCallCommand.CallDirection == 0 ? createCallCommand.Destination : deviceInfo.Id as string;
                    createCallCommandData.TagTo = createCallCommand.CallDirection == 0 ? deviceInfo.Id as string : createCallCommand.Destination;

                    logger.LogInvokeCommand(deviceInfo, commandType.GetDescription(), StringTable.ReadString(3158) + createCallCommandData.TagFrom + StringTable.ReadString(3181) + createCallCommandData.TagTo);

                    // The closure runs inside ExecuteSDKCommand only once a connection is ready,
                    // so opSuccessful is set only there.
                    ExecuteSDKCommand(logger, intercomSystem, systemData, commandType, (intercomConnection) =>
                    {
                        opSuccessful = ControlCall(logger, intercomConnection, intercomSystem, systemData, createCallCommandData);
                    });
                    break;

                case JacquesCommandType.AnswerCall:
                case JacquesCommandType.EndCall:
                case JacquesCommandType.HoldCall:
                case JacquesCommandType.ForwardCall:

                    // Answer, end, hold and forward act on an existing call. TagFrom is this
                    // device, and TagTo is filled only for a forward command, from ForwardToTag. A
                    // blank CallId is allowed, because ControlCall can find the call in a queue by
                    // its endpoints.
                    var concreteCommand = commandData as JacquesControlCallCommandData;

                    JacquesCallCommandData commandData2 = new JacquesCallCommandData();
                    commandData2.CommandType = GetCallCommandType(commandType);
                    commandData2.TagFrom = deviceInfo.Id as string;
                    commandData2.TagTo = concreteCommand is JacquesForwardCallCommandData forwardCommandData ? forwardCommandData.ForwardToTag : null;
                    commandData2.CallId = concreteCommand.CallId;

                    logger.LogInvokeCommand(deviceInfo, commandType.GetDescription(), StringTable.ReadString(3158) + commandData2.TagFrom + StringTable.ReadString(3181) + commandData2.TagTo + StringTable.ReadString(3204) + commandData2.CallId);

                    ExecuteSDKCommand(logger, intercomSystem, systemData, commandType, (intercomConnection) =>
                    {
                        opSuccessful = ControlCall(logger, intercomConnection, intercomSystem, systemData, commandData2);
                    });
                    break;

                case JacquesCommandType.AdvancedCallCommand:
                    // The caller supplies the call data, so its CallType and CommandType are used
                    // as given. ControlCall rewrites TagFrom, TagTo and CallId on this same object
                    // while it maps endpoints and looks up the queued call.
                    var advancedCallCommand = commandData as JacquesCallCommandData;
                    logger.LogInvokeCommand(deviceInfo, commandType.GetDescription(), StringTable.ReadString(3158) + advancedCallCommand.TagFrom + StringTable.ReadString(3181) + advancedCallCommand.TagTo + StringTable.ReadString(3229) + advancedCallCommand.CommandType.GetDescription() + StringTable.ReadString(3264) + advancedCallCommand.CallId + StringTable.ReadString(3289) + advancedCallCommand.CallType.GetDescription());

                    ExecuteSDKCommand(logger, intercomSystem, systemData, commandType, (intercomConnection) =>
                    {
                        opSuccessful = ControlCall(logger, intercomConnection, intercomSystem, systemData, advancedCallCommand);
                    });
                    break;

                case JacquesCommandType.MakeGroupAnnouncement:
                case JacquesCommandType.MakeAnnouncement:
                    // Announcements are logged inside MakeAnnouncement, after the group membership
                    // messages have been sent.
                    ExecuteSDKCommand(logger, intercomSystem, systemData, commandType, (intercomConnection) =>
                    {
                        opSuccessful = MakeAnnouncement(logger, intercomConnection, deviceInfo, systemData, commandType, commandData as JacquesAnnouncementCommandData);
                    });
                    break;

                case JacquesCommandType.AddToGroupSelection:
                case JacquesCommandType.RemoveFromGroupSelection:
                    // A group selection change uses the target intercom as TagFrom and this device
                    // as TagTo. It carries call type grpadd or grpdel with the CreateCall command.
                    var groupCommand = commandData as JacquesGroupCommandData;

                    JacquesCallCommandData groupCommandData = new JacquesCallCommandData();
                    groupCommandData.CallType = GetCallType(commandType);
                    groupCommandData.CommandType = GetCallCommandType(commandType);
                    groupCommandData.TagFrom = groupCommand.TargetIntercom;
                    groupCommandData.TagTo = deviceInfo.Id as string;

                    logger.LogInvokeCommand(deviceInfo, commandType.GetDescription(), StringTable.ReadString(3158) + groupCommandData.TagFrom + StringTable.ReadString(3181) + groupCommandData.TagTo);

                    ExecuteSDKCommand(logger, intercomSystem, systemData, commandType, (intercomConnection) =>
                    {
                        opSuccessful = ControlCall(logger, intercomConnection, intercomSystem, systemData, groupCommandData);
                    });
                    break;

                case JacquesCommandType.MakeGroupCall:
                    // Only the source is assigned; TagTo is not set here, so ControlCall sends no
                    // message for a destination.
                    JacquesCallCommandData makeGroupCallCommandData = new JacquesCallCommandData();
                    makeGroupCallCommandData.CallType = GetCallType(commandType);
                    makeGroupCallCommandData.CommandType = GetCallCommandType(commandType);
                    makeGroupCallCommandData.TagFrom = deviceInfo.Id as string;

                    logger.LogInvokeCommand(deviceInfo, commandType.GetDescription(), StringTable.ReadString(3158) + makeGroupCallCommandData.TagFrom);

                    ExecuteSDKCommand(logger, intercomSystem, systemData, commandType, (intercomConnection) =>
                    {
                        opSuccessful = ControlCall(logger, intercomConnection, intercomSystem, systemData, makeGroupCallCommandData);
                    });
                    break;

                case JacquesCommandType.SimulatePTT:
                    // From here on, each case sends one message whose path is formatted with this
                    // device's ID. Boolean settings go out as 1 or 0 via Convert.ToInt32.
                    var pttCommand = commandData as JacquesBooleanCommandData;
                    logger.LogInvokeCommand(deviceInfo, commandType.GetDescription(), StringTable.ReadString(3318) + (pttCommand.Enabled ? StringTable.ReadString(3362) : StringTable.ReadString(3347)));
                    ExecuteSDKCommand(logger, intercomSystem, systemData, commandType, (intercomConnection) =>
                    {
                        opSuccessful = SendCpaMessage(logger, intercomConnection, string.Format(StringTable.ReadString(7679), deviceInfo.Id), Convert.ToInt32(pttCommand.Enabled).ToString());
                    });
                    break;

                case JacquesCommandType.ControlDoor:
                    var controlDoorCommand = commandData as JacquesBooleanCommandData;
                    logger.LogInvokeCommand(deviceInfo, commandType.GetDescription(), StringTable.ReadString(3373) + (controlDoorCommand.Enabled ? StringTable.ReadString(3419) : StringTable.ReadString(3404)));
                    ExecuteSDKCommand(logger, intercomSystem, systemData, commandType, (intercomConnection) =>
                    {
                        opSuccessful = SendCpaMessage(logger, intercomConnection, string.Format(StringTable.ReadString(7726), deviceInfo.Id), Convert.ToInt32(controlDoorCommand.Enabled).ToString());
                    });
                    break;

                case JacquesCommandType.ActivateButtonFunction:
                    var buttonFunctionCommand = commandData as JacquesActivateButtonFunctionCommandData;
                    // Strips the enum name's prefix, so a member named Button_Function_X
                    // contributes just X to the log text and the message value.
                    var buttonFunctionValid = buttonFunctionCommand.Button.ToString().Replace("Button_Function_","");
                    logger.LogInvokeCommand(deviceInfo, commandType.GetDescription(), string.Format(StringTable.ReadString(3440), buttonFunctionValid, buttonFunctionCommand.Value));
                    ExecuteSDKCommand(logger, intercomSystem, systemData, commandType, (intercomConnection) =>
                    {
                        opSuccessful = SendCpaMessage(logger, intercomConnection, string.Format(StringTable.ReadString(7785), deviceInfo.Id), string.Format(StringTable.ReadString(7856), buttonFunctionValid, buttonFunctionCommand.Value));
                    });
                    break;

                case JacquesCommandType.ActivateRelay:
                    var activateRelayCommand = commandData as JacquesActivateRelayCommandData;
                    // The relay state goes out as 1 (energise) or 0 (de-energise).
                    logger.LogInvokeCommand(deviceInfo, commandType.GetDescription(), string.Format(StringTable.ReadString(3509), activateRelayCommand.RelayNumber, Convert.ToInt32(activateRelayCommand.RelayState)));
                    // The relay value uses the same value format as the button function, with the
                    // relay number and the 1 or 0 state in place of the button and its value.
                    ExecuteSDKCommand(logger, intercomSystem, systemData, commandType, (intercomConnection) =>
                    {
                        opSuccessful = SendCpaMessage(logger, intercomConnection, string.Format(StringTable.ReadString(7871), deviceInfo.Id), string.Format(StringTable.ReadString(7856), activateRelayCommand.RelayNumber, Convert.ToInt32(activateRelayCommand.RelayState)));
                    });
                    break;

                case JacquesCommandType.SetCallVolume:
                    // Volume, gain and channel are sent as their plain ToString text, each under
                    // its own per-device path.
                    var setCallVolCommand = commandData as JacquesVolumeCommandData;
                    logger.LogInvokeCommand(deviceInfo, commandType.GetDescription(), string.Format(StringTable.ReadString(3584), setCallVolCommand.Volume));
                    ExecuteSDKCommand(logger, intercomSystem, systemData, commandType, (intercomConnection) =>
                    {
                        opSuccessful = SendCpaMessage(logger, intercomConnection, string.Format(StringTable.ReadString(7922), deviceInfo.Id), setCallVolCommand.Volume.ToString());
                    });
                    break;

                case JacquesCommandType.SetAudioGain:
                    var setAudioGainCommand = commandData as JacquesAudioGainCommandData;
                    logger.LogInvokeCommand(deviceInfo, commandType.GetDescription(), string.Format(StringTable.ReadString(3609), setAudioGainCommand.Gain));
                    ExecuteSDKCommand(logger, intercomSystem, systemData, commandType, (intercomConnection) =>
                    {
                        opSuccessful = SendCpaMessage(logger, intercomConnection, string.Format(StringTable.ReadString(7975), deviceInfo.Id), setAudioGainCommand.Gain.ToString());
                    });
                    break;

                case JacquesCommandType.SetAudioStreamChannel:
                    var setAudioChannelCommand = commandData as JacquesAudioChannelCommandData;
                    logger.LogInvokeCommand(deviceInfo, commandType.GetDescription(), string.Format(StringTable.ReadString(3630), setAudioChannelCommand.Channel));
                    ExecuteSDKCommand(logger, intercomSystem, systemData, commandType, (intercomConnection) =>
                    {
                        opSuccessful = SendCpaMessage(logger, intercomConnection, string.Format(StringTable.ReadString(8014), deviceInfo.Id), setAudioChannelCommand.Channel.ToString());
                    });
                    break;

                case JacquesCommandType.IsolateIntercom:
                    var isolateIntercomCommand = commandData as JacquesBooleanCommandData;
                    logger.LogInvokeCommand(deviceInfo, commandType.GetDescription(), StringTable.ReadString(3657) + (isolateIntercomCommand.Enabled ? StringTable.ReadString(3719) : StringTable.ReadString(3694)));
                    ExecuteSDKCommand(logger, intercomSystem, systemData, commandType, (intercomConnection) =>
                    {
                        opSuccessful = SendCpaMessage(logger, intercomConnection, string.Format(StringTable.ReadString(8059), deviceInfo.Id), Convert.ToInt32(isolateIntercomCommand.Enabled).ToString());
                    });
                    break;

                case JacquesCommandType.RemoteIntercomSystem:
                    var remoteIntercomSystemCommand = commandData as JacquesBooleanCommandData;
                    logger.LogInvokeCommand(deviceInfo, commandType.GetDescription(), StringTable.ReadString(3738) + (remoteIntercomSystemCommand.Enabled ? StringTable.ReadString(3796) : StringTable.ReadString(3773)));
                    ExecuteSDKCommand(logger, intercomSystem, systemData, commandType, (intercomConnection) =>
                    {
                        // Unlike the other message cases, this path is not formatted with the
                        // device ID, so the same path is sent whichever device was commanded.
                        opSuccessful = SendCpaMessage(logger, intercomConnection, StringTable.ReadString(8084), Convert.ToInt32(remoteIntercomSystemCommand.Enabled).ToString());
                    });
                    break;

                case JacquesCommandType.SetPropertyValue:
                    var setIntercomPropertyCommand = commandData as JacquesSetPropertyCommandData;
                    logger.LogInvokeCommand(deviceInfo, commandType.GetDescription(), StringTable.ReadString(3813) + setIntercomPropertyCommand.Property + StringTable.ReadString(3846) + setIntercomPropertyCommand.Value);
                    ExecuteSDKCommand(logger, intercomSystem, systemData, commandType, (intercomConnection) =>
                    {
                        // Property and Value pass through unchanged as the message path and value.
                        opSuccessful = SendCpaMessage(logger, intercomConnection, setIntercomPropertyCommand.Property, setIntercomPropertyCommand.Value);
                    });
                    break;

                default:
                    // A command type without a case throws here; nothing is sent to the SDK.
                    throw new Exception(StringTable.ReadString(3867) + commandType.GetDescription());
            }
            return opSuccessful;
        }

        /// <summary>
        /// Runs sdkCommand on the system's SDK handle. A handle whose status is 0 is used as it is
        /// and kept afterwards. Otherwise the handle is connected to the configured address, used,
        /// and then removed unless the system has a persisted connection enabled. A failed connect
        /// or wait throws, so sdkCommand is not run.
        /// </summary>
        private static void ExecuteSDKCommand(LoggingOracle logger, DeviceInfo intercomSystem, JacquesIntercomSystemData intercomData, JacquesCommandType commandType, Action<IntPtr> sdkCommand)
        {
            IntPtr intercomConnection = JacquesSDKManager.GetOrCreateHandle(intercomSystem);
            // Status 0 is taken as already connected. This branch never removes the handle, so it
            // stays for the next command.
            if (JacquesSDK.GetConnectionStatus(intercomConnection) == 0)
            {
                logger.LogInvokeCommandExistingConnection(intercomSystem);
                sdkCommand(intercomConnection);
                logger.LogInvokeCommandExecuted(intercomSystem);
                return;
            }

            // Connect must return 0 and WaitForConnection must report true. The || skips the wait
            // when Connect has already failed.
            if (JacquesSDK.Connect(intercomConnection, intercomData.Address) != 0 || !JacquesSDK.WaitForConnection(intercomConnection))
            {
                throw new Exception(StringTable.ReadString(3910));
            }

            logger.LogInvokeCommandConnected(intercomSystem);
            sdkCommand(intercomConnection);
            logger.LogInvokeCommandExecuted(intercomSystem);

            // Without a persisted connection the handle lasts for one command and is removed right
            // after use. With a persisted connection it stays for reuse.
            if (!JacquesPersistedConnection.PersistedConnectionEnabled(intercomSystem.ID))
            {
                JacquesSDKManager.RemoveHandle(intercomSystem.ID);
                logger.LogInvokeCommandDisconnected(intercomSystem);
            }
        }

        /// <summary>
        /// Returns whether the SDK accepted the call action. With a blank TagFrom, create, answer
        /// and end go straight to the SDK's own call functions on the connection. Every other path
        /// sends messages after endpoint mapping. CreateCall returns after a single message, while
        /// the other commands first look up the matching call, which can replace both tags and the
        /// CallId.
        /// </summary>
        private static bool ControlCall(LoggingOracle logger, IntPtr intercomConnectionId, DeviceInfo intercomSystem, JacquesIntercomSystemData intercomData, JacquesCallCommandData callCommandData)
        {
            // A blank source leaves no endpoint to address. Hold and forward do not return inside
            // this block and go on to the message path.
            if (string.IsNullOrWhiteSpace(callCommandData.TagFrom))
            {
                switch (callCommandData.CommandType)
                {
                    case JacquesCallCommandType.CreateCall:
                        return JacquesSDK.Call(intercomConnectionId, (int)callCommandData.CallType, callCommandData.TagTo) == 0;

                    case JacquesCallCommandType.AnswerCall:
                        return JacquesSDK.AnswerCall(intercomConnectionId) == 0;

                    case JacquesCallCommandType.EndCall:
                        return JacquesSDK.EndCall(intercomConnectionId) == 0;
                }
            }

            // Workstation host names are replaced by their mapped endpoint IDs before any message
            // path is built.
            InterpretCallEndpoints(intercomConnectionId, intercomData, callCommandData);
            // CreateCall takes the creation path. One message carries the source and the
            // formatted call type, with the destination as its value. No queue lookup is done for
            // it.
            if (callCommandData.CommandType == JacquesCallCommandType.CreateCall)
            {
                return SendCpaMessage(logger, intercomConnectionId, StringTable.ReadString(3981) + callCommandData.TagFrom + StringTable.ReadString(3984) + callCommandData.CallType.ToString(StringTable.ReadString(4011)), callCommandData.TagTo);
            }
            // When a queued call is found, this overwrites TagFrom, TagTo and CallId from it. When
            // none is found, the values from the mapping step stay.
            FindCrossCallCall(logger, intercomConnectionId, intercomSystem, callCommandData);

            // The description is appended to each endpoint's message path below.
            string opDescription = "";
            switch (callCommandData.CommandType)
            {
                case JacquesCallCommandType.AnswerCall:
                    opDescription = " | " + "Answer";
                    break;

                case JacquesCallCommandType.EndCall:
                    opDescription = " | " + "End";
                    break;

                case JacquesCallCommandType.HoldCall:
                    opDescription = " | " + "Hold";
                    break;

                case JacquesCallCommandType.ForwardCall:
                    // Forwarding needs both ends after the queue lookup. One message goes to a
                    // path built from the source and the target, with the call ID as its value.
                    if (string.IsNullOrWhiteSpace(callCommandData.TagFrom) || string.IsNullOrWhiteSpace(callCommandData.TagTo))
                    {
                        return false;
                    }
                    return SendCpaMessage(logger, intercomConnectionId, StringTable.ReadString(3981) + callCommandData.TagFrom + StringTable.ReadString(4073) + callCommandData.TagTo, callCommandData.CallId);

                default:
                    // Any other call command type fails without sending anything.
                    return false;
            }

            // The action is sent once to each non-blank endpoint, and it succeeds if at least one
            // send does. For example, TagFrom 101 with a blank TagTo sends one message; with both
            // blank nothing is sent and the result is false.
            bool opSuccessful = false;
            if (!string.IsNullOrWhiteSpace(callCommandData.TagFrom))
            {
                opSuccessful |= SendCpaMessage(logger, intercomConnectionId, StringTable.ReadString(3981) + callCommandData.TagFrom + StringTable.ReadString(3981) + opDescription, callCommandData.CallId);
            }
            if (!string.IsNullOrWhiteSpace(callCommandData.TagTo))
            {
                opSuccessful |= SendCpaMessage(logger, intercomConnectionId, StringTable.ReadString(3981) + callCommandData.TagTo + StringTable.ReadString(3981) + opDescription, callCommandData.CallId);
            }

            return opSuccessful;
        }

        /// <summary>
        /// An endpoint that matches a workstation mapping is replaced by that mapping's endpoint
        /// ID. An unmatched or null value, or a mapping whose EndpointId is null, leaves the
        /// endpoint as it was. For example, TagFrom WS01 mapped to 101 becomes 101, while TagTo 205
        /// with no mapping stays 205.
        /// </summary>
        private static void InterpretCallEndpoints(IntPtr intercomConnection, JacquesIntercomSystemData intercomData, JacquesCallCommandData callCommandData)
        {
            string source = GetAssociatedIntercomIdFromWorkstation(callCommandData.TagFrom, intercomData);
            if (source == null)
            {
                source = callCommandData.TagFrom;
            }
            callCommandData.TagFrom = source;
            callCommandData.TagTo = GetAssociatedIntercomIdFromWorkstation(callCommandData.TagTo, intercomData) ?? callCommandData.TagTo;
        }

        /// <summary>
        /// Finds the queued call this command refers to and copies its endpoints and ID into
        /// callCommandData. The persisted connection's queue is checked first, by a CallId key and
        /// then by scanning. The SDK's recent call queue is the fallback when there is no persisted
        /// connection or nothing matched there.
        /// </summary>
        private static void FindCrossCallCall(LoggingOracle logger, IntPtr intercomConnection, DeviceInfo intercomSystem, JacquesCallCommandData callCommandData)
        {
            JacquesPersistedConnection.JacquesConnectionDetails intercomConnectionDetails;
            JacquesQueueElement queuedElement = null;
            // Only systems with an active persisted connection have a queue here, and it is keyed
            // by system ID.
            if (JacquesPersistedConnection.s_activePersistedConnections.TryGetValue(intercomSystem.ID, out intercomConnectionDetails))
            {
                // A direct key lookup by a non-blank CallId comes first. The scan runs when there
                // is no CallId or the key is missing.
                if (!string.IsNullOrWhiteSpace(callCommandData.CallId) && intercomConnectionDetails.CurrentCallQueue.TryGetValue(callCommandData.CallId, out queuedElement))
                {
                }
                else
                {
                    queuedElement = GetCallInQueue(intercomConnectionDetails.CurrentCallQueue.Values, callCommandData);
                }
            }

            if (queuedElement == null)
            {
                // The SDK queue is read through the live connection handle.
                queuedElement = GetCallInQueue(JacquesSDK.GetRecentIntercomCallQueue(intercomConnection, 2, null), callCommandData);
            }

            // No match leaves the command data unchanged. This is logged at information level and
            // is not treated as a failure.
            if (queuedElement == null)
            {
                logger.WriteToLog(LogLevel.Information, StringTable.ReadString(4102));
                return;
            }

            // Each as string cast gives null when the queue element holds a value that is not a
            // string.
            callCommandData.TagFrom = queuedElement.cmpFindEp as string;
            callCommandData.TagTo = queuedElement.cmpRmtFindEp as string;
            callCommandData.CallId = queuedElement.cssCallId as string;
        }

        /// <summary>
        /// Picks the queued call that matches the command. An equal CallId returns at once.
        /// Endpoints are compared only when CallId is blank: a call joining the same two endpoints
        /// in either order returns at once. Otherwise the first call sharing any one endpoint is
        /// kept as a fallback, but only if one of the command's tags is blank. A non-blank CallId
        /// that differs skips the element. For example, TagFrom 101 with a blank TagTo and a queued
        /// call from 205 to 101 is kept and returned if no exact pair follows.
        /// </summary>
        private static JacquesQueueElement GetCallInQueue(IEnumerable<JacquesQueueElement> calls, JacquesCallCommandData callCommandData)
        {
            JacquesQueueElement callInQueue = null;
            foreach (var call in calls)
            {
                // String equality is used, so a null CallId also equals an element whose cssCallId
                // is null or not a string.
                if (callCommandData.CallId == call.cssCallId as string)
                {
                    return call;
                }
                else if (string.IsNullOrWhiteSpace(callCommandData.CallId))
                {
                    if (callCommandData.TagFrom == call.cmpFindEp as string && callCommandData.TagTo == call.cmpRmtFindEp as string
                        || callCommandData.TagTo == call.cmpFindEp as string && callCommandData.TagFrom == call.cmpRmtFindEp as string)
                    {
                        return call;
                    }
                    // Only the first partial match is kept; later partial matches never replace
                    // it.
                    if (callInQueue == null)
                    {
                        if (callCommandData.TagFrom == call.cmpFindEp as string || callCommandData.TagFrom == call.cmpRmtFindEp as string || callCommandData.TagTo == call.cmpRmtFindEp as string || callCommandData.TagTo == call.cmpFindEp as string)
                        {
                            if (string.IsNullOrWhiteSpace(callCommandData.TagFrom) || string.IsNullOrWhiteSpace(callCommandData.TagTo))
                            {
                                callInQueue = call;
                            }
                        }
                    }
                }
            }
            return callInQueue;
        }

        /// <summary>
        /// Updates group membership first, then creates the announcement call and returns only that
        /// call's result; the results of the membership sends are ignored. With no annunciator, one
        /// group add with an empty destination is sent. Otherwise a group delete with an empty
        /// destination is sent first, then a group add for each comma-separated zone.
        /// </summary>
        private static bool MakeAnnouncement(LoggingOracle logger, IntPtr intercomConnection, DeviceInfo deviceInfo, JacquesIntercomSystemData intercomData, JacquesCommandType commandType, JacquesAnnouncementCommandData announcementCommand)
        {
            // When called from InvokeCommand, deviceInfo is the commanded device, so a station
            // yields its parent system.
            DeviceInfo intercomSystem = deviceInfo.Type == DeviceType.IntercomSystem ? deviceInfo : deviceInfo.Parent;
            if (string.IsNullOrEmpty(announcementCommand.Annunciator))
            {
                SendAnnouncement(logger, intercomConnection, intercomSystem, intercomData, deviceInfo.Id as string, string.Empty, true);
            }
            else
            {
                SendAnnouncement(logger, intercomConnection, intercomSystem, intercomData, deviceInfo.Id as string, string.Empty, false);
                // Split does not trim, so the annunciator text 1, 2 yields zone 1 and a second
                // zone with a leading space.
                foreach (var zone in announcementCommand.Annunciator.Split(','))
                {
                    SendAnnouncement(logger, intercomConnection, intercomSystem, intercomData, deviceInfo.Id as string, zone, true);
                }
            }
            JacquesCallCommandData announcementCallData = new JacquesCallCommandData();
            announcementCallData.CallType = GetCallType(commandType);
            announcementCallData.CommandType = GetCallCommandType(commandType);
            // IntercomToDestination makes this device the caller; any other direction makes
            // Destination the caller.
            announcementCallData.TagFrom = announcementCommand.CallDirection == CallDirection.IntercomToDestination ? deviceInfo.Id as string : announcementCommand.Destination;
            announcementCallData.TagTo = announcementCommand.CallDirection == CallDirection.IntercomToDestination ? announcementCommand.Destination : deviceInfo.Id as string;

            logger.LogInvokeCommand(deviceInfo, commandType.GetDescription(), StringTable.ReadString(3158) + announcementCallData.TagFrom + StringTable.ReadString(3181) + announcementCallData.TagTo);
            return ControlCall(logger, intercomConnection, intercomSystem, intercomData, announcementCallData);
        }

        /// <summary>
        /// Builds a CreateCall carrying grpadd or grpdel and passes it through ControlCall,
        /// discarding the result. A blank source sends it down ControlCall's direct SDK call path
        /// instead of the message path.
        /// </summary>
        private static void SendAnnouncement(LoggingOracle logger, IntPtr intercomConnection, DeviceInfo intercomSystem, JacquesIntercomSystemData intercomData, string source, string destination, bool addToGroup = true)
        {
            JacquesCallCommandData announcementCallData = new JacquesCallCommandData();
            announcementCallData.CallType = addToGroup ? JacquesCallType.grpadd : JacquesCallType.grpdel;
            announcementCallData.CommandType = JacquesCallCommandType.CreateCall;
            announcementCallData.TagFrom = source;
            announcementCallData.TagTo = destination;
            ControlCall(logger, intercomConnection, intercomSystem, intercomData, announcementCallData);
        }

        /// <summary>
        /// Logs the path and value at verbose level, then sends them as one SDK message. A return
        /// code of 0 counts as success.
        /// </summary>
        private static bool SendCpaMessage(LoggingOracle logger, IntPtr intercomConnectionId, string path, string value)
        {
            IntPtr result = IntPtr.Zero;
            logger.WriteToLog(LogLevel.Verbose, StringTable.ReadString(4288) + path + StringTable.ReadString(4323) + value);
            return JacquesSDK.SendCpaMessage(intercomConnectionId, path, value, ref result) == 0;
        }

        /// <summary>
        /// Returns the EndpointId of the first mapping whose Workstation equals the name, ignoring
        /// case under the current culture, or null when no mapping matches. Mappings with a null
        /// Workstation are skipped, and a null name matches nothing.
        /// </summary>
        public static string GetAssociatedIntercomIdFromWorkstation(string workstationHostName, JacquesIntercomSystemData intercomData)
        {
            WorkstationToEndpointMapping mapping = intercomData.WorkstationToTagMapping.FirstOrDefault(workstationMapping => workstationMapping.Workstation != null && workstationMapping.Workstation.Equals(workstationHostName, StringComparison.CurrentCultureIgnoreCase));
            if (mapping == null)
            {
                return null;
            }
            return mapping.EndpointId;
        }

        /// <summary>
        /// Only answer, end, forward and hold have their own call command. Every other command
        /// type, including ones that are not calls, maps to CreateCall.
        /// </summary>
        private static JacquesCallCommandType GetCallCommandType(JacquesCommandType commandType)
        {
            switch (commandType)
            {
                case JacquesCommandType.AnswerCall:
                    return JacquesCallCommandType.AnswerCall;

                case JacquesCommandType.EndCall:
                    return JacquesCallCommandType.EndCall;

                case JacquesCommandType.ForwardCall:
                    return JacquesCallCommandType.ForwardCall;

                case JacquesCommandType.HoldCall:
                    return JacquesCallCommandType.HoldCall;

                case JacquesCommandType.CreateCall:
                case JacquesCommandType.MonitorIntercom:
                case JacquesCommandType.AddToGroupSelection:
                case JacquesCommandType.RemoveFromGroupSelection:
                case JacquesCommandType.MakeGroupAnnouncement:
                case JacquesCommandType.MakeGroupCall:
                case JacquesCommandType.MakeAnnouncement:
                default:
                    return JacquesCallCommandType.CreateCall;
            }
        }

        /// <summary>
        /// Gives the call type for commands that create a call or change a group. Any unlisted
        /// command type gets normal.
        /// </summary>
        private static JacquesCallType GetCallType(JacquesCommandType commandType)
        {
            switch (commandType)
            {
                case JacquesCommandType.CreateCall:
                    return JacquesCallType.normal;

                case JacquesCommandType.MonitorIntercom:
                    return JacquesCallType.monitor;

                case JacquesCommandType.MakeAnnouncement:
                    return JacquesCallType.announce;

                case JacquesCommandType.MakeGroupAnnouncement:
                    return JacquesCallType.grpann;

                case JacquesCommandType.AddToGroupSelection:
                    return JacquesCallType.grpadd;

                case JacquesCommandType.RemoveFromGroupSelection:
                    return JacquesCallType.grpdel;

                case JacquesCommandType.MakeGroupCall:
                    return JacquesCallType.group;

                default:
                    return JacquesCallType.normal;
            }
        }
    }
}
