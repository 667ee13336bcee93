/*
 * Tracks each device's long-running Graph sync as an AzureInstance that is either active or queued
 * for retry. AssignDeviceIntegritiAPI registers the instance with its Integriti API, after which
 * BeginPersistedConnection tries to start it and queues it if that fails. Starting gets a request
 * manager from AzureConnectionManager, reloads import settings through a short-lived session and
 * starts a connection context, and stopping cleans up that context and disposes the request
 * manager. A timer retries queued instances every minute and moves each one that starts into the
 * active set.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading;

namespace AzureADPlugin
{
    public class AzurePersistedConnection
    {
        /// <summary>
        /// Active instances keyed by device id; AssignDeviceIntegritiAPI also registers instances
        /// here before they have started.
        /// </summary>
        public static Dictionary<Guid, AzureInstance> s_activePersistedConnections = new Dictionary<Guid, AzureInstance>();
        private static Dictionary<Guid, AzureInstance> s_queuedPersistedConnections = new Dictionary<Guid, AzureInstance>();
        private static readonly object _lock = new object();
        /// <summary>
        /// Created with an infinite due time so it does not fire until QueuePersistedConnection
        /// first arms it with a ten-second delay, after which it fires every minute.
        /// </summary>
        private static System.Threading.Timer _persistedReconnector = new System.Threading.Timer(StartFailedPersisters, null, Timeout.Infinite, (int)TimeSpan.FromMinutes(1).TotalMilliseconds);
        private static IHostInterface m_baseInterface => Activator.m_hostInterface;
        /// <summary>
        /// Queued devices count as enabled too, so a device whose start keeps failing still reports
        /// true.
        /// </summary>
        public static bool PersistedConnectionEnabled(Guid deviceId)
        {
            if (s_activePersistedConnections.ContainsKey(deviceId))
                return true;
            return s_queuedPersistedConnections.ContainsKey(deviceId);
        }

        public static void AssignDeviceIntegritiAPI(DeviceInfo device, IApi integritiApi)
        {
            Logger.Log(m_baseInterface, "AzurePersistedConnection.AssignDeviceIntegritiAPI", 23, false);

            var instance = CreateAzureInstance(device);
            instance.IntegritiAPI = integritiApi;

            // Overwrites any earlier instance for the device; BeginPersistedConnection only acts
            // on devices registered here.
            s_activePersistedConnections[device.DeviceId] = instance;
        }

        private static AzureInstance CreateAzureInstance(DeviceInfo deviceInfo)
        {
            var deviceData = IntegrationSerializeHelper.DeserializeItem<AzureSystemData>(deviceInfo.Attributes);

            var connection = new AzureInstance();
            // Our loggingOracle gives us a simplified comms to log to when talking with the controller, no need to repeat systemId, deviceId, and controllerId with every log
            connection.LoggingOracle = new LoggingOracle(AzurePluginDescription.IntegrationName, m_baseInterface, deviceData.DeviceData.LogVerbosity);

            connection.DeviceData = deviceData.DeviceData;
            connection.Id = deviceInfo.DeviceId;
            connection.IntegratedSystem = deviceInfo;
            return connection;
        }

        public static void BeginPersistedConnection(DeviceInfo deviceInfo)
        {
            if (s_activePersistedConnections.TryGetValue(deviceInfo.DeviceId, out var instance))
            {
                // A device not registered through AssignDeviceIntegritiAPI is ignored. If the
                // start fails, the instance is torn down and moved to the retry queue.
                if (!QueueConnectionForPersistance(instance))
                    QueuePersistedConnection(instance);
            }
        }

        private static bool QueueConnectionForPersistance(AzureInstance azureInstance)
        {
            // Any exception from initialisation is logged and turned into false, so each caller
            // decides whether to queue the instance or tear it down.
            bool success = false;
            try
            {
                InitialisePersistedConnection(azureInstance);
                success = true;
                Logger.Log(m_baseInterface, $"Initialized {azureInstance.DeviceData} @ {azureInstance.IntegratedSystem}", 0, false);
            }
            catch (Exception e)
            {
                Logger.Warn(m_baseInterface, $"Failed to connect {azureInstance.DeviceData} @ {azureInstance.IntegratedSystem}", e);
            }
            return success;
        }

        private static void InitialisePersistedConnection(AzureInstance azureInstance)
        {
            var manager = AzureConnectionManager.GetOrCreateRequestManager(azureInstance.IntegratedSystem);

            // A separate session reads the stored integrated system so that edited import settings
            // apply on each start. Only the first import setting is used, and an empty list gives
            // null.
            using (var tmpApi = azureInstance.IntegritiAPI.CreateSession())
            {
                // update the import settings, in case the user has edited them
                var intSystem = tmpApi.GetObject<IntegratedSystem>(azureInstance.Id);
                azureInstance.ImportSettings = IntegrationSerializeHelper.DeserializeItem<List<IntegrationMappingImportSettings>>(intSystem.SerialisedEntityImportSettings).FirstOrDefault();
            }

            azureInstance.ConnectionContext = AzureUtility.CreateConnectionContext(azureInstance.IntegritiAPI, m_baseInterface, azureInstance.LoggingOracle, azureInstance.IntegratedSystem, azureInstance.DeviceData, azureInstance.ImportSettings);
            AzureUtility.StartConnectionContext(azureInstance.ConnectionContext);

            Logger.Log(m_baseInterface, $"Queue {azureInstance.DeviceData} @ {azureInstance.IntegratedSystem}", 0, false);
        }

        /// <summary>
        /// Stop and dispose of any pulling/connection process
        /// Called on device disabled or deleted
        /// </summary>
        /// <param name="deviceId"></param>
        public static void StopPersistedConnection(Guid deviceId)
        {
            AzureInstance queuedInstance = null;
            lock (_lock)
            {
                if (s_queuedPersistedConnections.TryGetValue(deviceId, out queuedInstance))
                    s_queuedPersistedConnections.Remove(deviceId);
            }
            // A queued instance was already torn down when it was queued or when its retry failed,
            // so only an active one needs terminating here.
            if (s_activePersistedConnections.TryGetValue(deviceId, out var azureInstance))
            {
                TerminatePersistedConnection(azureInstance);
                var removed = s_activePersistedConnections.Remove(deviceId);
            }
            // Logs once using whichever instance was found, preferring the active one; nothing is
            // logged for an unknown device.
            var stopped = azureInstance ?? queuedInstance;
            if (stopped != null)
                Logger.Log(m_baseInterface, $"Halted {stopped.DeviceData} @ {stopped.IntegratedSystem}");
        }

        /// <summary>
        /// Begin disposing of the associated connection information then cleanup any references
        /// </summary>
        /// <param name="azureInstance"></param>
        private static void TerminatePersistedConnection(AzureInstance azureInstance)
        {
            // clean up our integration account
            if (azureInstance.ConnectionContext != null)
                AzureUtility.CleanupConnectionContext(azureInstance.ConnectionContext);

            // Id is the device id, the same key AzureConnectionManager stores request managers
            // under, so this disposes the manager that InitialisePersistedConnection obtained.
            AzureConnectionManager.DisposeConnection(azureInstance.Id);
        }

        private static void QueuePersistedConnection(AzureInstance azureInstance, bool notify = false)
        {
            TerminatePersistedConnection(azureInstance);

            if (notify)
            {
                Logger.Log(m_baseInterface, $"Halted {azureInstance.DeviceData} @ {azureInstance.IntegratedSystem}");
            }

            // If the device was stopped or was never active, teardown still happens but nothing is
            // queued and the timer is left unchanged.
            if (!s_activePersistedConnections.ContainsKey(azureInstance.Id)) return;

            // Remove and queue it
            var removed = s_activePersistedConnections.Remove(azureInstance.Id);
            lock (_lock)
            {
                s_queuedPersistedConnections[azureInstance.Id] = azureInstance;
            }

            // And push the starter timer into high gear
            _persistedReconnector.Change((int)TimeSpan.FromSeconds(10).TotalMilliseconds, (int)TimeSpan.FromMinutes(1).TotalMilliseconds);
        }

        private static void StartFailedPersisters(object state)
        {
            lock (_lock)
            {
                // ToList lets started entries be removed from the queue inside the loop. The whole
                // pass holds the lock, so StopPersistedConnection waits for it to finish.
                foreach (var persister in s_queuedPersistedConnections.Values.ToList())
                {
                    // The empty catch keeps one failing instance from stopping the rest of the
                    // pass.
                    try
                    {
                        var success = QueueConnectionForPersistance(persister);
                        // A failed retry is torn down but stays queued for the next tick.
                        if (success)
                        {
                            s_queuedPersistedConnections.Remove(persister.Id);
                            s_activePersistedConnections[persister.Id] = persister;

                            Logger.Log(m_baseInterface, $"Started queued {persister.DeviceData} @ {persister.IntegratedSystem}");
                        }
                        else
                            TerminatePersistedConnection(persister);
                    }
                    catch
                    { }
                }
            }
        }

        public class AzureInstance : ConnectionDetails
        {
            public AzureDeviceData DeviceData { get; set; }
            public IApi IntegritiAPI { get; set; }
            public AzureUserManager UserManager { get; set; }
            public IntegrationMappingImportSettings ImportSettings { get; set; }
            /// <summary>
            /// IntegratedSystem aliases the base Device and ConnectionContext aliases UserManager,
            /// so setting either name of a pair changes the same value.
            /// </summary>
            public DeviceInfo IntegratedSystem { get => Device; set => Device = value; }
            public AzureUserManager ConnectionContext { get => UserManager; set => UserManager = value; }
        }
    }
}
