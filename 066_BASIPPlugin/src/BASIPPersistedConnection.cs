/*
 * Keeps one long-lived link per intercom device. Each device gets a request manager and a
 * background thread that polls door and call state every second. Devices with the same listener
 * base URL share one HTTP listener manager, which delivers pushed events. A device whose setup
 * fails moves from the active map to a disabled pool, and a timer retries that pool and moves
 * successes back. Pushed events and errors are matched to an active device by source IP address
 * and logged. StopPersistedConnection removes a device from either pool and shuts its shared
 * listener down once no clients remain.
 */
namespace BASIPPlugin
{
    using IXLAVO.Integration.RTSP;
    using IXLAVO.Integration.Util;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using IXLAVO.Integriti.Integration.Interface;
    using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

    using IXLAVO.Util;
    using Annotations;
    using PluginSupport;
    using LogLevel = IXLAVO.Logging.LogLevel;

    /// <summary>
    /// This class is for maintaining a persisted connection to a BAS IP device. Typically controlled by a WorkerThread. 
    /// </summary>
    public class BASIPPersistedConnection
    {
        /// <summary>
        /// Transition used for event codes that don't parse into BASIPEventTypes, and the fallback
        /// passed to GetAssociatedTransition.
        /// </summary>
        private const Transitions c_unknownEventTransition = Transitions.IntercomEvent;
        /// <summary>
        /// Every polled state update reports the device as online; the door and call details travel
        /// only in the text.
        /// </summary>
        private const DeviceState c_stateUpdateDeviceState = DeviceState.Online;
        /// <summary>
        /// Listeners created here use bearer security, with the login's server password passed to
        /// the listener manager.
        /// </summary>
        private const HttpListenerManager.SecurityTypes c_listenerSecurityType = HttpListenerManager.SecurityTypes.Bearer;

        /// <summary>
        /// Devices whose setup succeeded, keyed by device ID. The event handlers search only this
        /// map, so a device waiting in the disabled pool gets no pushed events.
        /// </summary>
        public static Dictionary<Guid, BASIPConnectionDetails> s_activePersistedConnections = new Dictionary<Guid, BASIPConnectionDetails>();

        /// <summary>
        /// Devices waiting for the retry timer; every access in this class takes
        /// s_disabledPersistedConnectionPoolLock.
        /// </summary>
        private static Dictionary<Guid, BASIPConnectionDetails> s_disabledPersistedConnections = new Dictionary<Guid, BASIPConnectionDetails>();
        /// <summary>
        /// One listener manager per listener base URL text, shared by each device with that URL. It
        /// is removed only once its last client is removed.
        /// </summary>
        private static Dictionary<string, BASIPListenerManager> s_baseStationListenerManagers = new Dictionary<string, BASIPListenerManager>();

        private static object s_disabledPersistedConnectionPoolLock = new object();
        /// <summary>
        /// Runs HandleDisabledPersistedConnections. It is created with a 60000 ms period, and
        /// DisablePersistedConnection re-arms it on each failure.
        /// </summary>
        private static NonReEntrantTimer s_disabledPersistedConnectionPoolTimer = new NonReEntrantTimer(HandleDisabledPersistedConnections, null, null, 60000);

        /// <summary>
        /// True while the device is in either pool, so a device that failed and awaits a retry
        /// still counts as enabled.
        /// </summary>
        public static bool PersistedConnectionEnabled(Guid deviceId)
        {
            return s_activePersistedConnections.ContainsKey(deviceId) || s_disabledPersistedConnections.ContainsKey(deviceId);
        }

        /// <summary>
        /// An empty device ID is ignored. The details go into the active map before connecting so
        /// that, on failure, DisablePersistedConnection finds them there and moves them to the
        /// retry pool. Without that, its ContainsKey check would return early and the device would
        /// never be retried.
        /// </summary>
        public static void BeginPersistedConnection(DeviceInfo deviceInfo)
        {
            if (deviceInfo.ID == Guid.Empty)
            {
                return;
            }

            // Put the Persisted Connection details ready to be used. 
            BASIPConnectionDetails persistedConnectionDetails = CreatePersistedConnectionDetails(deviceInfo);

            // Put the Persisted Connection details in the Active Persisted Connections Pool. 
            // The background timer will connect to them again if the connection could not be set up. 
            s_activePersistedConnections[persistedConnectionDetails.Id] = persistedConnectionDetails;
            // Passing versionError false skips the connection-lost log entry, because
            // AttemptConnection has already logged the setup failure.
            if (!AttemptConnection(persistedConnectionDetails))
            {
                DisablePersistedConnection(persistedConnectionDetails, versionError: false);
            }
        }

        /// <summary>
        /// The login details and log verbosity come from the intercom data deserialized from the
        /// device attributes. The device itself is kept for logging and state updates.
        /// </summary>
        private static BASIPConnectionDetails CreatePersistedConnectionDetails(DeviceInfo persistedConnectionInfo)
        {
            BASIPIntercomData intercomData = IntegrationSerializeHelper.DeserializeItem<BASIPIntercomData>(persistedConnectionInfo.Attributes);

            BASIPConnectionDetails persistedConnectionDetails = new BASIPConnectionDetails();
            persistedConnectionDetails.LoginDetails = intercomData.Details;
            persistedConnectionDetails.Id = persistedConnectionInfo.ID;
            persistedConnectionDetails.Device = persistedConnectionInfo;
            persistedConnectionDetails.LoggingOracle = new LoggingOracle(BASIPPluginDescription.IntegrationName, BASIPPluginDescription.HostInterface, intercomData.Details.LogVerbosity);

            return persistedConnectionDetails;
        }

        /// <summary>
        /// Any exception from setup becomes a false result plus a failure log entry. The started
        /// entry is written only when setup returns without throwing.
        /// </summary>
        private static bool AttemptConnection(BASIPConnectionDetails persistedConnectionDetails)
        {
            bool connectionSetup = false;

            try
            {
                SetupPersistedConnection(persistedConnectionDetails);

                connectionSetup = true;

                persistedConnectionDetails.LoggingOracle.LogPersistedConnectionStarted(persistedConnectionDetails.Device);
            }
            catch (Exception ex)
            {
                persistedConnectionDetails.LoggingOracle.LogPersistedConnectionFailedToBegin(persistedConnectionDetails.Device, ex);
            }

            return connectionSetup;
        }

        /// <summary>
        /// Create the request manager, start the background worker and start listening for events from the device. 
        /// </summary>
        /// <param name="persistedConnectionDetails">The persisted connection details to set up.</param>
        /// <exception cref="Exception"></exception>
        private static void SetupPersistedConnection(BASIPConnectionDetails persistedConnectionDetails)
        {
            // A blank address aborts setup before any request manager, thread or listener exists,
            // so nothing needs undoing.
            if (string.IsNullOrWhiteSpace(persistedConnectionDetails.LoginDetails.Address))
            {
                throw new Exception(StringTable.ReadString(1882));
            }

            // If a later step throws, the already started thread keeps running until the caller's
            // StopBackgroundWorker clears IsRunning.
            persistedConnectionDetails.RequestManager = BASIPApiBase.Create(persistedConnectionDetails.LoginDetails, persistedConnectionDetails.LoggingOracle);

            // Set before the thread starts, because BackgroundThreadWork leaves its loop at once
            // when IsRunning is false.
            persistedConnectionDetails.IsRunning = true;

            // Runs as a background thread so it doesn't keep the process alive. The details object
            // is its start argument.
            persistedConnectionDetails.WorkerThread = new Thread(BackgroundThreadWork) { IsBackground = true };
            persistedConnectionDetails.WorkerThread.Start(persistedConnectionDetails);

            BASIPListenerManager listenerManager;
            // The key is the listener base URL text. A later device with the same URL only
            // registers as another client on the existing listener.
            if (!s_baseStationListenerManagers.TryGetValue(persistedConnectionDetails.LoginDetails.ListenerBaseURLPath.ToString(), out listenerManager))
            {
                // Setup the Listener Manager in case the device sends events. 
                listenerManager = new BASIPListenerManager(new string[]
                {
                    string.Format(StringTable.ReadString(1953), persistedConnectionDetails.LoginDetails.ListenerBaseURLPath),
                    string.Format(StringTable.ReadString(1988), persistedConnectionDetails.LoginDetails.ListenerBaseURLPath),
                    string.Format(StringTable.ReadString(2025), persistedConnectionDetails.LoginDetails.ListenerBaseURLPath)
                }, persistedConnectionDetails.LoginDetails.ServerPassword, persistedConnectionDetails.LoggingOracle, c_listenerSecurityType);
                bool started = listenerManager.Start();
                listenerManager.AddClient(persistedConnectionDetails.LoginDetails);

                // Handlers are attached once per listener manager. They are static and match
                // events by address, so one subscription serves every client of that listener.
                AttachListenerManagerHandlers(persistedConnectionDetails, listenerManager);

                // Stored only after Start and AddClient return. If either throws, no entry is
                // kept, so StopBackgroundWorker later finds no listener for this URL.
                s_baseStationListenerManagers[persistedConnectionDetails.LoginDetails.ListenerBaseURLPath.ToString()] = listenerManager;
            }
            else
            {
                listenerManager.AddClient(persistedConnectionDetails.LoginDetails);
            }

            persistedConnectionDetails.LoggingOracle.LogPersistedConnectionConnected(persistedConnectionDetails.Device);
        }

        /// <summary>
        /// Subscribes the static handlers, so events from this listener reach BAS_OnEvent and
        /// BAS_OnError for any device matched by address.
        /// </summary>
        private static void AttachListenerManagerHandlers(BASIPConnectionDetails baseStationDetails, BASIPListenerManager bas)
        {
            bas.OnReceivedEvent += BAS_OnEvent;
            bas.OnErrorEvent += BAS_OnError;
            baseStationDetails.LoggingOracle.LogPersistedConnectionSubscribedEvents(baseStationDetails.Device);
        }

        /// <summary>
        /// Checks the disabled pool under its lock, then the active pool. Only an active device
        /// gets StopBackgroundWorker here: a pooled one was already stopped when it was disabled,
        /// or again after its failed retry.
        /// </summary>
        public static void StopPersistedConnection(Guid deviceId)
        {
            BASIPConnectionDetails persistedConnectionDetails;
            lock (s_disabledPersistedConnectionPoolLock)
            {
                if (s_disabledPersistedConnections.TryGetValue(deviceId, out persistedConnectionDetails))
                {
                    s_disabledPersistedConnections.Remove(deviceId);
                }
            }

            if (s_activePersistedConnections.TryGetValue(deviceId, out BASIPConnectionDetails key))
            {
                StopBackgroundWorker(key);
                s_activePersistedConnections.Remove(deviceId);
            }

            // Prefers the active entry for the stop log entry. If neither pool held the ID,
            // nothing is logged.
            persistedConnectionDetails = key ?? persistedConnectionDetails;

            if (persistedConnectionDetails != null)
            {
                persistedConnectionDetails.LoggingOracle.LogPersistedConnectionStopped(persistedConnectionDetails.Device);
            }
        }

        /// <summary>
        /// Clearing IsRunning lets the worker loop end at its next check; the thread is not joined.
        /// The device's login is then removed from the shared listener. The listener is
        /// unsubscribed, stopped and dropped only when no clients remain. Exceptions are logged,
        /// not rethrown.
        /// </summary>
        private static void StopBackgroundWorker(BASIPConnectionDetails persistedConnectionDetails)
        {
            try
            {
                persistedConnectionDetails.IsRunning = false;

                if (persistedConnectionDetails.RequestManager != null)
                {
                    persistedConnectionDetails.RequestManager.CancelAllPendingRequests();
                }

                BASIPListenerManager listenerManager;
                // No listener is stored for this URL when setup failed before the listener was
                // registered.
                if (!s_baseStationListenerManagers.TryGetValue(persistedConnectionDetails.LoginDetails.ListenerBaseURLPath.ToString(), out listenerManager))
                {
                    return;
                }

                listenerManager.RemoveClient(persistedConnectionDetails.LoginDetails);

                // Other devices still use this listener, so it keeps running.
                if (listenerManager.HasClientsConnected)
                {
                    return;
                }

                DetachBASListenerHandlers(persistedConnectionDetails, listenerManager);
                listenerManager.Stop();
                s_baseStationListenerManagers.Remove(persistedConnectionDetails.LoginDetails.ListenerBaseURLPath.ToString());
            }
            catch (Exception ex)
            {
                persistedConnectionDetails.LoggingOracle.LogPersistedConnectionFailedToStop(persistedConnectionDetails.Device, ex);
            }
        }

        private static void DetachBASListenerHandlers(BASIPConnectionDetails baseStationDetails, BASIPListenerManager bas)
        {
            bas.OnReceivedEvent -= BAS_OnEvent;
            bas.OnErrorEvent -= BAS_OnError;
            baseStationDetails.LoggingOracle.LogPersistedConnectionUnsubscribedEvents(baseStationDetails.Device);
        }

        /// <summary>
        /// Stops the worker and listener client first, then moves the details from the active map
        /// to the disabled pool and re-arms the timer. If the ID is no longer active, for example
        /// after StopPersistedConnection, it returns without pooling, so a stopped device isn't
        /// revived.
        /// </summary>
        private static void DisablePersistedConnection(BASIPConnectionDetails persistedConnectionDetails, bool versionError)
        {
            StopBackgroundWorker(persistedConnectionDetails);

            if (versionError)
            {
                persistedConnectionDetails.LoggingOracle.LogPersistedConnectionLost(persistedConnectionDetails.Device);
            }

            if (!s_activePersistedConnections.ContainsKey(persistedConnectionDetails.Id))
            {
                return;
            }

            s_activePersistedConnections.Remove(persistedConnectionDetails.Id);

            // Store this persisted connection in a pool so that the background timer can reconnect it later. 
            lock (s_disabledPersistedConnectionPoolLock)
            {
                s_disabledPersistedConnections[persistedConnectionDetails.Id] = persistedConnectionDetails;
            }

            // With a 60000 ms period and a 10000 ms due time, the first retry comes about 10
            // seconds after this failure and then one each minute.
            s_disabledPersistedConnectionPoolTimer.ChangePeriod(60000);
            s_disabledPersistedConnectionPoolTimer.ChangeDueTime(10000);
        }

        /// <summary>
        /// Retries every pooled device while holding the pool lock. It iterates over a copy of the
        /// values so entries can be removed mid-loop. Success moves the device back to the active
        /// map. Failure calls StopBackgroundWorker to undo any thread or listener client the failed
        /// setup left, and the device stays pooled. Any other exception is swallowed so the next
        /// tick tries again.
        /// </summary>
        private static void HandleDisabledPersistedConnections(object _)
        {
            lock (s_disabledPersistedConnectionPoolLock)
            {
                foreach (var persistedConnectionDetails in s_disabledPersistedConnections.Values.ToList())
                {
                    try
                    {
                        bool connectedSuccessfully = AttemptConnection(persistedConnectionDetails);
                        if (connectedSuccessfully)
                        {
                            s_disabledPersistedConnections.Remove(persistedConnectionDetails.Id);
                            s_activePersistedConnections[persistedConnectionDetails.Id] = persistedConnectionDetails;
                            persistedConnectionDetails.LoggingOracle.LogPersistedConnectionRestored(persistedConnectionDetails.Device);
                        }
                        else
                        {
                            StopBackgroundWorker(persistedConnectionDetails);
                        }
                    }
                    catch
                    {
                        // Try again later.
                    }
                }
            }
        }

        #region RawEventProcessing

        /// <summary>
        /// Ignores senders that aren't listener managers. The first active device whose login
        /// address equals the error's source IP is used; errors from unknown addresses are dropped.
        /// One specific string table message is logged at Info, and any other at Error with the
        /// message text included.
        /// </summary>
        private static void BAS_OnError(object sender, EventArgs<BASIPErrorEventArgs> e)
        {
            if (!(sender is BASIPListenerManager))
            {
                return;
            }

            BASIPConnectionDetails baseStationDetails = s_activePersistedConnections.FirstOrDefault(b => b.Value.LoginDetails.Address == e.Data.SourceIPAddress).Value;

            if (baseStationDetails == null)
            {
                return;
            }

            if (e.Data.message == StringTable.ReadString(1171))
            {
                baseStationDetails.LoggingOracle.WriteToLog(LogLevel.Info, StringTable.ReadString(2066) + baseStationDetails.Device.Name + StringTable.ReadString(2179));
            }
            else
            {
                baseStationDetails.LoggingOracle.WriteToLog(LogLevel.Error, StringTable.ReadString(2329) + baseStationDetails.Device.Name + StringTable.ReadString(2418) + e.Data.message + StringTable.ReadString(682));
            }
        }

        /// <summary>
        /// Uses the same sender check and address match as BAS_OnError, then logs each entry in the
        /// payload as one event, in order.
        /// </summary>
        private static void BAS_OnEvent(object sender, EventArgs<BASIPEvents> e)
        {
            if (!(sender is BASIPListenerManager))
            {
                return;
            }

            BASIPConnectionDetails baseStationDetails = s_activePersistedConnections.FirstOrDefault(b => b.Value.LoginDetails.Address == e.Data.SourceIPAddress).Value;

            if (baseStationDetails == null)
            {
                return;
            }

            foreach (BASIPLogEntry entry in e.Data.events)
            {
                BuildAndProcessAxisEvent(entry, baseStationDetails);
            }
        }

        /// <summary>
        /// Here created_at is Unix milliseconds shown in local time: a value of 0 gives the Unix
        /// epoch instant at the local offset. Enum.TryParse is case-sensitive and also accepts
        /// numeric text, so a code like "5" parses even when no member has that value. A code that
        /// parses is logged with its description and mapped transition. Any other code is logged as
        /// raw text with the fallback transition.
        /// </summary>
        private static void BuildAndProcessAxisEvent(BASIPLogEntry basLogEntry, BASIPConnectionDetails baseStationDetails)
        {
            DateTimeOffset time = DateTimeOffset.FromUnixTimeMilliseconds(basLogEntry.created_at).ToLocalTime();

            string message = StringTable.ReadString(2427) + basLogEntry.category + StringTable.ReadString(2450) + basLogEntry.priority + StringTable.ReadString(682);

            if (!Enum.TryParse(basLogEntry.code, out BASIPEventTypes eventType))
            {
                baseStationDetails.LoggingOracle.LogEvent(null, baseStationDetails.Device, basLogEntry.code, message, c_unknownEventTransition, time);
                return;
            }

            baseStationDetails.LoggingOracle.LogEvent(null, baseStationDetails.Device, eventType.GetDescription(), message, eventType.GetAssociatedTransition(c_unknownEventTransition, null), time);
        }

        #endregion RawEventProcessing

        /// <summary>
        /// A wrong argument type is logged and ends the thread. Otherwise the loop polls door and
        /// then call state each second while IsRunning, and sends a state update only when either
        /// has changed.
        /// </summary>
        private static void BackgroundThreadWork(object persistedConnectionDetails)
        {
            var d = persistedConnectionDetails as BASIPConnectionDetails;

            if (d == null)
            {
                new LoggingOracle(BASIPPluginDescription.IntegrationName, BASIPPluginDescription.HostInterface).LogConnectionDetailsNotFoundForThread();
                return;
            }

            // Tracks whether a connect failure has been seen, so that lost and restored are each
            // logged once per outage rather than on every poll.
            bool reallyDisconnected = false;

            while (d.IsRunning)
            {
                try
                {
                    string doorState = GetDoorState(d);
                    string callState = GetCallStatus(d);

                    // Both polls succeeded after an outage, so restoration is reported once here.
                    if (reallyDisconnected)
                    {
                        d.LoggingOracle.LogPersistedConnectionRestored(d.Device);
                        reallyDisconnected = false;
                    }

                    // Send an update to Integriti about the door state if it's changed
                    if (!string.IsNullOrWhiteSpace(doorState) || !string.IsNullOrWhiteSpace(callState))
                    {
                        // Door part of the status text. It is empty once door polling is off.
                        // Otherwise it holds the new door state, or the cached one when only the
                        // call state changed, or nothing if no state is known. For example, if the
                        // call changes to A while the door stays at B, both parts are filled.
                        string extra = d.ProcessingDoorState
                            ? string.IsNullOrWhiteSpace(doorState)
                                ? string.IsNullOrWhiteSpace(d.CurrentDoorState) ? string.Empty : string.Concat(StringTable.ReadString(2479), d.CurrentDoorState, StringTable.ReadString(682))
                                : string.Concat(StringTable.ReadString(2479), doorState, StringTable.ReadString(682))
                            : string.Empty;

                        string extraInputState = d.ProcessingCallState
                            ? string.IsNullOrWhiteSpace(callState)
                                ? string.IsNullOrWhiteSpace(d.CurrentCallState) ? string.Empty : string.Concat(StringTable.ReadString(2506), d.CurrentCallState, StringTable.ReadString(682))
                                : string.Concat(StringTable.ReadString(2506), callState, StringTable.ReadString(682))
                            : string.Empty;

                        // A separator goes between the parts only when both are non-blank.
                        string separator = !string.IsNullOrWhiteSpace(extraInputState) && !string.IsNullOrWhiteSpace(extra) ? StringTable.ReadString(2552) : string.Empty;

                        // The format string receives the call part, the separator and the door
                        // part, in that order.
                        d.LoggingOracle.UpdateDeviceState(d.Device.ID, c_stateUpdateDeviceState, string.Format(StringTable.ReadString(2533), extraInputState, separator, extra));
                    }
                    Thread.Sleep(TimeSpan.FromSeconds(1));
                }
                catch (Exception ex)
                {
                    // Cancelled requests loop straight back to the IsRunning check, with no log
                    // entry and no 10 second wait.
                    if (ex.InnerException is TaskCanceledException)
                    {
                        continue;
                    }

                    // Only a WebException two levels down with ConnectFailure counts as a
                    // disconnection. Clearing the cached states makes the first poll after
                    // reconnection report both states as changes.
                    if (ex.InnerException?.InnerException is WebException webEx && webEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        if (!reallyDisconnected)
                        {
                            d.LoggingOracle.LogPersistedConnectionLost(d.Device);
                            d.CurrentCallState = string.Empty;
                            d.CurrentDoorState = string.Empty;
                        }

                        reallyDisconnected = true;
                    }
                    else
                    {
                        // Any other failure is logged with its exception each time it occurs.
                        d.LoggingOracle.WriteExceptionToLog(string.Concat(StringTable.ReadString(2557), d.Device.Name, StringTable.ReadString(2672)), ex);
                    }
                    // After any failure not skipped above, the loop waits 10 seconds before
                    // polling again.
                    Thread.Sleep(TimeSpan.FromSeconds(10));
                }
            }
        }

        /// <summary>
        /// Returns the new door state only when it differs from the cache, and updates the cache;
        /// an unchanged state gives empty text. A 400, 403 or 404 reply turns door polling off for
        /// these details, logs the reason and returns empty. Other HTTP codes and other exception
        /// types reach the worker loop.
        /// </summary>
        private static string GetDoorState(BASIPConnectionDetails persistedConnectionDetails)
        {
            string response = string.Empty;
            try
            {
                if (!persistedConnectionDetails.ProcessingDoorState)
                {
                    return string.Empty;
                }

                // Get the door output state
                string outputResponse = persistedConnectionDetails.RequestManager.GetDoorStatus();
                // A response equal to the cache counts as no change, including an empty response
                // while the cache is still empty.
                if (outputResponse == persistedConnectionDetails.CurrentDoorState)
                {
                    return string.Empty;
                }

                persistedConnectionDetails.CurrentDoorState = outputResponse;
                return outputResponse;
            }
            catch (HttpException ex)
            {
                var statusCode = (HttpStatusCode)ex.GetHttpCode();
                if (statusCode == HttpStatusCode.BadRequest)
                {
                    response = StringTable.ReadString(2705);
                }
                else if (statusCode == HttpStatusCode.Forbidden)
                {
                    response = StringTable.ReadString(2772);
                }
                else if (statusCode == HttpStatusCode.NotFound)
                {
                    response = StringTable.ReadString(2831);
                }
                else
                {
                    throw;
                }
            }

            // Reached only after one of the handled HTTP codes. Nothing shown here sets the flag
            // back to true, so door polling stays off for these details.
            persistedConnectionDetails.ProcessingDoorState = false;
            persistedConnectionDetails.LoggingOracle.WriteToLog(LogLevel.Info, StringTable.ReadString(2908) + persistedConnectionDetails.Device.Name + StringTable.ReadString(2977) + response);

            return string.Empty;
        }

        /// <summary>
        /// Works like GetDoorState for call status, except that only a 404 turns call polling off;
        /// 400 and 403 propagate.
        /// </summary>
        private static string GetCallStatus(BASIPConnectionDetails persistedConnectionDetails)
        {
            string response = string.Empty;
            try
            {
                if (!persistedConnectionDetails.ProcessingCallState)
                {
                    return string.Empty;
                }

                // Get the door input state
                string callResponse = persistedConnectionDetails.RequestManager.GetCallStatus();
                if (callResponse == persistedConnectionDetails.CurrentCallState)
                {
                    return string.Empty;
                }

                persistedConnectionDetails.CurrentCallState = callResponse;
                return callResponse;
            }
            catch (HttpException ex)
            {
                if (ex.GetHttpCode() == 404)
                {
                    response = StringTable.ReadString(3381);
                }
                else
                {
                    throw;
                }
            }

            persistedConnectionDetails.ProcessingCallState = false;
            persistedConnectionDetails.LoggingOracle.WriteToLog(LogLevel.Info, StringTable.ReadString(3458) + persistedConnectionDetails.Device.Name + StringTable.ReadString(3527) + response);

            return string.Empty;
        }

        /// <summary>
        /// Per-device state shared by the pools, the worker thread, the listener bookkeeping and
        /// the event handlers.
        /// </summary>
        public class BASIPConnectionDetails : ConnectionDetails
        {
            public IntercomConnectionDetails LoginDetails { get; set; }

            public BASIPApiBase RequestManager { get; set; }

            public Thread WorkerThread { get; set; }

            /// <summary>
            /// Loop flag for the worker thread. Setup and stop write it from other threads.
            /// </summary>
            public bool IsRunning { get; set; }

            /// <summary>
            /// Last reported door state, where empty means unknown. It is cleared on a connect
            /// failure so the next successful poll reports again.
            /// </summary>
            public string CurrentDoorState { get; set; } = string.Empty;

            /// <summary>
            /// Starts true and is set false after a handled HTTP error in GetDoorState; while
            /// false, no door request is made.
            /// </summary>
            public bool ProcessingDoorState { get; set; } = true;

            /// <summary>
            /// Last reported call state, cleared with the door state on a connect failure.
            /// </summary>
            public string CurrentCallState { get; set; } = string.Empty;

            /// <summary>
            /// Starts true and is set false after a 404 from the call status request.
            /// </summary>
            public bool ProcessingCallState { get; set; } = true;
        }
    }
}
