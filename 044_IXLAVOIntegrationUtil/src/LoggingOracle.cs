/*
 * Turns plug-in lifecycle, connection, alarm, event, video, sync and credential happenings into
 * formatted text and sends it to up to three places: the named log through Log.WriteNamed and
 * Log.WriteExceptionNamed, the host's review stream through IHostInterface.WriteReview, and the
 * host's device-state record through IHostInterface.UpdateDeviceState. Most public Log* methods
 * build a message and end in one or more of WriteToLog, WriteExceptionToLog, WriteReview and
 * UpdateDeviceState, found near the end of the class. WriteToLog, WriteExceptionToLog and
 * WriteReview(EventData) apply the shared "[name] " prefix. Only the log writes are filtered by
 * the verbosity chosen at construction; review entries and device-state updates are forwarded
 * without that check. Review and device-state calls go through the host interface, so the
 * one-argument constructor fits only callers that write plain log lines. Several one-line members
 * expose the same behaviour under the names other plug-ins call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Logging;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integration.Util
{
    /// <summary>
    /// One instance carries a single integration's name, prefix, verbosity threshold and host
    /// connection; after construction every method only reads these fields.
    /// </summary>
    public class LoggingOracle
    {
        #region Declarations

        /// <summary>
        /// Target of every review entry and device-state update; it stays null when the
        /// one-argument constructor is used, so WriteReview, UpdateDeviceState and each method that
        /// reaches them need one of the longer constructors.
        /// </summary>
        private readonly IXLAVO.Integriti.Integration.Interface.IHostInterface _hostInterface;
        /// <summary>
        /// Used in three ways: as the source name handed to the log, inside the bracketed prefix on
        /// every log and review message, and written directly into the plug-in initialisation error
        /// text.
        /// </summary>
        private readonly string _integrationName;
        /// <summary>
        /// Computed once in the base constructor and added in front of each log and review message
        /// by PrependPrefixToMessage.
        /// </summary>
        private readonly string _logPrefix;
        /// <summary>
        /// Threshold for log output: a message is written only when its level's underlying number
        /// is not greater than this one. The first two constructors leave it at Verbose; only the
        /// three-argument constructor replaces it.
        /// </summary>
        private readonly LogLevel _logVerbosity = LogLevel.Verbose;

        #endregion Declarations

        #region Constructors

        /// <summary>
        /// Base of the constructor chain, so the prefix is set before either longer constructor
        /// assigns its own field.
        /// </summary>
        public LoggingOracle(string integrationName)
        {
            _integrationName = integrationName;

            // For example a name of "Gate" gives the prefix "[Gate] ", while a null, empty or
            // all-whitespace name gives no prefix and messages are written as passed.
            _logPrefix = !string.IsNullOrWhiteSpace(_integrationName) ? "[" + _integrationName + "] " : "";
        }

        /// <summary>
        /// Adds the host interface needed for review entries and device-state updates; verbosity
        /// stays at its Verbose default.
        /// </summary>
        public LoggingOracle(string integrationName,
                             IXLAVO.Integriti.Integration.Interface.IHostInterface hostInterface)
            : this(integrationName)
        {
            _hostInterface = hostInterface;
        }

        public LoggingOracle(string integrationName,
                             IXLAVO.Integriti.Integration.Interface.IHostInterface hostInterface,
                             LogVerbosity logVerbosity)
            : this(integrationName, hostInterface)
        {
            // Numeric cast: each LogVerbosity value becomes the LogLevel with the same underlying
            // number, which WriteToLog and WriteExceptionToLog then compare against.
            _logVerbosity = (LogLevel) logVerbosity;
        }

        #endregion Constructors

        #region Verbose Logging

        #region Plugin Lifecyle

        /// <summary>
        /// Lifecycle markers go to the log at Info only; they create no review entry and leave
        /// device state untouched.
        /// </summary>
        public void LogPluginInitialising(string pluginName)
        {
            WriteToLog(LogLevel.Info, "AJPluginInitialising PLUGINNAME=" + pluginName);
        }

        public void LogPluginShuttingDown(string pluginName)
        {
            WriteToLog(LogLevel.Info, "AJPluginShuttingDown PLUGINNAME=" + pluginName);
        }

        /// <summary>
        /// Written at Error level, and the integration name is embedded in the text as well as in
        /// the prefix, so it appears twice in the written line when the name is not blank.
        /// </summary>
        public void LogErrorInitialisingPlugin(string error)
        {
            WriteToLog(LogLevel.Error, "Error initialising plugin: " + _integrationName + " with error: " + error);
        }

        #endregion Plugin Lifecyle

        #region Sdk Manager

        /// <summary>
        /// Both overloads write the same marker word; the second puts the device name ahead of the
        /// address.
        /// </summary>
        public void LogSdkManagerRemovingConnection(string ipAddress)
        {
            WriteToLog(LogLevel.Info, "AJRemoveDevice IPADDRESS=" + ipAddress);
        }

        public void LogSdkManagerRemovingConnection(string ipAddress, string deviceName)
        {
            WriteToLog(LogLevel.Info, "AJRemoveDevice NAME=" + deviceName + " IPADDRESS=" + ipAddress);
        }

        /// <summary>
        /// Reads device.Name directly, so a null device throws here, as it does in the other
        /// connection methods below that take a device without a null-conditional.
        /// </summary>
        public void LogSdkManagerConnecting(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                            string ipAddress,
                                            string username)
        {
            WriteToLog(LogLevel.Info, "AJConnectDevice NAME=" + device.Name + " IPADDRESS=" + ipAddress +
                                      " USERNAME=" + username);
        }

        public void LogSdkManagerConnected(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                           string ipAddress)
        {
            WriteToLog(LogLevel.Info, "AJConnectedDevice NAME=" + device.Name + " IPADDRESS=" + ipAddress);
        }

        /// <summary>
        /// Info-level log only; nothing here asks the host to reconnect or changes device state.
        /// </summary>
        public void LogSdkManagerAttributesChanged(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, "AJConnectionAttributesChanged NAME=" + device.Name + " - new connection |"
                                      + " needs reconnecting?");
        }

        public void LogSdkManagerExistingOnlineConnection(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device
        )
        {
            WriteToLog(LogLevel.Info, "AKExistingOnlineConnection NAME=" + device.Name + " - no need to connect");
        }

        public void LogSdkManagerExistingOfflineConnection(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device
        )
        {
            WriteToLog(LogLevel.Info, "AJExistingOfflineConnection NAME=" + device.Name +
                                      " - need to attempt reconnection");
        }

        #endregion Sdk Manager

        #region Persisted Connection

        /// <summary>
        /// Persisted-connection state methods work in the same order: a Debug log line, a Verbose
        /// review entry carrying a transition, then a device-state update to the host. Starting
        /// uses the Initialized transition and reports the device as Connecting with the summary
        /// "Initialising".
        /// </summary>
        public void LogPersistedConnectionStarting(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Debug, string.Format("{0} persisted connection begin initiated.", device.Name));
            WriteReview(String.Format("{0} persisted connection begin initiated.", device.Name),
                        device, null, IXLAVO.Integriti.Integration.Interface.Transitions.Initialized,
                        IXLAVO.Integriti.Integration.Interface.Levels.Verbose, DateTimeOffset.Now);

            UpdateDeviceState(device.ID, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState.Connecting,
                              string.Format("Initialising"));
        }

        /// <summary>
        /// Supplies the default summary "Connected" for the overload below.
        /// </summary>
        public void LogPersistedConnectionStarted(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            LogPersistedConnectionStarted(device, string.Format("Connected"));
        }

        /// <summary>
        /// Shares the Initialized transition with the starting method, but moves the device to
        /// Connected with whatever status text the caller passes.
        /// </summary>
        public void LogPersistedConnectionStarted(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
            string statusText)
        {
            WriteToLog(LogLevel.Debug, String.Format("{0} persisted connection begin succesful.", device.Name));
            WriteReview(String.Format("{0} persisted connection begin succesful.", device.Name),
                        device, null, IXLAVO.Integriti.Integration.Interface.Transitions.Initialized,
                        IXLAVO.Integriti.Integration.Interface.Levels.Verbose, DateTimeOffset.Now);

            UpdateDeviceState(
                device.ID,
                IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState.Connected,
                statusText
            );
        }

        // The names the QR code credential plug-in starts and stops its device's logging by.
        public void UpdateDeviceStatusString(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device) => LogPersistedConnectionStarted(device);
        /// <summary>
        /// Reports a stop through LogPersistedConnectionStopped, which leaves the device in the
        /// Connecting state with the summary "Shutdown".
        /// </summary>
        public void RemoveLoggingInterface(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device) => LogPersistedConnectionStopped(device);

        // The names the recorder plug-in's (067) viewer logs by: a debug line with its format
        // arguments, and an information line.
        public void Debug(string format, params object[] args) => WriteToLog(LogLevel.Debug, args.Length == 0 ? format : string.Format(format, args));
        /// <summary>
        /// Written at Info without any formatting, so braces in the message stay as they are.
        /// </summary>
        public void Info(string message) => WriteToLog(LogLevel.Info, message);

        // The names the Azure AD plug-in logs and reports device states by.
        public void LogMessage(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.LoggingLevel level, string message) => WriteToLog((LogLevel)level, message);
        /// <summary>
        /// The exception goes to the log at Warning, subject to the verbosity check; nothing
        /// reaches the review stream or device state.
        /// </summary>
        public void LogWarning(string message, Exception ex) => WriteExceptionToLog(LogLevel.Warning, message, ex);
        /// <summary>
        /// Records a restore each time: a Debug line, a Reconnected review entry and the Connected
        /// state with summary "Connected", regardless of what state the device actually has.
        /// </summary>
        public void DeviceStateChanged(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device) => LogPersistedConnectionRestored(device);
        /// <summary>
        /// Passes the state and reason straight to the host without writing a log line or review
        /// entry.
        /// </summary>
        public void ReasonForDeviceError(Guid deviceId, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState state, string reason) => UpdateDeviceState(deviceId, state, reason);

        /// <summary>
        /// The exception is logged at Warning through the two-argument WriteExceptionToLog. The
        /// review carries the Uninitialized transition with the exception message in its text, and
        /// the device is reported as Connecting with ex.Message as summary, so ex must not be null.
        /// </summary>
        public void LogPersistedConnectionFailedToBegin(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
            Exception ex)
        {
            WriteExceptionToLog(
                String.Format("{0} persisted connection begin failed.", device.Name),
                ex
            );
            WriteReview(String.Format("{0} persisted connection begin failed, exception is {1}", device.Name, ex.Message),
                        device, null, IXLAVO.Integriti.Integration.Interface.Transitions.Uninitialized,
                        IXLAVO.Integriti.Integration.Interface.Levels.Verbose, DateTimeOffset.Now);

            UpdateDeviceState(device.ID, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState.Connecting, ex.Message);
        }

        /// <summary>
        /// Shut-down records the UninitializedFromInitialized transition and leaves the device
        /// reported as Connecting with summary "Shutdown".
        /// </summary>
        public void LogPersistedConnectionStopped(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Debug, String.Format("{0} persisted connection shut down.", device.Name));
            WriteReview(String.Format("{0} persisted connection shut down.", device.Name),
                        device, null, IXLAVO.Integriti.Integration.Interface.Transitions.UninitializedFromInitialized,
                        IXLAVO.Integriti.Integration.Interface.Levels.Verbose, DateTimeOffset.Now);

            UpdateDeviceState(device.ID, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState.Connecting,
                              string.Format("Shutdown"));
        }

        /// <summary>
        /// Unlike the begin-failure method, this calls no UpdateDeviceState, so the device keeps
        /// whatever state was last pushed to the host.
        /// </summary>
        public void LogPersistedConnectionFailedToStop(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
            Exception ex)
        {
            WriteExceptionToLog(
                String.Format("{0} persisted connection shut down failed.", device.Name),
                ex
            );
            WriteReview(String.Format("{0} persisted connection shut down failed, exception is {1}",
                                      device.Name, ex.Message),
                        device, null, IXLAVO.Integriti.Integration.Interface.Transitions.Uninitialized,
                        IXLAVO.Integriti.Integration.Interface.Levels.Verbose, DateTimeOffset.Now);
        }

        /// <summary>
        /// This group of subscription and monitoring markers writes only to the log at Verbose, the
        /// default threshold, and creates no review entry or state change.
        /// </summary>
        public void LogPersistedConnectionConnected(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Verbose, "Persisted connection established for " + device.Name);
        }

        public void LogPersistedConnectionSubscribedAlarms(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device
        )
        {
            WriteToLog(LogLevel.Verbose, "Persisted connection subscribed to alarms for " + device.Name);
        }

        public void LogPersistedConnectionSubscribedEvents(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device
        )
        {
            WriteToLog(LogLevel.Verbose, "Persisted connection subscribed to events for " + device.Name);
        }

        public void LogPersistedConnectionUnsubscribedAlarms(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device
        )
        {
            WriteToLog(LogLevel.Verbose, "Persisted connection unsubscribed from alarms for " + device.Name);
        }

        public void LogPersistedConnectionUnsubscribedEvents(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device
        )
        {
            WriteToLog(LogLevel.Verbose, "Persisted connection unsubscribed from events for " + device.Name);
        }

        public void LogPersistedConnectionStartedStatusMonitoring(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device
        )
        {
            WriteToLog(LogLevel.Verbose, "Persisted connection stated status monitoring for " + device.Name);
        }

        public void LogPersistedConnectionStartedMonitoringThread(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device
        )
        {
            WriteToLog(LogLevel.Verbose, "Persisted connection started monitoring thread for " + device.Name);
        }

        public void LogPersistedConnectionStoppedMonitoringThread(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device
        )
        {
            WriteToLog(LogLevel.Verbose, "Persisted connection stopped monitoring thread for " + device.Name);
        }

        /// <summary>
        /// Lost uses the AttemptReconnect transition and reports Connecting with summary "Lost";
        /// LogPersistedConnectionRestored below moves the device back to Connected.
        /// </summary>
        public void LogPersistedConnectionLost(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Debug, string.Format("{0} persisted connection lost.", device.Name));
            WriteReview(string.Format("{0} persisted connection lost.", device.Name),
                        device, null, IXLAVO.Integriti.Integration.Interface.Transitions.AttemptReconnect,
                        IXLAVO.Integriti.Integration.Interface.Levels.Verbose, DateTimeOffset.Now);

            UpdateDeviceState(device.ID, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState.Connecting,
                              string.Format("Lost"));
        }

        /// <summary>
        /// Restored uses the Reconnected transition and reports Connected with summary "Connected";
        /// the DeviceStateChanged alias also lands here.
        /// </summary>
        public void LogPersistedConnectionRestored(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Debug, string.Format("{0} persisted connection restored.", device.Name));
            WriteReview(string.Format("{0} persisted connection restored.", device.Name),
                        device, null, IXLAVO.Integriti.Integration.Interface.Transitions.Reconnected,
                        IXLAVO.Integriti.Integration.Interface.Levels.Verbose, DateTimeOffset.Now);

            UpdateDeviceState(
                device.ID,
                IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState.Connected,
                string.Format("Connected")
            );
        }


        /// <summary>
        /// There is no device to attach, so the review entry is built with null device and parent,
        /// and no device state is updated.
        /// </summary>
        public void LogConnectionDetailsNotFoundForThread()
        {
            WriteToLog(LogLevel.Debug, string.Format("Connection details not found for the monitor thread."));
            WriteReview(string.Format("Connection details not found for the monitor thread."),
                        null, null, IXLAVO.Integriti.Integration.Interface.Transitions.Reconnected,
                        IXLAVO.Integriti.Integration.Interface.Levels.Verbose, DateTimeOffset.Now);
        }

        /// <summary>
        /// Format positions are swapped: {1} is the device name and {0} the endpoint, so endpoint
        /// "E1" on device "Gate" gives "Gate persisted connection accepted connection from 'E1'".
        /// The review uses Levels.Debug, and the device is set Connected with the endpoint quoted
        /// in the summary.
        /// </summary>
        public void LogPersistedConnectionAcceptedConnection(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
            string endpoint
        )
        {
            WriteToLog(LogLevel.Verbose,
                       string.Format("{1} persisted connection accepted connection from '{0}'", endpoint, device.Name));
            WriteReview(String.Format("{1} persisted connection accepted connection from '{0}'", endpoint, device.Name),
                        device, null, IXLAVO.Integriti.Integration.Interface.Transitions.Initialized,
                        IXLAVO.Integriti.Integration.Interface.Levels.Debug, DateTimeOffset.Now);

            UpdateDeviceState(device.ID, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState.Connected,
                              String.Format("Accepted connection from '{0}'", endpoint));
        }

        #endregion Persisted Connection

        #region Events and Alarms

        /// <summary>
        /// Convenience overload that passes no snapshot.
        /// </summary>
        public void LogAlarm(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                             IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo parentDevice,
                             string alarmType, string alarmDetails,
                             IXLAVO.Integriti.Integration.Interface.Transitions transition, DateTimeOffset dateTimeGenerated)
        {
            LogAlarm(device, parentDevice, alarmType, alarmDetails, transition, dateTimeGenerated, null);
        }

        /// <summary>
        /// The displayed name falls back from device to parentDevice, so either may be null; with
        /// both null the name is blank. The " - " separator is added only when the details hold
        /// non-whitespace text: alarmType "Motion", device null, parent "NVR1" and details "zone 2"
        /// give "Alarm Motion for NVR1 - zone 2", while blank details end the text at "NVR1".
        /// </summary>
        public void LogAlarm(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                             IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo parentDevice, string alarmType,
                             string alarmDetails,
                             IXLAVO.Integriti.Integration.Interface.Transitions transition, DateTimeOffset dateTimeGenerated,
                             IXLAVO.Integriti.Integration.Interface.EventSnapshot snapshot)
        {
            WriteToLog(LogLevel.Debug, string.Format("Alarm {0} for {1}{2}{3}", alarmType,
                                                     device?.Name ?? parentDevice?.Name,
                                                     !string.IsNullOrWhiteSpace(alarmDetails) ? " - " : string.Empty
                                                     , alarmDetails
            )
                );
            // The review takes the caller's generation time and transition, not the current time,
            // and attaches both device and parent plus the optional snapshot.
            WriteReview(string.Format("Alarm {0} for {1}{2}{3}", alarmType, device?.Name ?? parentDevice?.Name,
                                      !string.IsNullOrWhiteSpace(alarmDetails) ? " - " : string.Empty, alarmDetails),
                        device, parentDevice, transition, IXLAVO.Integriti.Integration.Interface.Levels.Debug,
                        dateTimeGenerated, snapshot);
        }

        /// <summary>
        /// Convenience overload that passes no snapshot.
        /// </summary>
        public void LogEvent(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                             IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo parentDevice,
                             string eventType,
                             string eventDetails,
                             IXLAVO.Integriti.Integration.Interface.Transitions transition, DateTimeOffset dateTimeGenerated)
        {
            LogEvent(device, parentDevice, eventType, eventDetails, transition, dateTimeGenerated, null);
        }

        /// <summary>
        /// Mirrors LogAlarm with the word "Event": the same name fallback and separator rule, and
        /// the caller's transition, generation time and snapshot go to the review.
        /// </summary>
        public void LogEvent(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                             IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo parentDevice,
                             string eventType,
                             string eventDetails,
                             IXLAVO.Integriti.Integration.Interface.Transitions transition, DateTimeOffset dateTimeGenerated,
                             IXLAVO.Integriti.Integration.Interface.EventSnapshot snapshot)
        {
            WriteToLog(LogLevel.Debug, string.Format("Event {0} for {1}{2}{3}", eventType,
                                                     device?.Name ?? parentDevice?.Name,
                                                     !string.IsNullOrWhiteSpace(eventDetails) ? " - " : string.Empty
                                                     , eventDetails
                )
                );
            WriteReview(string.Format("Event {0} for {1}{2}{3}", eventType, device?.Name ?? parentDevice?.Name,
                                      !string.IsNullOrWhiteSpace(eventDetails) ? " - " : string.Empty, eventDetails),
                        device, parentDevice, transition, IXLAVO.Integriti.Integration.Interface.Levels.Debug,
                        dateTimeGenerated, snapshot);
        }


        /// <summary>
        /// The unmonitored and unsupported methods below only write a log line; the device may be
        /// null, in which case the name part is empty.
        /// </summary>
        public void LogUnmonitoredAlarm(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, string alarmType)
        {
            WriteToLog(LogLevel.Debug, "Alarm " + alarmType + " received on " + device?.Name + ", but no logging required.");
        }

        public void LogUnmonitoredEvent(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, string eventType)
        {
            WriteToLog(LogLevel.Debug, "Event " + eventType + " received on " + device?.Name + ", but no logging required.");
        }

        /// <summary>
        /// Names the camera channel by its identifier in quotes and the owning device after it;
        /// parentDevice may be null.
        /// </summary>
        public void LogAlarmUnmonitoredDevice(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo parentDevice,
            string cameraIdentifier,
            string alarmType
        )
        {
            WriteToLog(
                LogLevel.Debug,
                "Alarm " + alarmType + " received on Camera Channel '" + cameraIdentifier + "' on " + parentDevice?.Name +
                ", but no logging required."
            );
        }

        public void LogEventUnmonitoredDevice(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo parentDevice,
            string cameraIdentifier,
            string eventType
        )
        {
            WriteToLog(
                LogLevel.Verbose,
                "Alarm " + eventType + " received on Camera Channel '" + cameraIdentifier + "' on " + parentDevice?.Name +
                ", but no logging required.");
        }

        public void LogUnsupportedAlarm(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, string alarmType)
        {
            WriteToLog(LogLevel.Debug, "Alarm " + alarmType + " received on " + device?.Name +
                                       ", but no logging required.");
        }

        public void LogUnsupportedAlarm(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                        string alarmDetails,
                                        string ipAddress)
        {
            WriteToLog(LogLevel.Debug, "Alarm " + ipAddress +
                                       "' received on " + device?.Name +
                                       ", but no logging required - " + alarmDetails);
        }

        public void LogUnsupportedEvent(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, string eventType)
        {
            WriteToLog(LogLevel.Debug, "Event " + eventType + " received on " + device?.Name +
                                       ", but no logging required.");
        }

        public void LogUnsupportedEvent(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                        string eventDetails,
                                        string ipAddress)
        {
            WriteToLog(LogLevel.Debug, "Event from '" + ipAddress +
                                       "' received on " + device?.Name +
                                       ", but no logging required - " + eventDetails);
        }

        /// <summary>
        /// Logged at Warning through the two-argument WriteExceptionToLog; the text ends in "Ex="
        /// while the exception object is passed to the log writer separately.
        /// </summary>
        public void LogErrorProcessingAlarm(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, string alarmType,
                                            Exception ex)
        {
            WriteExceptionToLog(
                "Error processing alarm " + alarmType + " received from " + device?.Name +
                ", ignored. Ex=",
                ex
            );
        }

        public void LogErrorProcessingEvent(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, string eventType,
                                            Exception ex)
        {
            WriteExceptionToLog(
                "Error processing event " + eventType + " received from " + device?.Name +
                ", ignored. Ex=",
                ex
            );
        }

        #endregion Events and Alarms

        #region Device Refresh

        /// <summary>
        /// One text goes to both log and review; the review transition is derived from the new
        /// state and the device type by MakeTransitionsFromDeviceState, and the state and summary
        /// are then pushed to the host. device must be non-null because its Name, Type and ID are
        /// read.
        /// </summary>
        public void LogDeviceStateChanged(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                          IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo parentDevice,
                                          IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState state, string summary)
        {
            WriteToLog(LogLevel.Debug, string.Format("{0} state changed to {1}: {2}", device.Name, state, summary));
            WriteReview(string.Format("{0} state changed to {1}: {2}", device.Name, state, summary),
                        device, parentDevice, MakeTransitionsFromDeviceState(state, device.Type),
                        IXLAVO.Integriti.Integration.Interface.Levels.Debug, DateTimeOffset.Now);

            UpdateDeviceState(device.ID, state, summary);
        }

        /// <summary>
        /// Logged and reviewed but no device state is updated; the review is attached to
        /// credentialPool, with parentInfo as its parent. The user part is blank when the
        /// credential has no user.
        /// </summary>
        public void LogCardStateChanged(Card credential,
                                         IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo credentialPool,
                                         IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo parentInfo,
                                         IXLAVO.Integriti.DbObjects.CredentialState credentialState, string summary)
        {
            // A non-blank summary becomes " - summary"; because the format also puts a space
            // before it, the text reads "... {state}  - summary" with two spaces, and a blank
            // summary leaves a trailing space.
            var summaryStr = string.IsNullOrWhiteSpace(summary) ? string.Empty : " - " + summary;
            WriteToLog(LogLevel.Debug,
                       string.Format("Credential changed '{0}' for user {1} {2} {3}", 
                                     credential.Name, credential.User?.ID, credentialState,summaryStr ));
            WriteReview(
                string.Format("Credential changed '{0}' for user {1} {2} {3}", credential.Name, credential.User?.ID, credentialState,
                              summaryStr),
                credentialPool, parentInfo, IXLAVO.Integriti.Integration.Interface.Transitions.CredentialState,
                IXLAVO.Integriti.Integration.Interface.Levels.Debug, DateTimeOffset.Now);
        }

        /// <summary>
        /// Two-level mapping: Connected and Connecting/Unknown choose by device type, Offline,
        /// Online and Error map whatever the type, and any other state or any unlisted type gives
        /// DeviceDiscovered. For example Connected with Door gives DoorConnected, and Offline with
        /// Camera gives DeviceOffline.
        /// </summary>
        private IXLAVO.Integriti.Integration.Interface.Transitions MakeTransitionsFromDeviceState(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState state,
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType deviceType)
        {
            switch (state)
            {
                case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState.Connected:
                    switch (deviceType)
                    {
                        case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.Alarm:
                            return IXLAVO.Integriti.Integration.Interface.Transitions.AlarmConnected;
                        case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.Controller:
                            return IXLAVO.Integriti.Integration.Interface.Transitions.ControllerConnected;
                        case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.VideoServer:
                            return IXLAVO.Integriti.Integration.Interface.Transitions.CctvDeviceRefresh;
                        case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.Camera:
                            return IXLAVO.Integriti.Integration.Interface.Transitions.CameraConnected;
                        case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.Door:
                            return IXLAVO.Integriti.Integration.Interface.Transitions.DoorConnected;
                        case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.Video:
                            return IXLAVO.Integriti.Integration.Interface.Transitions.VideoConnected;
                        default:
                            return IXLAVO.Integriti.Integration.Interface.Transitions.DeviceDiscovered;
                    }
                // Connecting and Unknown share one branch and therefore the same per-type result.
                case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState.Connecting:
                case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState.Unknown:
                    switch (deviceType)
                    {
                        case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.Alarm:
                            return IXLAVO.Integriti.Integration.Interface.Transitions.AlarmDisconnected;
                        case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.Controller:
                            return IXLAVO.Integriti.Integration.Interface.Transitions.ControllerDisconnected ;
                        case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.VideoServer:
                            return IXLAVO.Integriti.Integration.Interface.Transitions.CctvDeviceRefresh;
                        case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.Camera:
                            return IXLAVO.Integriti.Integration.Interface.Transitions.CameraConnected;
                        case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.Door:
                            return IXLAVO.Integriti.Integration.Interface.Transitions.DoorConnected;
                        case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.Video:
                            return IXLAVO.Integriti.Integration.Interface.Transitions.VideoDisconnected;
                        default:
                            return IXLAVO.Integriti.Integration.Interface.Transitions.DeviceDiscovered;
                    }
                // From here on the device type is ignored.
                case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState.Offline:
                    return IXLAVO.Integriti.Integration.Interface.Transitions.DeviceOffline;
                case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState.Online:
                    return IXLAVO.Integriti.Integration.Interface.Transitions.DeviceOnline;
                case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState.Error:
                    return IXLAVO.Integriti.Integration.Interface.Transitions.DeviceError;
                default:
                    return IXLAVO.Integriti.Integration.Interface.Transitions.DeviceDiscovered;
            }
        }

        /// <summary>
        /// Convenience overload that passes no snapshot.
        /// </summary>
        public void LogLicensePlateRecognised(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo parentDevice,
            string plate,
            DateTimeOffset detectedDateTime)
        {
            LogLicensePlateRecognised(device, parentDevice, plate, detectedDateTime, null);
        }

        /// <summary>
        /// The log tail is "&lt;parent&gt;" only when the device has a parent: plate "ABC123" on
        /// "Cam1" under "NVR1" logs "License plate ABC123 recognised on Cam1 on &lt;NVR1&gt;", and
        /// without a parent the line ends in "on ". The review takes device.Parent as its parent
        /// and uses the detection time as its timestamp.
        /// </summary>
        public void LogLicensePlateRecognised(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo parentDevice,
            string plate,
            DateTimeOffset detectedDateTime,
            IXLAVO.Integriti.Integration.Interface.EventSnapshot snapshot)
        {
            WriteToLog(LogLevel.Debug, "License plate " + plate + " recognised on " + device?.Name + " on "
                                       + (device?.Parent == null
                                              ? string.Empty
                                              : "<" + device?.Parent?.Name + ">"));
            WriteReview(String.Format("License plate '{0}' recognised on '{1}'{2}", plate, device?.Name,
                                      device?.Parent == null
                                          ? string.Empty
                                          : String.Format(" on '{0}'", device?.Parent?.Name)),
                        device, device?.Parent,
                        IXLAVO.Integriti.Integration.Interface.Transitions.LicensePlateRecognised,
                        IXLAVO.Integriti.Integration.Interface.Levels.Debug, detectedDateTime, snapshot);
        }

        /// <summary>
        /// Takes camera, plate, detection time and snapshot from the details object; ExtraDetails
        /// follows on a new line in the log and after a space in the review text.
        /// </summary>
        public void LogLicensePlateRecognised(
            IXLAVO.Integriti.Integration.Interface.LicensePlateDetectedDetails details
        )
        {
            WriteToLog(LogLevel.Debug,
                       "License plate " + details.Plate +
                       " recognised on " + details.Camera?.Name + " on "
                       + (details.Camera?.Parent == null
                              ? string.Empty
                              : "<" + details.Camera?.Parent?.Name + ">") +
                       "\nDetails=" + details.ExtraDetails);
            WriteReview(String.Format("License plate '{0}' recognised on '{1}'{2} {3}",
                                      details.Plate, details.Camera?.Name,
                                      details.Camera?.Parent == null
                                          ? string.Empty
                                          : String.Format(" on '{0}'", details.Camera?.Parent?.Name),
                                      details.ExtraDetails),
                        details.Camera, details.Camera?.Parent,
                        IXLAVO.Integriti.Integration.Interface.Transitions.LicensePlateRecognised,
                        IXLAVO.Integriti.Integration.Interface.Levels.Debug, details.DetectedDateTime,
                        details.Snapshot);
        }

        #endregion Device Refresh

        #region Invoke Command

        /// <summary>
        /// Invoke-command methods write log lines only, at Info or Warning, with no review entry or
        /// state change.
        /// </summary>
        public void LogInvokeCommand(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, string command,
                                     string commandParameters)
        {
            WriteToLog(LogLevel.Info, string.Format("Command '{0}' requested on {1} with params {2}",
                                                    command, device.Name, commandParameters));
        }

        /// <summary>
        /// The Obsolete attribute has no error flag, so callers still compile with a warning; the
        /// line is written at Warning level.
        /// </summary>
        [Obsolete("Throw exception instead - This will get passed back to the software and handled there")]
        public void LogInvokeCommandNotSupported(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                                 long commandId)
        {
            WriteToLog(LogLevel.Warning, string.Format("AJInvokeCommandTargetNotSupported '{0}' {1}",
                                                       device.Name, commandId));
        }

        public void LogInvokeCommandExistingConnection(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device
        )
        {
            WriteToLog(LogLevel.Info, string.Format("{0} existing connection, don't need to connect", device.Name));
        }

        public void LogInvokeCommandExecuted(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, string.Format("{0} reserved sesssion idle - reused", device.Name));
        }

        public void LogInvokeCommandConnected(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, string.Format("{0} connected", device.Name));
        }

        public void LogInvokeCommandDisconnected(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, string.Format("{0} disconnected", device.Name));
        }

        [Obsolete("Throw exception instead - This will get passed back to the software and handled there")]
        public void LogInvokeCommandUnableToInvoke(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
            string command, string errorDetails)
        {
            WriteToLog(LogLevel.Warning, string.Format("AJUnableToInvokeCommand '{0}' on '{1}' Ex={2}", command,
                                                       device.Name, errorDetails));
        }

        #endregion Invoke Command

        #region Refresh Child Devices

        /// <summary>
        /// Child-device refresh markers are Info log lines only; device must be non-null.
        /// </summary>
        public void LogRefreshingChildDevices(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, string.Format("Refreshing Child Devices for {0}", device.Name));
        }

        public void LogRefreshChildDevicesConnected(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, string.Format("Connected to {0} to refresh child devices", device.Name));
        }

        public void LogRefreshChildDevicesUnableToConnect(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, string.Format("Unable to connect to {0} to refresh child devices", device.Name));
        }

        public void LogRefreshChildDevicesNumRetrieved(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, int numDevices)
        {
            WriteToLog(LogLevel.Info, string.Format("Retrieved {0} devices for {1}", numDevices, device.Name));
        }

        public void LogRefreshChildDevicesDisconnecting(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, string.Format("Disconnecting from {0} after getting child devices", device.Name));
        }

        /// <summary>
        /// Nothing is logged when both lists are empty. Otherwise one Info line gives three counts,
        /// and when old children are missing from the new list by Id, their Name-Id pairs are
        /// added. The Where queries are deferred, so each Count() and the Select re-run the nested
        /// Any scans over both lists.
        /// </summary>
        public void LogRefreshChildDevicesChanges(Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                                  List<Integriti.Integration.Interface.InterfaceTypes.DeviceInfo> oldChildren,
                                                  List<Integriti.Integration.Interface.InterfaceTypes.DeviceInfo> newChildren)
        {
            if (oldChildren.Count == 0 && newChildren.Count == 0)
                return;

            var newlyAdded = newChildren.Where(child => oldChildren.Any(oldChild => child.Id == oldChild.Id));
            var existing = newChildren.Where(child => oldChildren.Any(oldChild => child.Id == oldChild.Id) == false);
            var removedDevices = oldChildren.Where(child => newChildren.Any(newChild => child.Id == newChild.Id) == false);

            var msg = string.Format("RefreshDevice Added {0} Exist {1} Removed {2} from {3}", newlyAdded.Count(), existing.Count(),
                                    removedDevices.Count(), device.Name);

            // For example removed children "Door A" with Id 5 and "Door B" with Id 9 append "
            // Removed devices= Door A-5,Door B-9".
            if (removedDevices.Count() > 0)
            {
                msg +=
                    " Removed devices= " + string.Join(",",
                                                       removedDevices.Select(
                                                           removed => string.Format("{0}-{1}",
                                                                                    removed.Name, removed.Id))
                                );
            }

            WriteToLog(LogLevel.Info, msg.ToString());
        }

        #endregion Refresh Child Devices

        #region Refresh Device

        public void LogRefreshDevice(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, string.Format("Refreshing device {0}", device.Name));
        }

        public void LogRefreshDeviceConnected(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, string.Format("Connected to {0} to refresh device", device.Name));
        }

        public void LogRefreshDeviceUnableToConnect(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, string.Format("Unable to connect to {0} to refresh device", device.Name));
        }

        public void LogRefreshDeviceDisconnecting(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, string.Format("Disconnecting from {0} after refresh", device.Name));
        }

        /// <summary>
        /// Each dictionary entry is written as count then key, so {"Camera": 3, "Door": 1} on
        /// "NVR1" gives "AJrefreshDevice Added 3:Camera,1:Door on NVR1"; order follows the
        /// dictionary's enumeration, and an empty dictionary leaves the list blank.
        /// </summary>
        public void LogRefreshDeviceChanges(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
            Dictionary<string, int> numAdded
        )
        {
            WriteToLog(
                LogLevel.Info, string.Format("AJrefreshDevice Added {0} on {1}", string.Join(",", numAdded.Select(count => string.Format("{0}:{1}", count.Value, count.Key))), device.Name)
            );
        }

        /// <summary>
        /// Returns without logging when both lists are empty. Assets are matched by ID; each count
        /// section is appended only when its count is above zero, then " from &lt;parent&gt;", then
        /// the removed assets as Name-DeviceId pairs joined by commas.
        /// </summary>
        public void LogRefreshDeviceRTLSAssetChanges(string parentDeviceName, List<RTLSAsset> presentAssets,
                                                     List<RTLSAsset> newAssets)
        {
            if (presentAssets.Count == 0 && newAssets.Count == 0)
                return;

            // changes
            var addedChildren = newAssets.Where(asset => presentAssets.Any(presentAsset => asset.ID == presentAsset.ID));
            var existingAssets = newAssets.Where(asset => presentAssets.Any(presentAsset => asset.ID == presentAsset.ID) == false);
            var removedChildren = presentAssets.Where(asset => newAssets.Any(newAsset => asset.ID == newAsset.ID) == false);

            var sb = new StringBuilder();

            if (addedChildren.Count() > 0)
            {
                sb.AppendFormat("AJSyncingRTLSAssetAdded Added {0}", addedChildren.Count());
            }

            if (existingAssets.Count() > 0)
            {
                sb.AppendFormat("AJSyncingRTLSAssetExisting Existing {0}", existingAssets.Count());
            }

            if (removedChildren.Count() > 0)
            {
                sb.AppendFormat("AJSyncingRTLSAssetRemoved {0}", removedChildren.Count());
            }

            // Written whenever the method gets this far, so the line always names the parent
            // device.
            sb.AppendFormat(" from {0}", parentDeviceName);

            if (removedChildren.Count() > 0)
            {
                sb.AppendFormat(" Removed rtls assets {0}",
                                string.Join(",",
                                            removedChildren.Select(
                                                removed =>
                                                string.Format("{0}-{1}", removed.Name,
                                                              removed.DeviceId)))
                    );
            }

            WriteToLog(LogLevel.Info, sb.ToString());
        }

        #endregion Refresh Device

        #region Video Viewer

        /// <summary>
        /// Video viewer markers below are Info log lines unless noted; device must be non-null
        /// because Name is read directly.
        /// </summary>
        public void LogVideoViewerInitialised(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info,
                       "Video Viewer Initialised (PreviewFileSupported=true) for " + device.Name
                );
        }

        public void LogVideoViewerOverlaysConfigured(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, "Video overlays configured for " + device.Name);
        }

        public void LogVideoViewerConnected(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, "Video Viewer connected for " + device.Name);
        }

        public void LogVideoViewerCameraRetrieved(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info,
                       "Video Viewer camera configuration retrieved for " + device.Name);
        }

        public void LogVideoViewerCameraConnected(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info,
                       "Video Viewer camera connected to stream for " + device.Name);
        }

        public void LogVideoViewerDisconnected(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, "Video Viewer disconnected for " + device.Name);
        }

        public void LogVideoViewerSwitchToLive(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info,
                       "Video Viewer explicit request to switch to live (Re)Play destop stream for " + device.Name);
        }

        /// <summary>
        /// The command enum is written by its value name through string formatting.
        /// </summary>
        public void LogVideoViewerPlaybackCommand(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                                  IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PlaybackCommand command)
        {
            WriteToLog(LogLevel.Info, String.Format("AJVideoViewerPlaybackCommand CMD={0} on {1}", command, device.Name));
        }

        public void LogVideoViewerPlaybackTime(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                               DateTime playbackTime)
        {
            WriteToLog(LogLevel.Info,
                       String.Format("AJVideoViewerPlaybackTime Time={0} on {1}", playbackTime, device.Name));
        }

        /// <summary>
        /// Converted to the machine's local clock time before logging, so the written time carries
        /// no offset.
        /// </summary>
        public void LogVideoViewerPlaybackTime(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                               DateTimeOffset playbackTime)
        {
            LogVideoViewerPlaybackTime(device, playbackTime.LocalDateTime);
        }

        public void LogExportStarted(IXLAVO.Integriti.Integration.Interface.ExportCCTVFootageRequest request)
        {
            // request.DeviceInfo must be set. The TO value falls back to StartTime when EndTime is
            // DateTimeOffset.MinValue, so a request without an end logs the same time for FROM and
            // TO.
            WriteToLog(LogLevel.Info, string.Format("AJExportCCTVFootageStart {0} REQUEST={1} FROM={2} TO={3}",
                                                    request.ExportCommand, request.DeviceInfo.Name,
                                                    request.StartTime, request.EndTime != DateTimeOffset.MinValue
                                                    ? request.EndTime : request.StartTime));
        }

        public void LogExportCompleted(IXLAVO.Integriti.Integration.Interface.ExportCCTVFootageRequest request)
        {
            WriteToLog(LogLevel.Info, request.ExportCommand + " completed on " + request.DeviceInfo.Name);
        }

        /// <summary>
        /// Reads DeviceInfo.Parent.Name without null checks, so the device needs a parent; written
        /// at Verbose.
        /// </summary>
        public void LogVideoViewerExportCommandNotSupported(
            IXLAVO.Integriti.Integration.Interface.ExportCCTVFootageRequest request)
        {
            WriteToLog(LogLevel.Verbose, request.ExportCommand + " exports not supported on " +
                                         request.DeviceInfo.Name + " for " + request.DeviceInfo.Parent.Name);
        }

        /// <summary>
        /// An argument of 0 reads "stop" and any other value "start".
        /// </summary>
        public void LogVideoViewerPtzCommand(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                             IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PtzCommand command, int argument)
        {
            WriteToLog(LogLevel.Info,
                       string.Format("Video viewer PTZ Control '{0}' {1} on {2}", command,
                                     argument == 0 ? "stop" : "start", device.Name)
                );
        }

        /// <summary>
        /// Text depends on the command: focus commands show FocusSpeed, Move shows pan, tilt and
        /// zoom speeds separated by "/", Stop shows no values, and any other command logs its name
        /// with START or STOP taken from StartMovement.
        /// </summary>
        public void LogVideoViewerPtzCommand(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                             IXLAVO.Integriti.Integration.Interface.AdvancedCCTVPtzControlRequest command)
        {
            switch ((command.PtzCommand))
            {
                case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PtzCommand.FocusNear:
                    WriteToLog(LogLevel.Info, "PTZ on " + device.Name + " focus near: " + command.FocusSpeed() + "%");
                    break;

                case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PtzCommand.FocusFar:
                    WriteToLog(LogLevel.Info, "PTZ on " + device.Name + " focus far: " + command.FocusSpeed());
                    break;

                case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PtzCommand.Stop:
                    WriteToLog(LogLevel.Info, "PTZ on " + device.Name + " stopped");
                    break;

                case IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PtzCommand.Move:
                    WriteToLog(LogLevel.Info, string.Format("PTZ move on {0}: {1}/{2}/{3}", device.Name,
                                                            command.PanSpeed(), command.TiltSpeed(),
                                                            command.ZoomSpeed()));
                    break;

                default:
                    WriteToLog(LogLevel.Info, "AJVideoViewerUnmonitoredPtzCommand CMD=" + command.PtzCommand + " MOTION=" + (command.StartMovement ? "START" : "STOP") +
                                              " on " + device.Name);
                    break;
            }
        }

        public void LogVideoViewerPtzNotSupported(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                                  IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PtzCommand command, int argument)
        {
            WriteToLog(LogLevel.Info,
                       string.Format("Video viewer PTZ Control '{0}' {1} - not supported on {2}", command,
                                     argument == 0 ? "stop" : "start", device.Name)
                );
        }

        /// <summary>
        /// The format puts the preset ({1}) before the device name ({0}) in the text.
        /// </summary>
        public void LogVideoViewerPtzPreset(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, int preset)
        {
            WriteToLog(LogLevel.Info, string.Format("Video viewer PTZ Preset {1} on {0}", device.Name, preset));
        }

        /// <summary>
        /// The integer preset is turned into its decimal text and passed to the string overload, so
        /// both write the same marker.
        /// </summary>
        public void LogVideoViewerPtzPresetNotExist(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, int preset)
        {
            LogVideoViewerPtzPresetNotExist(device, preset.ToString());
        }

        public void LogVideoViewerPtzPresetNotExist(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, string preset)
        {
            WriteToLog(LogLevel.Info, "AJVideoViewerPtzPresetDoesntExist PRESET=" + preset + " on " + device.Name);
        }

        public void LogVideoViewerPtzTourNotExist(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, string tour)
        {
            WriteToLog(LogLevel.Info, "AJVideoViewerPtzTourDoesntExist TOUR=" + tour + " on " + device.Name);
        }

        public void LogVideoViewerPtzPresetNotSupported(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, int preset)
        {
            WriteToLog(LogLevel.Info,
                       string.Format("Video viewer PTZ Preset {1} - not supported on {0}", device.Name, preset)
                );
        }

        /// <summary>
        /// Only the Volume command reports the argument, as "on" for non-zero and "off" for zero;
        /// every other command logs just its name and the device.
        /// </summary>
        public void LogVideoViewerAudioCommand(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                               IXLAVO.Integriti.Integration.Interface.InterfaceTypes.AudioCommand command, int argument)
        {
            if (command == IXLAVO.Integriti.Integration.Interface.InterfaceTypes.AudioCommand.Volume)
            {
                WriteToLog(LogLevel.Info,
                           string.Format("Video viewer audio command '{0}' {1} on {2}", command, (argument != 0 ? "on" : "off"),
                                         device.Name)
                    );
            }
            else
            {
                WriteToLog(LogLevel.Info,
                           string.Format("Video viewer audio command '{0}' on {1}", command, device.Name)
                    );
            }
        }

        public void LogVideoViewerAudioControlInitialising(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, "Video viewer audio control initialising on " + device.Name);
        }

        public void LogVideoViewerAudioVolumeUpdated(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                                     double newVolume)
        {
            WriteToLog(LogLevel.Info, string.Format("Video viewer audio volume updated to {0}% on {1}", newVolume, device.Name)
                );
        }

        #endregion Video Viewer

        #region Syncing

        /// <summary>
        /// Sync counters tolerate a null device, which leaves the name blank.
        /// </summary>
        public void LogEntitiesUpdated(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, int noOfUpdates)
        {
            WriteToLog(LogLevel.Info, string.Format("Updated {0} entities on {1}", noOfUpdates, device?.Name));
        }

        public void LogEntitiesDeleted(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, int noOfDeletes)
        {
            WriteToLog(LogLevel.Info, string.Format("Deleted {0} entities on {1}", noOfDeletes, device?.Name));
        }

        /// <summary>
        /// The exception is logged at Warning and a Verbose review entry with EntitySyncFailed is
        /// written; no device state changes, and ex must be non-null for ex.Message.
        /// </summary>
        public void LogErrorInitialisingCustomFields(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
            Exception ex)
        {
            WriteExceptionToLog("Error initialising custom fields on " + device?.Name, ex);
            WriteReview(string.Format("Error initialising custom fields on '{0}' (ex {1})", device?.Name, ex.Message),
                        device, null, IXLAVO.Integriti.Integration.Interface.Transitions.EntitySyncFailed,
                        IXLAVO.Integriti.Integration.Interface.Levels.Verbose, DateTimeOffset.Now);
        }

        public void LogEntityMonitorStarted(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Debug, string.Format("Entity monitoring created for {0}", device.Name));
        }

        public void LogExceptionSyncingEntities(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, Exception ex)
        {
            WriteExceptionToLog("Error syncing entities on " + device?.Name, ex);
        }

        /// <summary>
        /// Validation and sync errors are Error-level log lines only, with no review entry.
        /// </summary>
        public void LogEntityFailedValidation(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, string fieldName, string entityName,
            string errorMessage)
        {
            WriteToLog(LogLevel.Error,
                       String.Format("Failed to validate {0} for {1} {2}. Error: {3}", fieldName, entityName,
                                     device?.Name, errorMessage));
        }

        public void LogErrorSyncingEntity(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, string entityName, string errorMessage)
        {
            WriteToLog(LogLevel.Error,
                       String.Format("Failed to sync {0} for {1}. Error: {2}", entityName,
                                     device?.Name, errorMessage));
        }

        public void LogErrorHTTPRequest(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, string errorMessage)
        {
            WriteToLog(LogLevel.Error, String.Format("Failed on HTTP {0}: {1}", device?.Name, errorMessage));
        }

        #endregion Syncing

        #region Call Queue

        /// <summary>
        /// Tolerates a null device, unlike LogCallQueueRequest below, which reads device.Name
        /// directly.
        /// </summary>
        public void LogInitialisingCallqueue(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, "Initialising callqueue on " + device?.Name);
        }

        public void LogCallQueueRequest(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, "Request to get entities from " + device.Name);
        }



        #endregion Call Queue

        #region RTLS

        /// <summary>
        /// The name and user text is built twice: once for the log, and once with "RTLS " in front
        /// for the review through LogRTLSGenericEvent. The user part is "Name-Email" only when the
        /// asset has a user with a non-blank name; otherwise it is empty, and the name falls back
        /// from the asset to parentDevice.
        /// </summary>
        public void LogRTLSPositionUpdated(IXLAVO.Integriti.DbObjects.RTLSAsset asset,
                                           IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo parentDevice,
                                           DateTimeOffset updateTime,
                                           string eventDetails)
        {
            WriteToLog(LogLevel.Debug, "Position update for " + (asset?.Name ?? parentDevice?.Name)
                                       + " asset= " + (!string.IsNullOrWhiteSpace(asset?.User?.Name)
                                                           ? asset.User.Name + "-" + asset.User.Email()
                                                           : "")
                                       + (!string.IsNullOrWhiteSpace(eventDetails) ? " - " + eventDetails : "")
                );
            LogRTLSGenericEvent(asset,
                                parentDevice,
                                string.Format("RTLS Position update for {0} asset= {1}{2}",
                                              asset?.Name ?? parentDevice?.Name,
                                              !string.IsNullOrWhiteSpace(asset?.User?.Name)
                                                  ? asset.User.Name + "-" + asset.User.Email()
                                                  : "",
                                              !string.IsNullOrWhiteSpace(eventDetails) ? " - " + eventDetails : ""),
                                IXLAVO.Integriti.Integration.Interface.Transitions.RTLSPositionUpdate,
                                updateTime
                );
        }

        /// <summary>
        /// The event type leads both texts, and the review version is prefixed with "RTLS"; the
        /// caller's transition and time go to the review.
        /// </summary>
        public void LogRTLSEvent(IXLAVO.Integriti.DbObjects.RTLSAsset asset,
                                 IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo parentDevice,
                                 string eventType,
                                 string eventDetails,
                                 Integriti.Integration.Interface.Transitions transition,
                                 DateTimeOffset timeGenerated
        )
        {
            WriteToLog(LogLevel.Debug, eventType + " event for " + (asset?.Name ?? parentDevice?.Name)
                                       + (!string.IsNullOrWhiteSpace(eventDetails) ? " - " + eventDetails : "")
                );
            LogRTLSGenericEvent(asset,
                                parentDevice,
                                string.Format("RTLS {0} event for {1}{2}", eventType,
                                              asset?.Name ?? parentDevice?.Name,
                                              !string.IsNullOrWhiteSpace(eventDetails) ? " - " + eventDetails : ""),
                                transition,
                                timeGenerated
                );
        }

        /// <summary>
        /// The review entry is built with a null device and the parent, then DeviceId is set to the
        /// asset's ID or Guid.Empty, and UserId to the asset user's ID, or 0 when there is no asset
        /// or no user. The prefix is added later in WriteReview(EventData).
        /// </summary>
        private void LogRTLSGenericEvent(IXLAVO.Integriti.DbObjects.RTLSAsset asset,
                                         IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo parentDevice,
                                         string eventDetails, IXLAVO.Integriti.Integration.Interface.Transitions transition,
                                         DateTimeOffset timeGenerated)
        {
            var eventData = new IXLAVO.Integriti.Integration.Interface.EventData(eventDetails, null, parentDevice,
                                                                             transition,
                                                                             IXLAVO.Integriti.Integration.Interface.Levels.Debug,
                                                                             timeGenerated);
            eventData.DeviceId = (asset != null ? asset.ID : Guid.Empty);
            eventData.UserId = (asset != null ? asset.User?.ID : null) ?? (long) 0;
            WriteReview(eventData);
        }

        #endregion RTLS

        #region Open door credentials

        /// <summary>
        /// changes is enumerated once by Count(), so a lazily built sequence is evaluated here.
        /// </summary>
        public void LogEntitySyncProcessingChanges(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
            IEnumerable<IXLAVO.Integriti.Integration.IntegritiInterface.PendingEntitySync> changes)
        {
            WriteToLog(LogLevel.Info,
                       string.Format("Processing {0} pending changes for {1}", changes.Count(), device.Name));
        }

        public void LogEntitySyncDisconnecting(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info,
                       string.Format("Entity sync disconnecting from {0} after get pending changes", device.Name));
        }

        /// <summary>
        /// Logged at Warning through the two-argument WriteExceptionToLog; device may be null.
        /// </summary>
        public void LogEntitySyncErrorProcessingChange(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, long entityId,
            Exception ex)
        {
            WriteExceptionToLog(string.Format("Error syncing change for entity {0} on {1}", entityId, device?.Name), ex);
        }



        /// <summary>
        /// Credential generation, retrieval and verification markers are Info log lines; user and
        /// device must be non-null where their Name is read.
        /// </summary>
        public void LogGeneratingCredential(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                            User user)
        {
            WriteToLog(LogLevel.Info,
                       "AJLastCredentialNumberForUser U=" + user.Name + " on " + device.Name);
        }

        public void LogGeneratedCredential(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                           User user, string credentialNumber)
        {
            WriteToLog(LogLevel.Info,
                       "AJLastCredentialNumberForUser Credential=" + credentialNumber +
                       " generated for user U=" + user.Name + " on " + device.Name);
        }

        public void LogGenerateCredentialDisconnecting(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info,
                       "Generate credential disconnecting from " + device.Name);
        }

        public void LogRetrievingCurrentCredentialForUser(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
            User user)
        {
            WriteToLog(LogLevel.Info,
                       "Retrieving current credential for user U=" + user.Name + " on " + device.Name);
        }

        public void LogRetrievedCurrentCredentialForUser(
            IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
            User user, string credentialNumber)
        {
            WriteToLog(LogLevel.Info,
                       "Credential=" + credentialNumber + " retrieved for user U=" + user.Name +
                       " on " + device.Name);
        }

        public void LogRetrieveCurrentCredentialDisconnecting(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info,
                       "Retrieve current credential disconnecting from " + device.Name);
        }

        public void LogVerifyingCredential(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                           string credentialNumber)
        {
            WriteToLog(LogLevel.Info,
                       "Verifying credential=" + credentialNumber + " on " + device.Name);
        }

        public void LogVerifiedCredential(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                          string credentialNumber)
        {
            WriteToLog(LogLevel.Info,
                       "Credential=" + credentialNumber + " verified on " + device.Name);
        }

        public void LogVerifyCredentialDisconnecting(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info,
                       "Verify credential disconnecting from " + device.Name);
        }

        /// <summary>
        /// The four-argument form logs name and address; the two-argument form below writes only
        /// the code and device.
        /// </summary>
        public void LogSendingInvitation(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                         string invitationCode,
                                         string name, string address)
        {
            WriteToLog(LogLevel.Info,
                       string.Format("Sending invitation code {0} with name={1} address={2} on {3}", invitationCode,
                                     name, address, device.Name));
        }

        /// <summary>
        /// Bare Obsolete attribute, so using it gives a compiler warning only.
        /// </summary>
        [Obsolete]
        public void LogSendingInvitation(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                         string invitationCode)
        {
            WriteToLog(LogLevel.Info,
                       "Sending invitation code " + invitationCode + " on " + device.Name);
        }

        public void LogInvitationSent(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                      string invitationCode,
                                      string name, string address)
        {
            WriteToLog(LogLevel.Info,
                       string.Format("Invitation code {0} sent with name={1} address={2} on {3}", invitationCode,
                                     name, address, device.Name));
        }

        [Obsolete]
        public void LogInvitationSent(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device, string invitationCode)
        {
            WriteToLog(LogLevel.Info,
                       "IInvitationCode=" + invitationCode + " sent on " + device.Name);
        }

        public void LogSendInvitationDisconnecting(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, "Send IInvitation disconnecting from " + device.Name);
        }

        public void LogInvitationStatusChange(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                              string invitationCode, string name, string address, string statusTxt)
        {
            WriteToLog(LogLevel.Info, "Invitation status change on " + device.Name + " with code " + invitationCode
                                      + " with name" + name + " address " + address + " status " + statusTxt);
        }

        /// <summary>
        /// Scanner markers quote the device name; device must be non-null.
        /// </summary>
        public void LogScannerDeviceConnected(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, "Scanner device '" + device.Name + "' connected");
        }

        public void LogScannerDeviceDisconnected(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, "Scanner device '" + device.Name + "' disconnected");
        }

        public void LogScanInitiated(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device)
        {
            WriteToLog(LogLevel.Info, "Scan initiated on '" + device.Name + "' ");
        }

        #endregion Open door credentials

        #region Testing and Observation Methods

        /// <summary>
        /// Shared by the log and review paths, so both carry the same prefix; public, so callers
        /// can build the exact text that will be written.
        /// </summary>
        public string PrependPrefixToMessage(string message)
        {
            return _logPrefix + message;
        }

        /// <summary>
        /// Writes the log line first, then the review entry with the same message; only the log
        /// half is subject to the verbosity threshold.
        /// </summary>
        public void LogMessageAndReview(LogLevel logLevel, string message,
                                        IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                        IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo parentDevice,
                                        IXLAVO.Integriti.Integration.Interface.Transitions transition,
                                        IXLAVO.Integriti.Integration.Interface.Levels level,
                                        DateTimeOffset dateTimeGenerated)
        {
            WriteToLog(logLevel, message);
            WriteReview(message, device, parentDevice, transition, level, dateTimeGenerated);
        }

        public void WriteToLog(LogLevel logLevel, string message)
        {
            // Compares the enums' underlying numbers; a level above the threshold is dropped
            // before any formatting reaches the log.
            if (_logVerbosity < logLevel)
                return;

            // The integration name is passed as the source while the prefixed text is the message.
            Log.WriteNamed(logLevel,
                                 /* source = */ _integrationName,
                                 /* message = */ PrependPrefixToMessage(message));
        }

        /// <summary>
        /// Casts the legacy level by its number to LogLevel and applies the normal threshold.
        /// </summary>
        [Obsolete("DO NOT USE", false)]
        public void WriteToLog(App.Instances.LegacyLogLevel logLevel, string message)
        {
            WriteToLog((LogLevel) logLevel, message);
        }

        /// <summary>
        /// Default level for exceptions is Warning; every two-argument exception call in this class
        /// lands here.
        /// </summary>
        public void WriteExceptionToLog(string message, Exception ex)
        {
            WriteExceptionToLog(LogLevel.Warning, message, ex);
        }

        /// <summary>
        /// Same threshold check as WriteToLog, then the exception and the prefixed message go to
        /// Log.WriteExceptionNamed with the integration name as source.
        /// </summary>
        public void WriteExceptionToLog(LogLevel logLevel, string message, Exception ex)
        {
            if (_logVerbosity < logLevel)
                return;

            Log.WriteExceptionNamed(logLevel,
                                 /* source = */ _integrationName,
                                 ex,
                                 /* message = */ PrependPrefixToMessage(message));
        }

        [Obsolete("DO NOT USE", false)]
        public void WriteExceptionToLog(App.Instances.LegacyLogLevel logLevel, string message, Exception ex)
        {
            WriteExceptionToLog((LogLevel) logLevel, message, ex);
        }

        /// <summary>
        /// Convenience overload that passes no snapshot.
        /// </summary>
        public void WriteReview(string message,
                                IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo parentDevice,
                                IXLAVO.Integriti.Integration.Interface.Transitions transition,
                                IXLAVO.Integriti.Integration.Interface.Levels level,
                                DateTimeOffset dateTimeGenerated)
        {
            WriteReview(message, device, parentDevice, transition, level, dateTimeGenerated, null);
        }

        /// <summary>
        /// Packs the arguments into an EventData so that the prefix and host call happen in one
        /// place.
        /// </summary>
        public void WriteReview(string message,
                                IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo device,
                                IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo parentDevice,
                                IXLAVO.Integriti.Integration.Interface.Transitions transition,
                                IXLAVO.Integriti.Integration.Interface.Levels level,
                                DateTimeOffset dateTimeGenerated,
                                IXLAVO.Integriti.Integration.Interface.EventSnapshot snapshot)
        {
            WriteReview(new IXLAVO.Integriti.Integration.Interface.EventData(message, device, parentDevice, transition,
                                                                         level, dateTimeGenerated, snapshot));
        }

        public void WriteReview(
            IXLAVO.Integriti.Integration.Interface.EventData eventData)
        {
            // Replaces the Message on the caller's object, so passing the same EventData here
            // twice adds the prefix twice.
            eventData.Message = PrependPrefixToMessage(eventData.Message);
            // No verbosity check applies here; every review entry goes to the host.
            _hostInterface.WriteReview(eventData);
        }

        /// <summary>
        /// Forwarded as received, with no log line and no verbosity check.
        /// </summary>
        public void UpdateDeviceState(Guid deviceId, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState state,
                                      string summary)
        {
            _hostInterface.UpdateDeviceState(deviceId, state, summary);
        }

        [Obsolete("Use WriteReview w/ non-obsolete EventData constructors")]
        public void SaveReview(Func<IXLAVO.Integriti.DbObjects.Review> reviewFunction,
                               IXLAVO.Integriti.Integration.Interface.Transitions transition,
                               IXLAVO.Integriti.Common.IApi api)
        {
            // The review object is created by calling the supplied function exactly once.
            IXLAVO.Integriti.DbObjects.Review review = reviewFunction();
            int transitionNumber = (int) transition;
            // The transition is copied only when its number is defined in ReviewBase.Transitions;
            // otherwise the review keeps whatever transition the function gave it, and it is saved
            // either way.
            if (Enum.IsDefined(typeof(IXLAVO.Integriti.DbObjects.ReviewBase.Transitions), transitionNumber))
                review.Transition = (IXLAVO.Integriti.DbObjects.ReviewBase.Transitions) transitionNumber;
            api.Save(review);
        }

        #endregion Testing Methods

        #endregion Verbose Logging
    }
}
