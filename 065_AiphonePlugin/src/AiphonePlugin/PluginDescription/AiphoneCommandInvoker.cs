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

    /// <summary>
    /// Turns an operator command into CGI calls on an Aiphone station, logging each action first. A
    /// new CGI manager is created and disposed for every command.
    /// </summary>
    public static class AiphoneCommandInvoker
    {
        /// <summary>
        /// Returns false when the device is not an Aiphone intercom or a CGI step fails. Throws
        /// when the device has no station data or the command type is not handled. commandData must
        /// be the data type that matches commandType.
        /// </summary>
        public static bool InvokeCommand(InterfaceTypes.DeviceInfo selectedIntercomDevice, AiphoneCommandType commandType, BaseCommand commandData)
        {
            // Devices of other types are refused quietly rather than with an exception.
            if (selectedIntercomDevice.DeviceType != InterfaceTypes.DeviceType.AiphoneIntercom)
            {
                return false;
            }

            // Connection data and command data are stored separately on the device, so each is
            // deserialized on its own.
            var intercomData = IntegrationSerializeHelper.DeserializeItem<AiphoneIntercomData>(selectedIntercomDevice.DeviceConnectionData);

            var stationData = IntegrationSerializeHelper.DeserializeItem<AiphoneStationDetails>(selectedIntercomDevice.DeviceCommandData);

            if (stationData == null)
            {
                throw new Exception("Unable to invoke command on intercom "+selectedIntercomDevice.DeviceHostName+" because it has no station data.");
            }

            Trace.WriteLine("Station Type "+stationData.StationTypeName+" Station Name  "+stationData.StationName+" Station ID "+stationData.StationId);
            // Its StationsStore maps station names and ids to the stations known on this
            // connection.
            var persistedConnectionDetails = AiphoneCommunicationsProvider.GetCommunicationsObject(intercomData.ConnectionDetails);

            var loggingOracle = CreateLoggingOracle(selectedIntercomDevice);

            switch (commandType)
            {
                case AiphoneCommandType.CallIntercom:
                    {
                        using (var cgiManager = AiphoneCGIManagerProvider.GetCGIManager(loggingOracle, stationData))
                        {
                            var callCommandData = commandData as AiphoneCallUpCommandData;
                            loggingOracle.WriteLog(selectedIntercomDevice, AiphoneCommandType.CallIntercom.ToString(), string.Format("StationID {0} called intercom with ID {1} and CallReason {2}",stationData.StationId, callCommandData.IntercomId, callCommandData.CallReason));

                            Trace.WriteLine("Calling Intercom : " + callCommandData.IntercomId);
                            // With an empty IntercomId, no target is selected and the auto call
                            // goes out with only the call reason.
                            if (!string.IsNullOrWhiteSpace(callCommandData.IntercomId))
                            {
                                if (persistedConnectionDetails.StationsStore.TryGetValue(callCommandData.IntercomId, out var remoteIntercomDetails))
                                {
                                    Trace.WriteLine(string.Format("Found remote intercom {0}", remoteIntercomDetails));
                                    // Known panels are addressed by the requested id, and other
                                    // known stations by their station type name.
                                    if (!cgiManager.SendCGICommand(remoteIntercomDetails.IsPanel ? callCommandData.IntercomId : remoteIntercomDetails.StationTypeName))
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    // An id that is not in the store is still sent unchanged, so
                                    // the device can resolve it itself.
                                    if (!cgiManager.SendCGICommand(callCommandData.IntercomId))
                                    {
                                        return false;
                                    }
                                }
                            }

                            // This line is reached only after target selection succeeded or was
                            // skipped.
                            return cgiManager.TriggerAutoCall(callCommandData.CallReason);
                        }


                    }
                case AiphoneCommandType.CallWorkstation:
                    {
                        var callWorkstationData = commandData as AiphoneCallWorkstationCommandData;
                        // Returns null when no mapping exists for the workstation, which leads to
                        // the error branch below.
                        var intercomStationName = GetAssociatedIntercomIdFromWorkstation(intercomData, callWorkstationData.DestWorkstation);

                        Trace.WriteLine("StationName to call: " + intercomStationName);
                        loggingOracle.WriteLog(selectedIntercomDevice, AiphoneCommandType.CallWorkstation.ToString(), string.Format("StationID {0} called intercom with ID {1} and CallReason {2}", stationData.StationId, intercomStationName, callWorkstationData.WorkstationCaller)); ;

                        //Lets see if we can find a station 
                        if (!string.IsNullOrWhiteSpace(intercomStationName))
                        {

                            //Immediately match up the station from the workstation call and attempt to call it
                            if (persistedConnectionDetails.StationsStore.TryGetValue(intercomStationName, out var remoteStationDetails))
                            {
                                Trace.WriteLine(string.Format("Found remote station {0}", remoteStationDetails));

                                Trace.WriteLine("Attempting to call workstation "+ intercomStationName + "but first we need to create a direct connection");

                                // The direction is reversed here. The manager is opened on the
                                // remote station and selects this device's station, so the call
                                // starts at the remote end.
                                using (var cgiManager = AiphoneCGIManagerProvider.GetCGIManager(loggingOracle, remoteStationDetails))
                                {
                                    // Uses the same addressing rule as CallIntercom: a panel by
                                    // station name, other stations by type name.
                                    cgiManager.SendCGICommand(stationData.IsPanel ? stationData.StationName : stationData.StationTypeName);
                                    // The call priority depends on whether the remote station is a
                                    // panel.
                                    return cgiManager.TriggerAutoCall(remoteStationDetails.IsPanel ? AiphoneCallPriority.Panel : AiphoneCallPriority.Station);
                                }
                            }
                            else
                            {
                                Trace.WriteLine("This intercom hasn't got knowledge of that station name : " + intercomStationName);

                                // Lists every known key so a mapping mismatch can be diagnosed
                                // from the trace.
                                foreach (var availableStation in persistedConnectionDetails.StationsStore.Keys)
                                {
                                    Trace.WriteLine("Available station : " + availableStation);
                                }

                                return false;
                            }
                        }
                        else
                        {
                            Trace.WriteLine("Worksation call failed");

                            loggingOracle.WriteLog(AiphoneLoggingOracle.LogType.Error, "Failed to locate the associated intercom from the workstation call, please update the mapping of this workstation : " + callWorkstationData.WorkstationCaller);
                            return false;
                        }
                    }

                case AiphoneCommandType.EndCall:
                    {
                        using (var cgiManager = AiphoneCGIManagerProvider.GetCGIManager(loggingOracle, stationData))
                        {
                            loggingOracle.WriteLog(selectedIntercomDevice, AiphoneCommandType.EndCall.ToString(), " On Station Id " + stationData.StationId);
                            return cgiManager.EndCall();
                        }
                    }
                case AiphoneCommandType.SetDoorReleaseAbility:
                    {
                        using (var cgiManager = AiphoneCGIManagerProvider.GetCGIManager(loggingOracle, stationData))
                        {
                            var setDoorReleaseData = commandData as AiphoneSetDoorReleaseCommandData;

                            loggingOracle.WriteLog(selectedIntercomDevice, AiphoneCommandType.SetDoorReleaseAbility.ToString(), string.Format("On Station Id {0} while setting door release ability to {1}", stationData.StationId, setDoorReleaseData.AbilityToSet));

                            return cgiManager.SetDoorReleaseAbility(setDoorReleaseData.AbilityToSet);
                        }
                    }
                case AiphoneCommandType.SetContactState:
                    {
                        using (var cgiManager = AiphoneCGIManagerProvider.GetCGIManager(loggingOracle, stationData))
                        {
                            var setContactState = commandData as AiphoneSetContactStateCommandData;

                            loggingOracle.WriteLog(selectedIntercomDevice, AiphoneCommandType.SetContactState.ToString(), string.Format(" On Station Id + {0} while setting contact state {1} on contact id {2} ", new object[] { stationData.StationId, setContactState.ContactId, setContactState.IsLit, setContactState.Identifier }));

                            // Identifier is passed along with the contact and its lit state.
                            return cgiManager.SetLightOnOff(setContactState.ContactId, setContactState.IsLit, setContactState.Identifier);
                        }
                    }
                case AiphoneCommandType.RestartIntercom:
                    {
                        using (var cgiManager = AiphoneCGIManagerProvider.GetCGIManager(loggingOracle, stationData))
                        {
                            loggingOracle.WriteLog(selectedIntercomDevice, AiphoneCommandType.RestartIntercom.ToString(), " On Station Id " + stationData.StationId);
                            return cgiManager.RestartStation();
                        }
                    }
                case AiphoneCommandType.ChangeSound:
                    {
                        using (var cgiManager = AiphoneCGIManagerProvider.GetCGIManager(loggingOracle, stationData))
                        {
                            var changeSound = commandData as AiphoneChangeSoundCommandData;

                            loggingOracle.WriteLog(selectedIntercomDevice, AiphoneCommandType.ChangeSound.ToString(), string.Format(" On Station Id + {0} while changing ringing state to {1} on ring Id {2} with volume {3}", stationData.StationId, changeSound.IsEnabled, changeSound.DestRing, changeSound.Volume));

                            return cgiManager.SetRinging(changeSound.IsEnabled, changeSound.DestRing, changeSound.Volume);
                        }

                    }
                case AiphoneCommandType.Talk:
                    {
                        using (var cgiManager = AiphoneCGIManagerProvider.GetCGIManager(loggingOracle, stationData))
                        {
                            loggingOracle.WriteLog(selectedIntercomDevice, AiphoneCommandType.Talk.ToString(), " On Station Id " + stationData.StationId);
                            return cgiManager.Talk();
                        }
                    }
                case AiphoneCommandType.AdvancedCommand:
                    {
                        using (var cgiManager = AiphoneCGIManagerProvider.GetCGIManager(loggingOracle, stationData))
                        {
                            var advancedCommand = commandData as AiphoneAdvancedCommandData;

                            loggingOracle.WriteLog(selectedIntercomDevice, AiphoneCommandType.AdvancedCommand.ToString(), " On Station Id " + stationData.StationId + " Raw Command : " + advancedCommand.CGIJob + " Parameters " + advancedCommand.Parameters);

                            // Only the file name without its extension is used as the job, so
                            // "jobs/example.cgi" becomes "example". Parameters are parsed as a
                            // query string, such as "a=1&b=2". Only a Normal response counts as
                            // success.
                            return cgiManager.AttemptAdvancedCommand(Path.GetFileNameWithoutExtension(advancedCommand.CGIJob), HttpUtility.ParseQueryString(advancedCommand.Parameters)) == AiphoneCGIManager.CGIFunctionResponse.Normal;
                        }
                    }
                default:
                    // An unhandled command type throws instead of returning false, so it cannot be
                    // mistaken for a failed device call.
                    throw new Exception("Unknown command type provided : " + commandType);
            }

        }

        /// <summary>
        /// Deserializes the connection data again so it can also be called without InvokeCommand.
        /// </summary>
        public static LoggingOracle CreateLoggingOracle(InterfaceTypes.DeviceInfo deviceInfo)
        {
            var intercomData = IntegrationSerializeHelper.DeserializeItem<AiphoneIntercomData>(deviceInfo.DeviceConnectionData);
            return LoggingOracleCreator.Create(IntegritiIntegrationProvider.IntegitiIntegrationHost, IntegritiIntegrationProvider.PluginLogger, intercomData);
        }

        /// <summary>
        /// Matches the workstation host name ignoring case under the current culture. Mappings with
        /// a null host name are skipped, and the first match wins when names repeat. Returns null
        /// when nothing matches.
        /// </summary>
        public static string GetAssociatedIntercomIdFromWorkstation(AiphoneIntercomData intercomData, string workstationHostName)
        {
            var workstationMapping =
                intercomData.WorkstationStationNumberMappings().FirstOrDefault(wm =>
                {
                    return wm.WorkStationHostName != null && wm.WorkStationHostName.Equals(workstationHostName, StringComparison.CurrentCultureIgnoreCase);
                });

            return workstationMapping == null ? null : workstationMapping.StationIdAssociatedWithOccupyingIntercom;
        }
    }
}
