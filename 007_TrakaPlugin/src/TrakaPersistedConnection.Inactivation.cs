using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TrakaPlugin
{
    public class TrakaPersistedConnection
    {
        // ReSharper disable once NotAccessedField.Global
        public static Dictionary<Guid, TrakaInstance> s_activePersistedConnections = new Dictionary<Guid, TrakaInstance>();
        private static Dictionary<Guid, TrakaInstance> s_inactivePersistedConnections = new Dictionary<Guid, TrakaInstance>();
        private static object s_persistedConnectionLock = new object();
        /// <summary>
        /// StartTimer(10000, 60000) is called in InactivateShortPersistedConnection each time a
        /// connection is moved to the inactive list.
        /// </summary>
        private static NonReEntrantTimer s_nonReEntrantTimer = new NonReEntrantTimer(PersistedTimerCallback, null, -1, 60000);

        private static IHostInterface HostInterface { get => TrakaPlugin.s_hostInterface; }

        public static bool PersistedConnectionEnabled(Guid deviceId)
        {
            // A device waiting in the retry list still counts as enabled.
            lock (s_persistedConnectionLock)
            {
                return s_activePersistedConnections.ContainsKey(deviceId) || s_inactivePersistedConnections.ContainsKey(deviceId);
            }
        }

        public static void AssignDeviceIntegritiAPI(DeviceInfo device, IApi integritiApi)
        {
            TrakaPlugin.StartHostInterfaceIfRequired(HostInterface, 25, false);

            TrakaInstance trakaInstance = GetPersistedConnection(device);
            trakaInstance.IntegritiAPI = integritiApi;

            lock (s_persistedConnectionLock)
            {
                s_activePersistedConnections[device.Id] = trakaInstance;
            }
        }

        private static TrakaInstance GetPersistedConnection(DeviceInfo deviceInfo)
        {
            TrakaSystemData systemData = IntegrationSerializeHelper.DeserializeItem<TrakaSystemData>(deviceInfo.Attributes);
            TrakaStateData stateData;

            string stateDataAttribute = HostInterface.GetDeviceAttribute(deviceInfo.Id);
            // With no saved attribute, for example on first run, the device starts from the
            // default state data and its default LastRowId.
            if (string.IsNullOrWhiteSpace(stateDataAttribute))
            {
                stateData = TrakaStateData.DefaultStatusData();
            }
            else
            {
                stateData = IntegrationSerializeHelper.DeserializeItem<TrakaStateData>(stateDataAttribute);
            }

            var trakaInstance = new TrakaInstance
            {
                ConnectionId = deviceInfo.Id,
                SystemData = systemData,
                StateData = stateData,
                Device = deviceInfo,
                LoggingOracle = LogHelper.Initialise(TrakaPlugin.VERSION, HostInterface, systemData?.DeviceData()?.LogVerbosity() ?? LogVerbosity.Basic)
            };

            // The handlers are stored on the instance so that DisposeConnection can unsubscribe
            // these same delegate objects. Each lambda captures its own instance, so saved state
            // goes to the right device.
            trakaInstance.RowUpdateEvent = (_, id) => { UpdateLastRowId(trakaInstance, id); };
            trakaInstance.PersistStateData = (_, _4) => { SaveStateData(trakaInstance); };

            return trakaInstance;
        }

        private static void SaveStateData(TrakaInstance trakaInstance)
        {
            HostInterface.SetStateCache(trakaInstance.ConnectionId, IntegrationSerializeHelper.SerializeItem(trakaInstance.StateData));
        }

        private static void UpdateLastRowId(TrakaInstance trakaInstance, EventArgs<long> rowId)
        {
            // The row id is set in memory first so the serialised state written next includes it.
            trakaInstance.StateData.LastRowId = rowId.Value;
            HostInterface.SetStateCache(trakaInstance.ConnectionId, IntegrationSerializeHelper.SerializeItem(trakaInstance.StateData));
        }

        public static void BeginPersistedConnection(DeviceInfo deviceInfo)
        {
            // Only devices registered through AssignDeviceIntegritiAPI are started. An unknown id
            // does nothing.
            TrakaInstance value;
            bool found;
            lock (s_persistedConnectionLock)
            {
                found = s_activePersistedConnections.TryGetValue(deviceInfo.Id, out value);
            }
            if (found)
            {
                if (!StartPersistedConnection(value))
                {
                    // Passes false so no inactive message is logged. The failed start has already
                    // logged the exception or set the GeneralError state.
                    InactivateShortPersistedConnection(value, false);
                }
            }
        }

        private static bool StartPersistedConnection(TrakaInstance trakaInstance)
        {
            try
            {
                if (CreateConnectionInstance(trakaInstance))
                {
                    trakaInstance.LoggingOracle.LogStarted(trakaInstance.Device);
                    return true;
                }
            }
            catch (Exception e)
            {
                trakaInstance.LoggingOracle.LogStartFailed(trakaInstance.Device, e);
            }

            return false;
        }

        private static bool CreateConnectionInstance(TrakaInstance trakaInstance)
        {
            ITrakaConnection trakaConnection = TrakaConnectionManager.GetConnection(trakaInstance.Device);
            if (trakaConnection == null)
            {
                // With no connection, the device is marked GeneralError and no managers are
                // created, so the caller treats this as a failed start.
                trakaInstance.LoggingOracle.SetDeviceState(trakaInstance.Device.Id, DeviceState.GeneralError, SystemState.GetErrorState(DeviceState.GeneralError));
                return false;
            }

            if (trakaInstance.SystemData.DeviceData().SyncEvents)
            {
                trakaInstance.EventManager = new TrakaEventManager(trakaInstance.ConnectionId, trakaInstance.IntegritiAPI, HostInterface, trakaInstance.Device.TrakaDeviceId(), trakaInstance.LoggingOracle, trakaInstance.Device, trakaInstance.SystemData, trakaInstance.StateData, trakaConnection);
                trakaInstance.EventManager.RowUpdated += trakaInstance.RowUpdateEvent;
                trakaInstance.EventManager.StateDataChanged += trakaInstance.PersistStateData;
                // This runs after the handlers are attached, so the manager resumes from the saved
                // row and any row update it raises is saved.
                trakaInstance.EventManager.SetLastRowId(trakaInstance.StateData.LastRowId);
            }

            if (trakaInstance.SystemData.DeviceData().SyncUsers)
            {
                trakaInstance.UserSyncManager = new TrakaUserSyncManager(trakaInstance.Device, trakaInstance.LoggingOracle, trakaInstance.SystemData, trakaInstance.IntegritiAPI, trakaConnection);
                trakaInstance.UserSyncManager.Start();
            }

            trakaInstance.LoggingOracle.LogPersistedConnectionConnected(trakaInstance.Device);
            trakaInstance.LoggingOracle.SetDeviceState(trakaInstance.Device.Id, DeviceState.Good, SystemState.GetHealthyState());
            return true;
        }

        public static void StopPersistedConnection(Guid deviceId)
        {
            TrakaInstance inactivePersistedConnection;
            TrakaInstance activePersistedConnection;
            lock (s_persistedConnectionLock)
            {
                if (s_inactivePersistedConnections.TryGetValue(deviceId, out inactivePersistedConnection))
                {
                    _ = s_inactivePersistedConnections.Remove(deviceId);
                }

                if (s_activePersistedConnections.TryGetValue(deviceId, out activePersistedConnection))
                {
                    _ = s_activePersistedConnections.Remove(deviceId);
                }
            }

            if (activePersistedConnection != null)
            {
                DisposeConnection(activePersistedConnection);
            }

            // The stop is logged once for whichever dictionary held the device, preferring the
            // active one. If neither held it, nothing is logged.
            TrakaInstance connection = activePersistedConnection ?? inactivePersistedConnection;
            if (connection != null)
            {
                connection.LoggingOracle.LogStopped(connection.Device);
            }
        }

        private static void DisposeConnection(TrakaInstance trakaInstance)
        {
            if (trakaInstance.EventManager != null)
            {
                trakaInstance.EventManager.RowUpdated -= trakaInstance.RowUpdateEvent;
                trakaInstance.EventManager.StateDataChanged -= trakaInstance.PersistStateData;
                trakaInstance.EventManager.Dispose();
            }
            if (trakaInstance.UserSyncManager != null)
            {
                trakaInstance.UserSyncManager.Dispose();
            }

            // This runs on every dispose, including an explicit stop, not only after failures.
            TrakaConnectionManager.RestartConnection(trakaInstance.ConnectionId);
        }

        private static void InactivateShortPersistedConnection(TrakaInstance trakaInstance, bool logInactive)
        {
            DisposeConnection(trakaInstance);

            if (logInactive)
            {
                trakaInstance.LoggingOracle.LogInactive(trakaInstance.Device);
            }

            lock (s_persistedConnectionLock)
            {
                //If the connection isn't in the active list then leave it dead!
                if (!s_activePersistedConnections.ContainsKey(trakaInstance.ConnectionId))
                {
                    return;
                }

                _ = s_activePersistedConnections.Remove(trakaInstance.ConnectionId);

                s_inactivePersistedConnections[trakaInstance.ConnectionId] = trakaInstance;
            }

            s_nonReEntrantTimer.StartTimer(10000, 60000);
        }

        private static void PersistedTimerCallback(object state)
        {
            lock (s_persistedConnectionLock)
            {
                // The values are copied with ToList because entries are removed from this
                // dictionary inside the loop. The lock stays held for every reconnect attempt, so
                // StopPersistedConnection waits until the whole pass finishes.
                foreach (TrakaInstance persistedConnection in s_inactivePersistedConnections.Values.ToList())
                {
                    try
                    {
                        if (StartPersistedConnection(persistedConnection))
                        {
                            _ = s_inactivePersistedConnections.Remove(persistedConnection.ConnectionId);
                            s_activePersistedConnections[persistedConnection.ConnectionId] = persistedConnection;
                            persistedConnection.LoggingOracle.LogRestored(persistedConnection.Device);
                        }
                        else
                        {
                            // A failed attempt may have created an event manager or user sync
                            // manager before failing. Disposing here clears them and restarts the
                            // connection, so the next pass starts fresh.
                            DisposeConnection(persistedConnection);
                        }
                    }
                    catch
                    {
                        // Leave the instance in the inactive list so it can be attempted again.
                    }
                }
            }
        }

        /// <summary>
        /// This holds the per-device settings, saved progress, sync managers and the handlers wired
        /// between them.
        /// </summary>
        public class TrakaInstance : ConnectionDetails
        {
            public TrakaSystemData SystemData { get; set; }
            public TrakaStateData StateData { get; set; }
            public IApi IntegritiAPI { get; set; }
            public TrakaUserSyncManager UserSyncManager { get; set; }
            public EventHandler<EventArgs<long>> RowUpdateEvent { get; set; }
            public EventHandler PersistStateData { get; set; }
            public TrakaEventManager EventManager { get; set; }
        }
    }
}
