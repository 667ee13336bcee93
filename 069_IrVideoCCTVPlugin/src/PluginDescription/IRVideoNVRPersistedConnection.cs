/*
 * Keeps one long-running polling loop per NVR or camera device, registered in a static map keyed
 * by device ID. BeginPersistedConnection builds per-device details from the device's serialized
 * attributes, stores them and starts a background task. StopPersistedConnection removes the entry
 * and cancels its token source. Each loop pass connects once to learn the device type and fill the
 * child-device map, then turns each fetched alarm into a logged transition for its child device,
 * and for NVRs reports channel status changes. Web failures put the device into FAULT once per
 * outage and retry after a minute; a clean pass restores OK.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using App.Metadata;

using IrVideoCCTVPlugin.IrVideoNvrCore;
using IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures;

using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Annotations;

using TransitionHelpers = IXLAVO.Integration.Util.TransitionHelpers;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace IrVideoCCTVPlugin.PluginDescription
{
    /// <summary>
    /// All members are static, so each device's runtime state lives only in the details object held
    /// in persistedConnections.
    /// </summary>
    public class IRVideoNVRPersistedConnection
    {
        /// <summary>
        /// Per-device state shared by the starter, the stopper and the polling loop; after creation
        /// only the loop writes Connection, ConnectedDeviceType and the channel status map.
        /// </summary>
        public class IRVideoNVRConnectionDetails : IXLAVO.Integration.Util.ConnectionDetails
        {
            public IRVideoNVRConnectionDetails(DeviceInfo deviceInfo, LoggingOracle loggingOracle) : base(deviceInfo, loggingOracle)
            {
            }

            private RecorderConnectionDetails loginDetails;
            public RecorderConnectionDetails LoginDetails
            {
                get => loginDetails;
                set => loginDetails = value;
            }

            /// <summary>
            /// Created fresh for each details object; StopPersistedConnection cancels it, which
            /// ends the loop at its next check and cuts short the one-minute retry wait.
            /// </summary>
            private CancellationTokenSource cts;
            public CancellationTokenSource CancellationTokenSource
            {
                get => cts;
                set => cts = value;
            }

            /// <summary>
            /// Left unset by InitializeConnectionDetails and fetched from the plugin's connection
            /// manager on the first pass that runs setup.
            /// </summary>
            private IRVideoHttpRequestClient connection;
            public IRVideoHttpRequestClient Connection
            {
                get => connection;
                set => connection = value;
            }

            /// <summary>
            /// Set by StartEventMonitoring to the task that Task.Factory.StartNew returns.
            /// </summary>
            private Task monitorTask;
            public Task EventMonitoringTask
            {
                get => monitorTask;
                set => monitorTask = value;
            }

            /// <summary>
            /// Chooses which alarm endpoint is polled and whether channels are polled; while it
            /// reads UNDEFINED the loop reruns setup on every pass.
            /// </summary>
            private DeviceType connectionType;
            public DeviceType ConnectedDeviceType
            {
                get => connectionType;
                set => connectionType = value;
            }

            /// <summary>
            /// Last channel status reported for each channel ID, so SendChannelStatusesAsync logs
            /// only changes.
            /// </summary>
            ConcurrentDictionary<int, SunellChannelStatus> idToChannelStatusMap;
            public ConcurrentDictionary<int, SunellChannelStatus> IdToChannelStatusMap
            {
                get => idToChannelStatusMap;
                set => idToChannelStatusMap = value;
            }
        }
        /// <summary>
        /// Keyed by the device ID. An entry exists from the start of a link until
        /// StopPersistedConnection removes it, or until monitoring ends after an uncaught
        /// exception.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, IRVideoNVRConnectionDetails> persistedConnections = new ConcurrentDictionary<Guid, IRVideoNVRConnectionDetails>();

        /// <summary>
        /// Only checks the map, not reachability: an entry stays in place through outages while the
        /// loop keeps retrying.
        /// </summary>
        public static bool PersistedConnectionEnabled(Guid deviceId)
        {
            return persistedConnections.ContainsKey(deviceId);
        }

        public static void BeginPersistedConnection(DeviceInfo deviceInfo)
        {
            // A repeat call for a device that already has an entry does nothing, so the running
            // loop and its state are kept.
            if (PersistedConnectionEnabled(deviceInfo.ID))
            {
                return;
            }

            IRVideoNVRConnectionDetails connectionDetails = InitializeConnectionDetails(deviceInfo);
            // The key is the details' Id, which InitializeConnectionDetails set to deviceInfo.ID;
            // the update delegate replaces any entry already stored under it with the new details.
            IRVideoNVRConnectionDetails resultDetails = persistedConnections.AddOrUpdate(connectionDetails.Id, connectionDetails, (Guid, oldDetails) => connectionDetails);
            // The entry is stored before the loop starts, so the loop's cleanup after an uncaught
            // error can find it and remove it.
            bool result = BeginMonitoringTasks(connectionDetails);
        }

        private static IRVideoNVRConnectionDetails InitializeConnectionDetails(DeviceInfo deviceInfo)
        {
            // The device's settings come from its serialized Attributes; both the login details
            // and the log verbosity are read from device.Details.
            IRVideoRecorderData device = IntegrationSerializeHelper.DeserializeItem<IRVideoRecorderData>(deviceInfo.Attributes);
            LoggingOracle loggingOracle = new LoggingOracle(StringTable.GetString(1), IRVideoNVRPluginDescription.HostInterface, device.Details.LogVerbosity);

            // Connection and device type are not set here; the first loop pass fills them, so
            // setup errors surface inside the loop, where web failures are retried.
            return new IRVideoNVRConnectionDetails(deviceInfo, loggingOracle)
            {
                LoginDetails = device.Details,
                Id = deviceInfo.ID,
                Device = deviceInfo,
                CancellationTokenSource = new CancellationTokenSource(),
                IdToChannelStatusMap = new ConcurrentDictionary<int, SunellChannelStatus>(),
            };
        }

        /// <summary>
        /// Returns false only if starting the task throws; errors from the loop itself arise later
        /// on the background task and are not seen here.
        /// </summary>
        private static bool BeginMonitoringTasks(IRVideoNVRConnectionDetails connectionDetails)
        {
            try
            {
                StartEventMonitoring(connectionDetails);
                connectionDetails.LoggingOracle.LogPersistedConnectionStarting(connectionDetails.Device);
                return true;
            }
            catch (Exception ex)
            {
                connectionDetails.LoggingOracle.LogPersistedConnectionFailedToBegin(connectionDetails.Device, ex);
                return false;
            }
        }

        private static void StartEventMonitoring(IRVideoNVRConnectionDetails connectionDetails)
        {
            // StartNew runs the async delegate with the long-running option; the token only stops
            // it starting if it is already cancelled, and after that DoEventMonitoringAsync checks
            // the token itself.
            connectionDetails.EventMonitoringTask = Task.Factory.StartNew(async () =>
            {
                try
                {
                    await DoEventMonitoringAsync(connectionDetails);
                }
                catch (Exception ex) when (!connectionDetails.CancellationTokenSource.IsCancellationRequested)
                {
                    // The filter skips this cleanup when the token is cancelled, because
                    // StopPersistedConnection has already removed the entry. Removing the
                    // key-value pair through ICollection deletes the entry only if it still holds
                    // this same details value, so a newer entry for the same ID is left alone.
                    connectionDetails.LoggingOracle.WriteToLog(LogLevel.DEBUG, $"Event monitoring for {connectionDetails.Device.Name} ended unexpectedly. Exception given: {ex.Message}");
                    ((ICollection<KeyValuePair<Guid, IRVideoNVRConnectionDetails>>)persistedConnections).Remove(new KeyValuePair<Guid, IRVideoNVRConnectionDetails>(connectionDetails.Id, connectionDetails));
                }
            }, connectionDetails.CancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
            // Logged as soon as the task is queued, before any connection attempt.
            connectionDetails.LoggingOracle.LogPersistedConnectionStartedMonitoringThread(connectionDetails.Device);
        }

        public static void StopPersistedConnection(Guid deviceId)
        {
            // Removing before cancelling means a second stop for the same ID finds nothing and
            // does nothing.
            if (persistedConnections.TryRemove(deviceId, out IRVideoNVRConnectionDetails details))
            {
                CancelConnectionDetails(details);
            }
            // details is null when no entry was removed, so the stopped message is logged only for
            // a real stop.
            details?.LoggingOracle?.LogPersistedConnectionStopped(details.Device);
        }

        private static void CancelConnectionDetails(IRVideoNVRConnectionDetails connectionDetails)
        {
            try
            {
                // Cancel only signals. The loop sees it at its next top-of-loop check, or at once
                // if it is in the retry delay. A fetch already in progress is not given the token
                // and runs to completion first.
                connectionDetails.CancellationTokenSource.Cancel();
                connectionDetails.LoggingOracle.LogPersistedConnectionStoppedMonitoringThread(connectionDetails.Device);
            }
            catch (Exception ex)
            {
                // Cancel can throw, for example when a registered callback throws; the failure is
                // logged and the entry stays removed.
                connectionDetails.LoggingOracle.LogPersistedConnectionFailedToStop(connectionDetails.Device, ex);
            }
        }

        public static async Task DoEventMonitoringAsync(IRVideoNVRConnectionDetails details)
        {
            // Records whether the current outage has already been logged and the device put into
            // FAULT.
            bool connectionLostLogged = false;
            // Runs until the token is cancelled. Each pass first sets up the connection if needed,
            // then polls alarms, then polls channel states. Only web-level failures are caught
            // here. Any other exception ends the task and removes this device's entry.
            while (!details.CancellationTokenSource.IsCancellationRequested)
            {
                try
                {
                    // Setup must run first because both pollers read the Connection,
                    // ConnectedDeviceType and device map that it fills.
                    await InitializeConnectionAndDeviceMapAsync(details);
                    await MonitorAlarmsAndChannelsAsync(details);
                    await SendChannelStatusesAsync(details);
                    // Reached only after a full pass with no web error, so the device returns to
                    // OK once per recovery rather than on every pass. On success the next pass
                    // starts straight away; the only wait in this loop is the retry delay.
                    if (connectionLostLogged)
                    {
                        connectionLostLogged = false;
                        details.LoggingOracle.UpdateDeviceState(details.Device.ID, DeviceState.OK, string.Empty);
                    }
                }
                catch (HttpRequestException ex) when (ex.InnerException is WebException webException)
                {
                    // The flag comes back from the handler and is carried across passes, so the
                    // lost-connection log and the FAULT state are raised once per outage.
                    // A successful pass resets the flag to false, so a second outage after a
                    // recovery is logged as lost again.
                    connectionLostLogged = await HandleConnectionLostAsync(details, connectionLostLogged, webException);
                }
                catch (WebException ex)
                {
                    // A WebException thrown directly takes the same path as one wrapped in
                    // HttpRequestException.
                    connectionLostLogged = await HandleConnectionLostAsync(details, connectionLostLogged, ex);
                }
            }
        }

        private static async Task InitializeConnectionAndDeviceMapAsync(IRVideoNVRConnectionDetails connectionDetails)
        {
            // Setup runs only while the type is UNDEFINED. Once ToDeviceType returns another
            // value, later passes go straight to polling and the child map is not filled again for
            // this details object.
            if (connectionDetails.ConnectedDeviceType == DeviceType.UNDEFINED)
            {
                // Assigned before the device query, so if the query throws, the next attempt
                // fetches the connection again.
                connectionDetails.Connection = IRVideoNVRPluginDescription.ConnectionManager.RetrieveConnection(connectionDetails.Device);
                DeviceDto device = await connectionDetails.Connection.GetDeviceInformationAsync();
                // If the reported type maps to UNDEFINED, the whole setup, including the query and
                // the start log, repeats on every pass.
                connectionDetails.ConnectedDeviceType = IRVideoNVRRefreshChildDevices.ToDeviceType(device.deviceType);

                foreach (DeviceInfo deviceInfo in connectionDetails.Device.ChildrenDevices)
                {
                    // Indexer assignment so a repeated Id overwrites the earlier child
                    // instead of throwing. Alarm sourceID and channelId are both looked up against
                    // these keys.
                    connectionDetails.DeviceMap[deviceInfo.Id] = deviceInfo;
                }
                // Logged only when setup completes, which can be several passes after the task
                // started if the device was unreachable.
                connectionDetails.LoggingOracle.LogPersistedConnectionStarted(connectionDetails.Device);
            }
        }

        private static async Task<bool> HandleConnectionLostAsync(IRVideoNVRConnectionDetails connectionDetails, bool connectionLostLogged, WebException webError)
        {
            // Only the first error of an outage logs the loss and sets FAULT; later errors in the
            // same outage write only the debug lines below.
            if (!connectionLostLogged)
            {
                connectionLostLogged = true;
                connectionDetails.LoggingOracle.LogPersistedConnectionLost(connectionDetails.Device);
                connectionDetails.LoggingOracle.UpdateDeviceState(connectionDetails.Device.ID, DeviceState.FAULT, ExceptionMessages.GetString(StringTable.GetString(13395)));
            }

            connectionDetails.LoggingOracle.WriteToLog(LogLevel.DEBUG, string.Format(StringTable.GetString(13446), connectionDetails.Device.Name, webError.Status, webError.Message));
            connectionDetails.LoggingOracle.WriteToLog(LogLevel.DEBUG, StringTable.GetString(13557) + connectionDetails.Device.Name + StringTable.GetString(13608));
            // The wait is tied to the token, so a stop during it throws TaskCanceledException. No
            // catch in the loop handles that exception, so it ends the task.
            await Task.Delay(TimeSpan.FromMinutes(1), connectionDetails.CancellationTokenSource.Token);
            // Always true when it returns: either it was already true or it was just set.
            return connectionLostLogged;
        }

        private static async Task MonitorAlarmsAndChannelsAsync(IRVideoNVRConnectionDetails connectionDetails)
        {
            List<IRVideoAlarm> alarms;
            // Only alarms are fetched here; channel states are polled by SendChannelStatusesAsync.
            switch(connectionDetails.ConnectedDeviceType)
            {
                case DeviceType.NVR:
                    // A null Alarms list becomes an empty one, so a response with no alarms does
                    // nothing.
                    alarms = (await connectionDetails.Connection.GetNvrAlarmsAsync()).Alarms ?? new List<IRVideoAlarm>();
                    break;
                case DeviceType.CCTV:
                    alarms = (await connectionDetails.Connection.GetCameraAlarmsAsync()).Alarms ?? new List<IRVideoAlarm>();
                    break;
                default:
                    // With no known type, the pass logs and returns without polling.
                    // SendChannelStatusesAsync then also does nothing, as it acts only for NVRs.
                    connectionDetails.LoggingOracle.WriteToLog(LogLevel.DEBUG, $"MonitorAlarmsAndChannelsAsync was unable to determine device type. DeviceType Enum Value: {connectionDetails.ConnectedDeviceType}");
                    return;
            }

            foreach (IRVideoAlarm alarm in alarms)
            {
                // Alarms are matched to child devices by comparing sourceID with the map keys
                // filled from child Id values; an alarm from an unmapped source is logged and
                // dropped.
                if (!connectionDetails.DeviceMap.TryGetValue(alarm.sourceID, out DeviceInfo di))
                {
                    connectionDetails.LoggingOracle.WriteToLog(LogLevel.DEBUG, $"Got an alarm srcnumber: {alarm.sourceID} not found in device map");
                }
                else
                {
                    switch (connectionDetails.ConnectedDeviceType)
                    {
                        case DeviceType.NVR:
                            HandleNvrAlarm(connectionDetails, alarm, di);
                            break;
                        case DeviceType.CCTV:
                            HandleCameraAlarm(connectionDetails, alarm, di);
                            break;
                        default:
                            continue;
                    }
                }
            }
        }

        private static void HandleNvrAlarm(IRVideoNVRConnectionDetails connectionDetails, IRVideoAlarm alarm, DeviceInfo deviceInfo)
        {
            IRVideoNVRAlarmType alarmMajorType = IRVideoNVRAlarmType.UnknownAlarm;
            // Enum.IsDefined guards the cast, so a major type the enum does not name becomes
            // UnknownAlarm and is reported as unsupported.
            if (Enum.IsDefined(typeof(IRVideoNVRAlarmType), alarm.alarmMajorType))
            {
                alarmMajorType = (IRVideoNVRAlarmType)alarm.alarmMajorType;
            }

            if (alarmMajorType == IRVideoNVRAlarmType.UnknownAlarm)
            {
                connectionDetails.LoggingOracle.LogUnsupportedAlarm(deviceInfo, $"MajorType: {alarm.alarmMajorType}, MinorType: {alarm.alarmMinorType}");
                return;
            }

            // An NVR alarm counts as on only when alarmFlag is 2; any other flag, such as 0 or 1,
            // gives off. The camera handlers below instead treat 0 as on.
            bool alarmOn = alarm.alarmFlag == 2;
            // The transition comes from TransitionHelpers for this major type and on flag, with
            // RECEIVE_ALARM passed in. The text is the type's description followed by on or off.
            Transitions alarmStateToSend = TransitionHelpers.GetAssociatedTransition(alarmMajorType, Transitions.RECEIVE_ALARM, alarmOn);
            string alarmText = $"{alarmMajorType.GetDescription()} {(alarmOn ? "on" : "off")}";

            connectionDetails.LoggingOracle.LogAlarm(deviceInfo, connectionDetails.Device, alarmText, null, alarmStateToSend, alarm.alarmTime);
        }

        /// <summary>
        /// Camera alarms are routed by major type to the safety, disk or analysis handler, each of
        /// which reads the minor type; any other major type is logged as unsupported.
        /// </summary>
        private static void HandleCameraAlarm(IRVideoNVRConnectionDetails connectionDetails, IRVideoAlarm alarm, DeviceInfo deviceInfo)
        {

            IRVideoCameraMajorAlarmType alarmMajorType = IRVideoCameraMajorAlarmType.Unknown;
            if (Enum.IsDefined(typeof(IRVideoCameraMajorAlarmType), alarm.alarmMajorType))
            {
                alarmMajorType = (IRVideoCameraMajorAlarmType)alarm.alarmMajorType;
            }

            switch (alarmMajorType)
            {
                case IRVideoCameraMajorAlarmType.Safety:
                    HandleCameraSafetyAlarm(connectionDetails, alarm, deviceInfo);
                    break;
                case IRVideoCameraMajorAlarmType.Disk:
                    HandleCameraDiskAlarm(connectionDetails, alarm, deviceInfo);
                    break;
                case IRVideoCameraMajorAlarmType.IntelligentAnalysis:
                    HandleCameraIntelligentAnalysisAlarm(connectionDetails, alarm, deviceInfo);
                    break;
                default:
                    connectionDetails.LoggingOracle.LogUnsupportedAlarm(deviceInfo, $"MajorType: {alarm.alarmMajorType}, MinorType: {alarm.alarmMinorType}");
                    break;
            }
        }

        private static void HandleCameraSafetyAlarm(IRVideoNVRConnectionDetails connectionDetails, IRVideoAlarm alarm, DeviceInfo deviceInfo)
        {
            IRVideoCameraSafetyAlarmSubType alarmSubType = IRVideoCameraSafetyAlarmSubType.Unknown;
            if (Enum.IsDefined(typeof(IRVideoCameraSafetyAlarmSubType), alarm.alarmMinorType))
            {
                alarmSubType = (IRVideoCameraSafetyAlarmSubType)alarm.alarmMinorType;
            }

            // For camera alarms a flag of 0 means on. For example, MotionDetection with flag 0
            // sends RECEIVE_ALARM_MOTION_START with text ending in on, while flag 1 sends
            // RECEIVE_ALARM_MOTION_STOP with off.
            bool alarmOn = alarm.alarmFlag == 0;
            Transitions alarmStateToSend = Transitions.RECEIVE_ALARM;
            string alarmText = $"{alarmSubType.GetDescription()} {(alarmOn ? "on" : "off")}";

            // The goto case jumps let a subtype adjust the transition or text and then share the
            // single LogAlarm call under NetworkDisconnection. That case and PIRAnalysis log with
            // the plain RECEIVE_ALARM set above.
            switch (alarmSubType)
            {
                case IRVideoCameraSafetyAlarmSubType.MotionDetection:
                    alarmStateToSend = alarmOn ? Transitions.RECEIVE_ALARM_MOTION_START : Transitions.RECEIVE_ALARM_MOTION_STOP;
                    goto case IRVideoCameraSafetyAlarmSubType.NetworkDisconnection;

                case IRVideoCameraSafetyAlarmSubType.CameraBlocking:
                case IRVideoCameraSafetyAlarmSubType.VideoLoss:
                    // Blocking and video loss send the same signal-error transition whether the
                    // flag says on or off; only the text differs.
                    alarmStateToSend = Transitions.RECEIVE_ALARM_CCTV_VIDEO_SIGNAL_ERROR;
                    goto case IRVideoCameraSafetyAlarmSubType.NetworkDisconnection;

                case IRVideoCameraSafetyAlarmSubType.IOAlarm:
                case IRVideoCameraSafetyAlarmSubType.NVRChannelIOAlarm:
                    // IO alarms replace the description text with the subtype name and the
                    // sourceID as the channel number.
                    alarmText = $"IO Type: {alarmSubType}, Channel Number: {alarm.sourceID}, fired {(alarmOn ? "on" : "off")}";
                    goto case IRVideoCameraSafetyAlarmSubType.NetworkDisconnection;

                case IRVideoCameraSafetyAlarmSubType.NetworkDisconnection:
                case IRVideoCameraSafetyAlarmSubType.PIRAnalysis:
                    connectionDetails.LoggingOracle.LogAlarm(deviceInfo, connectionDetails.Device, alarmText, null, alarmStateToSend, alarm.alarmTime);
                    break;

                default:
                    connectionDetails.LoggingOracle.LogUnsupportedAlarm(deviceInfo, $"MajorType: {alarm.alarmMajorType}, MinorType: {alarm.alarmMinorType}");
                    break;
            }
        }

        private static void HandleCameraDiskAlarm(IRVideoNVRConnectionDetails connectionDetails, IRVideoAlarm alarm, DeviceInfo deviceInfo)
        {
            IRVideoCameraDiskAlarmSubType alarmSubType = IRVideoCameraDiskAlarmSubType.Unknown;
            if (Enum.IsDefined(typeof(IRVideoCameraDiskAlarmSubType), alarm.alarmMinorType))
            {
                alarmSubType = (IRVideoCameraDiskAlarmSubType)alarm.alarmMinorType;
            }

            bool alarmOn = alarm.alarmFlag == 0;
            Transitions alarmStateToSend = Transitions.ALARM_CCTV_RECORDER_MALFUNCTION;
            string alarmText = $"{alarmSubType.GetDescription()} {(alarmOn ? "on" : "off")}";

            // The flag changes only the on/off word in the text; the transition depends on the
            // subtype alone. A DiskFull alarm with flag 1 therefore still sends
            // CCTV_RECORDER_STORAGE_FULL.
            switch (alarmSubType)
            {
                case IRVideoCameraDiskAlarmSubType.DiskStatusOk:
                    alarmStateToSend = Transitions.CCTV_RECORDER_HEALTH_OK;
                    break;

                case IRVideoCameraDiskAlarmSubType.DiskReadWriteException:
                case IRVideoCameraDiskAlarmSubType.DiskDoesNotExist:
                    alarmStateToSend = Transitions.CCTV_RECORDER_DRIVE_ERROR;
                    break;

                case IRVideoCameraDiskAlarmSubType.DiskNotFormatted:
                    alarmStateToSend = Transitions.CCTV_RECORDER_DRIVE_NOT_FORMATTED;
                    break;

                case IRVideoCameraDiskAlarmSubType.DiskFull:
                case IRVideoCameraDiskAlarmSubType.DiskUsedSpaceReachedThreshold:
                case IRVideoCameraDiskAlarmSubType.InsufficientStorage:
                    alarmStateToSend = Transitions.CCTV_RECORDER_STORAGE_FULL;
                    break;

                case IRVideoCameraDiskAlarmSubType.NetworkDiskConnectionFailed:
                    alarmStateToSend = Transitions.RECEIVE_ALARM;
                    break;

                default:
                    connectionDetails.LoggingOracle.LogUnsupportedAlarm(deviceInfo, $"MajorType: {alarm.alarmMajorType}, MinorType: {alarm.alarmMinorType}");
                    // Unsupported subtypes, including Unknown, return here, so nothing reaches
                    // LogAlarm.
                    return;
            }

            connectionDetails.LoggingOracle.LogAlarm(deviceInfo, connectionDetails.Device, alarmText, null, alarmStateToSend, alarm.alarmTime);
        }

        private static void HandleCameraIntelligentAnalysisAlarm(IRVideoNVRConnectionDetails connectionDetails, IRVideoAlarm alarm, DeviceInfo deviceInfo)
        {

            IRVideoCameraIntelligentAnalysisAlarmSubType alarmSubType = IRVideoCameraIntelligentAnalysisAlarmSubType.Unknown;
            if (Enum.IsDefined(typeof(IRVideoCameraIntelligentAnalysisAlarmSubType), alarm.alarmMinorType))
            {
                alarmSubType = (IRVideoCameraIntelligentAnalysisAlarmSubType)alarm.alarmMinorType;
            }

            bool alarmOn = alarm.alarmFlag == 0;
            Transitions alarmStateToSend = Transitions.ALARM_CCTV_RECORDER_MALFUNCTION;
            string alarmText = $"{alarmSubType.GetDescription()} {(alarmOn ? "on" : "off")}";

            // As with disk alarms, the transition depends only on the subtype. Five analytics
            // subtypes share plain RECEIVE_ALARM, while perimeter intrusion and an abnormal video
            // signal each get their own transition.
            switch (alarmSubType)
            {
                case IRVideoCameraIntelligentAnalysisAlarmSubType.TripWire:
                case IRVideoCameraIntelligentAnalysisAlarmSubType.DoubleTripWire:
                case IRVideoCameraIntelligentAnalysisAlarmSubType.PersonWandering:
                case IRVideoCameraIntelligentAnalysisAlarmSubType.MultiPersonWandering:
                case IRVideoCameraIntelligentAnalysisAlarmSubType.IllegalParking:
                    alarmStateToSend = Transitions.RECEIVE_ALARM;
                    break;

                case IRVideoCameraIntelligentAnalysisAlarmSubType.PerimeterIntrusion:
                    alarmStateToSend = Transitions.RECEIVE_ALARM_CCTV_ANALYTIC;
                    break;

                case IRVideoCameraIntelligentAnalysisAlarmSubType.VideoSignalAbnormal:
                    alarmStateToSend = Transitions.RECEIVE_ALARM_CCTV_ANALYTICS_OFF;
                    break;

                default:
                    connectionDetails.LoggingOracle.LogUnsupportedAlarm(deviceInfo, $"MajorType: {alarm.alarmMajorType}, MinorType: {alarm.alarmMinorType}");
                    return;
            }

            connectionDetails.LoggingOracle.LogAlarm(deviceInfo, connectionDetails.Device, alarmText, null, alarmStateToSend, alarm.alarmTime);
        }

        private static async Task SendChannelStatusesAsync(IRVideoNVRConnectionDetails connectionDetails)
        {
            ChannelInfoDto channels;
            // Only NVRs report channels; for a camera this returns before any request is made.
            if (connectionDetails.ConnectedDeviceType == DeviceType.NVR)
            {
                channels = await connectionDetails.Connection.GetChannelInformationAsync();
            }
            else
            {
                return;
            }
            

            // A null response, a null list or an empty list ends the pass without touching the
            // status map.
            if (channels?.channels == null || channels.channels.Count() == 0)
            {
                return;
            }

            foreach (var c in channels.channels)
            {
                // Each channel has its own try, so a failing channel is logged by name and the
                // rest are still processed.
                try
                {
                    //don't care about channels that we don't have in integriti
                    if (!connectionDetails.DeviceMap.TryGetValue(c.channelId, out DeviceInfo ch))
                        continue;
                    // if we are told its the same as before then we dont need to send to integriti
                    if (connectionDetails.IdToChannelStatusMap.TryGetValue(c.channelId, out SunellChannelStatus current))
                    {
                        // A channel seen for the first time has no stored status and is always
                        // reported; after that only changes are. For example, channel 3 reported
                        // as DeviceOnline is logged as OK and stored, the same status on the next
                        // pass is skipped, and any other status later is logged as FAULT.
                        if (current.Equals(c.channelStatus))
                        {
                            continue;
                        }
                    }

                    SunellChannelStatus connectionChannelStatus = c.channelStatus;

                    // DeviceOnline maps to OK and every other status to FAULT, with the status
                    // description as the reason.
                    connectionDetails.LoggingOracle.LogDeviceStateChanged(ch, connectionDetails.Device, (connectionChannelStatus == SunellChannelStatus.DeviceOnline) ? DeviceState.OK : DeviceState.FAULT, connectionChannelStatus.GetDescription());
                    // Stored after logging, so if logging throws, the status is not recorded and
                    // the change is reported again on the next pass.
                    SunellChannelStatus channelStatus = connectionDetails.IdToChannelStatusMap.AddOrUpdate(c.channelId, c.channelStatus, (id, currentValue) => { return c.channelStatus; });

                }
                catch (Exception ex)
                {
                    connectionDetails.LoggingOracle.WriteToLog(LogLevel.DEBUG, $"SendChannelStatusesAsync encountered a problem when trying to update Channel. Channel with Name: {c.channelName} failed. Exception given: {ex.Message}");
                }
            }
        }

    }
}
