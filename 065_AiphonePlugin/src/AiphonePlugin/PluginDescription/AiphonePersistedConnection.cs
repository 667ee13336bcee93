/*
 * Keeps one persistent intercom connection per device. BeginPersistedConnection builds connection
 * details from the device's serialized attributes, registers them in a static table, opens a TCP
 * listener on the configured port and starts two background threads. The event thread accepts
 * clients, echoes each read back, and passes full-size packets to a shared assembler keyed by
 * sender IP; when a packet marks its message complete, the buffered packets are parsed into header
 * and body objects and raised as a platform event. The status thread re-checks every child station
 * every 30 seconds and logs a device-state change only when a station's status differs from the
 * last one recorded. StopPersistedConnection clears the Running flag and stops the listener, which
 * ends both loops, then stops the station managers and drops the entry.
 */
namespace AiphonePlugin.PluginDescription
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Text;
    using System.Threading;

    using IXLAVO.Integration.Util;
    using IXLAVO.Integriti.Integration.Interface;
    using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
    using IXLAVO.Util;
    using LogLevel = IXLAVO.Logging.LogLevel;

    /// <summary>
    /// All members that hold connection state are static, so every intercom device shares the same
    /// connection table and the same packet assembler.
    /// </summary>
    public class AiphonePersistedConnection
    {
        private const int MessageHeaderLength = 32;

        /// <summary>
        /// Each read asks for exactly this many bytes, and a read of any other length is discarded
        /// rather than assembled.
        /// </summary>
        private const int MessageBodyLength = 328;

        /// <summary>
        /// Every generated event value uses this same transition, whatever the event type.
        /// </summary>
        private const Transitions EventValueTransition = Transitions.IntercomEvent;

        /// <summary>
        /// Keyed by the device ID, which is also the connection's Id because
        /// InitialisePersistedConnection copies deviceInfo.ID into it.
        /// </summary>
        public static Dictionary<Guid, AiphoneConnectionDetails> s_activePersistedConnections = new Dictionary<Guid, AiphoneConnectionDetails>();

        /// <summary>
        /// Its buffers are keyed only by the sender's IP address, not by connection, so packets are
        /// grouped per intercom address across all connections.
        /// </summary>
        private static PacketAssembler s_incommingMessageVerifier = new PacketAssembler();

        /// <summary>
        /// An entry exists from the moment BeginPersistedConnection stores it, even if connecting
        /// then fails, until StopPersistedConnection removes it.
        /// </summary>
        public static bool PersistedConnectionEnabled(Guid deviceId)
        {
            return s_activePersistedConnections.ContainsKey(deviceId);
        }

        /// <summary>
        /// Returns null rather than throwing when the device has no registered connection.
        /// </summary>
        public static AiphoneConnectionDetails GetPersistedConnectionForDevice(Guid deviceId)
        {
            if (s_activePersistedConnections.TryGetValue(deviceId, out AiphoneConnectionDetails result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// A second call for a device that is already registered is ignored, so restarting requires
        /// StopPersistedConnection first. The entry is stored before connecting, so a failed
        /// attempt still leaves it registered; the failure is reported through
        /// EventProcessor.ConnectionFailed instead of being thrown.
        /// </summary>
        public static void BeginPersistedConnection(DeviceInfo deviceInfo)
        {
            if (PersistedConnectionEnabled(deviceInfo.ID))
            {
                return;
            }

            var connection = InitialisePersistedConnection(deviceInfo);
            s_activePersistedConnections[connection.Id] = connection;
            ConnectToIntercom(connection);
        }

        /// <summary>
        /// Only builds the details object; nothing is started here. ValidEvents is read as a
        /// comma-separated list of EventType names, and LogVerbosity sets the level of the logging
        /// oracle.
        /// </summary>
        private static AiphoneConnectionDetails InitialisePersistedConnection(DeviceInfo deviceInfo)
        {
            var aiphoneIntercomData = IntegrationSerializeHelper.DeserializeItem<AiphoneIntercomData>(deviceInfo.Attributes);

            var connection = new AiphoneConnectionDetails();

            connection.LoginDetails = aiphoneIntercomData;

            connection.Id = deviceInfo.ID;

            connection.Device = deviceInfo;

            connection.ValidEventTypes = IXLAVO.Util.Misc.ConvertCommaSeparatedStringToEnumList<EventType>(aiphoneIntercomData.ValidEvents);

            connection.LoggingOracle = new LoggingOracle(AiphonePluginDescription.IntegrationName, AiphonePluginDescription.HostInterface, aiphoneIntercomData.LogVerbosity);

            return connection;
        }

        /// <summary>
        /// Returns true only when both the listener and the station setup finish without throwing;
        /// the listener must start first because it sets Running, and the status thread exits at
        /// once if Running is still false.
        /// </summary>
        private static bool ConnectToIntercom(AiphoneConnectionDetails aiphoneConnection)
        {
            bool result = false;
            try
            {
                StartListenerForIntercom(aiphoneConnection);

                StartCallThreadForIntercom(aiphoneConnection);

                result = true;
                EventProcessor.ConnectionEstablished(aiphoneConnection.Id, aiphoneConnection.Device);
            }
            catch (Exception ex)
            {
                EventProcessor.ConnectionFailed(aiphoneConnection.Id, aiphoneConnection.Device, ex);
            }

            return result;
        }

        private static void StartListenerForIntercom(AiphoneConnectionDetails aiphoneConnection)
        {
            // Set before either thread starts, since both thread loops test it first and would end
            // immediately otherwise.
            aiphoneConnection.Running = true;
            // Listens on all local interfaces at the configured port; Start throws if the port
            // cannot be bound, and ConnectToIntercom reports that as a failed connection.
            aiphoneConnection.Listener = new TcpListener(IPAddress.Any, (int)aiphoneConnection.LoginDetails.Port);
            aiphoneConnection.Listener.Start();

            // Loop forever while we wait for a client to connect.Then, we will create a new thread and pass the new client to it.
            aiphoneConnection.LoggingOracle.WriteToLog(LogLevel.Verbose, "START" + aiphoneConnection.Device.Name + "1344");
            // A background thread, so it does not keep the process alive on shutdown.
            aiphoneConnection.EventThread = new Thread(CallServerThread);
            aiphoneConnection.EventThread.IsBackground = true;
            // The connection details are passed as the thread's state object, which
            // CallServerThread pattern-matches back to its type.
            aiphoneConnection.EventThread.Start(aiphoneConnection);
            aiphoneConnection.LoggingOracle.WriteToLog(LogLevel.Verbose, "STOP" + aiphoneConnection.Device.Name + "1344");
        }

        private static void StartCallThreadForIntercom(AiphoneConnectionDetails aiphoneConnection)
        {
            // Children whose attributes do not deserialize to station details are skipped. A later
            // child with the same station number overwrites the earlier one in all three maps,
            // which are all keyed by station number.
            foreach (var deviceInfo in aiphoneConnection.Device.ChildDevices)
            {
                var item = IntegrationSerializeHelper.DeserializeItem<AiphoneStationDetails>(deviceInfo.Attributes);

                if (item != null)
                {
                    aiphoneConnection.DeviceMap[item.StationNumber] = deviceInfo;
                    aiphoneConnection.StationDetailsMap[item.StationNumber] = item;
                    aiphoneConnection.StationConnections[item.StationNumber] = new AiphoneCGIManager(aiphoneConnection.Id, item);
                    // Reports an initial state for each station before the polling thread exists,
                    // so the first status change is logged immediately.
                    GenerateStationInfo(aiphoneConnection, item.StationNumber);
                }
            }

            aiphoneConnection.StatusThread = new Thread(CheckIntercomStatus);
            aiphoneConnection.StatusThread.IsBackground = true;
            aiphoneConnection.StatusThread.Start(aiphoneConnection);
            aiphoneConnection.LoggingOracle.WriteToLog(LogLevel.Verbose, "STOP" + aiphoneConnection.Device.Name + "1344");
        }

        public static void StopPersistedConnection(Guid deviceId)
        {
            if (s_activePersistedConnections.TryGetValue(deviceId, out AiphoneConnectionDetails connection))
            {
                // Stops the threads and managers before the entry is removed from the table.
                StopConnection(connection);
                s_activePersistedConnections.Remove(deviceId);
            }

            // connection stays null when no entry was found, so ConnectionClosed is raised only
            // for a device that was actually registered.
            if (connection != null)
            {
                EventProcessor.ConnectionClosed(connection.Id, connection.Device);
            }
        }

        private static void StopConnection(AiphoneConnectionDetails aiphoneConnection)
        {
            StopListenerForIntercom(aiphoneConnection);

            // Station managers are stopped only after the listener, once no new events can be
            // accepted.
            foreach (var stationConnection in aiphoneConnection.StationConnections.Values)
            {
                stationConnection.Stop();
            }
        }

        private static void StopListenerForIntercom(AiphoneConnectionDetails aiphoneConnection)
        {
            // Clearing Running first means both loops end after their current pass. Stopping the
            // listener makes a blocked AcceptTcpClient throw SocketException, which the event
            // thread's outer catch swallows before the loop condition sees false; the status
            // thread may still sleep up to 30 seconds before it notices.
            aiphoneConnection.Running = false;
            aiphoneConnection.Listener.Stop();
            EventProcessor.ListenerStopped(aiphoneConnection.Id, aiphoneConnection.Device);
        }

        /// <summary>
        /// Loops while Running, refreshing every known station every 30 seconds.
        /// GenerateStationInfo logs only changes, so an unchanged station costs no log entry.
        /// Interrupts and socket errors restart the loop at once without the delay; any other
        /// exception is logged and followed by a 60-second back-off.
        /// </summary>
        private static void CheckIntercomStatus(object connection)
        {
            // A state object of the wrong type trips Trace.Fail and the thread ends without
            // polling.
            if (!(connection is AiphoneConnectionDetails aiphoneConnection))
            {
                Trace.Fail(MethodBase.GetCurrentMethod().Name);
                return;
            }

            while (aiphoneConnection.Running)
            {
                try
                {
                    foreach (var stationDetails in aiphoneConnection.StationDetailsMap.Values)
                    {
                        GenerateStationInfo(aiphoneConnection, stationDetails.StationNumber);
                    }

                    Thread.Sleep(TimeSpan.FromSeconds(30));
                }
                catch (ThreadInterruptedException)
                {
                    // do nothing
                }
                catch (SocketException)
                {
                    // do nothing
                }
                catch (Exception ex)
                {
                    aiphoneConnection.LoggingOracle.WriteExceptionToLog("Exception checking connection station " + aiphoneConnection.Device.Name + "1344", ex);
                    Thread.Sleep(TimeSpan.FromSeconds(60));
                }
            }
        }

        /// <summary>
        /// Serves one client at a time: accepts a connection, reads a single buffer of up to 328
        /// bytes, echoes what was read, and then assembles and processes it before the next accept.
        /// </summary>
        private static void CallServerThread(object connection)
        {
            if (!(connection is AiphoneConnectionDetails aiphoneConnection))
            {
                Trace.Fail(MethodBase.GetCurrentMethod().Name);
                return;
            }

            while (aiphoneConnection.Running)
            {
                try
                {
                    TcpClient tcpCLient = aiphoneConnection.Listener.AcceptTcpClient();
                    NetworkStream eventStream = tcpCLient.GetStream();
                    // A sender that is slower than 300 ms makes Read throw IOException, which the
                    // inner catch logs before returning, ending this thread.
                    eventStream.ReadTimeout = 300;
                    byte[] bytes = new byte[MessageBodyLength];

                    try
                    {
                        // A single Read can return fewer bytes than were sent, and any such short
                        // read is treated as a bad packet below.
                        int numBytesRead = eventStream.Read(bytes, 0, MessageBodyLength);

                        // Send back a response.
                        if (numBytesRead > 0)
                        {
                            try
                            {
                                // A failed echo is ignored so that the packet is still processed.
                                eventStream.Write(bytes, 0, numBytesRead);
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // Zero-length and partial reads are dropped with only a trace line; after
                        // a 10 ms pause the loop goes back to accepting the next client.
                        if (numBytesRead != MessageBodyLength)
                        {
                            Trace.WriteLine(string.Format("BAD Header, Body - NumBytes={0}", numBytesRead));
                            Thread.Sleep(10);
                            continue;
                        }

                        Trace.WriteLine("STOP In Compser Event");

                        // The sender's address keys the assembler, so the packets of one
                        // multi-packet message may arrive on separate TCP connections from the
                        // same intercom.
                        IPAddress iPAddress = (tcpCLient.Client.RemoteEndPoint as IPEndPoint).Address;

                        // True only when this packet's header marks the message complete; earlier
                        // packets stay buffered in the assembler until then.
                        if (s_incommingMessageVerifier.AddPacketAndCheckComplete(iPAddress, bytes))
                        {
                            string[] messages = s_incommingMessageVerifier.TakeBufferedPackets(iPAddress);

                            // The header and first body are both parsed from the first packet;
                            // only a second packet, when present, supplies Body2, and any packets
                            // after the second are not read.
                            EventMessage_Header header = new EventMessage_Header(messages[0]);
                            Trace.WriteLine(header);
                            EventMessage_Body1 body = new EventMessage_Body1(messages[0]);
                            Trace.WriteLine(body);
                            EventMessage_Body2 body2 = null;

                            if (messages.Length > 1)
                            {
                                EventMessage_Header header2 = new EventMessage_Header(messages[1]);
                                body2 = new EventMessage_Body2(messages[1]);
                            }

                            GenerateEvent(new AiphoneEventDetails(aiphoneConnection, header, body, body2), aiphoneConnection);
                        }
                    }
                    catch (SocketException ioex)
                    {
                        // Any failure while reading or parsing one client's data is traced and
                        // logged, and the return ends the event thread for this connection instead
                        // of retrying.
                        Trace.WriteLine(string.Format("Nope, no we have an exception!!! {0}", ioex));
                        aiphoneConnection.LoggingOracle.WriteExceptionToLog("Exception polling station " + aiphoneConnection.Device.Name + "1344", ioex);
                        return;
                    }
                    catch (IOException ioex)
                    {
                        Trace.WriteLine(string.Format("Nope, no we have an exception!!! {0}", ioex));
                        aiphoneConnection.LoggingOracle.WriteExceptionToLog("Exception polling station " + aiphoneConnection.Device.Name + "1344", ioex);
                        return;
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(string.Format("Nope, no we have an exception!!! {0}", ex));
                        aiphoneConnection.LoggingOracle.WriteExceptionToLog("Exception polling station " + aiphoneConnection.Device.Name + "1344", ex);
                        return;
                    }
                }
                catch (ThreadInterruptedException)
                {
                    // do nothing
                }
                catch (SocketException)
                {
                    // do nothing
                }
                catch (Exception ex)
                {
                    // Failures outside the per-client block, such as in accepting a client, are
                    // logged and retried after 30 seconds.
                    aiphoneConnection.LoggingOracle.WriteExceptionToLog("Exception polling station " + aiphoneConnection.Device.Name + "1344", ex);
                    Thread.Sleep(TimeSpan.FromSeconds(30));
                }
            }
        }

        /// <summary>
        ///     Generate event
        /// </summary>
        /// <param name="eventDetails">The event details.</param>
        private static void GenerateEvent(AiphoneEventDetails eventDetails, AiphoneConnectionDetails connection)
        {
            // Builds a readable message and the source and destination devices for the event, then
            // raises it with EventProcessor. reasonDetails stays null except for contact changes.
            string reasonDetails = null;
            StringBuilder message = new StringBuilder();

            // The device name is preferred, falling back to the raw terminal ID; the part is left
            // out when both are missing or blank.
            if ((eventDetails.SourceDevice != null) || !string.IsNullOrWhiteSpace(eventDetails.GetSourceTerminalID()))
            {
                message.Append($"Source = {eventDetails.SourceDevice?.Name ?? eventDetails.GetSourceTerminalID()}.");
            }

            if ((eventDetails.DestinationDevice != null) || !string.IsNullOrWhiteSpace(eventDetails.GetDestTerminalID()))
            {
                message.Append($"Destination = {eventDetails.DestinationDevice?.Name ?? eventDetails.GetDestTerminalID()}.");
            }

            // Defaults to the order in the message; some event types swap it below.
            DeviceInfo sourceDevice = eventDetails.SourceDevice;
            DeviceInfo destinationDevice = eventDetails.DestinationDevice;

            switch (eventDetails.EventType)
            {
                case EventType.BeginCall:
                case EventType.BeginCommunication:
                case EventType.EndCommunication:
                case EventType.BeginBroadcast:
                case EventType.EndBroadcast:
                    // When CallEventSourceIsPrimary is false, the reported source and destination
                    // are swapped. The message text built above keeps the original order, because
                    // it was written before the swap.
                    if (!connection.LoginDetails.CallEventSourceIsPrimary)
                    {
                        sourceDevice = eventDetails.DestinationDevice;
                        destinationDevice = eventDetails.SourceDevice;
                    }

                    // Priority is nullable, so a missing priority prints as an empty value.
                    message.Append($"Call priority = {eventDetails.Priority?.ToString()}");
                    break;
                case EventType.BeginTransfer:
                case EventType.EndTransfer:
                    message.Append($"Source address = {eventDetails.TransferSourceDevice?.Name ?? eventDetails.TransferSourceDeviceId}. Transfer destination device = {eventDetails.TransferDestinationDevice?.Name ?? eventDetails.TransferDestinationDeviceId}");
                    break;

                // The only case that sets reasonDetails, as "true" for open and "false" for
                // closed, which becomes part of the event value.
                case EventType.ChangeContact:
                    message.Append("Contact status = ");
                    if (eventDetails.ContactOpen)
                    {
                        message.Append(TS.Translate("Opened"));
                        reasonDetails = "true";
                    }
                    else
                    {
                        message.Append(TS.Translate("Closed"));
                        reasonDetails = "false";
                    }

                    break;
                case EventType.DoorRelease:
                    // The same swap as for calls, controlled by its own DoorReleaseSourceIsPrimary
                    // setting.
                    if (!connection.LoginDetails.DoorReleaseSourceIsPrimary)
                    {
                        sourceDevice = eventDetails.DestinationDevice;
                        destinationDevice = eventDetails.SourceDevice;
                    }

                    message.Append($"Door release status = {(eventDetails.DoorReleaseValid ? TS.Translate("Yes") : TS.Translate("No"))}");
                    break;
                case EventType.UnitError:
                    message.Append($"Error reason = {eventDetails.ErrorType}. Recovery status = {(eventDetails.ErrorCleared ? TS.Translate("OK") : TS.Translate("Recovery Fail"))}");
                    break;
                case EventType.Unknown:
                    // Replaces the whole message with the raw event string, dropping the source
                    // and destination text added earlier.
                    message = new StringBuilder(eventDetails.EventString);
                    break;
                // Periodic transmissions and initialisation notices carry only the source and
                // destination text.
                case EventType.PeriodicalTransmission:
                    break;
                case EventType.InitialisationNotice:
                    break;
                default:
                    break;
            }

            var value = EventProcessor.GenerateEventValue(eventDetails.EventType, EventValueTransition, reasonDetails);

            // The event is timestamped with the local time of processing, not a time taken from
            // the message.
            EventProcessor.GenerateNewEvent(connection.Id, sourceDevice, destinationDevice, eventDetails.EventType.ToString(), message.ToString(), value, DateTimeOffset.Now);
        }

        /// <summary>
        /// Returns an empty string when the source is null or empty or too short for the requested
        /// range, and strips NUL characters from the result. For example, ("AB\0\0", 0, 4) gives
        /// "AB", while ("AB", 1, 5) gives "".
        /// </summary>
        private static string SubstringSafe(string source, int startIndex, int length)
        {
            if (string.IsNullOrEmpty(source) || (source.Length < startIndex + length))
            {
                return "";
            }
            return source.Substring(startIndex, length).Replace("\0", "");
        }

        /// <summary>
        /// Returns -1 when the field is out of range or not an integer. For example, "12\0\0" is
        /// trimmed to "12" and gives 12, while a blank field gives -1; a field that really holds
        /// "-1" cannot be told apart from a failure.
        /// </summary>
        private static int ParseSafe(string source, int startIndex, int length)
        {
            return Int32.TryParse(SubstringSafe(source, startIndex, length), out int result) ? result : -1;
        }

        /// <summary>
        /// Returns without logging when the station is not present in DeviceMap or
        /// StationDetailsMap.
        /// </summary>
        private static void GenerateStationInfo(AiphoneConnectionDetails aiphoneConnection, string stationId)
        {
            if (!aiphoneConnection.DeviceMap.TryGetValue(stationId, out DeviceInfo device))
            {
                return;
            }

            if (!aiphoneConnection.StationDetailsMap.TryGetValue(stationId, out AiphoneStationDetails aiphoneStationDetails))
            {
                return;
            }

            AiphoneCGIManager.StationStatus stationStatus = AiphoneCGIManager.StationStatus.Idle;
            // When StationErrorReason equals 14 the status is taken as Idle without consulting the
            // station manager; otherwise the manager's last known status is used.
            if (aiphoneStationDetails.StationErrorReason == 14)
            {
                stationStatus = AiphoneCGIManager.StationStatus.Idle;
            }
            else
            {
                if (!aiphoneConnection.StationConnections.TryGetValue(stationId, out AiphoneCGIManager commsConnection))
                {
                    return;
                }

                stationStatus = commsConnection.LastKnownStationStatus;
            }

            // StateMap is keyed by device ID rather than station number; the first check for a
            // device always logs, because it has no stored status yet.
            if (aiphoneConnection.StateMap.TryGetValue(device.ID, out AiphoneCGIManager.StationStatus oldStationStatus) && oldStationStatus == stationStatus)
            {
                return;
            }

            // Logs before storing the new status, so the stored value always matches the last
            // state that was logged.
            aiphoneConnection.LoggingOracle.LogDeviceStateChanged(device, aiphoneConnection.Device, StationStatusToDeviceState(stationStatus), stationStatus.ToString());
            aiphoneConnection.StateMap[device.ID] = stationStatus;
        }

        /// <summary>
        /// Several statuses collapse into one device state, for example all talk, monitor, paging,
        /// hold and transfer statuses become Busy. Any status not listed falls through to
        /// NotInitialised, the same result as DisplayingError and Alarm.
        /// </summary>
        public static DeviceState StationStatusToDeviceState(AiphoneCGIManager.StationStatus stationStatus)
        {
            switch (stationStatus)
            {
                case AiphoneCGIManager.StationStatus.DisplayingError:
                case AiphoneCGIManager.StationStatus.Alarm:
                    return DeviceState.NotInitialised;
                case AiphoneCGIManager.StationStatus.Offline:
                    return DeviceState.Offline;
                case AiphoneCGIManager.StationStatus.Idle:
                    return DeviceState.Online;
                case AiphoneCGIManager.StationStatus.Talk:
                case AiphoneCGIManager.StationStatus.Monitor:
                case AiphoneCGIManager.StationStatus.Paging:
                case AiphoneCGIManager.StationStatus.Hold:
                case AiphoneCGIManager.StationStatus.Transfer:
                case AiphoneCGIManager.StationStatus.Paged:
                case AiphoneCGIManager.StationStatus.Monitored:
                    return DeviceState.Busy;
                case AiphoneCGIManager.StationStatus.Call:
                    return DeviceState.Dialing;
                case AiphoneCGIManager.StationStatus.Called:
                    return DeviceState.IncommingCall;
                default:
                    break;
            }

            return DeviceState.NotInitialised;
        }

        public class AiphoneConnectionDetails : ConnectionDetails
        {
            /// <summary>
            ///     Gets or sets the login details.
            /// </summary>
            /// <value>
            ///     The login details.
            /// </value>
            public AiphoneIntercomData LoginDetails { get; set; }

            /// <summary>
            ///     Gets or sets the listener.
            /// </summary>
            /// <value>
            ///     The listener.
            /// </value>
            public TcpListener Listener { get; set; }

            /// <summary>
            ///     Gets or sets a value indicating whether this <see cref="AiphoneConnectionDetails" /> is running.
            /// </summary>
            /// <value>
            ///     <c>true</c> if running; otherwise, <c>false</c>.
            /// </value>
            public bool Running { get; set; }

            /// <summary>
            ///     Gets or sets the event thread.
            /// </summary>
            /// <value>
            ///     The event thread.
            /// </value>
            public Thread EventThread { get; set; }

            /// <summary>
            ///     Gets or sets the status thread.
            /// </summary>
            /// <value>
            ///     The status thread.
            /// </value>
            public Thread StatusThread { get; set; }

            /// <summary>
            ///     Gets or sets the valid event types.
            /// </summary>
            /// <value>
            ///     The valid event types.
            /// </value>
            public List<EventType> ValidEventTypes { get; set; } = new List<EventType>();

            /// <summary>
            ///     Gets or sets the station details map.
            /// </summary>
            /// <value>
            ///     The station details map.
            /// </value>
            public Dictionary<string, AiphoneStationDetails> StationDetailsMap { get; set; } =
                new Dictionary<string, AiphoneStationDetails>();

            /// <summary>
            /// Keyed by station number like StationDetailsMap, holding one manager per station;
            /// StopConnection stops every manager in this map.
            /// </summary>
            public Dictionary<string, AiphoneCGIManager> StationConnections { get; set; } =
                new Dictionary<string, AiphoneCGIManager>();

            /// <summary>
            ///     Gets or sets the state map.
            /// </summary>
            /// <value>
            ///     The state map.
            /// </value>
            public Dictionary<Guid, AiphoneCGIManager.StationStatus> StateMap { get; set; } =
                new Dictionary<Guid, AiphoneCGIManager.StationStatus>();

            /// <summary>
            ///     Gets the device from identifier.
            /// </summary>
            /// <param name="context">The context.</param>
            /// <param name="stationId">The station identifier.</param>
            /// <returns></returns>
            public DeviceInfo GetDeviceFromId(string context, string stationId)
            {
                // Returns null and writes a trace line when the station number is not mapped.
                if (!this.DeviceMap.TryGetValue(stationId, out var result))
                {
                    Trace.WriteLine("Cannot Find " + context + " " + stationId + " for connection:");
                    result = null;
                }

                return result;
            }
        }

        /// <summary>
        /// Collects the packets of a multi-packet message per sender IP until a packet marks the
        /// message complete.
        /// </summary>
        internal class PacketAssembler
        {
            /// <summary>
            /// For each sender, the packets received so far as ASCII strings, in arrival order.
            /// </summary>
            Dictionary<IPAddress, List<string>> _incommingMessageStack = new Dictionary<IPAddress, List<string>>();

            /// <summary>
            /// Decodes the buffer as ASCII and reads its header. The first packet from an address
            /// creates its list. After that, if the list already holds at least as many packets as
            /// the new packet's PacketNumber, the list is cleared and the packet starts a new
            /// message. For example, with one packet buffered, a packet numbered 1 resets the list,
            /// while one numbered 2 is appended. Returns true when the header's PacketDivFlag
            /// equals 2.
            /// </summary>
            internal bool AddPacketAndCheckComplete(IPAddress iPAddress, byte[] recievedBuffer)
            {
                string messageAsString = Encoding.ASCII.GetString(recievedBuffer);
                EventMessage_Header incommingMessageHeader = new EventMessage_Header(messageAsString);
                if (!_incommingMessageStack.Keys.Contains(iPAddress))
                {
                    _incommingMessageStack.Add(iPAddress, new List<string>());
                }
                else
                {
                    if (_incommingMessageStack[iPAddress].Count >= incommingMessageHeader.PacketNumber)
                    {
                        Trace.Write(string.Format("Error in Message Verifier: {0} : Current_Packet_Count -> {1}", iPAddress, _incommingMessageStack[iPAddress].Count));
                        _incommingMessageStack[iPAddress] = new List<string>();
                    }
                }

                _incommingMessageStack[iPAddress].Add(messageAsString);

                Trace.WriteLine(messageAsString.Replace('\0', '_'));
                Trace.WriteLine(string.Format("MESSAGE FROM IP: {0} : Current_Packet_Count -> {1} : MessageDivider -> {2}", iPAddress, _incommingMessageStack[iPAddress].Count, incommingMessageHeader.PacketDivFlag));

                return incommingMessageHeader.PacketDivFlag == 2;
            }

            /// <summary>
            /// Copies out the buffered packets and starts an empty list for that address. The
            /// indexer needs the key, so this is called only after AddPacketAndCheckComplete has
            /// seen the address.
            /// </summary>
            internal string[] TakeBufferedPackets(IPAddress iPAddress)
            {
                string[] returnValues = new string[_incommingMessageStack[iPAddress].Count];
                _incommingMessageStack[iPAddress].CopyTo(returnValues);

                _incommingMessageStack[iPAddress] = new List<string>();

                return returnValues;
            }
        }
    }
}
