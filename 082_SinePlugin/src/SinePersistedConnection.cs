/*
 * Keeps one long-lived Sine connection per device ID and moves it between an active table and a
 * failed table. AssignDeviceIntegritiAPI must run first: it builds the instance from the device's
 * serialized attributes and cached state and puts it in the active table, and only then does
 * BeginPersistedConnection start a visit manager for it. Events from that manager flow back
 * through the instance's two delegates to the host, which receives state notifications and
 * serialized state to persist. A failed start moves the instance to the failed table, and a timer
 * retries those instances until they succeed or StopPersistedConnection removes them.
 */
using DelegateBinding;
using IXLAVO.Integration.Util;
using IXLAVO.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LogLevel = IXLAVO.Logging.LogLevel;
using DeviceState = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState;

namespace SinePlugin
{
	public class SinePersistedConnection
	{
		/// <summary>
		/// Per-device bundle of settings, restorable state, API handle and the current visit
		/// manager. Its two delegates are set once when the instance is built, and those exact
		/// objects are added to and removed from each manager's events.
		/// </summary>
		public class SineInstance : ConnectionDetails
		{
			private SineSystemData _systemData;
			public SineSystemData SystemData
			{
				get
				{
					return _systemData;
				}
				set { _systemData = value; }
			}

			private SineStateData _stateData;
			public SineStateData StateData
			{
				get
				{
					return _stateData;
				}
				set
				{
					_stateData = value;
				}
			}

			private IApi _integritiAPI;
			public IApi IntegritiAPI { get { return _integritiAPI; } set { _integritiAPI = value; } }

			private SineVisitManager _visitManager;

			public SineVisitManager VisitManager
			{
				get { return _visitManager; }
				set { _visitManager = value; }
			}

			private EventHandler<EventArgs<EntitySyncManager.ConnectionState>> _ConnectionStateEvent;

			public EventHandler<EventArgs<EntitySyncManager.ConnectionState>> ConnectionStateEvent
			{
				get { return _ConnectionStateEvent; }
				set { _ConnectionStateEvent = value; }
			}

			private EventHandler _PersistStateData;

			public EventHandler PersistStateData
			{
				get { return _PersistStateData; }
				set { _PersistStateData = value; }
			}
		}

		/// <summary>
		/// Devices whose connection is set up or running; a device found here or in the failed
		/// table counts as enabled.
		/// </summary>
		public static Dictionary<Guid, SineInstance> s_activePersistedConnections = new Dictionary<Guid, SineInstance>();
		/// <summary>
		/// Guarded by _failedPersistedConnectionLock, because the retry timer callback runs on a
		/// thread-pool thread.
		/// </summary>
		private static Dictionary<Guid, SineInstance> s_failedPersistedConnections = new Dictionary<Guid, SineInstance>();
		private static readonly object _failedPersistedConnectionLock = new object();

		/// <summary>
		/// A due time of -1 keeps the timer idle until ConnectionFailed calls Change.
		/// </summary>
		private static Timer retryTimer = new Timer((o) =>
		{
			RetryFailedConnections(o);
		}, null, -1, 60000);

		private static IHostInterface hostInterface
		{
			get
			{
				return SinePluginDescription.HostInterface;
			}
		}

		/// <summary>
		/// Checks if given device should have persisted connection
		/// </summary>
		/// <param name="deviceId"></param>
		/// <returns></returns>
		public static bool PersistedConnectionEnabled(Guid deviceId)
		{
			return s_activePersistedConnections.ContainsKey(deviceId) || s_failedPersistedConnections.ContainsKey(deviceId);
		}

		/// <summary>
		/// Assigns an integriti Api object to device so interface can do database lookups when needed
		/// Can be in the form of ApiD for Db Dll interface type and ApiT for remote interfaces
		/// </summary>
		/// <param name="device"></param>
		/// <param name="integritiApi"></param>
		public static void AssignDeviceIntegritiAPI(DeviceInfo device, IApi integritiApi)
		{
			hostInterface.Log(LogLevel.info, 20, false);
			SineInstance connection = GetVisitManagerAndVisitor(device);
			connection.IntegritiAPI = integritiApi;
			// Replaces any earlier instance for the same device, so a reassignment starts from
			// freshly loaded settings and state.
			s_activePersistedConnections[device.ID] = connection;
		}

		private static SineInstance GetVisitManagerAndVisitor(DeviceInfo device)
		{

			var settings = IntegrationSerializeHelper.DeserializeItem<SineSystemData>(device.Attributes);

			SineStateData persistedState; string persistedStateJson = hostInterface.RetrieveStateCache(device.ID);
			// An empty or whitespace cache, such as for a device with nothing saved yet, yields a
			// default SineStateData instead of a deserialization attempt.
			if (string.IsNullOrWhiteSpace(persistedStateJson))
				persistedState = new SineStateData();
			else
				persistedState = IntegrationSerializeHelper.DeserializeItem<SineStateData>(persistedStateJson);

			SineInstance persistedConnection = new SineInstance();
			persistedConnection.SystemData = settings;
			persistedConnection.StateData = persistedState;
			persistedConnection.Id = device.ID;

			persistedConnection.Device = device;

            // The lambdas capture this instance so host notifications and state saves carry its
            // Id; += on the still-null fields simply stores each lambda.
            persistedConnection.ConnectionStateEvent +=(s, e) => ConnectionStateEvent(persistedConnection, e);
			persistedConnection.PersistStateData += (o, d) => ConnectionStatePersist(persistedConnection);
			return persistedConnection;
		}
		private static void ConnectionStateEvent(SineInstance persistedConnection, EventArgs<EntitySyncManager.ConnectionState> e)
		{
			hostInterface.Log(LogLevel.debug, $"Device connection state persisted connection {persistedConnection.Id}", $"Changing device state to {e.Data.State} isActive: {e.Data.State == DeviceState.Active} isLocalNetConnection: {e.Data.State == DeviceState.LocalNet}");
			hostInterface.NotifyState(persistedConnection.Id, e.Data.State, e.Data.Message);
		}

		private static void ConnectionStatePersist(SineInstance persistedConnection)
		{
			hostInterface.Log(LogLevel.debug, $"Device connection state change persisted connection {persistedConnection.Id}", $"Saving state information");
			// The whole StateData is serialized on every request, in the same format that
			// GetVisitManagerAndVisitor deserializes from the state cache.
			hostInterface.PersistStateData(persistedConnection.Id, IntegrationSerializeHelper.SerializeItem(persistedConnection.StateData));
		}

		/// <summary>
		/// Starts a persisted connection
		/// </summary>
		/// <param name="deviceInfo"></param>
		public static void BeginPersistedConnection(DeviceInfo deviceInfo)
		{
			// Devices that have not yet been given an API through AssignDeviceIntegritiAPI are
			// ignored here.
			SineInstance state; if (s_activePersistedConnections.TryGetValue(deviceInfo.ID, out state))
			{
				if (!BeginPersistedConnection(state))
				{
					// Passing false skips the critical log, but the instance still moves to the
					// failed table for the timer to retry.
					ConnectionFailed(state, false);
				}
			}
		}

		/// <summary>
		/// Any exception from building or starting the manager is logged and turned into false, so
		/// callers can choose between retry and cleanup.
		/// </summary>
		private static bool BeginPersistedConnection(SineInstance persistedConnection)
		{
			bool success = false;
			try
			{
				InitializeConnection(persistedConnection);
				success = true;
			}
			catch (Exception ex)
			{
				hostInterface.Log(LogLevel.error, persistedConnection.Device.Name, ex);
			}
			return success;
		}

		private static void InitializeConnection(SineInstance persistedConnection)
		{
			var visitor = SineConnectionManager.GetVisitState(persistedConnection.Device);
			// The connection always runs on a freshly built manager.
			persistedConnection.VisitManager = new SineVisitManager(persistedConnection.IntegritiAPI, hostInterface, persistedConnection.SystemData, persistedConnection.StateData, persistedConnection.Device,
				new LoggingOracle(persistedConnection.Device.Name, hostInterface, persistedConnection.SystemData.DeviceData.LogVerbosity));
			// Adding the instance's stored delegates rather than new lambdas lets
			// CleanupConnectionResources remove exactly these later with -=.
			persistedConnection.VisitManager.ConnectionStateUpdate += persistedConnection.ConnectionStateEvent;
			persistedConnection.VisitManager.PersistStateData += persistedConnection.PersistStateData;
			persistedConnection.VisitManager.Start();
			hostInterface.Log(LogLevel.info, persistedConnection.Device.Name, "Sine connection programmed.");
		}

		/// <summary>
		/// Stop persisted connection if it is active
		/// </summary>
		/// <param name="deviceId"></param>
		public static void StopPersistedConnection(Guid deviceId)
		{
			SineInstance failedInstance;
			// Removing under the lock makes this wait for a retry pass that is already running.
			lock (_failedPersistedConnectionLock)
			{
				if (s_failedPersistedConnections.TryGetValue(deviceId, out failedInstance))
					s_failedPersistedConnections.Remove(deviceId);
			}

			SineInstance instance;
			if (s_activePersistedConnections.TryGetValue(deviceId, out instance))
			{
				// The manager is stopped and unsubscribed before the instance leaves the table.
				CleanupConnectionResources(instance);
				var success = s_activePersistedConnections.Remove(deviceId);
			}



			// The active instance takes precedence. A failed one already had its manager stopped
			// when it failed, so here it only needs disposing.
			var conn = instance ?? failedInstance;
			// Casting a null VisitManager yields null, so the ?. skips disposal when no manager
			// was ever built.
			if (conn != null)
			{

				((IDisposable)conn.VisitManager)?.Dispose();

				hostInterface.Log(LogLevel.info, conn.Device.Name, "Sine connection stopped.");

			}
		}

		private static void CleanupConnectionResources(SineInstance persistedConnection)
		{
			// VisitManager is null when no manager was ever built, for example when the
			// constructor threw on the first start.
			if (persistedConnection.VisitManager != null)
			{
				persistedConnection.VisitManager.Stop();
				persistedConnection.VisitManager.ConnectionStateUpdate -= persistedConnection.ConnectionStateEvent;
				persistedConnection.VisitManager.PersistStateData -= persistedConnection.PersistStateData;
			}
			// The visit state is removed even when there is no manager.
			SineConnectionManager.RemoveVisitState(persistedConnection.Id);
		}

		private static void ConnectionFailed(SineInstance persistedConnection, bool logCritical)
		{
			CleanupConnectionResources(persistedConnection);
			if (logCritical)
			{
				hostInterface.Log(LogLevel.critical, persistedConnection.Device.Name, "Sine Connection failed to connect it will try again later.");
			}

			// Only an active instance is moved. If StopPersistedConnection already removed the
			// device, the failure ends here and no retry is scheduled.
			if (!s_activePersistedConnections.ContainsKey(persistedConnection.Id))
				return;
			var success = s_activePersistedConnections.Remove(persistedConnection.Id);

			lock (_failedPersistedConnectionLock)
			{
				s_failedPersistedConnections[persistedConnection.Id] = persistedConnection;
			}
			// Each failure restarts the schedule: the first retry comes 10 s from now, then one
			// every 60 s. Once the failed table is empty the ticks find nothing to do.
			retryTimer.Change(10000, 60000);
		}

		private static void RetryFailedConnections(object state)
		{
			lock (_failedPersistedConnectionLock)
			{
				// ToList takes a snapshot because successful entries are removed from the
				// dictionary inside the loop.
				foreach (var instance in s_failedPersistedConnections.Values.ToList())
				{
					// Exceptions from one device are swallowed, so the remaining devices are still
					// tried on the same tick.
					try
					{
						if (BeginPersistedConnection(instance))
						{
							s_failedPersistedConnections.Remove(instance.Id);
							s_activePersistedConnections[instance.Id] = instance;
							hostInterface.Log(LogLevel.info, instance.Device.Name, "Sine Connection retry succeeded.");
						}
						else
						{
							// A failed retry stops the manager it started and drops the visit
							// state. The instance stays in the failed table for the next tick.
							CleanupConnectionResources(instance);
						}
					}
					catch
					{
					}
				}
			}
		}
	}
}
