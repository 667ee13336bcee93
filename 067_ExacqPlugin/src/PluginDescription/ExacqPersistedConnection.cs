/*
 * Keeps long-lived connections to recorders, holding each device's connection details in either an
 * active or a downed dictionary keyed by device id. BeginPersistedConnection builds the details
 * from the device's attributes, registers them as active and runs the login sequence: open a
 * handle, start a heartbeat timer that polls the recorder, read the server time zone, optionally
 * subscribe to notifications, and push each camera's online state to the host. A failed login or a
 * poll exception closes the connection and moves it to the downed dictionary, which a shared
 * static timer retries until a login succeeds or StopPersistedConnection removes it. Only the
 * downed dictionary is guarded by a lock.
 */
using IXLAVO.Integration.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;
using Annotations;
using DeviceInfo = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace ExacqPlugin.PluginDescription
{
    public class ExacqPersistedConnection
    {
        #region Variables
        /// <summary>
        /// Passed with 0 to the heartbeat timer's Change in InitDevice, so the poll in
        /// TriggerReconnections runs on this timer for each connected recorder.
        /// </summary>
        private const int ServerReconnectWaitMs = 30000;

        /// <summary>
        /// Devices whose login sequence last succeeded, keyed by device id. Nothing here locks it,
        /// although the heartbeat timer callback can remove entries.
        /// </summary>
        public static Dictionary<Guid, ExacqConnectionDetails> s_activePersistedConnections = new Dictionary<Guid, ExacqConnectionDetails>();
        /// <summary>
        /// Devices that failed to log in or lost their connection and are waiting for
        /// CheckForReconnections to retry them. A device id sits in at most one of the two
        /// dictionaries at a time.
        /// </summary>
        private static Dictionary<Guid, ExacqConnectionDetails> s_downedPersistedConnections = new Dictionary<Guid, ExacqConnectionDetails>();

        /// <summary>
        /// Held by StopPersistedConnection, the loss path and the whole of each reconnection pass,
        /// so a pass never sees the downed dictionary change under it.
        /// </summary>
        private static object s_downedPersistedConnectionsLocker = new object();

        /// <summary>
        /// One timer shared by all devices; the loss path re-arms it whenever any connection goes
        /// down.
        /// </summary>
        private static NamedTimer s_checkForReconnectionsTimer = new NamedTimer(CheckForReconnections, null, null, 60000);

        /// <summary>
        /// Reads the plugin's host interface on each access instead of caching it.
        /// </summary>
        private static IHostInterface m_hostInterface { get { return ExacqPluginDescription.HostInterface; } }
        #endregion

        #region Main Methods
        /// <summary>
        /// True while the device is active or waiting to reconnect, so a downed device still counts
        /// as enabled.
        /// </summary>
        public static bool PersistedConnectionEnabled(Guid deviceId)
        {
            return s_activePersistedConnections.ContainsKey(deviceId) || s_downedPersistedConnections.ContainsKey(deviceId);
        }

        public static void BeginPersistedConnection(DeviceInfo deviceInfo)
        {
            // Because downed devices count as enabled, calling this again for a device whose login
            // failed does nothing; StopPersistedConnection must run first.
            if (PersistedConnectionEnabled(deviceInfo.DeviceId))
            {
                //connection already active
                return;
            }

            ExacqConnectionDetails cd = CreateExacqConnectionDetails(deviceInfo);

            // Must be added before logging in: the loss path returns early unless the id is in the
            // active dictionary, so without this a failed first login would never reach the downed
            // dictionary and would not be retried.
            s_activePersistedConnections[cd.Id] = cd;

            bool loggedOut = LoginOrLogoutExacqServer(cd);

            if (!loggedOut)
            {
                // Passing false skips the "connection lost" log entry, since the failure has
                // already been logged as a failure to begin.
                LoseConnectionToAvigilon(cd, false);
            }
        }

        /// <summary>
        /// Builds fresh connection details from the device's serialized attributes; the monitored
        /// event types come from the comma-separated MonitoredEvents string, and the logger uses
        /// the verbosity stored in the same login data.
        /// </summary>
        private static ExacqConnectionDetails CreateExacqConnectionDetails(DeviceInfo deviceInfo)
        {
            ExacqRecorderData login = IntegrationSerializeHelper.DeserializeItem<ExacqRecorderData>(deviceInfo.Attributes);

            ExacqConnectionDetails cd = new ExacqConnectionDetails();

            cd.LoginDetails = login;
            cd.Id = deviceInfo.DeviceId;
            cd.Device = deviceInfo;
            cd.ValidEventTypes = Misc.ConvertCommaSeparatedStringToEnumList<EVAPI_ParamType>(login.MonitoredEvents);
            cd.LoggingOracle = new LoggingOracle(ExacqPluginDescription.IntegrationName, ExacqPluginDescription.HostInterface, login.LogVerbosity);

            return cd;
        }

        
        /// <summary>
        /// Logs in to the exacq recorder
        /// </summary>
        /// <param name="cd">Connection details</param>
        /// <returns>Is logged in</returns>
        private static bool LoginOrLogoutExacqServer(ExacqConnectionDetails cd)
        {
            // The result stays false unless all three steps finish without throwing.
            bool loggedOut = false;

            try
            {
                // The order matters: RegisterNotify and UpdateCameraStates both use the handle
                // that InitDevice stores in cd.DVRHandle.
                InitDevice(cd);
                RegisterNotify(cd);
                UpdateCameraStates(cd);

                loggedOut = true;

                cd.LoggingOracle.LogPersistedConnectionStarted(cd.Device);
            }
            catch (Exception e)
            {
                // Any exception from the three steps is logged here and reported only as a false
                // result; it never reaches the caller.
                cd.LoggingOracle.LogPersistedConnectionFailedToBegin(cd.Device, e);
            }

            return loggedOut;
        }

        /// <summary>
        /// InitDevice initializes the DVR device and establishes connection between user and the device.
        /// </summary>
        /// <param name="cd">Exacq connection details</param>
        private static void InitDevice(ExacqConnectionDetails cd)
        {
            // Each login asks for a new handle, including retries from CheckForReconnections.
            cd.DVRHandle = ExacqSDKManager.GetConnectionHandle(cd.Device);

            cd.LoggingOracle.LogPersistedConnectionConnected(cd.Device);

            // The connection details are passed as the timer state, which is how
            // TriggerReconnections finds the recorder it polls. A new timer is created on every
            // login; the failure and loss paths close the previous one first.
            cd.HeartbeatTimer = new NamedTimer(TriggerReconnections, "HeartbeatTimer", cd, -1);
            cd.HeartbeatTimer.Change(0, ServerReconnectWaitMs);
        }

        /// <summary>
        /// Reads the server time zone and registers for notifications from the recorder.
        /// </summary>
        /// <param name="cd">Exacq connection details</param>
        private static void RegisterNotify(ExacqConnectionDetails cd)
        {
            // -1 is the failure value; it only produces a warning, and the login carries on.
            cd.ServerTimeZoneMinutes = ExacqSDKManager.GetServerTimeZoneMinutes(cd.DVRHandle);

            if (cd.ServerTimeZoneMinutes == -1)
            {
                cd.LoggingOracle.WriteToLog(LogLevel.Warning, "Unable to read the server time zone of " + cd.Device.Name + ".");
            }

            if (cd.LoginDetails.MonitorEvents)
            {
                // The lambda captures cd so each callback is handled against the recorder that
                // raised it; the delegate is kept on the connection details, so it stays
                // referenced as long as they do.
                cd.CallbackDelegate = new EVAPI_CallbackDelegate(
                    (EVAPI_ParamType notifyCode, int port, EVAPI_Payload payload, uint payloadSize) => ExacqNotifyCallback(notifyCode, port, payload, payloadSize, cd));

                ExacqSDKManager.Exacq_RegisterNotify(cd.DVRHandle, cd.CallbackDelegate);

                cd.LoggingOracle.LogPersistedConnectionSubscribedEvents(cd.Device);
            }
        }

        /// <summary>
        /// Maps the cameras of the recorder to their channels and reports whether each one is connected.
        /// </summary>
        /// <param name="cd">Exacq connection details</param>
        private static void UpdateCameraStates(ExacqConnectionDetails cd)
        {
            // Entries are written by channel number and never cleared, so a retry overwrites the
            // same keys.
            foreach (DeviceInfo camera in cd.Device.ChildDevices)
            {
                // The camera's Id is read as its channel number; if Convert.ToUInt32 cannot
                // convert it, the exception fails the whole login sequence through the catch in
                // LoginOrLogoutExacqServer.
                cd.ChannelToCameraMap[Convert.ToUInt32(camera.Id)] = camera;

                // Any non-zero result counts as connected.
                bool isConnected = ExacqSDKManager.Exacq_IsChannelConnected(cd.DVRHandle, Convert.ToUInt32(camera.Id)) != 0;
                m_hostInterface.UpdateDeviceState(camera.DeviceId, isConnected ? DeviceState.Online : DeviceState.Offline, isConnected ? TS.Translate("Is connected") : TS.Translate("Is not connected"));
            }
        }

        #endregion

        #region Startup Methods

        /// <summary>
        /// Removes the device from whichever dictionary holds it and logs the stop once, whichever
        /// state it was in.
        /// </summary>
        public static void StopPersistedConnection(Guid deviceId)
        {
            ExacqConnectionDetails downedCD;

            lock (s_downedPersistedConnectionsLocker)
            {
                // Done under the lock so that later reconnection passes can no longer find and
                // revive the device.
                if (s_downedPersistedConnections.TryGetValue(deviceId, out downedCD))
                {
                    s_downedPersistedConnections.Remove(deviceId);
                }
            }

            // Only an active connection still has a live handle and heartbeat timer to close; a
            // downed one was already closed when it went down.
            if (s_activePersistedConnections.TryGetValue(deviceId, out ExacqConnectionDetails cd))
            {
                CloseReconnectionsToAvigilon(cd);
                s_activePersistedConnections.Remove(deviceId);
            }

            // cd and downedCD are null when their lookups miss; the active entry is preferred, and
            // nothing is logged for a device that was in neither dictionary.
            ExacqConnectionDetails acd = cd ?? downedCD;

            if (acd != null)
            {
                acd.LoggingOracle.LogPersistedConnectionStopped(acd.Device);
            }
        }

        private static void CloseReconnectionsToAvigilon(ExacqConnectionDetails cd)
        {
            // The null check covers a login that threw in GetConnectionHandle before any heartbeat
            // timer was created.
            cd.HeartbeatTimer?.ForceCloseTimer();
            ExacqSDKManager.CloseConnection(cd.Device.DeviceId);
        }

        /// <summary>
        /// Shared loss path for both a failed login and a poll exception: it always closes the
        /// handle and timer, but it moves the device to the downed dictionary only if the device is
        /// still active.
        /// </summary>
        private static void LoseConnectionToAvigilon(ExacqConnectionDetails cd, bool connectionLost)
        {
            CloseReconnectionsToAvigilon(cd);

            if (connectionLost)
            {
                cd.LoggingOracle.LogPersistedConnectionLost(cd.Device);
            }

            // A device that is already downed or has been stopped is left where it is, so a
            // duplicate call cannot re-add a stopped device.
            if (!s_activePersistedConnections.ContainsKey(cd.Id))
            {
                return;
            }

            s_activePersistedConnections.Remove(cd.Id);

            lock (s_downedPersistedConnectionsLocker)
            {
                s_downedPersistedConnections[cd.Id] = cd;
            }

            // Each loss re-arms the shared timer with 10000 and 60000, so a retry follows soon
            // after the loss.
            s_checkForReconnectionsTimer.Change(10000, 60000);
        }

        #endregion

        #region Processing Functions
        /// <summary>
        /// Attempts to reconnect any lost recorder connections.
        /// </summary>
        /// <param name="state"></param>
        private static void CheckForReconnections(object state)
        {
            lock (s_downedPersistedConnectionsLocker)
            {
                // ToList takes a snapshot, because removing entries from a Dictionary while
                // enumerating it directly would throw.
                foreach (var device in s_downedPersistedConnections.Values.ToList())
                {
                    try
                    {
                        // A retry runs the full login sequence on the same details object,
                        // creating a new handle and heartbeat timer.
                        if (LoginOrLogoutExacqServer(device))
                        {
                            s_downedPersistedConnections.Remove(device.Id);

                            s_activePersistedConnections[device.Id] = device;
                            device.LoggingOracle.LogPersistedConnectionRestored(device.Device);
                        }
                        else
                        {
                            // Closes the handle and the timer that the failed attempt may have
                            // opened; the device stays downed for the next pass.
                            CloseReconnectionsToAvigilon(device);
                        }
                    }
                    catch
                    {
                        //Reconnecting failed, just keep going and move along
                    }                    
                }
            }
            
        }

        private static void TriggerReconnections(object state)
        {
            // The state is always the connection details given to the timer in InitDevice.
            ExacqConnectionDetails cd = state as ExacqConnectionDetails;

            try
            {
                // Only an exception counts as a lost connection; the returned value is not
                // inspected.
                int res = ExacqSDKManager.Exacq_Poll(cd.DVRHandle, 200);
            }
            catch (Exception e)
            {
                cd.LoggingOracle.WriteExceptionToLog("shutting down and restarting device after experiencing an exception when polling " + cd.Device.Name, e);
                // Passing true logs the loss; the device then moves to the downed dictionary and
                // the shared reconnection timer is re-armed.
                LoseConnectionToAvigilon(cd, true);
            }
        }

        /// <summary>
        /// Called for each notification from a subscribed recorder; it returns 0 on every path.
        /// </summary>
        private static int ExacqNotifyCallback(EVAPI_ParamType notifyCode, int port, EVAPI_Payload payload, uint payloadSize, ExacqConnectionDetails cd)
        {
            // An empty ValidEventTypes list makes every notification take this path. Codes outside
            // the enum are logged by their numeric text, since GetDescription is used only for
            // defined values.
            if (!cd.ValidEventTypes.Contains(notifyCode))
            {
                cd.LoggingOracle.LogUnmonitoredEvent(cd.Device, Enum.IsDefined(typeof(EVAPI_ParamType), notifyCode) ? notifyCode.GetDescription() : notifyCode.ToString());
                return 0;
            }

            // A null payload or an unknown channel leaves deviceInfo null, and the event is then
            // logged against the recorder alone.
            DeviceInfo deviceInfo = (payload != null && cd.ChannelToCameraMap.ContainsKey(payload.camera)) ? cd.ChannelToCameraMap[payload.camera] : null;

            cd.LoggingOracle.LogEvent(deviceInfo, cd.Device, notifyCode.GetDescription(), "", GetEventType(notifyCode, port), DateTimeOffset.Now);

            // Only a NotifyStatus for a known camera re-reads that channel, so a camera's state
            // can change after login without other event types affecting it.
            if (deviceInfo != null && notifyCode == EVAPI_ParamType.NotifyStatus)
            {
                bool isConnected = (ExacqSDKManager.Exacq_IsChannelConnected(cd.DVRHandle, Convert.ToUInt32(deviceInfo.Id)) != 0);
                m_hostInterface.UpdateDeviceState(deviceInfo.DeviceId, isConnected ? DeviceState.Online : DeviceState.Offline, isConnected ? TS.Translate("Is connected") : TS.Translate("Is not connected"));
            }

            return 0;
        }
        #endregion

        #region Support Functions

        /// <summary>
        /// Maps a notification code to a host transition. For Motion and the trigger and sensor
        /// codes, port 1 selects the ending state and any other port the starting one: Motion on
        /// port 1 gives MotionEnded, and on port 2 gives MotionDetected.
        /// </summary>
        private static Transitions GetEventType(EVAPI_ParamType eventEnum, int Port)
        {
            switch (eventEnum)
            {
                case EVAPI_ParamType.Analytics:
                    return Transitions.AccessDurationExceeded;

                case EVAPI_ParamType.Login:
                case EVAPI_ParamType.Status:
                case EVAPI_ParamType.StoredVideo:
                case EVAPI_ParamType.Temperature:
                case EVAPI_ParamType.StorageAlarm:
                case EVAPI_ParamType.SysMgmt:
                case EVAPI_ParamType.ArchiveAlarm:
                case EVAPI_ParamType.ArchiveChange:
                case EVAPI_ParamType.ArchiveTaskAlarm:
                case EVAPI_ParamType.StoredAudio:
                case EVAPI_ParamType.StoredSerial:
                case EVAPI_ParamType.SpaceLimitReached:
                case EVAPI_ParamType.StorageAge:
                case EVAPI_ParamType.LoginEx:
                case EVAPI_ParamType.ArchiveSearchAuthentication:
                case EVAPI_ParamType.StoragePrep:
                    return Transitions.RecorderError;

                case EVAPI_ParamType.Connected:
                case EVAPI_ParamType.ConnectedEx:
                    return Transitions.Connected;

                case EVAPI_ParamType.DeviceFail:
                case EVAPI_ParamType.DeviceButton:
                case EVAPI_ParamType.DeviceFanFail:
                case EVAPI_ParamType.DevicePowerSupplyAlarm:
                case EVAPI_ParamType.ModuleInfo:
                case EVAPI_ParamType.NotifyStatus:
                    return Transitions.SelfTestFail;

                case EVAPI_ParamType.LiveAudio:
                    return Transitions.RecorderStartLiveAudio;

                case EVAPI_ParamType.Motion:
                    if (Port == 1)
                        return Transitions.MotionEnded;
                    else
                        return Transitions.MotionDetected;

                case EVAPI_ParamType.SoftTrigger:
                case EVAPI_ParamType.InputTrigger:
                case EVAPI_ParamType.SensorAlarm:
                case EVAPI_ParamType.SensorChange:
                case EVAPI_ParamType.OutputTrigger:
                    if (Port == 1)
                        return Transitions.Restore;
                    else
                        return Transitions.Alarm;

                case EVAPI_ParamType.LiveVideo:
                case EVAPI_ParamType.LiveSerial:
                case EVAPI_ParamType.VideoPush:
                    return Transitions.RecorderStartLiveVideo;

                case EVAPI_ParamType.VideoLoss:
                    return Transitions.VideoLost;

                case EVAPI_ParamType.Invalid:
                case EVAPI_ParamType.Discover:
                case EVAPI_ParamType.Config:
                case EVAPI_ParamType.Display:
                case EVAPI_ParamType.SearchComplete:
                case EVAPI_ParamType.License:
                case EVAPI_ParamType.LicensePacket:
                case EVAPI_ParamType.CoreThrottling:
                case EVAPI_ParamType.UpdateStatus:
                case EVAPI_ParamType.SoftTriggerSearch:
                case EVAPI_ParamType.InputTriggerSearch:
                case EVAPI_ParamType.SearchResponse:
                case EVAPI_ParamType.SerialKeyword:
                case EVAPI_ParamType.ContentAgeAlarm:
                case EVAPI_ParamType.SoftTriggerCreated:
                case EVAPI_ParamType.AuditData:
                case EVAPI_ParamType.TimeTrigger:
                case EVAPI_ParamType.TimeTriggerCreated:
                case EVAPI_ParamType.TimeTriggerUpdated:
                case EVAPI_ParamType.TimeTriggerDeleted:
                case EVAPI_ParamType.SettingsExport:
                case EVAPI_ParamType.EventLink:
                case EVAPI_ParamType.EventLinkUpdate:
                case EVAPI_ParamType.BinaryStored:
                case EVAPI_ParamType.BinaryDeleted:
                case EVAPI_ParamType.ServerUnresponsive:
                case EVAPI_ParamType.ServerLogData:
                case EVAPI_ParamType.LdapUsers:
                case EVAPI_ParamType.UsersStatus:
                case EVAPI_ParamType.ServerRunningSince:
                case EVAPI_ParamType.ServerHwInfo:
                case EVAPI_ParamType.TimezonesInfo:
                case EVAPI_ParamType.ServerTime:
                case EVAPI_ParamType.AutoConnection:
                case EVAPI_ParamType.IpCamerasDetected:
                case EVAPI_ParamType.EventMonitoringProfile:
                case EVAPI_ParamType.LdapQueryResult:
                case EVAPI_ParamType.LdapSpnStatus:
                case EVAPI_ParamType.AccessControlDeviceStatus:
                case EVAPI_ParamType.AccessControlSensorStatus:
                case EVAPI_ParamType.AccessControlOperatorStatus:
                case EVAPI_ParamType.PoePortStatus:
                case EVAPI_ParamType.CaseUpdate:
                case EVAPI_ParamType.SerialPortStatus:
                case EVAPI_ParamType.IpCameraScanAdapters:
                case EVAPI_ParamType.SecondReviewerAuthentication:
                case EVAPI_ParamType.ExportProfileStatus:
                case EVAPI_ParamType.ExportDriveStatus:
                case EVAPI_ParamType.ExportPartitionStatus:
                case EVAPI_ParamType.ExportViewerAppStatus:
                case EVAPI_ParamType.DriveSelfScanStatus:
                case EVAPI_ParamType.DriveAttribute:
                case EVAPI_ParamType.DriveStorageSpace:
                case EVAPI_ParamType.FallbackLicense:
                case EVAPI_ParamType.EventSourceSearch:
                case EVAPI_ParamType.UserAccountStatus:
                // Any code not listed above, including undefined numeric values, also falls back
                // to GenericState.
                default:
                    return Transitions.GenericState;
            }
        }

        /// <summary>
        /// Adds the seconds to an epoch built without a DateTimeKind, so the result's Kind is
        /// Unspecified rather than Utc. For example, 86400 gives exactly one day after the epoch.
        /// </summary>
        public static DateTime FromUnixEpochTime(double unixTimeSeconds)
        {
            // Unix epoch time is defined as the number of seconds that have elapsed since 00:00:00 UTC on January 1, 1970.
            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0);
            return epoch.AddSeconds(unixTimeSeconds);
        }
        #endregion

        /// <summary>
        /// Per-recorder state shared by the login, polling, callback and stop paths. Id, Device and
        /// LoggingOracle, set in CreateExacqConnectionDetails, are not declared here and come from
        /// ConnectionDetails.
        /// </summary>
        public class ExacqConnectionDetails : ConnectionDetails
        {
            #region Variables

            private ExacqRecorderData _LoginDetails;
            private IntPtr _DVRHandle;
            private NamedTimer _HeartbeatTimer;
            private int _ServerTimeZoneMinutes;
            private EVAPI_CallbackDelegate _CallbackDelegate;
            /// <summary>
            /// Starts empty and is replaced in CreateExacqConnectionDetails with the list parsed
            /// from MonitoredEvents.
            /// </summary>
            private List<EVAPI_ParamType> _ValidEventTypes = new List<EVAPI_ParamType>();

            #endregion

            #region Properties

            public ExacqRecorderData LoginDetails { get => _LoginDetails; set => _LoginDetails = value; }
            /// <summary>
            /// Set by InitDevice on each login and passed to every SDK call for this recorder.
            /// </summary>
            public IntPtr DVRHandle { get => _DVRHandle; set => _DVRHandle = value; }

            public List<EVAPI_ParamType> ValidEventTypes { get => _ValidEventTypes; set => _ValidEventTypes = value; }
            public NamedTimer HeartbeatTimer { get => _HeartbeatTimer; set => _HeartbeatTimer = value; }
            /// <summary>
            /// Holds -1 when the recorder's time zone could not be read.
            /// </summary>
            public int ServerTimeZoneMinutes { get => _ServerTimeZoneMinutes; set => _ServerTimeZoneMinutes = value; }
            public EVAPI_CallbackDelegate CallbackDelegate { get => _CallbackDelegate; set => _CallbackDelegate = value; }

            /// <summary>The recorder's cameras by channel, rebuilt at each login.</summary>
            public Dictionary<uint, DeviceInfo> ChannelToCameraMap { get; } = new Dictionary<uint, DeviceInfo>();

            #endregion
        }
    }

}
