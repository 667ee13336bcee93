/*
 * Keeps one connection instance per Traka device in two static maps, active and pending, both
 * guarded by s_pendingLock. AssignDeviceIntegritiAPI builds an instance from the device attributes
 * and the host's cached state and registers it as active. BeginPersistedConnection then starts its
 * user-sync and event managers. If starting fails, QueueReconnect tears the managers down, moves
 * the instance to pending and arms a timer that keeps retrying it. Row-version and state changes
 * raised by the user-sync manager are written back to the host state cache through handlers wired
 * up when the instance is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace TrakaPlugin
{
	public class TrakaPersistedConnection
	{
		/// <summary>
		/// Although public, every read and write of this map inside this class is made while
		/// holding s_pendingLock.
		/// </summary>
		public static Dictionary<Guid, TrakaInstance> s_activePersistedConnections = new Dictionary<Guid, TrakaInstance>();

		private static Dictionary<Guid, TrakaInstance> s_pendingConnections = new Dictionary<Guid, TrakaInstance>();
		private static object s_pendingLock = new object();

		/// <summary>
		/// A due time of -1 keeps the timer idle until QueueReconnect calls Change, so no retries
		/// run before the first failure.
		/// </summary>
		private static Timer s_retryTimer = new Timer(RetryPendingConnections, null, -1, 60000);

		private static IHostInterface Host => TrakaPluginDescription.HostInterface;

		/// <summary>
		/// Per-device bundle of configuration, cached state and running managers; the two handler
		/// properties hold the exact delegates that StartManagers subscribes and StopManagers later
		/// unsubscribes.
		/// </summary>
		public class TrakaInstance : ConnectionDetails
		{
			private TrakaSystemData _systemData;

			private TrakaStateData _stateData;

			private IApi _integritiApi;

			private TrakaUserSyncManager _userSyncManager;

			private EventHandler<IXLAVO.Util.EventArgs<long>> _rowUpdateEvent;

			private EventHandler _persistStateData;

			private TrakaEventManager _eventManager;

			public TrakaSystemData SystemData
			{
				get
				{
					return _systemData;
				}
				set
				{
					_systemData = value;
				}
			}

			public TrakaStateData StateData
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

			public IApi IntegritiAPI
			{
				get
				{
					return _integritiApi;
				}
				set
				{
					_integritiApi = value;
				}
			}

			public TrakaUserSyncManager UserSyncManager
			{
				get
				{
					return _userSyncManager;
				}
				set
				{
					_userSyncManager = value;
				}
			}

			public EventHandler<IXLAVO.Util.EventArgs<long>> RowUpdateEvent
			{
				get
				{
					return _rowUpdateEvent;
				}
				set
				{
					_rowUpdateEvent = value;
				}
			}

			public EventHandler PersistStateData
			{
				get
				{
					return _persistStateData;
				}
				set
				{
					_persistStateData = value;
				}
			}

			public TrakaEventManager EventManager
			{
				get
				{
					return _eventManager;
				}
				set
				{
					_eventManager = value;
				}
			}
		}

		/// <summary>
		/// Returns true when the device is either running or waiting for a retry.
		/// </summary>
		public static bool PersistedConnectionEnabled(Guid deviceId)
		{
			lock (s_pendingLock)
			{
				if (!s_activePersistedConnections.ContainsKey(deviceId))
				{
					return s_pendingConnections.ContainsKey(deviceId);
				}
				return true;
			}
		}

		public static void AssignDeviceIntegritiAPI(DeviceInfo device, IApi integritiApi)
		{
			Licensing.EnsureVersionLicensed(Host, 21, false);

			TrakaInstance trakaInstance = CreateInstance(device);
			trakaInstance.IntegritiAPI = integritiApi;
			lock (s_pendingLock)
			{
				// The indexer overwrites any existing entry for the same device ID.
				s_activePersistedConnections[device.ID] = trakaInstance;
			}
		}

		/// Given a device instantiate a TrakaInstance object.
		private static TrakaInstance CreateInstance(DeviceInfo deviceInfo)
		{
			TrakaSystemData trakaSystemData = IntegrationSerializeHelper.DeserializeItem<TrakaSystemData>(deviceInfo.Attributes);

			string stateCache = Host.RetrieveStateCache(deviceInfo.ID);
			TrakaStateData trakaStateData;
			// An empty or whitespace cache gives a fresh state object, so LastRowVersion starts at
			// its default.
			if (string.IsNullOrWhiteSpace(stateCache))
			{
				trakaStateData = new TrakaStateData();
			}
			else
			{
				trakaStateData = IntegrationSerializeHelper.DeserializeItem<TrakaStateData>(stateCache);
			}

			TrakaInstance trakaInstance = new TrakaInstance();
			trakaInstance.Id = deviceInfo.ID;
			trakaInstance.SystemData = trakaSystemData;
			trakaInstance.StateData = trakaStateData;
			trakaInstance.Device = deviceInfo;

			// Falls back to LogVerbosity.Message when the system data or its device data is null.
			trakaInstance.LoggingOracle = new LoggingOracle(
				TrakaPluginDescription.IntegrationName,
				Host,
				trakaSystemData?.DeviceData?.LogVerbosity ?? LogVerbosity.Message);

			// The lambdas capture this instance, so each handler writes the state cache of its own
			// device.
			trakaInstance.RowUpdateEvent += (sender, args) => UpdateLastRow(trakaInstance, args);
			trakaInstance.PersistStateData += (sender, args) => SaveStateData(trakaInstance);

			return trakaInstance;
		}

		private static void SaveStateData(TrakaInstance instance)
		{
			Host.SetStateCache(instance.Id, IntegrationSerializeHelper.SerializeItem<TrakaStateData>(instance.StateData));
		}

		private static void UpdateLastRow(TrakaInstance instance, IXLAVO.Util.EventArgs<long> args)
		{
			// For example, an event carrying 42 sets LastRowVersion to 42, and the whole state
			// object is then serialized to the cache.
			instance.StateData.LastRowVersion = args.Data;
			Host.SetStateCache(instance.Id, IntegrationSerializeHelper.SerializeItem<TrakaStateData>(instance.StateData));
		}

		/// Begins the Traka connection for a Traka device
		/// that has been assigned an Integriti API.
		public static void BeginPersistedConnection(DeviceInfo deviceInfo)
		{
			TrakaInstance instance;
			bool found;
			lock (s_pendingLock)
			{
				found = s_activePersistedConnections.TryGetValue(deviceInfo.ID, out instance);
			}
			// A device that was never assigned an API is silently ignored.
			if (found)
			{
				if (!TryStartInstance(instance))
				{
					// Passing false skips the connection-lost log, because this is a first start
					// rather than a drop.
					QueueReconnect(instance, false);
				}
			}
		}

		private static bool TryStartInstance(TrakaInstance instance)
		{
			bool started = false;

			// Any exception from StartManagers is logged and reported as false, and the connected
			// log is written only after the managers have started.
			try
			{
				StartManagers(instance);
				started = true;
				instance.LoggingOracle.LogPersistedConnectionConnected(instance.Device);
			}
			catch (Exception ex)
			{
				instance.LoggingOracle.LogPersistedConnectionFailedToBegin(instance.Device, ex);
			}
			return started;
		}

		private static void StartManagers(TrakaInstance instance)
		{
			ITrakaConnection connection = TrakaConnectionManager.GetConnection(instance.Device);
			if (instance.SystemData.DeviceData.SyncUsers)
			{
				instance.UserSyncManager = new TrakaUserSyncManager(instance.Id, instance.IntegritiAPI, Host, instance.Device.Name, instance.LoggingOracle, instance.Device, instance.SystemData, instance.StateData, connection);
				instance.UserSyncManager.RowVersionUpdate += instance.RowUpdateEvent;
				instance.UserSyncManager.PersistStateData += instance.PersistStateData;
				// Sync resumes from the last persisted row version rather than from the beginning.
				instance.UserSyncManager.Start(instance.StateData.LastRowVersion);
			}
			if (instance.SystemData.DeviceData.ListenForEvents)
			{
				instance.EventManager = new TrakaEventManager(instance.Device, instance.LoggingOracle, instance.SystemData, instance.IntegritiAPI, connection);
				instance.EventManager.Start();
			}
			instance.LoggingOracle.LogPersistedConnectionStarted(instance.Device);
		}

		private static void RetryPendingConnections(object state)
		{
			// The whole retry pass runs under the lock, so stop and status calls wait until it
			// ends. ToList takes a snapshot because entries are removed during the loop.
			lock (s_pendingLock)
			{
				foreach (TrakaInstance current in s_pendingConnections.Values.ToList())
				{
					try
					{
						if (TryStartInstance(current))
						{
							s_pendingConnections.Remove(current.Id);
							s_activePersistedConnections[current.Id] = current;
							current.LoggingOracle.LogPersistedConnectionRestored(current.Device);
						}
						else
						{
							// A failed attempt tears down any partly started managers and drops
							// the connection, so the next timer tick starts clean; the instance
							// stays pending.
							StopManagers(current);
						}
					}
					catch
					{
					}
				}
			}
		}

		public static void StopPersistedConnection(Guid deviceId)
		{
			TrakaInstance pendingInstance;
			TrakaInstance activeInstance;
			// Both maps are cleared under the lock, but managers are stopped outside it. Only the
			// active instance needs stopping, since pending ones were already stopped when they
			// were queued or retried.
			lock (s_pendingLock)
			{
				if (s_pendingConnections.TryGetValue(deviceId, out pendingInstance))
				{
					s_pendingConnections.Remove(deviceId);
				}
				if (s_activePersistedConnections.TryGetValue(deviceId, out activeInstance))
				{
					s_activePersistedConnections.Remove(deviceId);
				}
			}
			if (activeInstance != null)
			{
				StopManagers(activeInstance);
			}
			// Logs the stop once, preferring the active instance when both are present.
			TrakaInstance instance = activeInstance ?? pendingInstance;
			if (instance != null)
			{
				instance.LoggingOracle.LogPersistedConnectionStopped(instance.Device);
			}
		}

		/// <summary>
		/// Manager references are not cleared afterwards, so a repeated call stops them again.
		/// Disconnect runs every time, even when neither manager exists.
		/// </summary>
		private static void StopManagers(TrakaInstance instance)
		{
			if (instance.UserSyncManager != null)
			{
				instance.UserSyncManager.RowVersionUpdate -= instance.RowUpdateEvent;
				instance.UserSyncManager.PersistStateData -= instance.PersistStateData;
				instance.UserSyncManager.Stop();
			}
			if (instance.EventManager != null)
			{
				instance.EventManager.Shutdown();
			}
			TrakaConnectionManager.Disconnect(instance.Id);
		}

		private static void QueueReconnect(TrakaInstance instance, bool connectionLost)
		{
			// Teardown happens before taking the lock, keeping the manager shutdown out of the
			// critical section.
			StopManagers(instance);
			if (connectionLost)
			{
				instance.LoggingOracle.LogPersistedConnectionLost(instance.Device);
			}
			lock (s_pendingLock)
			{
				// If StopPersistedConnection already removed the device, it is not requeued and
				// the timer is left unchanged.
				if (!s_activePersistedConnections.ContainsKey(instance.Id))
				{
					return;
				}
				s_activePersistedConnections.Remove(instance.Id);
				s_pendingConnections[instance.Id] = instance;
			}
			// The first retry fires after 10 s and then every 60 s; the timer keeps ticking even
			// once the pending map is empty.
			s_retryTimer.Change(10000, 60000);
		}
	}
}
