/*
 * Turns a command requested for an intercom station device into CGI calls on an Aiphone station.
 * InvokeCommand reads the parent intercom's settings and the station's details from serialized
 * device attributes, fetches the persisted connection for the parent device and builds a logging
 * oracle, then switches on the command type. Each branch logs the request, opens a CGI manager in
 * a using block and returns that manager's result. Call commands resolve their target through the
 * persisted station map, and workstation calls first map a workstation host name to a station
 * number with GetAssociatedIntercomIdFromWorkstation.
 */
namespace AiphonePlugin.PluginDescription
{
    using IXLAVO.Integration.Util;
    using IXLAVO.Integriti.Integration.Interface;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Web;
    using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

    public static class AiphoneCommandInvoker
    {
        /// <summary>
        /// Runs one command against the selected station and returns whether the CGI layer reported
        /// success; commandData must be the data class matching commandType, since each branch
        /// casts it with as and then reads its members.
        /// </summary>
        public static bool InvokeCommand(InterfaceTypes.DeviceInfo selectedIntercomDevice, AiphoneCommandType commandType, BaseCommand commandData)
        {
            // Only stations can take commands; any other device type returns false before anything
            // is deserialized or logged.
            if (selectedIntercomDevice.DeviceType != InterfaceTypes.DeviceType.Station)
            {
                return false;
            }

            // The intercom settings come from the parent device and are only read by the
            // CallWorkstation branch, which needs the workstation mapping.
            var intercomData = IntegrationSerializeHelper.DeserializeItem<AiphoneIntercomData>(selectedIntercomDevice.ParentDevice.Attributes);

            var stationData = IntegrationSerializeHelper.DeserializeItem<AiphoneStationDetails>(selectedIntercomDevice.Attributes);

            // Every branch needs the station's details, so a station without them is treated as a
            // configuration error rather than a false result.
            if (stationData == null)
            {
                throw new Exception("Unable to invoke command on intercom "+selectedIntercomDevice.Name+" because it has no station data.");
            }

            Trace.WriteLine("Station Type "+stationData.StationType+" Station Name  "+stationData.StationName+" Station ID "+stationData.StationNumber);
            // The persisted connection belongs to the parent intercom, and its StationDetailsMap
            // is the lookup both call branches use to turn an identifier into remote station
            // details.
            var persistedConnectionDetails = AiphonePersistedConnection.GetPersistedConnectionForDevice(selectedIntercomDevice.ParentDevice.ID);

            var loggingOracle = CreateLoggingOracle(selectedIntercomDevice);

            switch (commandType)
            {
                case AiphoneCommandType.CallIntercom:
                    {
                        // The manager is built for the selected station, so the call starts from
                        // this station toward the destination.
                        using (var cgiManager = new AiphoneCGIManager(loggingOracle, stationData))
                        {
                            // A commandData of another type gives null here, and the log call
                            // below reads its members.
                            var callCommandData = commandData as AiphoneCallUpCommandData;
                            loggingOracle.LogInvokeCommand(selectedIntercomDevice, AiphoneCommandType.CallIntercom.ToString(), string.Format("StationID {0} called intercom with ID {1} and CallReason {2}",stationData.StationNumber, callCommandData.DestinationIntercomId, callCommandData.CallPriority));

                            Trace.WriteLine("Calling Intercom : " + callCommandData.DestinationIntercomId);
                            // With a blank destination no target is sent, and the code goes
                            // straight to the auto call with only the priority.
                            if (!string.IsNullOrWhiteSpace(callCommandData.DestinationIntercomId))
                            {
                                if (persistedConnectionDetails.StationDetailsMap.TryGetValue(callCommandData.DestinationIntercomId, out var remoteIntercomDetails))
                                {
                                    Trace.WriteLine(string.Format("Found remote intercom {0}", remoteIntercomDetails));
                                    // A known Door station is addressed by the requested
                                    // identifier, any other known station by its stored name; for
                                    // example a known master station named Lobby is sent Lobby
                                    // instead of the identifier.
                                    if (!cgiManager.SendCGICommand(remoteIntercomDetails.StationType == StationType.Door ? callCommandData.DestinationIntercomId : remoteIntercomDetails.StationName))
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    // Identifiers missing from the map are sent unchanged, so the
                                    // station itself has to recognise them.
                                    if (!cgiManager.SendCGICommand(callCommandData.DestinationIntercomId))
                                    {
                                        return false;
                                    }
                                }
                            }

                            // The auto call is triggered only after the target was accepted, and
                            // its result becomes the command's result.
                            return cgiManager.TriggerAutoCall(callCommandData.CallPriority);
                        }


                    }
                case AiphoneCommandType.CallWorkstation:
                    {
                        var callWorkstationData = commandData as AiphoneCallWorkstationCommandData;
                        // Null comes back when no mapping matches the workstation, which leads to
                        // the error branch below.
                        var intercomStationName = GetAssociatedIntercomIdFromWorkstation(intercomData, callWorkstationData.Workstation);

                        Trace.WriteLine("StationName to call: " + intercomStationName);
                        loggingOracle.LogInvokeCommand(selectedIntercomDevice, AiphoneCommandType.CallWorkstation.ToString(), string.Format("StationID {0} called intercom with ID {1} and CallReason {2}", stationData.StationNumber, intercomStationName, callWorkstationData.Workstation)); ;

                        //Lets see if we can find a station 
                        if (!string.IsNullOrWhiteSpace(intercomStationName))
                        {

                            //Immediately match up the station from the workstation call and attempt to call it
                            if (persistedConnectionDetails.StationDetailsMap.TryGetValue(intercomStationName, out var remoteStationDetails))
                            {
                                Trace.WriteLine(string.Format("Found remote station {0}", remoteStationDetails));

                                Trace.WriteLine("Attempting to call workstation "+ intercomStationName + "but first we need to create a direct connection");

                                // Here the manager is built for the remote station, not the
                                // selected one, so the call is placed from the workstation's
                                // station back toward this intercom.
                                using (var cgiManager = new AiphoneCGIManager(loggingOracle, remoteStationDetails))
                                {
                                    // The target is this station's name when it is a Door station,
                                    // otherwise its station type as text; the send result is not
                                    // checked, so the auto call is tried either way.
                                    cgiManager.SendCGICommand(stationData.StationType == StationType.Door ? stationData.StationName : stationData.StationType.ToString());
                                    return cgiManager.TriggerAutoCall(callWorkstationData.CallPriority);
                                }
                            }
                            else
                            {
                                // Listing every known key helps match the mapped station number
                                // against what the persisted connection actually holds.
                                Trace.WriteLine("This intercom hasn't got knowledge of that station name : " + intercomStationName);

                                foreach (var availableStation in persistedConnectionDetails.StationDetailsMap.Keys)
                                {
                                    Trace.WriteLine("Available station : " + availableStation);
                                }

                                return false;
                            }
                        }
                        else
                        {
                            Trace.WriteLine("Worksation call failed");

                            // This path means the workstation has no entry in the intercom's
                            // mapping, so the message points the operator at that mapping.
                            loggingOracle.WriteToLog(IXLAVO.Logging.LogLevel.Error, "Failed to locate the associated intercom from the workstation call, please update the mapping of this workstation : " + callWorkstationData.Workstation);
                            return false;
                        }
                    }

                case AiphoneCommandType.EndCall:
                    {
                        // End call, talk, restart and the settings branches below all act on the
                        // selected station itself and return the manager's result directly.
                        using (var cgiManager = new AiphoneCGIManager(loggingOracle, stationData))
                        {
                            loggingOracle.LogInvokeCommand(selectedIntercomDevice, AiphoneCommandType.EndCall.ToString(), " On Station Id " + stationData.StationNumber);
                            return cgiManager.EndCall();
                        }
                    }
                case AiphoneCommandType.SetDoorReleaseAbility:
                    {
                        using (var cgiManager = new AiphoneCGIManager(loggingOracle, stationData))
                        {
                            var setDoorReleaseData = commandData as AiphoneSetDoorReleaseCommandData;

                            loggingOracle.LogInvokeCommand(selectedIntercomDevice, AiphoneCommandType.SetDoorReleaseAbility.ToString(), string.Format("On Station Id {0} while setting door release ability to {1}", stationData.StationNumber, setDoorReleaseData.Enable));

                            // The Enable flag is passed through unchanged to the station's door
                            // release setting.
                            return cgiManager.SetDoorReleaseAbility(setDoorReleaseData.Enable);
                        }
                    }
                case AiphoneCommandType.SetContactState:
                    {
                        using (var cgiManager = new AiphoneCGIManager(loggingOracle, stationData))
                        {
                            var setContactState = commandData as AiphoneSetContactStateCommandData;

                            loggingOracle.LogInvokeCommand(selectedIntercomDevice, AiphoneCommandType.SetContactState.ToString(), string.Format(" On Station Id + {0} while setting contact state {1} on contact id {2} ", new object[] { stationData.StationNumber, setContactState.ContactNumber, setContactState.Status, setContactState.Kind }));

                            // Contact number, status and kind are passed straight to the manager's
                            // light switching call.
                            return cgiManager.SetLightOnOff(setContactState.ContactNumber, setContactState.Status, setContactState.Kind);
                        }
                    }
                case AiphoneCommandType.RestartIntercom:
                    {
                        using (var cgiManager = new AiphoneCGIManager(loggingOracle, stationData))
                        {
                            loggingOracle.LogInvokeCommand(selectedIntercomDevice, AiphoneCommandType.RestartIntercom.ToString(), " On Station Id " + stationData.StationNumber);
                            return cgiManager.RestartStation();
                        }
                    }
                case AiphoneCommandType.ChangeSound:
                    {
                        using (var cgiManager = new AiphoneCGIManager(loggingOracle, stationData))
                        {
                            var changeSound = commandData as AiphoneChangeSoundCommandData;

                            loggingOracle.LogInvokeCommand(selectedIntercomDevice, AiphoneCommandType.ChangeSound.ToString(), string.Format(" On Station Id + {0} while changing ringing state to {1} on ring Id {2} with volume {3}", stationData.StationNumber, changeSound.Kind, changeSound.TermId, changeSound.FileNumber));

                            // Kind, TermId and FileNumber are passed in that order to the
                            // manager's ringing call.
                            return cgiManager.SetRinging(changeSound.Kind, changeSound.TermId, changeSound.FileNumber);
                        }

                    }
                case AiphoneCommandType.Talk:
                    {
                        using (var cgiManager = new AiphoneCGIManager(loggingOracle, stationData))
                        {
                            loggingOracle.LogInvokeCommand(selectedIntercomDevice, AiphoneCommandType.Talk.ToString(), " On Station Id " + stationData.StationNumber);
                            return cgiManager.Talk();
                        }
                    }
                case AiphoneCommandType.AdvancedCommand:
                    {
                        using (var cgiManager = new AiphoneCGIManager(loggingOracle, stationData))
                        {
                            var advancedCommand = commandData as AiphoneAdvancedCommandData;

                            loggingOracle.LogInvokeCommand(selectedIntercomDevice, AiphoneCommandType.AdvancedCommand.ToString(), " On Station Id " + stationData.StationNumber + " Raw Command : " + advancedCommand.FunctionName + " Parameters " + advancedCommand.Parameters);

                            // The function name is reduced to its file name without extension and
                            // the parameters are parsed as a URL query string; for example
                            // FunctionName "cgi/option.cgi" becomes "option" and Parameters
                            // "a=1&b=2" becomes a=1, b=2. Success means the response is exactly
                            // Normal.
                            return cgiManager.AttemptAdvancedCommand(Path.GetFileNameWithoutExtension(advancedCommand.FunctionName), HttpUtility.ParseQueryString(advancedCommand.Parameters)) == AiphoneCGIManager.CGIFunctionResponse.Normal;
                        }
                    }
                default:
                    // Any command type without a branch throws, so a new enum value needs its own
                    // case here.
                    throw new Exception("Unknown command type provided : " + commandType);
            }

        }

        /// <summary>
        /// Builds the logger from the parent intercom's attributes so that its LogVerbosity setting
        /// controls how much is written, under the plugin's integration name and host interface.
        /// </summary>
        public static LoggingOracle CreateLoggingOracle(InterfaceTypes.DeviceInfo deviceInfo)
        {
            var intercomData = IntegrationSerializeHelper.DeserializeItem<AiphoneIntercomData>(deviceInfo.ParentDevice.Attributes);
            return new LoggingOracle(AiphonePluginDescription.IntegrationName, AiphonePluginDescription.HostInterface, intercomData.LogVerbosity);
        }

        /// <summary>
        /// Returns the station number mapped to a workstation host name, or null when there is no
        /// match; when several mappings share the host name, the first in the list wins.
        /// </summary>
        public static string GetAssociatedIntercomIdFromWorkstation(AiphoneIntercomData intercomData, string workstationHostName)
        {
            var workstationMapping =
                intercomData.WorkstationToStationNumberMapping.FirstOrDefault(wm =>
                {
                    // Entries with no workstation are skipped, and host names compare
                    // case-insensitively under the current culture, so "WS01" matches "ws01".
                    return wm.Workstation != null && wm.Workstation.Equals(workstationHostName, StringComparison.CurrentCultureIgnoreCase);
                });

            return workstationMapping == null ? null : workstationMapping.StationNumber;
        }
    }
}
