/*
 * Keeps one connection instance per device in two static maps, one for active devices and one for
 * devices waiting for a retry, and runs each instance's lifecycle for the host.
 * AssignDeviceIntegritiAPI builds an instance from the device attributes and the host state cache
 * and puts it in the active map. BeginPersistedConnection then starts its request manager, entity
 * manager, door status monitor, event manager and listener. If the start fails, the instance moves
 * to the inactive map, and a shared timer retries it every minute until it succeeds. The internal
 * proxy methods pass host calls only to active instances, and state changes from the entity
 * manager are written back to the host state cache.
 */
using DevExpress.Data.Extensions;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using DeviceState = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Util.Interfaces;
using IXLAVO.Util.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TraceLevel = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.LoggingLevel;

namespace TorreNo
{
    public class DormakabaPersistedConnection
    {
        /// <summary>
        /// Holds everything one device's connection needs: its settings, its persisted state, the
        /// managers built by StartConnectionManager and the API handed in by the host.
        /// </summary>
        public class DormakabaInstance : ConnectionDetails
        {
            public DormakabaInstance()
            {
                // PersistStateData is a plain settable property, not an event, so this sets it to
                // a handler that saves this instance's StateData. StartConnectionManager later
                // chains that handler onto the entity manager's own PersistStateData.
                PersistStateData += (sender, args) =>
                {
                    PersistState(this);
                };
            }
            public DormakabaSystemData SystemData { get; set; }
            public DormakabaEntityManager EntityManager { get; set; }
            public DormakabaDoorStatusMonitor DoorStatusMonitor { get; set; }
            public DormakabaEventManager EventManager { get; set; }
            public DormakabaApplicationInterfaceListener ApplicationInterfaceListener { get; set; }
            public DormakabaStateData StateData { get; set; }
            public EventHandler PersistStateData { get; set; }
            public IApi IntegritiAPI { get; set; }
        }

        /// <summary>
        /// Keyed by device id and read and written without a lock, unlike the inactive map.
        /// </summary>
        public static Dictionary<Guid, DormakabaInstance> s_activePersistedConnections = new Dictionary<Guid, DormakabaInstance>();
        /// <summary>
        /// Holds instances whose start failed. It is only touched under
        /// s_inactiveConnectionsLockObject, because the timer callback also walks and edits it from
        /// a thread pool thread.
        /// </summary>
        private static Dictionary<Guid, DormakabaInstance> s_inactivePersistedConnections = new Dictionary<Guid, DormakabaInstance>();

        private static readonly object s_inactiveConnectionsLockObject = new object();

        /// <summary>
        /// A due time of -1 creates the timer stopped. DeactivatePersistedConnection arms it, and
        /// from then on it fires every 60 seconds.
        /// </summary>
        private static Timer _cyclicalTimer = new Timer(RenewInactiveConnections, null, -1, 60000);

        /// <summary>
        /// Read from TorreNoDescription on every access rather than cached in a field.
        /// </summary>
        private static IHostInterface _hostInterface => TorreNoDescription.HostInterface;

        /// <summary>
        /// A device waiting in the inactive map still counts as enabled here, although every proxy
        /// method treats it as absent.
        /// </summary>
        public static bool PersistedConnectionEnabled(Guid deviceId)
        {
            return s_activePersistedConnections.ContainsKey(deviceId) || s_inactivePersistedConnections.ContainsKey(deviceId);
        }

        public static void AssignDeviceIntegritiAPI(DeviceInfo device, IApi integritiApi)
        {
            _hostInterface.Trace(TraceLevel.Verbose, device.DeviceId, "Updating a persisted connection with a new API");
            // Always builds a fresh instance and stores it as active, replacing any earlier entry
            // for the device. Nothing is started until BeginPersistedConnection runs.
            var persistedConnection = GetConnectionInformation(device);
            persistedConnection.IntegritiAPI = integritiApi;
            s_activePersistedConnections[device.DeviceId] = persistedConnection;
        }

        /// <summary>
        /// Fills in everything except IntegritiAPI, which the caller assigns afterwards.
        /// </summary>
        private static DormakabaInstance GetConnectionInformation(DeviceInfo device)
        {
            var systemData = IntegrationSerializeHelper.DeserializeItem<DormakabaSystemData>(device.Attributes);
            var persistedData = _hostInterface.RetrieveStateCache(device.DeviceId); ;
            DormakabaStateData stateData;
            // An empty or whitespace-only cache gives default state, so nothing is deserialized on
            // a device's first run.
            if (string.IsNullOrWhiteSpace(persistedData))
            {
                stateData = new DormakabaStateData();
            }
            else
            {
                stateData = IntegrationSerializeHelper.DeserializeItem<DormakabaStateData>(persistedData);
            }

            var instance = new DormakabaInstance();

            instance.SystemData = systemData;
            instance.StateData = stateData;
            instance.Id = device.DeviceId;
            instance.Device = device;
            // The logging verbosity comes from the device's own system data, so each device can
            // log at its own level.
            instance.LoggingOracle = new LoggingOracle(TorreNoDescription.INTEGRATION_NAME, _hostInterface, systemData.DeviceData.LogVerbosity);

            return instance;
        }

        public static void BeginPersistedConnection(DeviceInfo deviceInfo)
        {
            DormakabaInstance persistedConnection;
            // Only devices already registered by AssignDeviceIntegritiAPI can be started.
            if (!s_activePersistedConnections.TryGetValue(deviceInfo.DeviceId, out persistedConnection))
            {
                // We are not currently set up to communicate with this device.
                return;
            }

            // A failed start is not dropped. It is moved to the inactive map, and that move arms
            // the retry timer.
            if (!InitialisePersistedConnection(persistedConnection))
            {
                DeactivatePersistedConnection(persistedConnection, false);
            }
        }

        /// <summary>
        /// Returns false only when an exception escapes StartConnectionManager. Failures of the
        /// entity manager's Initialise are caught inside it, so they still count as success.
        /// </summary>
        private static bool InitialisePersistedConnection(DormakabaInstance instance)
        {
            var connectionInitialised = false;

            try
            {
                _hostInterface.UpdateDeviceState(instance.Device.DeviceId, DeviceState.Connecting, "Initialising the persisted connection");

                StartConnectionManager(instance);

                connectionInitialised = true;

                _hostInterface.Trace(TraceLevel.Verbose, instance.Id, $"Successfully reinitiated connection for device {instance.Device.Name}");
            }
            catch (Exception e)
            {
                _hostInterface.Trace(TraceLevel.Error, instance.Id, $"Error initialising connection for device {instance.Device.Name}", e);
            }

            return connectionInitialised;
        }

        private static void StartConnectionManager(DormakabaInstance instance)
        {

            // Makes sure a request manager exists for the device. The result is not kept;
            // FlushRequests looks it up the same way.
            DormakabaConnectionManager.GetOrCreateRequestManager(instance.Device);

            //Entity Management
            instance.EntityManager = new DormakabaEntityManager(instance.SystemData, instance.StateData, instance.Device, instance.LoggingOracle, instance.IntegritiAPI);

            // A failed Initialise is only logged as a warning, so the remaining parts still start
            // and the connection counts as initialised.
            try
            {
                instance.EntityManager.Initialise();
            }
            catch (Exception e)
            {
                _hostInterface.Trace(TraceLevel.Warning, instance.Id, $"Failed to establish connection for device {instance.Device.Name}", e);
            }

            var entityManager = instance.EntityManager;
            // Appends the instance's save handler to whatever the entity manager already holds, so
            // each PersistStateData call writes the state to the host cache. Every start builds a
            // new entity manager, so a retry never adds the handler twice to the same one.
            entityManager.PersistStateData = (EventHandler)Delegate.Combine(entityManager.PersistStateData, (EventHandler)instance.PersistStateData);
            //Lock Manager
            instance.DoorStatusMonitor = new DormakabaDoorStatusMonitor(instance.SystemData.DeviceData, instance.IntegritiAPI, instance.LoggingOracle);
            //Event Manager
            instance.EventManager = new DormakabaEventManager(instance.SystemData.DeviceData, instance.Device, instance.LoggingOracle);
            // The door status monitor and the event manager are built first so both handlers can
            // be subscribed before Start. Events the listener raises once it is running therefore
            // reach them.
            instance.ApplicationInterfaceListener = new DormakabaApplicationInterfaceListener(instance.SystemData.DeviceData, instance.Device, instance.IntegritiAPI, instance.LoggingOracle);
            instance.ApplicationInterfaceListener.OnReceivedEvents += new EventHandler<DormakabaEventArgs>(instance.EventManager.OnReviewReceived);
            instance.ApplicationInterfaceListener.OnReceivedStatusUpdate += new EventHandler<DormakabaEventArgs>(instance.DoorStatusMonitor.OnReceivedStatusUpdate);
            instance.ApplicationInterfaceListener.Start();

            //Third party ID Manager
            var entityMan = instance.EntityManager;
            // Third party ID changes from the entity manager are passed on to the listener of
            // the same start, so it must exist first.
            entityMan.ThirdPartyIDUpdated = (EventHandler<DormakabaThirdPartyIDUpdate>)Delegate.Combine(entityMan.ThirdPartyIDUpdated, new EventHandler<DormakabaThirdPartyIDUpdate>(instance.ApplicationInterfaceListener.UpdateThirdPartyID));

            _hostInterface.Trace(TraceLevel.Verbose, instance.Id, $"Successfully reinitiated connection for device {instance.Device.Name}");
        }

        /// <summary>
        /// Removes the device from both maps but tears down only an active instance. An inactive
        /// one was already destroyed when its start or retry failed.
        /// </summary>
        public static void StopPersistedConnection(Guid deviceId)
        {
            DormakabaInstance inactiveInstance;
            lock (s_inactiveConnectionsLockObject)
            {
                if (s_inactivePersistedConnections.TryGetValue(deviceId, out inactiveInstance))
                {
                    var removeInactive = s_inactivePersistedConnections.Remove(deviceId);
                }
            }

            DormakabaInstance instance;
            if (s_activePersistedConnections.TryGetValue(deviceId, out instance))
            {
                DestroyConnection(instance);

                var removed = s_activePersistedConnections.Remove(deviceId);
            }

            // Whichever instance was found supplies the name for the trace. If neither map held
            // the device, nothing is logged.
            var device = instance ?? inactiveInstance;

            if(device != null)
            {
                _hostInterface.Trace(TraceLevel.Verbose, device.Id, $"{device.Device.Name} was removed from integration memory");
            }
        }

        /// <summary>
        /// Only the listener is disposed (its port closed) and the request manager removed; the other parts are
        /// not released here.
        /// </summary>
        private static void DestroyConnection(DormakabaInstance instance)
        {
            if (instance.ApplicationInterfaceListener != null)
            {
                instance.ApplicationInterfaceListener.Dispose();
            }

            DormakabaConnectionManager.RemoveRequestManager(instance.Id);
        }

        /// <summary>
        /// databaseDelete only adds a trace line; otherwise both values behave the same.
        /// </summary>
        private static void DeactivatePersistedConnection(DormakabaInstance persistedConnection, bool databaseDelete)
        {
            DestroyConnection(persistedConnection);

            if (databaseDelete)
            {
                _hostInterface.Trace(TraceLevel.Verbose, persistedConnection.Id, $"Removing persisted connection for device {persistedConnection.Id}");
            }

            // An instance that is no longer in the active map, for example one already removed by
            // StopPersistedConnection, is destroyed but not queued for retry.
            if (!s_activePersistedConnections.ContainsKey(persistedConnection.Id))
            {
                return;
            }

            var removed = s_activePersistedConnections.Remove(persistedConnection.Id);

            lock (s_inactiveConnectionsLockObject)
            {
                s_inactivePersistedConnections[persistedConnection.Id] = persistedConnection;
            }

            // Example: three devices that fail 2 seconds apart each push the due time back, so the
            // first retry runs 10 seconds after the last failure and every 60 seconds after that.
            _cyclicalTimer.Change(10000, 60000); //only start the timer once all disables have been completed
        }

        #region Timer Methods

        /// <summary>
        /// Holding the lock for the whole pass keeps StopPersistedConnection and
        /// DeactivatePersistedConnection from changing the inactive map while a retry is in
        /// progress. With an empty map the tick does nothing.
        /// </summary>
        private static void RenewInactiveConnections(object state)
        {
            lock (s_inactiveConnectionsLockObject)
            {
                // ToList takes a snapshot of the values, so instances can be removed from the
                // dictionary inside the loop.
                foreach (var instance in s_inactivePersistedConnections.Values.ToList())
                {
                    try
                    {
                        // InitialisePersistedConnection catches its own exceptions, so a failure
                        // comes back as false. The failed instance is then destroyed again and
                        // stays inactive for the next tick. Any other exception is swallowed, so
                        // one device cannot stop the others from being retried.
                        if (InitialisePersistedConnection(instance))
                        {
                            // Successfully re-initialised connection. Move back to active.
                            var removed = s_inactivePersistedConnections.Remove(instance.Id);

                            // Written through the indexer, so any entry added for the device in
                            // the meantime is replaced.
                            s_activePersistedConnections[instance.Id] = instance;

                            _hostInterface.Trace(TraceLevel.Verbose, instance.Id, $"Re-initialised connection to {instance.Device.Name}");
                            continue;
                        }

                        // Failed to connect again. Dispose the connection.
                        DestroyConnection(instance);
                    }
                    catch
                    {
                        // Ignored
                    }
                }
            }
        }

        #endregion

        #region Proxies

        /// <summary>
        /// Each proxy returns null or does nothing unless the device is in the active map, so
        /// devices waiting for a retry are skipped.
        /// </summary>
        internal static object ProcessEntityChange(DeviceInfo deviceInfo, EntityChange entityChange, Dictionary<long, string> integritiTypes)
        {
            DormakabaInstance persistedConnection;
            if (!s_activePersistedConnections.TryGetValue(deviceInfo.DeviceId, out persistedConnection))
            {
                // We are not currently set up to communicate with this device
                return null;
            }

            // Returns whatever the entity manager produces for this change, using the type names
            // supplied by the caller.
            return persistedConnection.EntityManager.ConvertToDTO(entityChange, integritiTypes);
        }

        internal static IEnumerable<EntitySyncResult> SyncPendingEntities(DeviceInfo deviceInfo, IEnumerable<PendingEntitySync> pendingSyncs)
        {
            DormakabaInstance persistedConnection;
            if (!s_activePersistedConnections.TryGetValue(deviceInfo.DeviceId, out persistedConnection))
            {
                // We are not currently set up to communicate with this device
                return null;
            }

            // The whole batch goes to the one entity manager that belongs to this device.
            return persistedConnection.EntityManager.SyncEntityChanges(pendingSyncs);
        }

        internal static List<Entity> GetEntityChanges(DeviceInfo deviceInfo, EntityChange entityChange)
        {
            DormakabaInstance persistedConnection;
            if (!s_activePersistedConnections.TryGetValue(deviceInfo.DeviceId, out persistedConnection))
            {
                // We are not currently set up to communicate with this device
                return null;
            }

            return persistedConnection.EntityManager.GetEntitiesToSync(entityChange);
        }

        internal static void ProcessDoorStatus(DeviceInfo deviceInfo)
        {
            DormakabaInstance persistedConnection;
            if (!s_activePersistedConnections.TryGetValue(deviceInfo.DeviceId, out persistedConnection))
            {
                // We are not currently set up to communicate with this device
                return;
            }

            // Door status comes from the monitor that the listener feeds through
            // OnReceivedStatusUpdate.
            persistedConnection.DoorStatusMonitor.ProcessStatusUpdates();
        }

        internal static void FlushRequests(DeviceInfo deviceInfo)
        {
            DormakabaInstance persistedConnection;
            if (!s_activePersistedConnections.TryGetValue(deviceInfo.DeviceId, out persistedConnection))
            {
                // We are not currently set up to communicate with this device.
                return;
            }

            // Looked up per device, as in StartConnectionManager. A null result means there is
            // nothing to write.
            DormakabaRequestManager requestManager = DormakabaConnectionManager.GetOrCreateRequestManager(deviceInfo);

            if (requestManager == null)
                return;

            requestManager.WriteParameterDownload();
        }

        #endregion

        /// <summary>
        /// Replaces the whole cached string with the serialized StateData, which
        /// GetConnectionInformation reads back the next time it builds an instance for this device.
        /// </summary>
        private static void PersistState(DormakabaInstance instance)
        {
            _hostInterface.SetStateCache(instance.Id, IntegrationSerializeHelper.SerializeItem(instance.StateData));
        }
    }
}
