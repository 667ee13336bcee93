/*
 * Keeps one long-lived connection per intercom server device, on top of a handle-based library
 * (Jccpdll), and turns that library's event callbacks into device state updates, logged reviews
 * and call-queue notifications. BeginPersistedConnection builds per-device details from the
 * device's attributes and children, records them as active and calls AttemptConnection, which gets
 * a handle, registers delegates, starts the link, reads the version and call queue, and maps the
 * handle back to the details. A failed start or a lost-server status moves the details into a
 * sleeping set, and a timer retries that set, first 10 s after queueing and then every 60 s.
 * StopPersistedConnection drops a device from both sets, and an active one also has its delegates
 * unregistered and its handle released.
 */
using JacquesPlugin.Properties;
using Bindings;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IXLAVO.Util;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace JacquesPlugin.PluginDescription
{
	/// <summary>
	/// All state is static and shared by every device, so the three dictionaries below are the only
	/// link between the connect, retry and callback paths.
	/// </summary>
	public class JacquesPersistedConnection
	{
        /// <summary>
        /// Keyed by the device's Guid ID, not by its Id tag. BeginPersistedConnection adds an entry
        /// before the first attempt, so QueueNextSleep can find it and move it to the sleeping set
        /// when that attempt fails.
        /// </summary>
        public static Dictionary<Guid, JacquesConnectionDetails> s_activePersistedConnections = new Dictionary<Guid, JacquesConnectionDetails>();

        /// <summary>
        /// Devices waiting for the wakeup timer to retry them, keyed like the active set. In the
        /// shown code every change to it is made while holding lock_object.
        /// </summary>
        private static Dictionary<Guid, JacquesConnectionDetails> s_sleepingPersistedConnections = new Dictionary<Guid, JacquesConnectionDetails>();
        /// <summary>
        /// Lets the native callbacks, which only receive a handle, find their device's details. An
        /// entry is added only at the end of a successful AttemptConnection, so events that arrive
        /// before then find nothing and are ignored.
        /// </summary>
        private static Dictionary<IntPtr, JacquesConnectionDetails> s_activeHandleConnections = new Dictionary<IntPtr, JacquesConnectionDetails>();
        /// <summary>
        /// Taken around changes to the sleeping set and for the whole wakeup pass, so a stop or a
        /// new sleep waits until a running pass finishes.
        /// </summary>
        private static object lock_object = new object();
        /// <summary>
        /// Calls WakeupSleepingConnections. QueueNextSleep rearms it with a 10 000 ms due time and
        /// a 60 000 ms period whenever a connection goes to sleep.
        /// </summary>
        private static NonReEntrantTimer _wakeupConnectionsTimer = new NonReEntrantTimer(new TimerCallback(WakeupSleepingConnections), null, null, 60000);

        /// <summary>
        /// Per-device state held across reconnects: settings read from the device's attributes, the
        /// native handle, the delegates registered on that handle, the open calls and the last data
        /// seen for each child point.
        /// </summary>
        public class JacquesConnectionDetails : ConnectionDetails
		{
			/// <summary>
			///     All details of the DeviceInfo and connection behind this Connection
			/// </summary>
			private JacquesIntercomSystemData _loginDetails;
			/// <summary>
			/// Built by deserializing the device's Attributes. Its Monitor* flags decide which
			/// callbacks and subscriptions are set up and whether call events are logged.
			/// </summary>
			public JacquesIntercomSystemData LoginDetails
			{
				get { return _loginDetails; }
				set { _loginDetails = value; }
			}

			/// <summary>
			/// Stays IntPtr.Zero until AttemptConnection gets a handle, and it is not reset when
			/// the connection stops or sleeps.
			/// </summary>
			private IntPtr _handle = IntPtr.Zero;
			public IntPtr Handle
			{
				get { return _handle; }
				set { _handle = value; }
			}

			/// <summary>
			/// Copied from the device's Id when that Id is a string. BeginPersistedConnection skips
			/// any device whose Id is not a non-blank string.
			/// </summary>
			private string _hliTag;
			public string HLITag
			{
				get { return _hliTag; }
				set { _hliTag = value; }
			}

            /// <summary>
            /// Each delegate registered with the handle is also kept on the details, so it stays
            /// referenced for as long as it is registered. KillCallbacksForQueue clears each one
            /// only after unregistering it.
            /// </summary>
            private Jccpdll.SetServerStatusHandler_CALLBACK _serverCallback;
            public Jccpdll.SetServerStatusHandler_CALLBACK ServerCallback
            {
                get { return _serverCallback; }
                set { _serverCallback = value; }
            }

            private Jccpdll.SetCallNotifyHandler_CALLBACK _callNotifyCallback;
            public Jccpdll.SetCallNotifyHandler_CALLBACK CallNotifyCallback
            {
                get { return _callNotifyCallback; }
                set { _callNotifyCallback = value; }
            }

            private Jccpdll.SetTagNotifyHandler_CALLBACK _tagNotifyCallback;
            public Jccpdll.SetTagNotifyHandler_CALLBACK TagNotifyCallback
            {
                get { return _tagNotifyCallback; }
                set { _tagNotifyCallback = value; }
            }

            private Jccpdll.SetStateHandler_CALLBACK _stateCallback;
            public Jccpdll.SetStateHandler_CALLBACK StateCallback
            {
                get { return _stateCallback; }
                set { _stateCallback = value; }
            }

            private Jccpdll.SetEndpointEventHandler_CALLBACK _endpointEventCallback;
            public Jccpdll.SetEndpointEventHandler_CALLBACK EndpointEventCallback
            {
                get { return _endpointEventCallback; }
                set { _endpointEventCallback = value; }
            }

            private Jccpdll.SetCallHandler_CALLBACK _callHandlerCallback;
            public Jccpdll.SetCallHandler_CALLBACK CallHandlerCallback
            {
                get { return _callHandlerCallback; }
                set { _callHandlerCallback = value; }
            }

            private Jccpdll.SetSiteEventHandler_CALLBACK _siteEventCallback;
            public Jccpdll.SetSiteEventHandler_CALLBACK SiteEventCallback
            {
                get { return _siteEventCallback; }
                set { _siteEventCallback = value; }
            }

            /// <summary>
            /// Open calls keyed by their UserData cast to string. InitialiseCallQueue fills it on
            /// connect, and CallNotifyCallback adds, replaces or removes entries as calls change.
            /// </summary>
            private Dictionary<string, JacquesQueueElement> _currentCallQueue = new Dictionary<string, JacquesQueueElement>();
            public Dictionary<string, JacquesQueueElement> CurrentCallQueue
            {
                get { return _currentCallQueue; }
                set { _currentCallQueue = value; }
            }

            /// <summary>
            /// Read from the handle during AttemptConnection, just after the link has started.
            /// </summary>
            private string _softwareVersion;
            public string SoftwareVersion
            {
                get { return _softwareVersion; }
                set { _softwareVersion = value; }
            }

            private DateTime _lastCallRefresh;
            public DateTime LastCallRefresh
            {
                get { return _lastCallRefresh; }
                set { _lastCallRefresh = value; }
            }

            /// <summary>
            /// Last data seen for each point, keyed by the id read from a tag event. A tag event
            /// that carries no id is stored under the empty string.
            /// </summary>
            private Dictionary<string, JacquesIntercomPointData> _childDevices = new Dictionary<string, JacquesIntercomPointData>();
            public Dictionary<string, JacquesIntercomPointData> ChildDevices
            {
                get { return _childDevices; }
                set { _childDevices = value; }
            }
        }

		#region PersistedConnection

		/// <summary>
		///     Check a DeviceInfo to see if a persisted connection has already been started for it
		/// </summary>
		/// <param name="deviceId"></param>
		/// <returns></returns>
		public static bool PersistedConnectionEnabled(Guid deviceId)
		{
            // A sleeping device still counts as enabled, because the timer will keep retrying it
            // until StopPersistedConnection removes it.
            return s_activePersistedConnections.ContainsKey(deviceId) || s_sleepingPersistedConnections.ContainsKey(deviceId);
		}

		/// <summary>
		///     Notifies the system that an attempt should be made to keep a connection persisted with this device
		/// </summary>
		/// <param name="deviceInfo"></param>
		public static void BeginPersistedConnection(DeviceInfo deviceInfo)
        {
            // A non-string or blank Id makes the call return before anything is created,
            // registered or logged.
            if (string.IsNullOrWhiteSpace(deviceInfo.Id as string))
            {
                return;
            }

			JacquesConnectionDetails newDetails = IntegritiDetailsToConnectionDetails(deviceInfo);
            // Any existing entry for the same Guid is replaced without being disconnected first.
            // The entry has to be in place before the attempt, because QueueNextSleep ignores
            // details that are not in the active set.
            s_activePersistedConnections[newDetails.Id] = newDetails;

            // On failure the details go to sleep with connectionLost false, so no lost-connection
            // message is logged for a first attempt that never connected.
            if (!AttemptConnection(newDetails))
            {
                QueueNextSleep(newDetails, false);
            }
		}

        /// <summary>
        /// Builds fresh details from the device: the login settings come from Attributes, logging
        /// uses the LogVerbosity found there, and DeviceMap is filled from the device's direct
        /// children so that later callbacks can resolve a point tag to its DeviceInfo.
        /// </summary>
        private static JacquesConnectionDetails IntegritiDetailsToConnectionDetails(DeviceInfo intercomDeviceInfo)
        {
            JacquesIntercomSystemData loginDetails = IntegrationSerializeHelper.DeserializeItem<JacquesIntercomSystemData>(intercomDeviceInfo.Attributes);

            JacquesConnectionDetails connectionDetails = new JacquesConnectionDetails()
            {
                LoginDetails = loginDetails,
                HLITag = intercomDeviceInfo.Id as string,
                Device = intercomDeviceInfo,
                LoggingOracle = new LoggingOracle(JacquesPluginDescription.IntegrationName, JacquesPluginDescription.HostInterface, loginDetails.LogVerbosity),
                Id = intercomDeviceInfo.ID,
            };

            foreach (DeviceInfo childPoint in connectionDetails.Device.Children)
            {
                // Children are keyed by their Id (tag). A later child with the same id replaces the
                // earlier one.
                connectionDetails.DeviceMap[childPoint.Id] = childPoint;
            }

            return connectionDetails;
        }

        /// <summary>
        /// Runs every setup step in order and turns any exception into a false result. A step that
        /// fails leaves the steps before it in place: the handle stays set on the details and any
        /// delegates already registered stay registered.
        /// </summary>
        private static bool AttemptConnection(JacquesConnectionDetails details)
        {
            bool result = false;
            try
            {
                // Delegates are registered before the link is started. Events that fire in between
                // still reach the callbacks, which ignore them until the handle is added to
                // s_activeHandleConnections below.
                details.Handle = JacquesSDKManager.GetOrCreateHandle(details.Device);
                BeginCallbacks(details);
                // Throws if the link cannot be started or does not become active, which skips
                // every step after it.
                StartHli(details);
                // The property name read here is the same table string that the callbacks use to
                // read a point id from event data.
                details.SoftwareVersion = JacquesHelpers.GetPropertyValue(details.Handle, StringTable.ReadString(4332));
                // Throws if two queued calls share a UserData, and that exception also fails the
                // whole attempt.
                InitialiseCallQueue(details);
                BeginChildCallbacks(details);

                // Added last, so callbacks act for this device only once every step above has
                // succeeded.
                s_activeHandleConnections[details.Handle] = details;
                result = true;
                details.LoggingOracle.LogPersistedConnectionConnected(details.Device);
            }
            catch (Exception ex)
            {
                // Only logged here; the caller decides whether the device goes to sleep.
                details.LoggingOracle.LogPersistedConnectionFailedToBegin(details.Device, ex);
            }

            return result;
        }

        /// <summary>
        /// A Jcc_HLI_GetActive result of 0 is treated as "already active", the same reading
        /// WaitUntilConnected uses, so the start call is skipped in that case.
        /// </summary>
        private static void StartHli(JacquesConnectionDetails details)
        {
            if (Jccpdll.Jcc_HLI_GetActive(details.Handle) == 0)
            {
                details.LoggingOracle.LogPersistedConnectionConnected(details.Device);
                return;
            }

            details.LoggingOracle.WriteToLog(LogLevel.Debug, StringTable.ReadString(4816) + details.Device.Name + StringTable.ReadString(1937));
            // Starts the link on the port from the login settings. Any non-zero status is reported
            // as an exception that carries that status.
            int status = Jccpdll.Jcc_HLI_Start(details.Handle, details.LoginDetails.Port);
            if (status != 0)
            {
                throw new Exception(string.Format(StringTable.ReadString(4913), Convert.ToString(status)));
            }

            details.LoggingOracle.WriteToLog(LogLevel.Debug, StringTable.ReadString(4970) + details.Device.Name + StringTable.ReadString(1937));
            // Polls for up to about 2.5 s. The status formatted into the exception below is always
            // 0 at that point, because a non-zero status has already thrown above.
            if (!WaitUntilConnected(details.Handle))
            {
                throw new Exception(string.Format(StringTable.ReadString(5089), Convert.ToString(status)));
            }
        }

        /// <summary>
        /// Returns true once Jcc_HLI_GetActive reports 0. Example: if the handle becomes active 1.2
        /// s after the call, the polls at 0, 0.5 and 1.0 s see a non-zero value, the poll at 1.5 s
        /// sees 0 and breaks, and the final check returns true.
        /// </summary>
        public static bool WaitUntilConnected(IntPtr handle)
        {
            int connectionTimeout = 5;
            // Five polls with a 500 ms sleep after each failing one, then one more check after the
            // loop, so the worst case is six calls spread over 2.5 s.
            for (int i = 0; i < connectionTimeout; i++)
            {
                if (Jccpdll.Jcc_HLI_GetActive(handle) == 0)
                    break;

                // sleep 0.5 seconds
                Thread.Sleep(500);
            }

            return Jccpdll.Jcc_HLI_GetActive(handle) == 0;
        }
        /// <summary>
        /// Replaces the in-memory queue with the calls the handle reports now. It runs on every
        /// successful connect, so calls that ended while the device was asleep do not linger in the
        /// queue.
        /// </summary>
        public static void InitialiseCallQueue(JacquesConnectionDetails details)
        {
            details.LoggingOracle.LogInitialisingCallqueue(details.Device);
            // The second argument is passed as 1; its meaning depends on
            // JacquesHelpers.GetCallQueue.
            List<JacquesQueueElement> currentQueue = JacquesHelpers.GetCallQueue(details.Handle, 1, details);
            // Cleared before filling. If Add throws part way through, the queue is left holding
            // only the calls added so far.
            details.CurrentCallQueue.Clear();
            foreach (JacquesQueueElement queueElement in currentQueue)
            {
                // Add throws on a duplicate key, and the (string) cast throws if UserData is not a
                // string. A null UserData also throws, because Dictionary keys cannot be null.
                details.CurrentCallQueue.Add((string)queueElement.UserData, queueElement);
            }
        }

        /// <summary>
        /// Safe to call for a device in either set or in neither. Only an active device is
        /// disconnected here; a sleeping one is just dropped from the sleeping set, which stops the
        /// timer from retrying it.
        /// </summary>
        public static void StopPersistedConnection(Guid deviceId)
        {
            JacquesConnectionDetails timeoutConnection;
            // Locked because the wakeup pass may be iterating or changing the sleeping set at the
            // same moment.
            lock (lock_object)
            {
                if (s_sleepingPersistedConnections.TryGetValue(deviceId, out timeoutConnection))
                    s_sleepingPersistedConnections.Remove(deviceId);
            }

            JacquesConnectionDetails activeConnection;
            if (s_activePersistedConnections.TryGetValue(deviceId, out activeConnection))
            {
                DisconnectFromIntercom(activeConnection);
                s_activePersistedConnections.Remove(deviceId);
            }

            // Whichever entry was found supplies the logger. When the device is in neither set,
            // nothing is logged.
            JacquesConnectionDetails connectionDetails = activeConnection ?? timeoutConnection;
            if (connectionDetails != null)
            {
                connectionDetails.LoggingOracle.LogPersistedConnectionStopped(connectionDetails.Device);
            }
        }
        /// <summary>
        /// Unregisters every delegate before releasing the handle, which is removed by the device's
        /// Guid. The handle stays set on the details and its s_activeHandleConnections entry is not
        /// removed here.
        /// </summary>
        private static void DisconnectFromIntercom(JacquesConnectionDetails details)
        {
            KillCallbacksForQueue(details);
            JacquesSDKManager.RemoveHandle(details.Id);
        }

        /// <summary>
        /// Passes null for each of the seven registrations and then drops the stored delegate. A
        /// registration that was never made because its Monitor* flag was off is still cleared.
        /// </summary>
        private static void KillCallbacksForQueue(JacquesConnectionDetails details)
		{
			Jccpdll.Jcc_HLI_SetServerStatus(details.Handle, null);
            details.ServerCallback = null;
            Jccpdll.Jcc_HLI_SetState(details.Handle, null);
            details.StateCallback = null;

            Jccpdll.Jcc_HLI_SetTagNotify(details.Handle, null);
            details.TagNotifyCallback = null;
            Jccpdll.Jcc_HLI_SetEndpointEvent(details.Handle, null);
            details.EndpointEventCallback = null;

            Jccpdll.Jcc_HLI_SetSiteEvent(details.Handle, null);
            details.SiteEventCallback = null;
			Jccpdll.Jcc_HLI_SetCallNotify(details.Handle, null);
            details.CallNotifyCallback = null;
            Jccpdll.Jcc_HLI_SetCall(details.Handle, null);
            details.CallHandlerCallback = null;

            details.LoggingOracle.LogPersistedConnectionUnsubscribedEvents(details.Device);
		}

        #endregion PersistedConnection
        #region holes in sleeping stuff

        /// <summary>
        ///     Adds the DeviceConnectionPersistence to a set of awaiting connections to be attempted every so often
        /// </summary>
        /// <param name="connectionDetails"></param>
        /// <param name="connectionLost"></param>
        private static void QueueNextSleep(JacquesConnectionDetails connectionDetails, bool connectionLost)
        {
            // connectionLost is true only when the server reports a lost status, so a first failed
            // connect is not logged as lost.
            if (connectionLost)
                connectionDetails.LoggingOracle.LogPersistedConnectionLost(connectionDetails.Device);

            // Only active details can go to sleep. A second lost notification, or one for a
            // stopped device, finds no active entry and returns without touching the timer.
            if (!s_activePersistedConnections.ContainsKey(connectionDetails.Id))
                return;

            // The active set is changed outside the lock, while the sleeping set is changed inside
            // it.
            s_activePersistedConnections.Remove(connectionDetails.Id);
            lock (lock_object)
            {
                s_sleepingPersistedConnections[connectionDetails.Id] = connectionDetails;
            }

            // Rearms the timer so the first retry comes 10 000 ms after this call and later
            // retries come every 60 000 ms.
            _wakeupConnectionsTimer.ChangePeriod(60000);
            _wakeupConnectionsTimer.ChangeDueTime(10000);
        }

        #region Connectivity
        /// <summary>
        /// Timer callback that retries every sleeping device once per pass while holding
        /// lock_object for the whole pass.
        /// </summary>
        private static void WakeupSleepingConnections(object state)
        {
            lock (lock_object)
            {
                // Iterates over a snapshot because successful attempts remove entries from the
                // dictionary during the loop, and changing a dictionary while enumerating it
                // directly would throw.
                foreach (JacquesConnectionDetails connection in s_sleepingPersistedConnections.Values.ToList())
                {
                    try
                    {
                        // A sleeping device whose handle already reports 0 is disconnected and
                        // left in the sleeping set, and the timer is rearmed so it is tried again
                        // after 10 s.
                        if (Jccpdll.Jcc_HLI_GetActive(connection.Handle) == 0)
                        {
                            DisconnectFromIntercom(connection);
                            _wakeupConnectionsTimer.ChangePeriod(60000);
                            _wakeupConnectionsTimer.ChangeDueTime(10000);
                        }
                        else if (AttemptConnection(connection))
                        {
                            // On success the details move back to the active set;
                            // AttemptConnection has already re-added the handle to
                            // s_activeHandleConnections.
                            s_sleepingPersistedConnections.Remove(connection.Id);
                            s_activePersistedConnections[connection.Id] = connection;
                            connection.LoggingOracle.LogPersistedConnectionRestored(connection.Device);
                        }
                        else
                        {
                            // A failed attempt releases the handle and its delegates, so the next
                            // pass starts again from GetOrCreateHandle. The empty catch below
                            // makes one device's exception move the loop on to the next device.
                            DisconnectFromIntercom(connection);
                        }
                    }
                    catch { }
                }
            }
        }
        #endregion Connectivity
        #endregion holes in sleeping stuff
        #region Callbacks

        /// <summary>
        /// Call callbacks are always registered; state and tag callbacks depend on the login
        /// settings.
        /// </summary>
        private static void BeginCallbacks(JacquesConnectionDetails details)
        {
            BeginCallCallbacks(details);
            BeginStateCallbacks(details);
            BeginTagCallbacks(details);
        }

        private static void BeginCallCallbacks(JacquesConnectionDetails details)
        {
            // Site, call-notify and call-handler delegates are registered regardless of any
            // Monitor* flag. MonitorCalls only controls whether call events are logged.
            details.SiteEventCallback = SiteChangedCallback;
            Jccpdll.Jcc_HLI_SetSiteEvent(details.Handle, details.SiteEventCallback);
            details.LoggingOracle.WriteToLog(LogLevel.Trace, StringTable.ReadString(4339) + details.Device.Name + StringTable.ReadString(1937));

            details.CallNotifyCallback = CallNotifyCallback;
            Jccpdll.Jcc_HLI_SetCallNotify(details.Handle, details.CallNotifyCallback);

            details.CallHandlerCallback = CallHandlerCallback;
            Jccpdll.Jcc_HLI_SetCall(details.Handle, details.CallHandlerCallback);
            details.LoggingOracle.WriteToLog(LogLevel.Trace, StringTable.ReadString(4414) + details.Device.Name + StringTable.ReadString(1937));
        }

        private static void BeginStateCallbacks(JacquesConnectionDetails details)
        {
            // State and server callbacks are registered only when MonitorServerState is set.
            // Otherwise those properties stay null.
            if (!details.LoginDetails.MonitorServerState)
                return;

            details.ServerCallback = ServerCallback;
            Jccpdll.Jcc_HLI_SetServerStatus(details.Handle, details.ServerCallback);

            details.StateCallback = StateChangeCallback;
            Jccpdll.Jcc_HLI_SetState(details.Handle, details.StateCallback);
            details.LoggingOracle.WriteToLog(LogLevel.Trace, StringTable.ReadString(4489) + details.Device.Name + StringTable.ReadString(1937));
        }

        private static void BeginTagCallbacks(JacquesConnectionDetails details)
        {
            // Tag and endpoint callbacks are registered only when MonitorIntercomState is set.
            if (!details.LoginDetails.MonitorIntercomState)
                return;

            details.TagNotifyCallback = CallTagCallback;
            Jccpdll.Jcc_HLI_SetTagNotify(details.Handle, details.TagNotifyCallback);

            details.EndpointEventCallback = EndpointEventCallback;
            Jccpdll.Jcc_HLI_SetEndpointEvent(details.Handle, details.EndpointEventCallback);
            details.LoggingOracle.WriteToLog(LogLevel.Trace, StringTable.ReadString(4568) + details.Device.Name + StringTable.ReadString(1937));
        }

        /// <summary>
        /// The two subscription names come from the string table and are passed with an empty
        /// second argument.
        /// </summary>
        private static void BeginChildCallbacks(JacquesConnectionDetails details)
        {
            // Subscriptions are made only when MonitorSiteEvents is set. Both calls share one
            // subscription variable, so only the last value is kept.
            if (!details.LoginDetails.MonitorSiteEvents)
                return;

            IntPtr subscription = IntPtr.Zero;
            Jccpdll.Jcc_HLI_Subscribe(details.Handle, StringTable.ReadString(4651), "", ref subscription);
            Jccpdll.Jcc_HLI_Subscribe(details.Handle, StringTable.ReadString(4708), "", ref subscription);
            details.LoggingOracle.WriteToLog(LogLevel.Trace, StringTable.ReadString(4759) + details.Device.Name + StringTable.ReadString(1937));
        }

        /// <summary>
        /// Maps the server status to the device's own state: 0 is Online, 1 is OFFLINE, and 2 sends
        /// the device to sleep as a lost connection. Any other status is ignored.
        /// </summary>
        private static void ServerCallback(IntPtr handle, int status)
        {
            try
            {
                JacquesConnectionDetails details;
                // The handle may belong to no active device, or may fire before setup has
                // finished. Either way the event is dropped.
                if (!s_activeHandleConnections.TryGetValue(handle, out details))
                    return;

                switch (status)
                {
                    case 0:
                        details.LoggingOracle.UpdateDeviceState(details.Device.ID, DeviceState.Online, StringTable.ReadString(5154));
                        break;
                    case 1:
                        details.LoggingOracle.UpdateDeviceState(details.Device.ID, DeviceState.OFFLINE, Resources.ServerStatusOffline);
                        break;
                    case 2:
                        // The handle's entry in s_activeHandleConnections is left in place, so
                        // later callbacks on this handle still find the details while the device
                        // sleeps.
                        QueueNextSleep(details, true);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A new logger is used here because the exception may have been thrown before
                // details were found. Catching keeps the exception from leaving the callback.
                new LoggingOracle(JacquesPluginDescription.IntegrationName).WriteExceptionToLog(StringTable.ReadString(5173), ex);
            }
        }

        /// <summary>
        /// Builds a queue element from the call data, sets its text, type and transition from the
        /// call state, optionally logs it, updates CurrentCallQueue, and notifies the intercom
        /// interface with that one element.
        /// </summary>
        private static void CallNotifyCallback(IntPtr handle, int callState, IntPtr data)
        {
            try
            {
                JacquesConnectionDetails details;
                if (!s_activeHandleConnections.TryGetValue(handle, out details))
                    return;

                JacquesQueueElement queueElement = JacquesHelpers.CreateJacquesCallData(handle, data, details);
                // IntercomEvent is only a starting value; every handled state below replaces it,
                // and unknown states return before it is used.
                Transitions transition = Transitions.IntercomEvent;
                // 0 is a new request, 1 is answered, 2 is ended but kept as a CallRequest in the
                // queue, and 3 is ended as a Message and removed from the queue. Any other state
                // returns without logging, queue changes or notification.
                switch (callState)
                {
                    case 0:
                        queueElement.Description = string.Format(StringTable.ReadString(5248), queueElement.CallerName, queueElement.CallerAddress, queueElement.Priority, queueElement.DestinationName, queueElement.DestinationAddress, queueElement.UserData);
                        queueElement.QueueType = QueueType.CallRequest;
                        transition = Transitions.IntercomCallRequest;
                        break;
                    case 3:
                        queueElement.Description = string.Format(StringTable.ReadString(5422), queueElement.CallerName, queueElement.CallerAddress, queueElement.Priority, queueElement.DestinationName, queueElement.DestinationAddress, queueElement.UserData);
                        queueElement.QueueType = QueueType.Message;
                        transition = Transitions.IntercomCallEnded;
                        break;
                    case 1:
                        queueElement.Description = string.Format(StringTable.ReadString(5602), queueElement.CallerName, queueElement.CallerAddress, queueElement.DestinationName, queueElement.DestinationAddress, queueElement.UserData);
                        queueElement.QueueType = QueueType.CallConnected;
                        transition = Transitions.IntercomCallAnswered;
                        break;
                    case 2:
                        queueElement.Description = string.Format(StringTable.ReadString(5734), queueElement.CallerName, queueElement.CallerAddress, queueElement.DestinationName, queueElement.DestinationAddress, queueElement.UserData);
                        queueElement.QueueType = QueueType.CallRequest;
                        transition = Transitions.IntercomCallEnded;
                        break;
                    default:
                        return;
                }

                // Caller and destination addresses are looked up among the child points. The
                // (string) casts throw if an address is not a string, and that exception is caught
                // and logged below.
                if (details.LoginDetails.MonitorCalls)
                {
                    DeviceInfo callerDevice;
                    details.DeviceMap.TryGetValue((string)queueElement.CallerAddress, out callerDevice);
                    DeviceInfo destinationDevice;
                    details.DeviceMap.TryGetValue((string)queueElement.DestinationAddress, out destinationDevice);

                    // Example: if both addresses map to points, the event device is the caller and
                    // the parent is the destination. If only the caller maps, the parent is the
                    // server device. If the caller does not map, the event device is the
                    // destination (possibly null) and the parent is the server device.
                    DeviceInfo eventDevice = callerDevice ?? destinationDevice;
                    DeviceInfo parentDevice = callerDevice == null ? details.Device : destinationDevice ?? details.Device;
                    details.LoggingOracle.LogMessageAndReview(LogLevel.Info, queueElement.Description, eventDevice, parentDevice, transition, Levels.User, DateTimeOffset.Now);
                }

                // Only state 3 ends the call in the queue. State 2 also uses IntercomCallEnded but
                // keeps the element, replacing the earlier entry for that UserData.
                if (callState == 3)
                {
                    queueElement.Completed = true;
                    details.CurrentCallQueue.Remove((string)queueElement.UserData);
                }
                else
                {
                    // A null UserData throws here, as a dictionary key cannot be null, so such an
                    // event is logged as an exception and no notification is sent.
                    details.CurrentCallQueue[(string)queueElement.UserData] = queueElement;
                }

                // Sends only the changed element, not the whole queue. For state 3 it goes out
                // marked Completed after it has been removed locally.
                JacquesPluginDescription.IntercomInterface.NotifyQueueUpdate(details.Id, new List<JacquesQueueElement>() { queueElement });
            }
            catch (Exception ex)
            {
                new LoggingOracle(JacquesPluginDescription.IntegrationName).WriteExceptionToLog(StringTable.ReadString(5872), ex);
            }
        }

        /// <summary>
        /// Reads point data from the event. The device is updated only if the point maps to a child
        /// device, and which property is present decides between a state update and one of two
        /// logged messages.
        /// </summary>
        private static void CallTagCallback(IntPtr handle, int tagEvent, IntPtr data)
        {
            try
            {
                JacquesConnectionDetails details;
                if (!s_activeHandleConnections.TryGetValue(handle, out details))
                    return;

                // Also stores or refreshes the point in ChildDevices, even when the point turns
                // out to be unmonitored below.
                JacquesIntercomPointData pointData = ReadPointData(handle, data, details);
                DeviceInfo pointDevice;
                // An empty tag, or a tag that is not in DeviceMap, is reported as an event for an
                // unmonitored device and then ignored.
                if (string.IsNullOrEmpty(pointData.Tag) || !details.DeviceMap.TryGetValue(pointData.Tag, out pointDevice))
                {
                    details.LoggingOracle.LogEventUnmonitoredDevice(details.Device, pointData.Tag, tagEvent.ToString());
                    return;
                }

                // Both properties must be present for a state change. The checks below are tried
                // in order and the first one that matches wins, so an event that carries more than
                // one property is handled once.
                if (JacquesHelpers.GetCallProperty(handle, data, StringTable.ReadString(5939)) != null
                    && JacquesHelpers.GetCallProperty(handle, data, StringTable.ReadString(5964)) != null)
                {
                    // Only a case-insensitive match against one table string gives OFFLINE; every
                    // other state text, including an empty one, counts as Online. A null State
                    // throws and is logged below.
                    DeviceState state = pointData.State.Equals(StringTable.ReadString(5987), StringComparison.InvariantCultureIgnoreCase) ? DeviceState.OFFLINE : DeviceState.Online;
                    details.LoggingOracle.UpdateDeviceState(pointDevice.ID, state, StringTable.ReadString(6000) + pointData.Description);
                }
                else if (JacquesHelpers.GetCallProperty(handle, data, StringTable.ReadString(6029)) != null)
                {
                    // Uses DateTime.Now here, whereas the other callbacks pass DateTimeOffset.Now.
                    details.LoggingOracle.LogMessageAndReview(LogLevel.Info, pointData.Name + StringTable.ReadString(6052) + pointData.Tag + StringTable.ReadString(6065) + pointData.Value + StringTable.ReadString(6090), pointDevice, details.Device, Transitions.IntercomEvent, Levels.User, DateTime.Now);
                }
                else if (JacquesHelpers.GetCallProperty(handle, data, StringTable.ReadString(6101)) != null)
                {
                    details.LoggingOracle.LogMessageAndReview(LogLevel.Info, pointData.Name + StringTable.ReadString(6052) + pointData.Tag + StringTable.ReadString(6126) + pointData.Value, pointDevice, details.Device, Transitions.IntercomEvent, Levels.User, DateTime.Now);
                }
            }
            catch (Exception ex)
            {
                new LoggingOracle(JacquesPluginDescription.IntegrationName).WriteExceptionToLog(StringTable.ReadString(6145), ex);
            }
        }

        /// <summary>
        /// Reuses the stored point for the id when there is one and otherwise creates a new one,
        /// then overwrites Name, State, Description and Value from the event. This means a property
        /// missing from the event replaces the previous value with whatever GetCallProperty
        /// returns.
        /// </summary>
        private static JacquesIntercomPointData ReadPointData(IntPtr handle, IntPtr data, JacquesConnectionDetails details)
        {
            // A missing id becomes the empty string. Such a point is always created fresh and is
            // stored under the "" key below.
            string pointId = JacquesHelpers.GetCallProperty(handle, data, StringTable.ReadString(4332)) ?? "";
            JacquesIntercomPointData pointData;
            if (string.IsNullOrWhiteSpace(pointId) || !details.ChildDevices.TryGetValue(pointId, out pointData))
            {
                pointData = new JacquesIntercomPointData(pointId);
            }

            pointData.Name = JacquesHelpers.GetCallProperty(handle, data, StringTable.ReadString(6210));
            pointData.State = JacquesHelpers.GetCallProperty(handle, data, StringTable.ReadString(6219));
            pointData.Description = JacquesHelpers.GetCallProperty(handle, data, StringTable.ReadString(6230));
            pointData.Value = JacquesHelpers.GetCallProperty(handle, data, StringTable.ReadString(6239));
            details.ChildDevices[pointId] = pointData;
            return pointData;
        }

        /// <summary>
        /// Maps endpoint event codes 0 to 9 to a state for the child point named by the event.
        /// Codes outside 0 to 9 are ignored, and unknown points are reported as unmonitored.
        /// </summary>
        private static void EndpointEventCallback(IntPtr handle, int endpointEvent, IntPtr data)
        {
            try
            {
                JacquesConnectionDetails details;
                if (!s_activeHandleConnections.TryGetValue(handle, out details))
                    return;

                // A missing id becomes the empty string, which matches a child only if a child's
                // Id is itself "".
                string pointId = JacquesHelpers.GetCallProperty(handle, data, StringTable.ReadString(4332)) ?? "";
                DeviceInfo pointDevice;
                if (!details.DeviceMap.TryGetValue(pointId, out pointDevice))
                {
                    details.LoggingOracle.LogEventUnmonitoredDevice(details.Device, pointId, endpointEvent.ToString());
                    return;
                }

                // Several codes share a DeviceState but each carries its own translated text: 0,
                // 2, 3 and 9 give OFFLINE, 4 and 8 give Alarm, and 6 and 7 give FAULT.
                switch (endpointEvent)
                {
                    case 0:
                        details.LoggingOracle.UpdateDeviceState(pointDevice.ID, DeviceState.OFFLINE, TS.Translate(StringTable.ReadString(6260)));
                        break;
                    case 1:
                        details.LoggingOracle.UpdateDeviceState(pointDevice.ID, DeviceState.Online, TS.Translate(StringTable.ReadString(6273)));
                        break;
                    case 2:
                        details.LoggingOracle.UpdateDeviceState(pointDevice.ID, DeviceState.OFFLINE, TS.Translate(StringTable.ReadString(6288)));
                        break;
                    case 3:
                        details.LoggingOracle.UpdateDeviceState(pointDevice.ID, DeviceState.OFFLINE, TS.Translate(StringTable.ReadString(6305)));
                        break;
                    case 4:
                        details.LoggingOracle.UpdateDeviceState(pointDevice.ID, DeviceState.Alarm, TS.Translate(StringTable.ReadString(6320)));
                        break;
                    case 5:
                        details.LoggingOracle.UpdateDeviceState(pointDevice.ID, DeviceState.Busy, TS.Translate(StringTable.ReadString(6335)));
                        break;
                    case 6:
                        details.LoggingOracle.UpdateDeviceState(pointDevice.ID, DeviceState.FAULT, TS.Translate(StringTable.ReadString(6350)));
                        break;
                    case 7:
                        details.LoggingOracle.UpdateDeviceState(pointDevice.ID, DeviceState.FAULT, TS.Translate(StringTable.ReadString(6369)));
                        break;
                    case 8:
                        details.LoggingOracle.UpdateDeviceState(pointDevice.ID, DeviceState.Alarm, TS.Translate(StringTable.ReadString(6384)));
                        break;
                    case 9:
                        details.LoggingOracle.UpdateDeviceState(pointDevice.ID, DeviceState.OFFLINE, TS.Translate(StringTable.ReadString(6417)));
                        break;
                }
            }
            catch (Exception ex)
            {
                new LoggingOracle(JacquesPluginDescription.IntegrationName).WriteExceptionToLog(StringTable.ReadString(6442), ex);
            }
        }

        /// <summary>
        /// Applies to the server device itself, not to a child point, and is registered only when
        /// MonitorServerState is set. States 0 to 6 are handled and any other state is ignored.
        /// </summary>
        private static void StateChangeCallback(IntPtr handle, int state)
        {
            try
            {
                JacquesConnectionDetails details;
                if (!s_activeHandleConnections.TryGetValue(handle, out details))
                    return;

                // States 2 to 6 reuse the texts of endpoint events 6, 5, 4, 3 and 2 in that order.
                // 0, 1, 5 and 6 give OFFLINE, 2 gives FAULT, 3 gives Busy and 4 gives Alarm.
                switch (state)
                {
                    case 0:
                        details.LoggingOracle.UpdateDeviceState(details.Device.ID, DeviceState.OFFLINE, TS.Translate(StringTable.ReadString(6515)));
                        break;
                    case 1:
                        details.LoggingOracle.UpdateDeviceState(details.Device.ID, DeviceState.OFFLINE, TS.Translate(StringTable.ReadString(6538)));
                        break;
                    case 2:
                        details.LoggingOracle.UpdateDeviceState(details.Device.ID, DeviceState.FAULT, TS.Translate(StringTable.ReadString(6350)));
                        break;
                    case 3:
                        details.LoggingOracle.UpdateDeviceState(details.Device.ID, DeviceState.Busy, TS.Translate(StringTable.ReadString(6335)));
                        break;
                    case 4:
                        details.LoggingOracle.UpdateDeviceState(details.Device.ID, DeviceState.Alarm, TS.Translate(StringTable.ReadString(6320)));
                        break;
                    case 5:
                        details.LoggingOracle.UpdateDeviceState(details.Device.ID, DeviceState.OFFLINE, TS.Translate(StringTable.ReadString(6305)));
                        break;
                    case 6:
                        details.LoggingOracle.UpdateDeviceState(details.Device.ID, DeviceState.OFFLINE, TS.Translate(StringTable.ReadString(6288)));
                        break;
                }
            }
            catch (Exception ex)
            {
                new LoggingOracle(JacquesPluginDescription.IntegrationName).WriteExceptionToLog(StringTable.ReadString(6547), ex);
            }
        }

        /// <summary>
        /// Handles only call events 0 and 2. For a known child point it stores the event's stream
        /// URL as that point's state cache and logs it.
        /// </summary>
        private static void CallHandlerCallback(IntPtr handle, int callEvent, IntPtr data)
        {
            try
            {
                // Filtered before the handle lookup, so any other event costs no dictionary or
                // property reads.
                if (callEvent != 0 && callEvent != 2)
                    return;

                JacquesConnectionDetails details;
                if (!s_activeHandleConnections.TryGetValue(handle, out details))
                    return;

                string pointId = JacquesHelpers.GetCallProperty(handle, data, StringTable.ReadString(4332)) ?? "";
                DeviceInfo pointDevice;
                if (!details.DeviceMap.TryGetValue(pointId, out pointDevice))
                    return;

                // Saved as-is, so a missing property stores whatever GetCallProperty returns for
                // it.
                string streamUrl = JacquesHelpers.GetCallProperty(handle, data, StringTable.ReadString(6616));
                JacquesVideoDetails videoDetails = new JacquesVideoDetails()
                {
                    ReceiveIPAndPort = streamUrl,
                };

                // The stream URL is saved as the child point's state cache, replacing
                // what was saved for that point before.
                JacquesPluginDescription.HostInterface.SetStateCache(pointDevice.ID, IntegrationSerializeHelper.SerializeItem<JacquesVideoDetails>(videoDetails));
                details.LoggingOracle.WriteToLog(LogLevel.Debug, StringTable.ReadString(6643) + streamUrl + StringTable.ReadString(1937));
            }
            catch (Exception ex)
            {
                new LoggingOracle(JacquesPluginDescription.IntegrationName).WriteExceptionToLog(StringTable.ReadString(6692), ex);
            }
        }

        /// <summary>
        /// Logs every site event as a review, apart from two event types that are skipped. The
        /// matching child point, if any, becomes the event device.
        /// </summary>
        private static void SiteChangedCallback(IntPtr handle, string eventType, string pointId)
        {
            try
            {
                JacquesConnectionDetails details;
                // The two skipped types are compared with exact, case-sensitive string equality.
                if (!s_activeHandleConnections.TryGetValue(handle, out details)
                    || eventType == StringTable.ReadString(6761)
                    || eventType == StringTable.ReadString(6782))
                {
                    return;
                }

                DeviceInfo pointDevice;
                // An unknown pointId leaves pointDevice null, and the review is still logged
                // against the server device.
                details.DeviceMap.TryGetValue(pointId, out pointDevice);
                // SiteEventTransition runs while the arguments are being built. A null eventType
                // makes it throw before anything is logged, and the catch below logs that
                // exception.
                details.LoggingOracle.LogMessageAndReview(LogLevel.Info, StringTable.ReadString(6791) + details.Device.Name + StringTable.ReadString(6822) + eventType + StringTable.ReadString(6831) + pointId, pointDevice, details.Device, SiteEventTransition(eventType), Levels.User, DateTimeOffset.Now);
            }
            catch (Exception ex)
            {
                new LoggingOracle(JacquesPluginDescription.IntegrationName).WriteExceptionToLog(StringTable.ReadString(6836), ex);
            }
        }

        /// <summary>
        /// Returns IntercomContactOpen for exactly one event name and IntercomEvent for every other
        /// name.
        /// </summary>
        private static Transitions SiteEventTransition(string eventType)
        {
            // Upper-cased with the current culture, so the table string it is compared with must
            // already be in upper case to match.
            string eventName = eventType.ToUpper();
            if (eventName == StringTable.ReadString(6901))
            {
                return Transitions.IntercomContactOpen;
            }

            return Transitions.IntercomEvent;
        }
		#endregion Callbacks
    } 
}
