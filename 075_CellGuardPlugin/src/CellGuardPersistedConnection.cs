/*
 * Keeps one background TCP link per persisted device in a static dictionary keyed by the device's
 * Guid. BeginPersistedConnection deserializes the device's stored attributes into connection
 * details, maps each child device's id to that child, and starts a worker thread.
 * StopPersistedConnection clears the Running flag, closes the client and drops the entry. The
 * worker connects, retrying every 60 seconds, and sends a Connect message. It then reads batches
 * of messages and routes each through IncomingDataHandleTrigger, which resolves the initiating and
 * target node ids against the child map, filters on the configured message types, and turns each
 * message into log events, alarms or device-state updates.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Alarms;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Controls;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Doors;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes.Partitions;
using System.Threading;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.IO;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace CellGuardPlugin
{
    /// <summary>
    /// Every member is static, so all persisted devices share the one dictionary below, while each
    /// worker thread gets its own CellGuardConnectionDetails record.
    /// </summary>
    public class CellGuardPersistedConnection
    {        
        /// <summary>
        /// This dictionary stores the persisted to this module baed on teh DeviceInfo,Id
        /// This enables the ability to add handle multipel connections if needed
        /// </summary>        
        public static Dictionary<Guid, CellGuardConnectionDetails> s_activePersistedConnections = new Dictionary<Guid, CellGuardConnectionDetails>();

        /// <summary>
        /// Main interace used to communicate back to the system.
        /// All triggers sent using this interface will flow back to any connectedc lents.
        /// </summary>
        private static IHostInterface MainInterface { get { return CellGuardPluginDescription.HostInterface; } }

        /// <summary>
        /// Very important method call this method to see if a connection is currently defined as a persisted connection
        /// If so then inputs/triggers should be ignored because they would normally be placed by the connected client
        /// </summary>
        /// <param name="deviceId">> The device info passed into the device connection method</param>
        /// <returns></returns>
        public static Boolean PersistedConnectionEnabled(Guid deviceId)
        {
            // The key is the device Guid, which is also the key used when storing in
            // BeginPersistedConnection, because the parser copies deviceInfo.ID into Id.
            return (s_activePersistedConnections.ContainsKey(deviceId));
        }
        /// <summary>
        /// Persisted active connections are stored in a dictionary based on device id. 
        /// Each time a user sends a begin command they are added to the list unless they already exist in the list.
        /// Starts the thread timer on the device with the parsed type of connection settings
        /// </summary>
        /// <param name="deviceInfo">DeviceInfo you recieved from connection method</param>
        public static void BeginPersistedConnection(DeviceInfo deviceInfo)
        {
            //Don't add duplicate persistent colnnections
            if (PersistedConnectionEnabled(deviceInfo.ID))
                return;

            CellGuardConnectionDetails loginDetails = ParseCellGuardConnectionDeatils(deviceInfo);
            // The entry is stored before the worker starts and stays even if initialization fails,
            // so a later Begin call for the same device returns early until
            // StopPersistedConnection removes it.
            s_activePersistedConnections[loginDetails.Id] = loginDetails;
            // Errors raised while starting are caught and logged inside this call rather than
            // thrown to the caller.
            Boolean result = InitializeTCPServerConnection(loginDetails);            
        }

        /// <summary>
        /// The intercom id that an active connection's workstation mapping gives this workstation
        /// host name (compared ignoring case); null when no mapping names it.
        /// </summary>
        public static string GetAddressOfWorkstation(string workstation)
        {
            // Mappings from every active connection are flattened in dictionary order, and the
            // first match wins, so if two connections map the same host name the earlier entry
            // supplies the id; mappings with a null Workstation are skipped.
            return s_activePersistedConnections.Values.SelectMany(c => c.LoginDetails.WorkstationToIntercomMapping)
                .FirstOrDefault(m => m.Workstation != null && m.Workstation.Equals(workstation, StringComparison.CurrentCultureIgnoreCase))?.EndpointId;
        }

        /// <summary>
        /// The settings hold no MAC addresses; the mapped intercom id is the address.
        /// </summary>
        public static string GetMacAddressOfWorkstation(string workstation) => GetAddressOfWorkstation(workstation);

        /// <summary>
        /// Builds the in-memory record from the device's serialized Attributes only; no network
        /// contact happens here.
        /// </summary>
        private static CellGuardConnectionDetails ParseCellGuardConnectionDeatils(DeviceInfo persistedDeviceInfo)
        {
            //Persisted Device Info stores the link data to re-create the connection settings for the device if a user does not
            //Open an Client but the system is online. This enables the plugin to link input messages to the correct controller
            //And enable write controls to the connected controller.

            IntercomConnectionDetails loginDetails = IntegrationSerializeHelper.DeserializeItem<IntercomConnectionDetails>(persistedDeviceInfo.Attributes);
            CellGuardConnectionDetails connection = new CellGuardConnectionDetails();
            connection.LoginDetails = loginDetails;
            connection.Id = persistedDeviceInfo.ID;
            connection.Device = persistedDeviceInfo;
            // Only the types listed in ValidMessageTypes are handled. The rest are logged as ignored by
            // IncomingDataHandleTrigger.
            connection.ValidMessageTypes = IXLAVO.Util.Misc.ConvertCommaSeparatedStringToEnumList<MessageType>(loginDetails.ValidMessageTypes);
            // Each connection gets its own logger at the configured verbosity, and all later
            // logging for this device goes through it.
            connection.LoggingOracle = new LoggingOracle(CellGuardPluginDescription.IntegrationName, MainInterface, loginDetails.LogVerbosity);
            return connection;
        }

        /// <summary>
        /// Returns true only if the thread start, the child loop and the start log all complete; on
        /// any exception it logs and returns false, though the thread may already be running by
        /// then.
        /// </summary>
        private static Boolean InitializeTCPServerConnection(CellGuardConnectionDetails connection)
        {
            bool success = false;

            try
            {
                //reset all communication data
                connection.Client = new CellGuardTCPClient(connection);
                // Running must be true before Start, because ThreadLoop and ListenerLoop do
                // nothing once it is false.
                connection.Running = true;
                connection.TcpConnectionThread = new Thread(ThreadLoop);
                // A background thread does not keep the process alive when the host shuts down.
                connection.TcpConnectionThread.IsBackground = true;
                connection.TcpConnectionThread.Start(connection);               

                // This runs after the worker has started, so the child map is filled while the
                // thread may already be connecting; each child starts mapped to itself under its
                // Id string, which is what IncomingDataHandleTrigger looks node ids up in.
                foreach (var item in connection.Device.ChildDevices)
                {
                    if (connection.LoginDetails.MonitorState)
                        connection.LoggingOracle.UpdateDeviceState(item.ID, DeviceState.Online, "");

                    //make sure the client DeviceInfo maps to the partition of the controller and the outputs associated with it
                    connection.LastAssociatedDevice[item.Id as string] = item;
                }                

                success = true;
                // Logged once here; ListenerLoop logs again, with the endpoint, each time a link
                // is made.
                connection.LoggingOracle.LogPersistedConnectionStarted(connection.Device);
            }
            catch (Exception ex)
            {
                connection.LoggingOracle.LogPersistedConnectionFailedToBegin(connection.Device, ex);
            }
            return success;
        }

        /// <summary>
        /// Unknown ids are ignored. The thread is not joined: it sees Running is false at its next
        /// check, which can come only after a pending receive returns or a 60 second reconnect wait
        /// ends.
        /// </summary>
        public static void StopPersistedConnection(Guid deviceId)
        {
            CellGuardConnectionDetails connection;

            if (s_activePersistedConnections.TryGetValue(deviceId, out connection))
            {
                StopConnection(connection);
                // Removing the entry lets BeginPersistedConnection start this device again.
                s_activePersistedConnections.Remove(deviceId);

                connection.LoggingOracle.LogPersistedConnectionStopped(connection.Device);
            }
        }

        private static void StopConnection(CellGuardConnectionDetails connection)
        {
            // Cleared before Close, so any IOException the worker sees after the close hits the
            // Running check in its catch and returns without logging.
            connection.Running = false;
            connection.Client.Close();
        }

        /// <summary>
        /// Thread entry point; the argument must be a CellGuardConnectionDetails.
        /// </summary>
        private static void ThreadLoop(object connectionObj)
        {
            CellGuardConnectionDetails connection = connectionObj as CellGuardConnectionDetails;

            if (connection == null)
            {
                // No per-connection logger is available here, so a fresh one is made without a
                // verbosity setting.
                new LoggingOracle(CellGuardPluginDescription.IntegrationName, MainInterface).LogConnectionDetailsNotFoundForThread();
                return;
            }      

            try
            {
                // Start listening for at after the connection has been made.
                ListenerLoop(connection);

                // Each pass checks the link, reconnects through ListenerLoop if it dropped, then
                // reads and handles one batch of messages.
                while (connection.Running)
                {
                    try
                    {
                        // wait until a new connection is made
                        if (!connection.Client.IsConnected())
                        {
                            // Connected is true only after a successful ListenerLoop, so a loss is
                            // logged once per drop rather than on every failed pass.
                            if (connection.Connected)
                                connection.LoggingOracle.LogPersistedConnectionLost(connection.Device);

                            connection.Connected = false;

                            ListenerLoop(connection);

                            // Stop may have been called during the reconnect wait; returning here
                            // avoids reading from a closed client.
                            if (!connection.Running) return;
                        }

                        List<CellGuardMessageData> rx = connection.Client.ReceiveData();

                        // Stop may have arrived while ReceiveData was blocked; the batch is
                        // dropped rather than handled after stopping.
                        if (!connection.Running) return;

                        foreach (CellGuardMessageData messageData in rx)
                        {                            
                            IncomingDataHandleTrigger(connection, messageData);
                        }
                    }
                    catch (System.IO.IOException ex)
                    {
                        // Socket error occurred
                        if (!connection.Running) return;

                        // The loop continues after logging, and the next pass's IsConnected check
                        // decides whether to reconnect.
                        connection.LoggingOracle.WriteExceptionToLog(string.Format("Fatal Error communicating with CellGuard device: {0}", connection.Device.Name), ex);
                    }
                    catch (Exception ex)
                    {
                        // ignore exception just in case the socket reading error
                        connection.LoggingOracle.WriteExceptionToLog(string.Format("Fatal Error communicating with CellGuard device: {0}", connection.Device.Name), ex);
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // ResetAbort cancels the abort so the thread ends normally after this handler
                // instead of rethrowing.
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                // Exceptions outside the inner try, such as from the first ListenerLoop call, end
                // the thread. Nothing in this class restarts it, and the dictionary entry stays.
                connection.LoggingOracle.WriteExceptionToLog(string.Format("Tcp failed client listener crashed on CellGuard device {0}", connection.Device.Name), ex);
            }
        }

        /// <summary>
        /// Blocks until the client reports connected or Running is cleared.
        /// </summary>
        private static void ListenerLoop(CellGuardConnectionDetails connection)
        {   
            // wait until connection is good
            while (connection.Running)
            {
                connection.Client.Connect();
                if (connection.Client.IsConnected())
                    break;

                // Waits a full minute between attempts; a stop is noticed only when the sleep
                // ends.
                Thread.Sleep(TimeSpan.FromSeconds(60));
            }

            // The loop can exit because of a stop rather than a connect; only a real connect
            // should log and send.
            if (!connection.Running) return;

            connection.LoggingOracle.LogPersistedConnectionStarted(connection.Device, connection.Client.Endpoint);
            // Set before the Connect message below is sent. If that send throws, the first call
            // ends the thread through ThreadLoop's outer catch, while later calls are logged by
            // the inner catch and the loop goes on.
            connection.Connected = true;

            // trigger this after the device has managed to connect.
            connection.Client.SendData(new CellGuardMessageData(connection.LoginDetails.ExternalDeviceIdentifier, MessageType.Connect, new List<string>()));
        }

        /// <summary>
        /// Called on the worker thread for each received message; resolves both node ids, re-pairs
        /// them in the map, then acts by message type.
        /// </summary>
        private static void IncomingDataHandleTrigger(CellGuardConnectionDetails cellguardClient, CellGuardMessageData messageData)
        {
            // The initiating node's id is the lookup key; it must match a child device's id (its
            // ACM element id) exactly, or partitionInfo stays null.
            string partitionAddress = messageData.InitiatingNodeId;
            DeviceInfo partitionInfo = null;
            // A null node id makes TryGetValue throw ArgumentNullException, which ThreadLoop's
            // inner catch logs before going on.
            bool partitionFound = cellguardClient.LastAssociatedDevice.TryGetValue(partitionAddress, out partitionInfo);

            string zoneAddress = messageData.TargetNodeId;

            DeviceInfo zoneInfo = null;
            bool zoneFound = cellguardClient.LastAssociatedDevice.TryGetValue(zoneAddress, out zoneInfo);

            // When both are found, their entries are pointed at each other. For example, with "A"
            // and "B" each mapped to itself, a message A→B sets "A" to device B and "B" to device
            // A, so the next A→B message resolves partitionInfo to device B and zoneInfo to device
            // A.
            if (partitionInfo != null && zoneInfo != null)
            {
                cellguardClient.LastAssociatedDevice[partitionInfo.Id as string] = zoneInfo;
                cellguardClient.LastAssociatedDevice[zoneInfo.Id as string] = partitionInfo;
            }

            // The filter runs after the re-pairing above, so message types that are not monitored
            // still change the map.
            if (!cellguardClient.ValidMessageTypes.Contains(messageData.MessageType))
            {
                cellguardClient.LoggingOracle.LogUnmonitoredEvent(cellguardClient.Device, messageData.MessageType.ToString());
                return;
            }

            switch (messageData.MessageType)
            {
                case MessageType.Ready:
                    cellguardClient.LoggingOracle.LogEvent(cellguardClient.Device, null, messageData.MessageType.ToString(), string.Format("Raw Data Received {0}", messageData.ToString()), Transitions.IntegrationEvent, DateTimeOffset.Now);
                    // Ready is answered with a State message carrying one empty parameter, sent
                    // through the same client on this worker thread.
                    CellGuardMessageData messageToSend = new CellGuardMessageData(cellguardClient.LoginDetails.ExternalDeviceIdentifier, MessageType.State, new List<string>() { "" });
                    cellguardClient.Client.SendData(messageToSend);
                    break;
                case MessageType.Acknowledge:
                    cellguardClient.LoggingOracle.WriteToLog(LogLevel.Info, string.Format("Received an acknowledgement from panel on Device {0} containing Command {1}", cellguardClient.Device.Name, messageData.ToString()));
                    break;
                case MessageType.Online:
                    cellguardClient.LoggingOracle.WriteReview(string.Format("Panel alive {0} - Data Received {1}", cellguardClient.Device.Name, messageData), cellguardClient.Device, null, Transitions.IntegrationEvent, Levels.Debug, DateTimeOffset.Now);
                    break;
                case MessageType.SystemError:
                    // zoneInfo is null when the target id was not in the map, and it is passed as
                    // is.
                    cellguardClient.LoggingOracle.LogAlarm(zoneInfo, cellguardClient.Device, string.Format("Failed Trigger Run:{0}({1})", messageData.MessageType.ToString(), messageData.ErrorType), string.Join(" - ", messageData.Params), Transitions.IntegrationAlarm, DateTimeOffset.Now);
                    break;
                case MessageType.Tamper:
                    // The zone label falls back to the raw target id when no device was found for
                    // it.
                    cellguardClient.LoggingOracle.LogAlarm(partitionInfo, zoneInfo, messageData.MessageType.ToString(), string.Format("Zone - {0} - {1}", zoneInfo?.Name ?? zoneAddress, messageData), Transitions.IntegrationAlarm, DateTimeOffset.Now);
                    break;
                case MessageType.TamperReset:
                    cellguardClient.LoggingOracle.LogEvent(partitionInfo, zoneInfo, messageData.MessageType.ToString(), string.Format("Zone - {0} - {1}", zoneInfo?.Name ?? zoneAddress, messageData), Transitions.IntegrationEvent, DateTimeOffset.Now);
                    break;
                case MessageType.Alarm:
                    // Alarm messages are recorded through LogEvent with IntegrationEvent, unlike
                    // Tamper, which goes through LogAlarm.
                    cellguardClient.LoggingOracle.LogEvent(partitionInfo, zoneInfo, "Alarm from Zone", string.Format("Zone - {0} - {1}", zoneInfo?.Name ?? zoneAddress, messageData), Transitions.IntegrationEvent, DateTimeOffset.Now);
                    break;
                case MessageType.Trying:
                    // Only devices that were found get a state update: the partition goes to
                    // Dialling and the zone to Busy.
                    if (cellguardClient.LoginDetails.MonitorState)
                    {
                        if (partitionInfo != null)
                        {
                            cellguardClient.LoggingOracle.UpdateDeviceState(partitionInfo.ID, DeviceState.Dialling, string.Format("Triggering Zone:{0}", zoneInfo?.Name ?? zoneAddress));
                        }

                        if (zoneInfo != null)
                        {
                            cellguardClient.LoggingOracle.UpdateDeviceState(zoneInfo.ID, DeviceState.Busy, string.Format("Triggering Partition:{0}", partitionInfo?.Name ?? partitionAddress));
                        }
                    }

                    // The raw event is logged when monitoring is off or neither device was found,
                    // so with monitoring on and at least one device found, the state updates alone
                    // record the message.
                    if (!cellguardClient.LoginDetails.MonitorState || (zoneInfo == null && partitionInfo == null))
                        cellguardClient.LoggingOracle.LogEvent(cellguardClient.Device, null, messageData.MessageType.ToString(), string.Format("Raw Data Received {0}", messageData.ToString()), Transitions.IntegrationEvent, DateTimeOffset.Now);
                    break;
                case MessageType.Connect:
                    if (cellguardClient.LoginDetails.MonitorState)
                    {
                        if (partitionInfo != null)
                        {
                            cellguardClient.LoggingOracle.UpdateDeviceState(partitionInfo.ID, DeviceState.Connecting, string.Format("Connecting Zone:{0}", zoneInfo?.Name ?? zoneAddress));
                        }

                        if (zoneInfo != null)
                        {
                            cellguardClient.LoggingOracle.UpdateDeviceState(zoneInfo.ID, DeviceState.Connecting, string.Format("Connecting Zone:{0}", partitionInfo?.Name ?? partitionAddress));
                        }
                    }

                    if (!cellguardClient.LoginDetails.MonitorState || (zoneInfo == null && partitionInfo == null))
                        cellguardClient.LoggingOracle.LogEvent(cellguardClient.Device, null, messageData.MessageType.ToString(), string.Format("Raw Data Received {0}", messageData.ToString()), Transitions.IntegrationEvent, DateTimeOffset.Now);
                    break;
                case MessageType.ResultStatus:
                    if (cellguardClient.LoginDetails.MonitorState)
                    {
                        if (partitionInfo != null)
                        {
                            // A Status of "R" gives Connecting; any other value, including null or
                            // an empty string, gives Online.
                            cellguardClient.LoggingOracle.UpdateDeviceState(partitionInfo.ID, messageData.Status == "R" ? DeviceState.Connecting : DeviceState.Online, string.Format("Connecting Zone:{0}", zoneInfo?.Name ?? zoneAddress));
                        }

                        if (zoneInfo != null)
                        {
                            cellguardClient.LoggingOracle.UpdateDeviceState(zoneInfo.ID, messageData.Status == "R" ? DeviceState.Connecting : DeviceState.Online, string.Format("Connecting Zone:{0}", partitionInfo?.Name ?? partitionAddress));
                        }
                    }

                    if (!cellguardClient.LoginDetails.MonitorState || (zoneInfo == null && partitionInfo == null))
                        cellguardClient.LoggingOracle.LogEvent(cellguardClient.Device, null, messageData.MessageType.ToString(), string.Format("Raw Data Received {0}", messageData.ToString()), Transitions.IntegrationEvent, DateTimeOffset.Now);
                    break;
                case MessageType.Disconnect:
                    if (cellguardClient.LoginDetails.MonitorState)
                    {
                        if (partitionInfo != null)
                        {
                            // Both sides of the pair go Offline regardless of the message's
                            // parameters.
                            cellguardClient.LoggingOracle.UpdateDeviceState(partitionInfo.ID, DeviceState.Offline, "Disconnecting");
                        }

                        if (zoneInfo != null)
                        {
                            cellguardClient.LoggingOracle.UpdateDeviceState(zoneInfo.ID, DeviceState.Offline, "Disconnecting");
                        }
                    }

                    if (!cellguardClient.LoginDetails.MonitorState || (zoneInfo == null && partitionInfo == null))
                        cellguardClient.LoggingOracle.LogEvent(cellguardClient.Device, null, messageData.MessageType.ToString(), string.Format("Raw Data Received {0}", messageData.ToString()), Transitions.IntegrationEvent, DateTimeOffset.Now);
                    break;
                default:
                    // Types that pass the filter but have no case above are logged as raw events
                    // against the controller device.
                    cellguardClient.LoggingOracle.LogEvent(cellguardClient.Device, null, messageData.MessageType.ToString(), string.Format("Raw Data Received {0}", messageData.ToString()), Transitions.IntegrationEvent, DateTimeOffset.Now);
                    break;
            }
        }

        /// <summary>
        /// Per-device state shared between the thread that starts or stops the link and its worker
        /// thread; Id, Device and LoggingOracle are not declared here and come from
        /// ConnectionDetails.
        /// </summary>
        public class CellGuardConnectionDetails : ConnectionDetails
        {
            public IntercomConnectionDetails LoginDetails { get; set; }
            public CellGuardTCPClient Client { get; set; }

            public List<MessageType> ValidMessageTypes { get; set; } = new List<MessageType>();
            /// <summary>
            /// This is the stop signal: StopConnection writes it on the caller's thread, and the
            /// worker polls it between blocking steps.
            /// </summary>
            public Boolean Running { get; set; } = false;
            /// <summary>
            /// True while a link made by ListenerLoop has not yet been reported lost.
            /// </summary>
            public Boolean Connected { get; set; } = false;

            /// <summary>
            /// Keyed by node id string; it starts with each child mapped to itself and is re-paired
            /// by IncomingDataHandleTrigger as messages arrive.
            /// </summary>
            private Dictionary<string, DeviceInfo> _lastAssociatedDevice = new Dictionary<string, DeviceInfo>();
            public Dictionary<string, DeviceInfo> LastAssociatedDevice
            {
                get { return _lastAssociatedDevice; }
                set { _lastAssociatedDevice = value; }
            }
            /// <summary>
            /// Stopping neither joins nor aborts this thread.
            /// </summary>
            public Thread TcpConnectionThread { get; set; }
        }
    }
}
