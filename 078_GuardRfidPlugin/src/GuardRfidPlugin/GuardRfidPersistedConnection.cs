/*
 * Keeps one long-lived HTTP event stream per device open to a GuardRFID gateway, reads it line by
 * line on a background thread, and turns each XML tag or event message into asset state updates
 * and RTLS log entries. AssignDeviceIntegritiAPI builds the per-device instance and stores it as
 * active. BeginPersistedConnection then opens the stream and starts the read thread. When opening
 * or reading fails, the instance is torn down and moved from the active dictionary to the pending
 * one, and a shared timer retries every pending instance, moving each success back. Only the
 * pending dictionary is guarded by s_pendingLock.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using IXLAVO.Util;
using SolriLin;
using static GuardRfidPlugin.GuardRfidPersistedConnection;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace GuardRfidPlugin
{
    public class GuardRfidPersistedConnection
    {
        /// <summary>
        /// Per-device state shared by the opening code, the read thread and the reconnect timer.
        /// Session, EventStream and ReadThread are replaced on each successful connect, while
        /// SystemData, IntegritiAPI and DatabaseManager stay fixed for the instance's life.
        /// </summary>
        public class GuardRfidInstance : ConnectionDetails
        {
            public GuardRfidSystemData SystemData { get; }
            public IXLAVO.Integriti.Common.IApi IntegritiAPI { get; }
            public Thread ReadThread { get; set; }
            public GuardRfidSession Session { get; set; }
            internal Stream EventStream { get; set; }

            public GuardRfidDatabaseManager DatabaseManager { get; }

            public GuardRfidInstance(GuardRfidSystemData systemData, IXLAVO.Integriti.Common.IApi integritiAPI) : base()
            {
                if (systemData == null)
                    throw new ArgumentNullException(nameof(systemData));
                SystemData = systemData;

                if (integritiAPI == null)
                    throw new ArgumentNullException(nameof(integritiAPI));
                IntegritiAPI = integritiAPI;

                // Built last and handed the instance itself, after both null checks have passed
                // and both properties are set.
                DatabaseManager = new GuardRfidDatabaseManager(this);
            }
        }

        /// <summary>
        /// Keyed by device ID. An entry is added by AssignDeviceIntegritiAPI or a successful
        /// reconnect, and removed by StopPersistedConnection or AttemptReconnect.
        /// </summary>
        public static Dictionary<Guid, GuardRfidInstance> s_activePersistedConnections = new Dictionary<Guid, GuardRfidInstance>();
        /// <summary>
        /// Holds instances whose stream has failed and which the reconnect timer retries; the key
        /// is the device ID.
        /// </summary>
        private static readonly Dictionary<Guid, GuardRfidInstance> s_pendingStop = new Dictionary<Guid, GuardRfidInstance>();
        private static readonly object s_pendingLock = new object();

        /// <summary>
        /// Created disarmed (due time Infinite). AttemptReconnect arms it, and nothing in this
        /// class disarms it again, so once armed it fires every 60 s even when no instance is
        /// pending.
        /// </summary>
        private static readonly Timer s_tryReconnectTimer = new Timer(TryReconnectCallback, null, Timeout.Infinite, 60 * 1000);

        public static bool PersistedConnectionEnabled(Guid deviceId)
        {
            return s_activePersistedConnections.ContainsKey(deviceId) ||
                   s_pendingStop.ContainsKey(deviceId);
        }

        /// <summary>
        /// The API the host assigned to the device, whether its link is up or awaiting reconnect;
        /// null when none was assigned.
        /// </summary>
        public static IXLAVO.Integriti.Common.IApi GetIntegritiApi(Guid deviceId)
        {
            // Looks in the active dictionary first without the lock, then in the pending
            // dictionary under it.
            if (s_activePersistedConnections.TryGetValue(deviceId, out var instance))
                return instance.IntegritiAPI;
            lock (s_pendingLock)
                return s_pendingStop.TryGetValue(deviceId, out instance) ? instance.IntegritiAPI : null;
        }

        public static void AssignDeviceIntegritiAPI(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, IXLAVO.Integriti.Common.IApi integritiApi)
        {
            // Overwrites any instance already stored for the ID; the stream and thread of a
            // replaced instance are not touched here.
            s_activePersistedConnections[device.ID] = CreateActivePersistedConnection(device, integritiApi);
        }

        private static GuardRfidInstance CreateActivePersistedConnection(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo deviceInfo, IXLAVO.Integriti.Common.IApi integritiApi)
        {
            // The device attributes carry the serialised system data; a null result stops creation
            // with an exception.
            var systemData = IntegrationSerializeHelper.DeserializeItem<GuardRfidSystemData>(deviceInfo.Attributes);
            if (systemData == null)
            {
                throw new ArgumentException(nameof(deviceInfo.Attributes), "No valid system data available");
            }

            var ret = new GuardRfidInstance(systemData, integritiApi);

            ret.Id = deviceInfo.ID;
            ret.Device = deviceInfo;
            // Verbosity comes from the device data, and every later log line for this instance
            // goes through this oracle.
            ret.LoggingOracle = new LoggingOracle(GuardRfidPluginDescription.INTEGRATION_NAME, GuardRfidPluginDescription.HostInterface, systemData.DeviceData.LogVerbosity);
            return ret;
        }
        /// <summary>
        /// Does nothing unless AssignDeviceIntegritiAPI has already stored an instance for the ID.
        /// If the first open fails, the instance goes to the reconnect queue, and
        /// ClosePersistedConnection is called if a stream had been set.
        /// </summary>
        public static void BeginPersistedConnection(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo deviceInfo)
        {
            if (s_activePersistedConnections.TryGetValue(deviceInfo.ID, out var instance))
            {
                if (!ValidatePersistedConnectionOnNetwork(instance))
                {
                    AttemptReconnect(instance, false);
                }
            }
        }
        /// <summary>
        /// Returns true once the stream is open and the read thread has started. Any exception from
        /// getting the session or sending the request is logged and yields false; failures later on
        /// the read thread do not affect this result.
        /// </summary>
        private static bool ValidatePersistedConnectionOnNetwork(GuardRfidInstance instance)
        {
            try
            {
                OpenStreamAndBeginReadThread(instance);
                instance.LoggingOracle.WriteToLog(LogLevel.Info, "Successfully validated persisted connection exists on network");
                return true;
            }
            catch (Exception e)
            {
                instance.LoggingOracle.WriteExceptionToLog("Failed to validate persisted connection successfully", e);
                return false;
            }
        }

        private static void OpenStreamAndBeginReadThread(GuardRfidInstance instance)
        {
            instance.LoggingOracle.WriteToLog(LogLevel.Verbose, "Starting persisted connection");
            instance.LoggingOracle.WriteToLog(LogLevel.Verbose, "Starting persisted connection");
            // Taken from the shared session manager per device and released again in
            // TearDownActiveConnection.
            instance.Session = GuardRfidPluginDescription.SessionManager.GetSession(instance.Device);
            instance.LoggingOracle.WriteToLog(LogLevel.Verbose, "Beginning GET request to persisted connection");
            // The response stream stays open and is read one line at a time by
            // ReadPersistedConnection.
            var response = instance.Session.HttpRequestManager.GetStream(HttpMethod.Post, @"PGWebXMLGateway/GuardRFIDEventStatus.xml", null, null);

            instance.EventStream = response;
            instance.LoggingOracle.WriteToLog(LogLevel.Verbose, "Persisted connection open");

            // Marked as a background thread so that an open stream does not keep the process
            // alive.
            instance.ReadThread = new Thread(new ParameterizedThreadStart(ReadPersistedConnection)) {
                IsBackground = true,
                Name = "Guard Rfid Persisted Connection " + instance.Device.Name
            };

            // The instance is passed as the thread parameter and cast back in
            // ReadPersistedConnection.
            instance.ReadThread.Start(instance);
        }
        /// <summary>
        /// Loads the full tag list first, then treats each line of the stream as one XML document
        /// until the stream ends or teardown begins.
        /// </summary>
        private static void ReadPersistedConnection(object connectionDetails)
        {
            var instance = (GuardRfidInstance)connectionDetails;

            try
            {
                FetchExistingTags(instance);
                using (var sr = new StreamReader(instance.EventStream))
                {
                    while (true)
                    {
                        var line = sr.ReadLine();
                        // TearDownActiveConnection sets EventStream to null before disposing it,
                        // so a read that returns because of teardown ends the thread quietly,
                        // without starting a reconnect.
                        if (instance.EventStream == null)
                        {
                            return;
                        }
                        // A null line means the server closed the stream. Passing true skips
                        // ClosePersistedConnection during teardown.
                        if (line is null)
                        {
                            instance.LoggingOracle.WriteToLog(LogLevel.Warning, "Persisted Connection Stream Closed");
                            AttemptReconnect(instance, true);
                            return;
                        }

                        // Per-line guard: a bad line is logged and the loop moves on to the next
                        // one.
                        try
                        {
                            switch (GuardRfidSession.GetRootElementName(line))
                            {
                                // The case labels compare the (lowercased) root element name
                                // against the XML roots of Event and Tag; unmatched lines are
                                // ignored.
                                case "event":
                                    var assetEvent = IntegrationSerializeHelper.DeserializeItem<Event>(line);
                                    // Only created events are processed. A delete skips both
                                    // state updates and logging.
                                    if (assetEvent.Action != EventAction.Create)
                                        continue;
                                    RTLSAssetState assetState;
                                    // A TagID of 0 leaves no asset state, so the event skips
                                    // ProcessAssetEvent but is still published without an asset.
                                    if (assetEvent.TagID != 0)
                                    {
                                        var tag = new Tag();
                                        tag.ID = assetEvent.TagID;
                                        tag.TypeID = assetEvent.TypeID;
                                        tag.Number = assetEvent.TagNumber;
                                        tag.Location = assetEvent.Location;
                                        // Loads assets for a single tag built from the event's
                                        // fields, so that the following state lookup can find
                                        // them. If the lookup still returns null, only publishing
                                        // happens.
                                        instance.DatabaseManager.LoadAssetsForTags(new Tag[1] { tag });
                                        assetState = instance.DatabaseManager.GetAssetState(assetEvent.TagID);
                                    }
                                    else
                                    {
                                        assetState = null;
                                    }
                                    if (assetState != null)
                                    {
                                        ProcessAssetEvent(instance, assetState, assetEvent);
                                    }
                                    PublishEvent(instance, assetState, assetEvent);
                                    break;
                                case "tag":
                                    instance.DatabaseManager.UpdateTagStates(new Tag[] { IntegrationSerializeHelper.DeserializeItem<Tag>(line) });
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            instance.LoggingOracle.WriteExceptionToLog("Failed to process event on persisted connection: ", ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached on failures outside the per-line guard, such as in FetchExistingTags or
                // ReadLine. A null EventStream means teardown is already under way, so the thread
                // exits without logging.
                if (instance.EventStream != null)
                {
                    instance.LoggingOracle.WriteExceptionToLog("Persisted Connection Stream terminated unexpectedly: ", ex);
                    AttemptReconnect(instance, true);
                }
            }
        }
        private static void FetchExistingTags(GuardRfidInstance instance)
        {
            // Runs on the read thread before streaming starts, so an exception here goes to the
            // outer catch and triggers a reconnect.
            var tagCollection = instance.Session.SendRequest<TagCollection>(GuardRfidSession.SelectTagsTemplate);
            // A reply with no tag elements deserialises with no array at all.
            instance.DatabaseManager.UpdateTagStates(tagCollection.Tags ?? new Tag[0]);
        }
        /// <summary>
        /// Applies the location first, then the change specific to the event type, and saves the
        /// asset state at most once, only if either step changed it.
        /// </summary>
        private static void ProcessAssetEvent(GuardRfidInstance instance, RTLSAssetState item, Event currentEvent)
        {
            bool isModified = false;
            var loc = currentEvent.Location;
            Point readerLoc = loc != null ? loc.Point : null;
            if (readerLoc != null)
            {
                // Matched by floor ID. With no configuration or no Integriti map for that floor,
                // the location is left unchanged.
                var config = instance.SystemData.DeviceData.MapConfigurations.FirstOrDefault(a => a.FloorId == currentEvent.Location.FloorID);
                var mapRef = config?.IntegritiMap?.ID;
                if (mapRef is Guid mapId)
                {
                    DateTimeOffset eventDate;
                    // An unparsable timestamp falls back to the current local time.
                    if (!DateTimeOffset.TryParse(currentEvent.Timestamp, out eventDate))
                        eventDate = DateTimeOffset.Now;
                    isModified = instance.DatabaseManager.UpdateAssetLocation(currentEvent.Location, eventDate, mapId, item, currentEvent.TagID);
                }
            }

            // Compared against EventType values as ints. TagTamper and any type not listed change
            // nothing here beyond the location.
            switch (currentEvent.TypeID)
            {
                case (int)EventType.TagBeacon:
                    if (item.State != IXLAVO.Integriti.DbObjects.RTLSTagState.Stationary)
                    {
                        item.State = IXLAVO.Integriti.DbObjects.RTLSTagState.Stationary;
                        item.Status = nameof(IXLAVO.Integriti.DbObjects.RTLSTagState.Stationary);

                        isModified = true;
                    }
                    break;
                case (int)EventType.TagInMotion:
                    // The flag records a change only if the item was not already moving, but the
                    // moving timer is restarted every time.
                    isModified |= !item.IsMoving;
                    instance.DatabaseManager.SetTagMoving(currentEvent.TagID, item);
                    break;
                case (int)EventType.TagLowBattery:
                    item.BatteryState = IXLAVO.Integriti.DbObjects.RTLSTagBatteryState.Low;
                    isModified = true;
                    break;
                case (int)EventType.TagMissing:
                    item.State = IXLAVO.Integriti.DbObjects.RTLSTagState.Moving;
                    item.Status = nameof(IXLAVO.Integriti.DbObjects.RTLSTagState.Moving);

                    isModified = true;
                    break;
                case (int)EventType.TagTamper:
                    break;
            }

            // Example: a TagBeacon for an item already Stationary, on a floor with no map
            // configuration, leaves isModified false, so nothing is saved.
            if (isModified)
            {
                instance.DatabaseManager.SaveAssetStates(new IXLAVO.Integriti.DbObjects.RTLSAssetState[] { item });
            }
        }
        private static void PublishEvent(GuardRfidInstance instance, IXLAVO.Integriti.DbObjects.RTLSAssetState item, Event currentEvent)
        {
            // Type IDs not defined in EventType map to Unknown, so such events are published only
            // if Unknown is in the monitored set.
            var alarmType = Enum.IsDefined(typeof(EventType), currentEvent.TypeID) ? (EventType)currentEvent.TypeID : EventType.Unknown;
            if (!instance.SystemData.DeviceData.m_eventTypesToMonitor.Contains(alarmType))
            {
                return;
            }

            // For Unknown, the raw number is shown instead; for example, TypeID 999 gives "999".
            var alarmTypeString = alarmType != EventType.Unknown ? alarmType.GetEnumDescription() : currentEvent.TypeID.ToString();
            var transition = alarmType.GetAssociatedTransition(Transitions.GuardRFIDEvent);

            string stateText;
            switch (alarmType)
            {
                case EventType.TagButtonStatus:
                    // Both button values are cast to TagButtonState and shown as "Change:
                    // left->right".
                    stateText = $"Change: {((TagButtonState)currentEvent.LeftButtonState).GetEnumDescription()}->{((TagButtonState)currentEvent.RightButtonState).GetEnumDescription()}";
                    break;
                case EventType.TemperatureSensor:
                    stateText = $"Value: {currentEvent.Param}";
                    break;
                default:
                    stateText = "";
                    break;
            }
            if (!string.IsNullOrEmpty(currentEvent.LocationPath))
            {
                var text = "Zone: " + currentEvent.LocationPath;
                // Example: a TemperatureSensor event with Param 21 and LocationPath "Ward A" gives
                // "Value: 21; Zone: Ward A".
                stateText = (stateText != "") ? stateText + "; " + text : text;
            }

            DateTimeOffset timestamp;
            if (!DateTimeOffset.TryParse(currentEvent.Timestamp, out timestamp))
                timestamp = DateTimeOffset.Now;

            // Events matched to an asset are logged against it. Unmatched events use the plain RTLS
            // record with no asset.
            if (item != null)
            {
                instance.LoggingOracle.LogRTLSEvent(item.AssociatedAsset, instance.Device, alarmTypeString, stateText, transition, timestamp);
                return;
            }
            instance.LoggingOracle.LogRTLSEvent(null, instance.Device, alarmTypeString, stateText, transition, timestamp);
        }

        /// <summary>
        /// Shutdown the persisted connection instance if one was created. 
        /// </summary>
        public static void StopPersistedConnection(Guid deviceId)
        {
            // The pending entry is removed under the lock. Its stream was already torn down in
            // AttemptReconnect, so it only needs removal. Because the timer callback holds the
            // same lock, an instance it has just moved back to active is found in the active
            // dictionary below.
            GuardRfidInstance resInstance;
            lock (s_pendingLock)
            {
                if (s_pendingStop.TryGetValue(deviceId, out resInstance))
                    s_pendingStop.Remove(deviceId);
            }

            if (s_activePersistedConnections.TryGetValue(deviceId, out var instance))
            {
                TearDownActiveConnection(instance, false);
                s_activePersistedConnections.Remove(deviceId);
            }

            // Logs through whichever instance was found. An unknown device ID logs nothing.
            var target = instance ?? resInstance;
            if (target is not null)
                target.LoggingOracle.WriteToLog(LogLevel.Info, "Persisted connection successfully stopped");
        }


        /// <summary>
        /// When autoReconnecting is true, the session-level ClosePersistedConnection call is
        /// skipped. EventStream is cleared before the stream is disposed so the read thread can
        /// tell that this was a deliberate teardown. The session is released even when no stream
        /// was open.
        /// </summary>
        private static void TearDownActiveConnection(GuardRfidInstance instance, bool autoReconnecting)
        {
            var strm = instance.EventStream;
            if (strm != null)
            {
                if (!autoReconnecting)
                    instance.Session.ClosePersistedConnection();
                instance.EventStream = null;
                strm.Dispose();
            }

            GuardRfidPluginDescription.SessionManager.ReleaseSession(instance.Id, true);
            // Blocks the caller for half a second after releasing the session, including
            // inside the reconnect timer callback while it holds s_pendingLock.
            Thread.Sleep(500);
        }
        /// <summary>
        /// Passes terminateSession straight through as autoReconnecting. The read thread passes
        /// true, and BeginPersistedConnection passes false.
        /// </summary>
        private static void AttemptReconnect(GuardRfidInstance instance, bool terminateSession)
        {
            TearDownActiveConnection(instance, terminateSession);
            if (terminateSession)
                instance.LoggingOracle.WriteToLog(LogLevel.Info, "Awaiting reconnect");

            // An instance already gone from the active dictionary, for example one that was
            // stopped, stays torn down and is not queued.
            if (!s_activePersistedConnections.ContainsKey(instance.Id))
                return;
            s_activePersistedConnections.Remove(instance.Id);
            lock (s_pendingLock)
            {
                s_pendingStop[instance.Id] = instance;
            }
            // Each call resets the first retry to 10 s from now, with retries every 60 s after
            // that.
            s_tryReconnectTimer.Change(10 * 1000, 60 * 1000);
        }
        /// <summary>
        /// The whole pass runs under s_pendingLock. ToList takes a copy because entries are removed
        /// while the loop runs. Each failed attempt tears down again with true, which releases the
        /// session that attempt acquired.
        /// </summary>
        private static void TryReconnectCallback(object o)
        {
            lock (s_pendingLock)
            {
                foreach (var instance in s_pendingStop.Values.ToList())
                {
                    if (ValidatePersistedConnectionOnNetwork(instance))
                    {
                        s_pendingStop.Remove(instance.Id);
                        // The new stream and read thread were already started by
                        // ValidatePersistedConnectionOnNetwork.
                        s_activePersistedConnections[instance.Id] = instance;
                        instance.LoggingOracle.WriteToLog(LogLevel.Info, "Persisted connection has been re-established");

                    }
                    else
                    {
                        TearDownActiveConnection(instance, true);
                    }
                }
            }
        }
    }
}
