using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integration.Util;

using IxdalinPluginEventBroker;

using Ixdalin.Vms.SDK;
using EventData = Ixdalin.Vms.SDK.EventData;

namespace IxdalinPlugin.PluginDescription
{
    /// <summary>
    /// Class IxdalinPersistedConnection.
    /// </summary>
    public class IxdalinPersistedConnection
    {
        /// <summary>
        /// Gets the host interface.
        /// </summary>
        /// <value>The host interface.</value>
        private static IHostInterface HostInterface => IxdalinPluginDescription.HostInterface;

        /// <summary>
        /// The s_active persisted connections
        /// </summary>
        public static Dictionary<Guid, IxdalinConnectionDetails> s_activePersistedConnections = new Dictionary<Guid, IxdalinConnectionDetails>();

        // Poller components
        /// <summary>
        /// The s_failed persisted connections
        /// </summary>
        private static Dictionary<Guid, IxdalinConnectionDetails> s_failedPersistedConnections = new Dictionary<Guid, IxdalinConnectionDetails>();
        /// <summary>
        /// The s_failed persisted connections lock
        /// </summary>
        private static object s_failedPersistedConnectionsLock = new object();
        /// <summary>
        /// The s_retry timer
        /// </summary>
        private static Timer s_retryTimer = new Timer(RetryFailedReconnects, null, Timeout.Infinite, 60 * 1000);

        /// <summary>
        /// Check if a persisted connection is enabled
        /// </summary>
        /// <param name="deviceId">Integriti Device ID</param>
        /// <returns>true if connection is enabled</returns>
        public static bool PersistedConnectionEnabled(Guid deviceId)
        {
            // A device counts as enabled while it sits in either table, so a connection waiting
            // for retry is not started a second time.
            return s_activePersistedConnections.ContainsKey(deviceId) || s_failedPersistedConnections.ContainsKey(deviceId);
        }

        /// <summary>
        /// Start a persisted connection
        /// </summary>
        /// <param name="deviceInfo">Integriti device info (Ixdalin Recorder)</param>
        public static void BeginPersistedConnection(DeviceInfo deviceInfo)
        {
            // Repeated calls for a device already active or awaiting retry do nothing; stop the
            // connection first to apply changed settings.
            if (PersistedConnectionEnabled(deviceInfo.ID))
            {
                return;
            }

            IxdalinConnectionDetails connectionDetails = GenerateConnectionDetails(deviceInfo);

            // The entry is added before connecting because ProcessFailedConnection only moves a
            // connection to the retry table when it is found here; adding it afterwards would drop
            // a failed first attempt and never retry it.
            s_activePersistedConnections[connectionDetails.Id] = connectionDetails;

            if (!TryConnect(connectionDetails))
            {
                ProcessFailedConnection(connectionDetails);
            }
        }

        /// <summary>
        /// Generate a connection details object
        /// </summary>
        /// <param name="deviceInfo">Integriti Device Info</param>
        /// <returns>Connection details</returns>
        private static IxdalinConnectionDetails GenerateConnectionDetails(DeviceInfo deviceInfo)
        {
            IxdalinRecorderData recorderData = IntegrationSerializeHelper.DeserializeItem<IxdalinRecorderData>(deviceInfo.Attributes) ?? new IxdalinRecorderData();
            IxdalinConnectionDetails connectionDetails = new IxdalinConnectionDetails
            {
                LoginDetails = recorderData.DeviceConfigurationAttributes,
                Id = deviceInfo.ID,
                Device = deviceInfo,
                LoggingOracle = new LoggingOracle(IxdalinPluginDescription.IntegrationName, HostInterface, recorderData.DeviceConfigurationAttributes.LogVerbosity),
            };

            // Extra event types are appended to ValidEventTypes, which starts empty; with no
            // Event_Types configured every event reaches ProcessEvent's filter and is ignored. For
            // example "A, B" adds "A" and "B" after trimming; a trailing comma adds an empty
            // entry.
            if (!string.IsNullOrWhiteSpace(connectionDetails.LoginDetails.Event_Types))
            {
                List<string> filteredEvents = connectionDetails.ValidEventTypes;

                filteredEvents.AddRange(connectionDetails.LoginDetails.Event_Types.Split(',').Select(c => c.Trim()));
            }

            return connectionDetails;
        }

        /// <summary>
        /// Try to connect using the connection details
        /// </summary>
        /// <param name="connectionDetails">Current connection details</param>
        /// <returns>True if connection was successful</returns>
        private static bool TryConnect(IxdalinConnectionDetails connectionDetails)
        {
            // Any exception from any setup step is logged and reported as false, so the caller
            // decides whether the connection goes to the retry table.
            bool connectionSuccessful = false;

            try
            {
                // The client must exist first: the receivers and the device map all go through
                // ServerApi.
                CreateVmsClient(connectionDetails);

                SetupEventReceiver(connectionDetails);
                SetupAlarmReceiver(connectionDetails);

                // The device map is built last, once receivers are registered, so camera states
                // are read from a live server connection.
                SetupChildDeviceMap(connectionDetails);

                connectionSuccessful = true;

                connectionDetails.LoggingOracle.LogPersistedConnectionConnected(connectionDetails.Device);
            }
            catch (Exception e)
            {
                connectionDetails.LoggingOracle.LogPersistedConnectionFailedToBegin(connectionDetails.Device, e);
            }
            return connectionSuccessful;
        }

        /// <summary>
        /// Create a VMS Client
        /// </summary>
        /// <param name="connectionDetails">Current connection details</param>
        private static void CreateVmsClient(IxdalinConnectionDetails connectionDetails)
        {
            // The recorder check runs and the Video SDK is then shut down before the Remote Server
            // API client is built.
            IxdalinSDKManager.EnsureRecorderConnected(connectionDetails.Device, "6974", false);
            IxdalinSDKManager.ShutdownVideoSdk();

            connectionDetails.ServerApi = new Ixdalin.Vms.SDK.RemoteServerApi(string.Format("http://{0}:{1}/RemoteServerApi/v1", connectionDetails.LoginDetails.ServerAddress, connectionDetails.LoginDetails.ReplayPort),
                                                                                          connectionDetails.LoginDetails.Username, connectionDetails.LoginDetails.Password);

            // The handler is kept on the connection so CloseClientConnection can unsubscribe the
            // same delegate instance; a new lambda would not detach.
            connectionDetails.ConnectionLostHandler = new EventHandler((s, e) =>
            {
                ProcessConnectionLost(connectionDetails);
            });

            connectionDetails.ServerApi.ConnectionLostEvent += connectionDetails.ConnectionLostHandler;

            connectionDetails.LoggingOracle.LogPersistedConnectionStarting(connectionDetails.Device);

            // When the recorder reports no system time entry, TimeZone stays null and event times
            // fall back to the local machine zone.
            connectionDetails.TimeZone = connectionDetails.ServerApi.SystemTimeManager.GetSystemTimeInfo().FirstOrDefault(o => o.SystemInfoKind == SystemInfoKind.System)?.TimeZoneInfo;
        }

        /// <summary>
        /// Setup the Event receiver
        /// </summary>
        /// <param name="connectionDetails">Current connection details</param>
        private static void SetupEventReceiver(IxdalinConnectionDetails connectionDetails)
        {
            connectionDetails.EventReceiver = new IxdalinEventReceiver();
            // The delegate is stored so the same instance can later be removed from EventReceived.
            connectionDetails.EventReceivedHandler = new IxdalinEventReceiver.IxdalinEventReceivedHandler(delegate (EventData e)
            {
                ProcessEvent(connectionDetails, e);
            });

            // Add event received event
            connectionDetails.EventReceiver.EventReceived += connectionDetails.EventReceivedHandler;

            // Register receiver for all events
            connectionDetails.ServerApi.EventManager.Register(connectionDetails.EventReceiver);

            connectionDetails.LoggingOracle.LogPersistedConnectionSubscribedEvents(connectionDetails.Device);
        }

        /// <summary>
        /// Setup the alarm receiver
        /// </summary>
        /// <param name="connectionDetails">Current connection details</param>
        private static void SetupAlarmReceiver(IxdalinConnectionDetails connectionDetails)
        {
            connectionDetails.AlarmReceiver = new IxdalinAlarmReceiver();
            // The delegate is stored so the same instance can later be removed from AlarmReceived.
            connectionDetails.AlarmReceivedHandler = new IxdalinAlarmReceiver.IxdalinAlarmReceivedHandler(delegate (AlarmData e)
            {
                ProcessAlarm(connectionDetails, e);
            });

            // Add alarm received event
            connectionDetails.AlarmReceiver.AlarmReceived += connectionDetails.AlarmReceivedHandler;

            // Register receiver for all alarms
            connectionDetails.ServerApi.AlarmManager.Register(connectionDetails.AlarmReceiver);

            connectionDetails.LoggingOracle.LogPersistedConnectionSubscribedAlarms(connectionDetails.Device);
        }

        /// <summary>
        /// Maps each recorder camera key to every platform device bound to it and reports each
        /// device's current state; several platform devices may share one camera.
        /// </summary>
        private static void SetupChildDeviceMap(IxdalinConnectionDetails connectionDetails)
        {
            // Cleared first because a retry reuses the same connection details, and old entries
            // would otherwise remain.
            connectionDetails.ChildDeviceMap.Clear();

            // Get all child devices and generate a map between Ixdalin and Integriti IDs
            foreach (DeviceInfo childDeviceInfo in connectionDetails.Device.ChildDevices)
            {
                IxdalinInstanceId ixdalinInstanceId = IntegrationSerializeHelper.DeserializeItem<IxdalinInstanceId>(childDeviceInfo.Id as string);

                // Setup the list
                if (!connectionDetails.ChildDeviceMap.ContainsKey(ixdalinInstanceId.ToString()))
                {
                    connectionDetails.ChildDeviceMap[ixdalinInstanceId.ToString()] = new List<DeviceInfo>();
                }

                connectionDetails.ChildDeviceMap[ixdalinInstanceId.ToString()].Add(childDeviceInfo);

                Device device = ((IDeviceManager)connectionDetails.ServerApi.CameraManager).GetDeviceById(ixdalinInstanceId.DeviceId);

                if (device != null)
                {
                    ConnectionState state = ((IDeviceManager)connectionDetails.ServerApi.CameraManager).GetConnectionState(device);

                    // Only the texts "Connected" and "Disconnected" map to known states; any other
                    // state reports Unknown with the raw text.
                    connectionDetails.LoggingOracle.UpdateDeviceState(childDeviceInfo.ID, ConvertDeviceState(state.ToString()), state.ToString());
                }
                else
                {
                    connectionDetails.LoggingOracle.UpdateDeviceState(childDeviceInfo.ID, DeviceState.Offline, IXLAVO.Util.TS.Translate("Failed to find camera"));
                }
            }
        }

        /// <summary>
        /// Stop a persisted connection
        /// </summary>
        /// <param name="deviceId">Integriti device ID</param>
        public static void StopPersistedConnection(Guid deviceId)
        {
            IxdalinConnectionDetails connectionDetailsFailed;

            // Only the failed table is locked, as the retry timer walks it on another thread.
            lock (s_failedPersistedConnectionsLock)
            {
                if (s_failedPersistedConnections.TryGetValue(deviceId, out connectionDetailsFailed))
                {
                    s_failedPersistedConnections.Remove(deviceId);
                }
            }

            if (s_activePersistedConnections.TryGetValue(deviceId, out IxdalinConnectionDetails connectionDetails))
            {
                CloseConnection(connectionDetails);
                s_activePersistedConnections.Remove(deviceId);
            }

            // A connection is in at most one table, so whichever was found gets the single
            // cancellation log.
            if ((connectionDetails ?? connectionDetailsFailed) is IxdalinConnectionDetails connection)
            {
                connection.LoggingOracle.LogPersistedConnectionStopped(connection.Device);
            }
        }

        /// <summary>
        /// Close a persisted connection
        /// </summary>
        /// <param name="connectionDetails">Current connection details</param>
        private static void CloseConnection(IxdalinConnectionDetails connectionDetails)
        {
            CloseClientConnection(connectionDetails);
        }

        private static void CloseClientConnection(IxdalinConnectionDetails connectionDetails)
        {
            try
            {
                // Handlers are null when setup failed before they were created, so the checks
                // avoid removing a null handler.
                if (connectionDetails.EventReceivedHandler != null)
                {
                    connectionDetails.EventReceiver.EventReceived -= connectionDetails.EventReceivedHandler;
                }

                if (connectionDetails.AlarmReceivedHandler != null)
                {
                    connectionDetails.AlarmReceiver.AlarmReceived -= connectionDetails.AlarmReceivedHandler;
                }
            }
            catch (Exception e)
            {
                connectionDetails.LoggingOracle.WriteExceptionToLog("Failed to remove handler for " + connectionDetails.Device.Name, e);
            }

            // Unregistering is in its own try so a failure removing handlers does not prevent
            // receiver removal, and failures here still allow the closed log below.
            try
            {
                if (connectionDetails.AlarmReceiver is IxdalinAlarmReceiver alarmReceiver)
                {
                    connectionDetails.ServerApi.AlarmManager.Unregister(alarmReceiver);
                }

                if (connectionDetails.EventReceiver is IxdalinEventReceiver receiver)
                {
                    connectionDetails.ServerApi.EventManager.Unregister(receiver);
                }

                if (connectionDetails.ConnectionLostHandler is EventHandler lostHandler)
                {
                    connectionDetails.ServerApi.ConnectionLostEvent -= lostHandler;
                }
            }
            catch (Exception e)
            {
                connectionDetails.LoggingOracle.WriteExceptionToLog("Failed to remove receiver for " + connectionDetails.Device.Name, e);
            }

            connectionDetails.LoggingOracle.LogPersistedConnectionUnsubscribedEvents(connectionDetails.Device);
        }

        /// <summary>
        /// Process a failed connection
        /// </summary>
        /// <param name="connectionDetails">Current connection details</param>
        /// <param name="showErrorTransition">True if a ixdalin recorder error transition should also be sent</param>
        private static void ProcessFailedConnection(IxdalinConnectionDetails connectionDetails, bool showErrorTransition = false)
        {
            // Close all connections
            CloseConnection(connectionDetails);

            if (showErrorTransition)
            {
                connectionDetails.LoggingOracle.LogPersistedConnectionLost(connectionDetails.Device);
            }

            // Only connections still in the active table are moved to retry; a connection already
            // stopped or already failed is closed but not queued again.
            if (s_activePersistedConnections.ContainsKey(connectionDetails.Id))
            {
                s_activePersistedConnections.Remove(connectionDetails.Id);

                // Add to failed persisted connections
                lock (s_failedPersistedConnectionsLock)
                {
                    s_failedPersistedConnections[connectionDetails.Id] = connectionDetails;
                }

                // The first retry runs ten seconds after a failure, then every minute; each new
                // failure resets this schedule.
                s_retryTimer.Change(TimeSpan.FromSeconds(10), TimeSpan.FromMinutes(1));
            }

        }

        /// <summary>
        /// Retry failed reconnects
        /// </summary>
        /// <param name="state">N/A</param>
        private static void RetryFailedReconnects(object state)
        {
            // The lock is held through every reconnect attempt, so StopPersistedConnection waits
            // while a retry pass runs.
            lock (s_failedPersistedConnectionsLock)
            {
                // A copy is walked because successful reconnects remove entries from the table
                // during the loop.
                foreach (IxdalinConnectionDetails connectionDetails in s_failedPersistedConnections.Values.ToList())
                {
                    try
                    {
                        if (TryConnect(connectionDetails))
                        {
                            // Connection worked. Remove failed connections and move back to active connections
                            s_failedPersistedConnections.Remove(connectionDetails.Id);
                            s_activePersistedConnections[connectionDetails.Id] = connectionDetails;

                            connectionDetails.LoggingOracle.LogPersistedConnectionRestored(connectionDetails.Device);
                        }
                        else
                        {
                            // A failed attempt may have registered some receivers before failing,
                            // so they are removed before the next try.
                            CloseConnection(connectionDetails);
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Process an event
        /// </summary>
        /// <param name="connectionDetails">Current connection details</param>
        /// <param name="eventData">event data</param>
        private static void ProcessEvent(IxdalinConnectionDetails connectionDetails, EventData eventData)
        {
            // Types absent from ValidEventTypes are logged and dropped before any platform
            // transition is sent.
            if (!connectionDetails.ValidEventTypes.Contains(eventData.Type))
            {
                connectionDetails.LoggingOracle.LogUnmonitoredEvent(connectionDetails.Device, eventData.Type);
                return;
            }

            DateTimeOffset eventTime;

            if (connectionDetails.TimeZone == null)
            {
                eventTime = eventData.Time.ToLocalTime();
            }
            else
            {
                // The recorder time is shifted to the recorder zone's offset for that instant, so
                // daylight saving is applied per event.
                eventTime = new DateTimeOffset(eventData.Time).ToOffset(connectionDetails.TimeZone.GetUtcOffset(eventData.Time));
            }

            // Get the devices
            connectionDetails.ChildDeviceMap.TryGetValue(new IxdalinInstanceId(eventData.Device.ServerId, eventData.Device.Id, 1).ToString(), out List<DeviceInfo> deviceInfos);

            // The transition is sent even when no platform device matches the camera; the first
            // mapped device is used when several share it.
            connectionDetails.LoggingOracle.LogEvent(deviceInfos?.FirstOrDefault(), connectionDetails.Device,
                eventData.State.IsValid ? eventData.State.New + ":" + eventData.Type + ":" : eventData.Type, string.Empty,
                EventTypeToTransition(eventData.Type), eventTime);

            // Device states are pushed to every mapped device, but only for device state change
            // events carrying a valid state.
            if (deviceInfos is not null && eventData.State.IsValid)
            {
                if (eventData.Type == "DeviceStateChangedEvent")
                {
                    foreach (DeviceInfo deviceInfo in deviceInfos)
                    {
                        connectionDetails.LoggingOracle.UpdateDeviceState(deviceInfo.ID, ConvertDeviceState(eventData.State.New), eventData.State.New);
                    }
                }
            }
        }

        /// <summary>
        /// Process an alarm
        /// </summary>
        /// <param name="connectionDetails">Current connection details</param>
        /// <param name="alarmData">Alarm data</param>
        private static void ProcessAlarm(IxdalinConnectionDetails connectionDetails, AlarmData alarmData)
        {
            DateTimeOffset eventTime;

            if (connectionDetails.TimeZone == null)
            {
                eventTime = alarmData.CreationTimeUtc.ToLocalTime();
            }
            else
            {
                DateTimeOffset dateTimeOffset = new DateTimeOffset(alarmData.CreationTimeUtc);
                eventTime = dateTimeOffset.ToOffset(connectionDetails.TimeZone.GetUtcOffset(alarmData.CreationTimeUtc));
            }

            // Get the devices
            connectionDetails.ChildDeviceMap.TryGetValue(new IxdalinInstanceId(alarmData.Device.ServerId, alarmData.Device.Id, 1).ToString(), out List<DeviceInfo> deviceInfos);

            // Every alarm is reported as a raw on transition regardless of its state; the state
            // only appears in the text.
            connectionDetails.LoggingOracle.LogAlarm(deviceInfos?.FirstOrDefault(), connectionDetails.Device,
                alarmData.DisplayName, $"Alarm Received: State: {alarmData.State}",
                Transitions.OnRaw, eventTime);
        }

        /// <summary>
        /// Process a lost connection to the recorder
        /// </summary>
        /// <param name="connectionDetails">Current connection details</param>
        private static void ProcessConnectionLost(IxdalinConnectionDetails connectionDetails)
        {
            // A lost connection also sends the error transition before the connection joins the
            // retry table.
            ProcessFailedConnection(connectionDetails, true);
        }

        /// <summary>
        /// Convert device state string to Integriti device state
        /// </summary>
        /// <param name="state">Current device state</param>
        /// <returns>Device state</returns>
        public static DeviceState ConvertDeviceState(string state)
        {
            return state switch
            {
                "Connected" => DeviceState.Connected,
                "Disconnected" => DeviceState.Offline,
                _ => DeviceState.Unknown,
            };
        }

        /// <summary>
        /// Convert IxdalinEventType to it's transition
        /// </summary>
        /// <param name="eventType">Ixdalin event type</param>
        /// <returns>Integriti Transition</returns>
        public static Transitions EventTypeToTransition(string eventType)
        {
            if (eventType == "DeviceStateChangedEvent")
            {
                return Transitions.OnDeviceStatusChanged;
            }

            return Transitions.OnText1;
        }

        /// <summary>
        /// Connection details for ixdalin persisted connections
        /// </summary>
        public class IxdalinConnectionDetails : ConnectionDetails
        {
            /// <summary>
            /// Gets or sets the login details.
            /// </summary>
            /// <value>The login details.</value>
            public RecorderConnectionDetails LoginDetails { get; set; }

            public RemoteServerApi ServerApi { get; set; }

            /// <summary>
            /// Gets or sets the event handler for connection lost.
            /// </summary>
            /// <value>The connection lost handler.</value>
            public EventHandler ConnectionLostHandler { get; set; }

            /// <summary>
            /// Gets or sets the object used to receive events.
            /// </summary>
            /// <value>The event receiver.</value>
            public IxdalinEventReceiver EventReceiver { get; set; }

            /// <summary>
            /// Gets or sets the handler for received events.
            /// </summary>
            /// <value>The event received handler.</value>
            public IxdalinEventReceiver.IxdalinEventReceivedHandler EventReceivedHandler { get; set; }

            /// <summary>
            /// Gets event types.
            /// </summary>
            public List<string> ValidEventTypes { get; set; } = new List<string>();

            /// <summary>
            /// Gets or sets the object used to receive alarms.
            /// </summary>
            /// <value>The alarm receiver.</value>
            public IxdalinAlarmReceiver AlarmReceiver { get; set; }

            /// <summary>
            /// Gets or sets the handler for received alarms.
            /// </summary>
            /// <value>The alarm received handler.</value>
            public IxdalinAlarmReceiver.IxdalinAlarmReceivedHandler AlarmReceivedHandler { get; set; }

            /// <summary>
            /// Gets or sets map between Ixdalin cameras and Integriti camera device infos.
            /// </summary>
            /// <value>Map between Ixdalin cameras and Integriti camera device infos.</value>
            public Dictionary<string, List<DeviceInfo>> ChildDeviceMap { get; set; } = new Dictionary<string, List<DeviceInfo>>();

            /// <summary>
            /// The time zone off the ixdalin recorder
            /// </summary>
            public TimeZoneInfo TimeZone { get; internal set; }
        }
    }
}
