/*
 * Keeps long-lived event connections to intercom devices and their child stations, and reconnects
 * failed ones in the background. BeginPersistedConnection unpacks a device and asks each child
 * station over HTTP for its serial number and SIP accounts. It then starts a background thread
 * that subscribes to each station's events and polls them in a loop. Call events become call queue
 * updates and registration events become SIP map changes. Working connections sit in
 * ActiveConnections, while a failed start parks one in persistedStandbyConnections, which a shared
 * timer retries. All per-device state lives in one Axis2NConnectionDetails instance used by the
 * caller's thread, the event thread and the timer thread.
 */
using Annotations;
using Axis2NPlugin.PluginDescription;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace Axis2NPlugin.PluginDescription
{
    /// <summary>
    /// Holds only static state and methods; each connected device is represented by a nested
    /// Axis2NConnectionDetails instance, not by an instance of this class.
    /// </summary>
    public class Axis2NPersistedConnection
    {
        /// <summary>
        /// Per-device state for one connection. Most maps are keyed by the serial number a station
        /// reports about itself, which GetAxis2NPhoneStatus reads while connecting. These are plain
        /// dictionaries that the event thread uses alongside the connect and shutdown paths.
        /// </summary>
        public class Axis2NConnectionDetails : ConnectionDetails
        {
            /// <summary>
            /// Deserialized from the device attributes by ConvertToIntercomConnectionDetails;
            /// GetAxis2NSystemInformation skips every child station while this is null.
            /// </summary>
            private IntercomConnectionDetails _loginDetails;
            /// <summary>
            /// The event thread checks this only at the top of each polling pass, so setting it
            /// false lets the thread exit after it finishes the current pass over its stations.
            /// </summary>
            private bool _running;
            private Thread _eventThread;
            /// <summary>
            /// Maps a SIP number to the serial number of the station that registered it. Queue uses
            /// it to find which known station a call's SIP URI comes from. It is filled from
            /// registered accounts at connect time and kept current by registration events.
            /// </summary>
            private Dictionary<string, string> _sipNumberToSerialNumber = new Dictionary<string, string>();
            /// <summary>
            /// Every station request in this class goes through these entries, and
            /// ShutdownConnection disposes each of them.
            /// </summary>
            private Dictionary<string, Axis2NHTTPManager> _deviceConnections = new Dictionary<string, Axis2NHTTPManager>();
            /// <summary>
            /// Open calls keyed "serial||sessionId", the same string Queue puts in
            /// ElementSetupData, so a later event for the same session overwrites or removes the
            /// entry.
            /// </summary>
            private Dictionary<string, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.IntercomQueueElement> _currentCallQueue = new Dictionary<string, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.IntercomQueueElement>();
            /// <summary>
            /// Set by the event thread's subscribe step, read by every pull and by
            /// ShutdownPushMonitoring, and replaced when a pull fails with error code "12" and
            /// parameter "id".
            /// </summary>
            private Dictionary<string, string> _stationEventSubscriptions = new Dictionary<string, string>(); // serial -> subscriptionId
            /// <summary>
            /// Last state this class recorded for each serial number. The event thread compares
            /// against it so that only an Online-to-Offline change calls SetupFailed and only an
            /// Offline-to-Online change reports Online again, instead of reporting on every poll.
            /// </summary>
            public Dictionary<string, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState> CurrentDeviceStates = new Dictionary<string, DeviceState>();

            public Axis2NConnectionDetails() { }

            public IntercomConnectionDetails LoginDetails
            {
                get { return _loginDetails; }
                set { this._loginDetails = value; }
            }

            public bool Running
            {
                get { return _running; }
                set { this._running = value; }
            }

            public Thread EventThread
            {
                get { return _eventThread; }
                set { this._eventThread = value; }
            }
            public Dictionary<string, string> SipNumberToSerialNumber
            {
                get { return _sipNumberToSerialNumber; }
                set { this._sipNumberToSerialNumber = value; }
            }
            public Dictionary<string, Axis2NHTTPManager> DeviceConnections
            {
                get { return _deviceConnections; }
                set { this._deviceConnections = value; }
            }
            public Dictionary<string, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.IntercomQueueElement> CurrentCallQueue
            {
                get { return _currentCallQueue; }
                set { this._currentCallQueue = value; }
            }
            public Dictionary<string, string> StationEventSubscriptions
            {
                get { return _stationEventSubscriptions; }
                set { this._stationEventSubscriptions = value; }
            }
        }

        /// <summary>
        /// Connections that started, keyed by device id. BeginPersistedConnection adds entries,
        /// SetupFailed and StopPersistedConnection remove them, and RetryConnections puts restored
        /// ones back.
        /// </summary>
        internal static ConcurrentDictionary<Guid, Axis2NPersistedConnection.Axis2NConnectionDetails> ActiveConnections = new ConcurrentDictionary<Guid, Axis2NConnectionDetails>();
        /// <summary>
        /// Connections whose start failed and that wait for RetryConnections; writes happen under
        /// _standbyMonitorLock.
        /// </summary>
        static ConcurrentDictionary<Guid, Axis2NConnectionDetails> persistedStandbyConnections = new ConcurrentDictionary<Guid, Axis2NConnectionDetails>();
        /// <summary>
        /// Serializes standby changes with RetryConnections, so StopPersistedConnection waits for a
        /// running retry pass to finish before it removes a device.
        /// </summary>
        static object _standbyMonitorLock = new object();
        /// <summary>
        /// Runs RetryConnections on a thread-pool thread, first after 60 seconds and then every 60
        /// seconds; SetupFailed pulls the next run forward to 10 seconds.
        /// </summary>
        static Timer persistedConnectionEstablishTimer = new Timer(new TimerCallback(RetryConnections), null, 60000, 60000);

        /// <summary>
        /// False only for a device that was never begun or was stopped; a device waiting for a
        /// retry still counts as enabled.
        /// </summary>
        public static bool PersistedConnectionEnabled(Guid deviceId)
        {
            return ActiveConnections.ContainsKey(deviceId) || persistedStandbyConnections.ContainsKey(deviceId);
        }

        public static void BeginPersistedConnection(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo deviceInfo)
        {
            // A device whose id converts to an empty or whitespace string is ignored and gets no
            // entry.
            if(String.IsNullOrWhiteSpace(Convert.ToString(deviceInfo.ID))) return;

            var connectionDetails = ConvertToIntercomConnectionDetails(deviceInfo);
            // A repeat call for the same id replaces the stored entry with the new details.
            var existingConnection = ActiveConnections.AddOrUpdate(connectionDetails.Id, connectionDetails, (k, v) => connectionDetails);
            // Passing false skips the "connection lost" log; the details are shut down and parked
            // in standby for the timer to retry.
            if(!ConnectToDevice(connectionDetails))
            {
                SetupFailed(connectionDetails, false);
            }
        }

        private static Axis2NPersistedConnection.Axis2NConnectionDetails ConvertToIntercomConnectionDetails(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo deviceInfo)
        {
            // The same attributes are deserialized again in GetAxis2NSystemInformation; here they
            // become LoginDetails and set the log verbosity.
            var connectionDetails = IntegrationSerializeHelper.DeserializeItem<IntercomConnectionDetails>(deviceInfo.Attributes);
            var intercomDetails = new Axis2NPersistedConnection.Axis2NConnectionDetails();
            intercomDetails.LoginDetails = connectionDetails;
            intercomDetails.Id = deviceInfo.ID;
            intercomDetails.Device = deviceInfo;
            intercomDetails.LoggingOracle = new LoggingOracle(Axis2NPluginDescription.IntegrationName, Axis2NPluginDescription.HostInterface, connectionDetails.LogVerbosity);
            return intercomDetails;
        }

        /// <summary>
        /// Only a throw before the event thread starts, such as from reading station information,
        /// yields false. returnVal is set before the call queue read, so an exception from that
        /// read or from the start log is logged but the method still returns true.
        /// </summary>
        private static bool ConnectToDevice(Axis2NPersistedConnection.Axis2NConnectionDetails intercomDetails)
        {
            var returnVal = false;
            try
            {
                // Must run before the thread starts, because the thread subscribes only to
                // stations already present in DeviceMap and DeviceConnections.
                GetAxis2NSystemInformation(intercomDetails);
                StartPersistedConnectionThread(intercomDetails);
                returnVal = true;
                UpdateCallQueue(intercomDetails);
                intercomDetails.LoggingOracle.LogPersistedConnectionStarted(intercomDetails.Device);
            }
            catch(Exception ex)
            {
                intercomDetails.LoggingOracle.LogPersistedConnectionFailedToBegin(intercomDetails.Device, ex);
            }

            return returnVal;
        }

        /// <summary>
        /// Connects one child station. It reads the station's address details, asks the station for
        /// its serial number, stores the station and its HTTP client under that serial, and records
        /// its registered SIP accounts. It returns the serial, or null after marking the station
        /// Offline if any step throws.
        /// </summary>
        private static string GetAxis2NPhoneStatus(Axis2NPersistedConnection.Axis2NConnectionDetails intercomDetails, DeviceInfo monitoredStation, IntercomConnectionDetails client)
        {
            try
            {
                Axis2NIntercomDetails intercomData = IntegrationSerializeHelper.DeserializeItem<Axis2NIntercomDetails>(monitoredStation.Attributes);
                Axis2NHTTPManager httpManager = new Axis2NHTTPManager(intercomDetails.LoggingOracle, intercomData, client);
                string serialNumber = httpManager.SendSystemInfoRequest().Result.SerialNumber;
                // A second station that reports the same serial number overwrites the first in
                // both maps.
                intercomDetails.DeviceMap[serialNumber] = monitoredStation;
                intercomDetails.DeviceConnections[serialNumber] = httpManager;
                Axis2NPhoneStatus phoneStatus = intercomDetails.DeviceConnections[serialNumber].SendSystemPhoneStatusRequest();
                // A failed phone status reply adds no SIP accounts, but the serial is still
                // returned and the station is still marked Online by the caller.
                if (phoneStatus.Success)
                {
                    foreach (var account in phoneStatus.Result.Accounts)
                    {
                        if (account.Registered)
                        {
                            // The SIP map key is the account's SIP number, as a calling station's
                            // SIP URI names it. Only registered accounts are added.
                            intercomDetails.SipNumberToSerialNumber[account.SipNumber] = serialNumber;
                        }
                    }
                }
                return serialNumber;
            }
            catch(Exception ex)
            {
                // If the exception comes after the serial was read, the DeviceMap and
                // DeviceConnections entries made above stay in place even though null is returned.
                intercomDetails.LoggingOracle.WriteExceptionToLog(LogLevel.Error, "Failed To Add Device " + monitoredStation.Name + " To Device At " + intercomDetails.Device.Name + ".", ex);
                intercomDetails.LoggingOracle.UpdateDeviceState(monitoredStation.ID, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState.Offline, "Device Connection Failed");
                return null;
            }
        }

        /// <summary>
        /// Connects every child station of the device and marks each reachable one Online. The
        /// client configuration handed to each station is deserialized from the device's own
        /// attributes, the same source as LoginDetails.
        /// </summary>
        private static void GetAxis2NSystemInformation(Axis2NPersistedConnection.Axis2NConnectionDetails intercomDetails)
        {
            var configuration = IntegrationSerializeHelper.DeserializeItem<IntercomConnectionDetails>(intercomDetails.Device.Attributes);

            foreach (var intercomDevice in intercomDetails.Device.ChildDevices)
            {
                if (intercomDetails.LoginDetails == null) continue;
                var serialNumber = GetAxis2NPhoneStatus(intercomDetails, intercomDevice, configuration);

                if (serialNumber != null)
                {
                    intercomDetails.LoggingOracle.UpdateDeviceState(intercomDevice.ID, DeviceState.Online, "Device Connected from Polling Events");
                    // An existing entry is left unchanged, so on a retry a station recorded as
                    // Offline stays Offline here until the event thread's first successful pull
                    // switches it back.
                    if (!intercomDetails.CurrentDeviceStates.TryGetValue(serialNumber, out var deviceState))
                    {
                        intercomDetails.CurrentDeviceStates[serialNumber] = DeviceState.Online;
                    }
                    // Logged once per connected station, not once per device.
                    intercomDetails.LoggingOracle.LogPersistedConnectionConnected(intercomDetails.Device);
                }
            }
        }

        /// <summary>
        /// Rebuilds the call queue from each station's current sessions so that calls already in
        /// progress appear before any event arrives. No SIP URI is passed, so the far end is always
        /// named "This Station"; for example an "outbound" session in state "active" reads
        /// "Outbound active Between Remote Station and This Station".
        /// </summary>
        private static void UpdateCallQueue(Axis2NPersistedConnection.Axis2NConnectionDetails intercomDetails)
        {
            intercomDetails.LoggingOracle.LogInitialisingCallqueue(intercomDetails.Device);
            intercomDetails.CurrentCallQueue.Clear();

            foreach (var station in intercomDetails.DeviceMap)
            {
                try
                {
                    // DeviceMap keys are objects; a key that is not a string becomes null, which
                    // the dictionary indexer rejects with an exception caught below.
                    var serialNumber = station.Key as string;
                    Axis2NCallStatus callStatus = intercomDetails.DeviceConnections[serialNumber].SendCallStatusRequest();
                    if (callStatus.Success)
                    {
                        foreach (Axis2NCallSession session in callStatus.Result.Sessions)
                        {
                            // Add throws on a duplicate key; the catch below then ends the read
                            // for that station only.
                            intercomDetails.CurrentCallQueue.Add(serialNumber + "||" + session.SessionID.ToString(), Queue(session.Direction, session.State, null, session.SessionID.ToString(), intercomDetails, serialNumber));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // station here is the whole key/value pair, so the message shows both the
                    // serial and the device as formatted by ToString.
                    intercomDetails.LoggingOracle.WriteExceptionToLog(LogLevel.Error, string.Format("Unhandled Exception While Reading Calls For Station {0}, Name {1}", station, intercomDetails.Device.Name), ex);
                }
            }
        }

        /// <summary>
        /// Cyclically get events
        /// Event and device strings are updated
        /// Available SIP accounts are added to the device for inbound calls
        /// </summary>
        /// <param name="param"></param>
        private static void EventThread(object param)
        {
            // Runs on the background thread started by StartPersistedConnectionThread, which
            // passes the details object; any other argument is logged and the thread ends.
            if (!(param is Axis2NPersistedConnection.Axis2NConnectionDetails intercomDetails))
            {
                new LoggingOracle(Axis2NPluginDescription.IntegrationName, Axis2NPluginDescription.HostInterface).LogConnectionDetailsNotFoundForThread();
                return;
            }

            // Only stations whose subscribe succeeded go in here, and only they are polled; this
            // thread never retries a station whose subscribe fails at this point.
            Dictionary<object, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo> activeDevices = new Dictionary<object, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo>();
            foreach (var info in intercomDetails.DeviceMap)
            {
                try
                {
                    var serialNumber = info.Key as string;
                    var subscription = intercomDetails.DeviceConnections[serialNumber].SendSystemSubscribeRequest();
                    if (subscription.Success)
                    {
                        intercomDetails.StationEventSubscriptions[serialNumber] = subscription.Result.Id;
                        activeDevices.Add(info.Key, info.Value);
                    }
                    else if (intercomDetails.CurrentDeviceStates.TryGetValue(serialNumber, out var deviceState))
                    {
                        // A failed subscribe marks the station Offline only if it already has a
                        // recorded state, which GetAxis2NSystemInformation sets for stations that
                        // connected.
                        SetupFailed(serialNumber, subscription, intercomDetails, info.Value);
                    }
                }
                catch (Exception ex)
                {
                    intercomDetails.LoggingOracle.WriteExceptionToLog(LogLevel.Error, string.Format("Unhandled Exception While Adding Watched Station {0}, Name {1}", info, intercomDetails.Device.Name), ex);
                }
            }

            // Each pass polls every subscribed station in turn, pausing 10 ms after each; Running
            // is checked only between passes.
            while (intercomDetails.Running)
            {
                foreach (var station in activeDevices.Values)
                {
                    // The loop looks stations up by their device id, so it must equal the
                    // serial number used as the DeviceMap key.
                    var serialNumber = station?.Id as string;

                    // A ThreadInterruptedException or SocketException from this station is
                    // swallowed with no state change and no pause, and the next station is polled
                    // right away.
                    try
                    {
                        // If no subscription id is stored, null is passed to the pull.
                        intercomDetails.StationEventSubscriptions.TryGetValue(serialNumber, out var subscriptionId);

                        var events = intercomDetails.DeviceConnections[serialNumber].SendSystemLogPullRequest(subscriptionId, 0);
                        if (!events.Success)
                        {
                            // Only a change away from Online calls SetupFailed, so repeated failed
                            // pulls report Offline once.
                            if (intercomDetails.CurrentDeviceStates.TryGetValue(serialNumber, out var deviceState) && deviceState == DeviceState.Online)
                            {
                                SetupFailed(serialNumber, events, intercomDetails, station);
                            }

                            // Error code "12" with parameter "id" gets a fresh subscription whose
                            // id replaces the stored one; the failed pull is not repeated, so the
                            // next pass uses the new id.
                            if (events.Error.Code == "12")
                            {
                                if (events.Error.Param == "id")
                                {
                                    // If the subscribe reply is null, the stored id becomes null
                                    // and that null goes to the next pull.
                                    intercomDetails.StationEventSubscriptions[serialNumber] = intercomDetails.DeviceConnections[serialNumber].SendSystemSubscribeRequest()?.Result.Id;
                                }
                            }
                        }
                        else
                        {
                            // A success after Offline restores Online once; an Online or missing
                            // entry is left as is.
                            if (intercomDetails.CurrentDeviceStates.TryGetValue(serialNumber, out var lastDeviceState) && lastDeviceState == DeviceState.Offline)
                            {
                                intercomDetails.LoggingOracle.UpdateDeviceState(station.ID, DeviceState.Online, "Device Connected from Polling Events");
                                intercomDetails.CurrentDeviceStates[serialNumber] = DeviceState.Online;
                            }

                            foreach (var @event in events.Result.Events)
                            {
                                try
                                {
                                    var transition = IXLAVO.Integriti.Integration.Interface.Transitions.NoTransition;
                                    // Unrecognized types become Unknown and are logged under their
                                    // raw type name below.
                                    if (!Enum.TryParse(@event.EventType, out EventType eventType))
                                    {
                                        eventType = EventType.Unknown;
                                    }
                                    // Call events take their transition from the "state" parameter
                                    // and device state events from "eventId". Other events get no
                                    // parameter.
                                    switch (@event.EventType)
                                    {
                                        case nameof(EventType.CallStateChanged):
                                            // A missing "state" parameter throws
                                            // KeyNotFoundException, which the per-event catch
                                            // logs, skipping only this event.
                                            transition = eventType.GetAssociatedTransition(Transitions.NoTransition, @event.Params["state"]);
                                            break;
                                        case nameof(EventType.DeviceState):
                                            transition = eventType.GetAssociatedTransition(Transitions.NoTransition, @event.Params["eventId"]);
                                            break;
                                        default:
                                            transition = eventType.GetAssociatedTransition(Transitions.NoTransition, null);
                                            break;
                                    }

                                    // Example: type "CallStateChanged" with parameters
                                    // state=ringing and sessionId=5 gives "CallStateChanged -
                                    // state: ringing, sessionId: 5", with the parameters in the
                                    // dictionary's enumeration order.
                                    var parameters = new List<string>();
                                    foreach (var pair in @event.Params)
                                    {
                                        parameters.Add(pair.Key + ": " + pair.Value);
                                    }
                                    var description = @event.EventType + " - " + string.Join(", ", parameters);
                                    // UtcTime holds seconds since the Unix epoch; the cast to long
                                    // drops any fraction before the value is converted to local
                                    // time.
                                    var timestamp = DateTimeOffset.FromUnixTimeSeconds((long)@event.UtcTime).ToLocalTime();

                                    intercomDetails.LoggingOracle.LogEvent(station,
                                                                      intercomDetails.Device,
                                                                      eventType != EventType.Unknown ? eventType.GetDescription() : @event.EventType,
                                                                      description,
                                                                      transition,
                                                                      timestamp.LocalDateTime);
                                    // Call state events update the call queue and registration
                                    // events update the SIP map. All events are logged first.
                                    switch (@event.EventType)
                                    {
                                        case nameof(EventType.CallStateChanged):
                                            // The polled station is passed as the initiator and
                                            // the connection's own device as the receiver.
                                            CallEvents(@event, intercomDetails, station, intercomDetails.Device, serialNumber);
                                            break;
                                        case nameof(EventType.RegistrationStateChanged):
                                            UpdateSipRegistration(@event, intercomDetails, serialNumber);
                                            break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failing event is logged and skipped; later events in the
                                    // same batch are still handled.
                                    intercomDetails.LoggingOracle.WriteExceptionToLog(LogLevel.Error, "Failed to Process Event " + @event?.EventType + " for " + station.Name + " To Device At " + intercomDetails.Device.Name + ".", ex);
                                }
                            }
                        }
                        System.Threading.Thread.Sleep(10);
                    }
                    catch (ThreadInterruptedException)
                    {
                        // dont spam the method hitting a crash 
                    }
                    catch (SocketException)
                    {
                        // dont spam the method hitting a crash 
                    }
                    catch (Exception ex)
                    {
                        // Any other error marks the station Offline and pauses the whole thread
                        // for 30 seconds, which delays polling of every other station too.
                        intercomDetails.LoggingOracle.WriteExceptionToLog(LogLevel.Error, string.Format("Error With Device {0} At {1}", station, intercomDetails.Device.Name), ex);
                        intercomDetails.LoggingOracle.UpdateDeviceState(station.ID, DeviceState.Offline, "Device Connection Failed");
                        intercomDetails.CurrentDeviceStates[serialNumber] = DeviceState.Offline;
                        System.Threading.Thread.Sleep(System.TimeSpan.FromSeconds(30));  // Throttling this thread at connection issues

                    }
                }
            }
        }

        /// <summary>
        /// Builds the queue element for one call session at the station with this serial.
        /// ElementSetupData and ElementIdentifer tie the element to its queue key and station. When
        /// the SIP URI resolves through SipNumberToSerialNumber to a known station, that station's
        /// address names the other end; otherwise "This Station" is used.
        /// </summary>
        private static IXLAVO.Integriti.Integration.Interface.InterfaceTypes.IntercomQueueElement Queue(string description, string state, string uri, string sessionId, Axis2NPersistedConnection.Axis2NConnectionDetails intercomDetails, string serialNumber)
        {
            var elem = new IXLAVO.Integriti.Integration.Interface.InterfaceTypes.IntercomQueueElement();
            elem.ElementSetupData = serialNumber + "||" + sessionId;
            // The indexer throws for an unknown serial; callers only pass serials taken from
            // DeviceMap.
            var systemInfo = IntegrationSerializeHelper.DeserializeItem<Axis2NIntercomDetails>(intercomDetails.DeviceMap[serialNumber].Attributes);
            var address = systemInfo?.Address;
            string sipUriNameOnly = null;
            if (!string.IsNullOrEmpty(uri))
            {
                // The lookup key is the URI path up to its first colon; a null or empty uri skips
                // the lookup entirely.
                var sipUriRE = new UriBuilder(uri);
                sipUriNameOnly = sipUriRE.Path.Split(':')[0];
            }
            string sessionFromAddress = null;
            string stationSerial = null;
            if (sipUriNameOnly != null && intercomDetails.SipNumberToSerialNumber.TryGetValue(sipUriNameOnly, out stationSerial))
            {
                var addr = IntegrationSerializeHelper.DeserializeItem<Axis2NIntercomDetails>(intercomDetails.DeviceMap[stationSerial].Attributes);
                sessionFromAddress = addr?.Address;
            }
            elem.ElementIdentifer = serialNumber;
            // Null unless the SIP URI matched a known station.
            elem.ElementLogName = stationSerial;

            if (intercomDetails.DeviceMap.TryGetValue(serialNumber, out var foundStation))
                elem.ElementStationName = foundStation.ID.ToString();

            var initiatingId = elem.ElementDescription as string;
            if (initiatingId != null)
                if (intercomDetails.DeviceMap.TryGetValue(initiatingId, out var source))
                    elem.ElementMessage1 = source.ID.ToString();

            elem.ElementInfo = address;
            elem.ElementMessage3 = sessionFromAddress ?? "This Station";
            elem.ElementMessage4 = intercomDetails.Id.ToString();
            elem.ElementMessage5 = string.Empty;
            // description must be non-empty because its first character is indexed; a null or
            // empty direction throws here.
            char[] capitalized = description.ToCharArray();
            capitalized[0] = char.ToUpper(description[0]);
            // Example: direction "inbound", state "ringing" and no matched caller give "Inbound
            // ringing Between Unknown and This Station".
            elem.ElementDetail3 = string.Format("{0} {1} Between {2} and {3}", new string(capitalized), state, description == "inbound" ? "Unknown" : "Remote Station", sessionFromAddress ?? "This Station");
            return elem;
        }

        /// <summary>
        /// Registration events name an account, not a SIP number, so the station is asked for its
        /// accounts again to find the SIP number of the named one. "registered" maps that number to
        /// this station, "unregistered" removes it, and any other state leaves the map unchanged.
        /// </summary>
        private static void UpdateSipRegistration(Axis2NEvent @event, Axis2NPersistedConnection.Axis2NConnectionDetails intercomDetails, string serialNumber)
        {
            var state = @event.Params["state"];
            foreach (var account in intercomDetails.DeviceConnections[serialNumber].SendSystemPhoneStatusRequest().Result.Accounts)
            {
                if (account.Account != @event.Params["account"])
                    continue;

                if (state == "registered")
                {
                    intercomDetails.SipNumberToSerialNumber[account.SipNumber] = serialNumber;
                }
                else if (state == "unregistered")
                {
                    intercomDetails.SipNumberToSerialNumber.Remove(account.SipNumber);
                }
            }
        }

        /// <summary>
        /// Turns one CallStateChanged event into a review entry and a call queue change, then
        /// pushes the element to the host interface. The event must carry direction, state,
        /// sessionId and sipuri parameters; a missing one throws, and the caller's per-event catch
        /// logs it.
        /// </summary>
        private static void CallEvents(Axis2NEvent @event, Axis2NPersistedConnection.Axis2NConnectionDetails intercomDetails, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo initiatorDevice, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo receiverDevice, string serialNumber)
        {
            var direction = @event.Params["direction"];
            var state = @event.Params["state"];
            var sessionId = @event.Params["sessionId"];
            var sipUri = @event.Params["sipuri"];

            var elem = Queue(direction, state, sipUri, sessionId, intercomDetails, serialNumber);
            var transitionState = IXLAVO.Integriti.Integration.Interface.Transitions.NoTransition;
            // "connecting" returns with no review, queue change or notification. A state not
            // listed keeps NoTransition and changes no device state, but it is still reviewed,
            // stored and notified.
            switch (@event.Params["state"])
            {
                case "active":
                    transitionState = Transitions.CallConnected;
                    elem.ElementQueueType = QueueType.Call;
                    intercomDetails.LoggingOracle.UpdateDeviceState(initiatorDevice.ID, DeviceState.InCall, "Call Connected");
                    break;
                case "ringing":
                    transitionState = Transitions.CallRequested;
                    elem.ElementQueueType = QueueType.RingingAndWaiting;
                    intercomDetails.LoggingOracle.UpdateDeviceState(initiatorDevice.ID, DeviceState.Ringing, "Call Ringing");
                    break;
                case "terminated":
                    transitionState = Transitions.CallComplete;
                    elem.ElementQueueType = QueueType.Call;
                    // A finished call puts the station back to Online.
                    intercomDetails.LoggingOracle.UpdateDeviceState(initiatorDevice.ID, DeviceState.Online, "Device Connected from Polling Events");
                    break;
                case "connecting":
                    return;
            }

            intercomDetails.LoggingOracle.WriteReview(elem.ElementDetail3,
                                                  initiatorDevice,
                                                  receiverDevice,
                                                  transitionState,
                                                  IXLAVO.Integriti.Integration.Interface.Levels.Warning,
                                                  DateTimeOffset.Now);

            // A terminated call is marked complete and removed from the queue but still sent in
            // the notification, so the host learns it ended; any other state inserts or replaces
            // the entry under the same key.
            if (@event.Params["state"] == "terminated")
            {
                elem.ElementComplete = true;
                intercomDetails.CurrentCallQueue.Remove((string) elem.ElementSetupData);
            }
            else
            {
                intercomDetails.CurrentCallQueue[(string) elem.ElementSetupData] = elem;
            }

            Axis2NPluginDescription.IntercomInterface.NotifyQueueUpdate(intercomDetails.Id, new List<IntercomQueueElement>() { elem });
        }

        /// <summary>
        /// Marks one station Offline after a failed subscribe or pull and logs the reply's error; a
        /// missing error parameter is shown as "Unknown". reply.Error is read without a null check.
        /// </summary>
        private static void SetupFailed(string serialNumber, Axis2NHTTPReply reply, Axis2NPersistedConnection.Axis2NConnectionDetails intercomDetails, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo station)
        {
            intercomDetails.LoggingOracle.UpdateDeviceState(station.ID, DeviceState.Offline, "Device Connection Failed");
            intercomDetails.CurrentDeviceStates[serialNumber] = DeviceState.Offline;
            var errorParam = reply.Error.Param ?? "Unknown";
            intercomDetails.LoggingOracle.WriteToLog(LogLevel.Warning, string.Format("Failed To Get Subscription for {3}, Error {0}, Parameter {1}, {2}", reply.Error.Code, errorParam, reply.Error.Description, station.Name));
        }

        private static void StartPersistedConnectionThread(Axis2NPersistedConnection.Axis2NConnectionDetails intercomDetails)
        {
            // Set before the thread starts so the loop's first check passes; the background flag
            // keeps the thread from holding the process open.
            intercomDetails.Running = true;
            intercomDetails.EventThread = new Thread(new ParameterizedThreadStart(EventThread));
            intercomDetails.EventThread.IsBackground = true;
            intercomDetails.EventThread.Start(intercomDetails);
            intercomDetails.LoggingOracle.WriteToLog(LogLevel.Debug, "Started Connection thread for " + intercomDetails.Device.Name + ".");
            intercomDetails.LoggingOracle.LogPersistedConnectionStartedMonitoringThread(intercomDetails.Device);
        }

        /// <summary>
        /// Removes the device from both maps. Only an active connection is shut down here, since
        /// SetupFailed already shut down any connection it parked in standby.
        /// </summary>
        public static void StopPersistedConnection(Guid deviceId)
        {
            Axis2NPersistedConnection.Axis2NConnectionDetails connection;
            lock (_standbyMonitorLock)
            {
                // Waits for a running retry pass; a connection that pass restored is then found in
                // ActiveConnections below and shut down.
                persistedStandbyConnections.TryRemove(deviceId, out connection);
            }

            Axis2NPersistedConnection.Axis2NConnectionDetails connectionDetails;
            if (ActiveConnections.TryRemove(deviceId, out connectionDetails))
            {
                ShutdownConnection(connectionDetails);
            }
            // Logs the stop once, preferring the active entry; a device found in neither map logs
            // nothing.
            var c = connectionDetails ?? connection;
            if (c != null)
            {
                c.LoggingOracle.LogPersistedConnectionStopped(c.Device);
            }
        }

        /// <summary>
        /// Stops polling and unsubscribes before disposing the clients that unsubscribing uses. The
        /// maps are not cleared, so a retry reuses DeviceMap and overwrites DeviceConnections
        /// entries by serial.
        /// </summary>
        private static void ShutdownConnection(Axis2NPersistedConnection.Axis2NConnectionDetails intercomDetails)
        {
            ShutdownPushMonitoring(intercomDetails);
            foreach (var httpManager in intercomDetails.DeviceConnections.Values)
            {
                httpManager.Dispose();
            }
        }

        private static void ShutdownPushMonitoring(Axis2NPersistedConnection.Axis2NConnectionDetails intercomDetails)
        {
            // The event thread is not waited for; it leaves its loop once its current pass ends.
            intercomDetails.Running = false;
            foreach (var station in intercomDetails.DeviceMap)
            {
                try
                {
                    var serialNumber = station.Key as string;
                    if (intercomDetails.StationEventSubscriptions.TryGetValue(serialNumber, out var subscriptionId))
                    {
                        // The reply is not checked and any exception is ignored, so every station
                        // gets an unsubscribe attempt.
                        var reply = intercomDetails.DeviceConnections[serialNumber].SendUnsubscribeCommand(subscriptionId);
                    }
                }
                catch { }
            }
            intercomDetails.LoggingOracle.LogPersistedConnectionUnsubscribedEvents(intercomDetails.Device);
        }

        /// <summary>
        /// Tears the connection down and parks it in standby for the timer to retry.
        /// </summary>
        private static void SetupFailed(Axis2NPersistedConnection.Axis2NConnectionDetails intercomDetails, bool resetDeviceState)
        {
            ShutdownConnection(intercomDetails);
            if (resetDeviceState)
            {
                intercomDetails.LoggingOracle.LogPersistedConnectionLost(intercomDetails.Device);
            }
            // If the device is no longer active, for example because it was stopped meanwhile, it
            // is not parked, so a stopped device is never retried.
            if (!ActiveConnections.TryRemove(intercomDetails.Id, out _))
            {
                return;
            }
            lock (_standbyMonitorLock)
            {
                persistedStandbyConnections[intercomDetails.Id] = intercomDetails;
            }
            // Next retry in 10 seconds and then every 60; this reschedules the one shared timer
            // for every standby connection.
            persistedConnectionEstablishTimer.Change(10000, 60000);
        }

        private static void RetryConnections(object state)
        {
            lock (_standbyMonitorLock)
            {
                // Iterates a snapshot so entries can be removed inside the loop; the lock also
                // keeps overlapping timer callbacks from running passes at once.
                foreach (var item in persistedStandbyConnections.Values.ToList())
                {
                    try
                    {
                        // A connection that throws or fails stays in standby for the next tick.
                        if (ConnectToDevice(item))
                        {
                            persistedStandbyConnections.TryRemove(item.Id, out _);
                            ActiveConnections.AddOrUpdate(item.Id, item, (k, v) => item);
                            item.LoggingOracle.LogPersistedConnectionRestored(item.Device);
                        }
                        else
                        {
                            // Disposes whatever the failed attempt created before the next tick
                            // tries again.
                            ShutdownConnection(item);
                        }
                    }
                    catch { }
                }
            }
        }
    }
}
