/*
 * Keeps one Microsoft Graph request manager per device in static dictionaries keyed by device id,
 * alongside the last DeviceInfo seen for that device. Initialize must run first, because both
 * dictionaries are null until it does. GetOrCreateRequestManager is the main entry point: it
 * compares the incoming device attributes with the cached ones, drops the old manager if they
 * changed or if it is no longer initialized, and otherwise reuses it, while new managers come from
 * CreateNewConnection. Every method that touches the dictionaries, apart from Initialize, does so
 * under one lock.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AzureADPlugin
{
    public class AzureConnectionManager
    {
        /// <summary>
        /// Holds only managers that passed the initialization check in CreateNewConnection;
        /// DisposeConnection removes an entry when it disposes it.
        /// </summary>
        static Dictionary<Guid, AzureRequestManager> s_validAzureConnections;
        /// <summary>
        /// Last DeviceInfo passed to GetOrCreateRequestManager per device, whose Attributes are the
        /// baseline for detecting changed settings. DisposeAll clears it, but DisposeConnection
        /// does not.
        /// </summary>
        static Dictionary<Guid, DeviceInfo> s_intSystemInfoCache;

        /// <summary>
        /// C# lock is re-entrant on the same thread, so DisposeAll and GetOrCreateRequestManager
        /// can call DisposeConnection while already holding it.
        /// </summary>
        static readonly object _lock = new object();

        internal static void Initialize()
        {
            s_validAzureConnections = new Dictionary<Guid, AzureRequestManager>();
            s_intSystemInfoCache = new Dictionary<Guid, DeviceInfo>();
        }
        internal static void DisposeAll()
        {
            lock (_lock)
            {
                // ToList snapshots the entries because DisposeConnection removes from the
                // dictionary during the loop, and enumerating it directly would throw.
                foreach (var kvp in s_validAzureConnections.ToList())
                {
                    DisposeConnection(kvp.Key);
                }

                s_validAzureConnections.Clear();
                s_intSystemInfoCache.Clear();
            }
        }

        /// <summary>
        /// Terminates a connection
        /// </summary>
        /// <param name="deviceId"></param>
        internal static void DisposeConnection(Guid deviceId)
        {
            lock (_lock)
            {
                // check if the connection is still valid
                if (!s_validAzureConnections.TryGetValue(deviceId, out var connection)) return;

                Logger.Log(Activator.m_hostInterface, "Disposing Microsoft Graph connection");
                connection.Dispose();

                s_validAzureConnections.Remove(deviceId);
            }
        }

        /// <summary>
        /// Refuses the device's persisted connection when the licence does not allow it.
        /// </summary>
        internal static void AssignLicense(IHostInterface hostInterface, DeviceInfo deviceInfo)
        {
            Licensing.EnsurePersistedConnectionAllowed(hostInterface, deviceInfo);
        }

        /// <summary>
        /// Sets up the device's Graph request manager before its sync starts.
        /// </summary>
        internal static void CreateNewSender(IHostInterface hostInterface, DeviceInfo deviceInfo, int integritiVersion, string integrationKey)
        {
            GetOrCreateRequestManager(deviceInfo);
        }

        public static AzureRequestManager CreateNewConnection(LoggingOracle loggingOracle, DeviceInfo deviceInfo, AzureDeviceData deviceData)
        {
            Logger.Log(loggingOracle, $"Setup connection for device '{deviceInfo}' on integrated system '{deviceData?.ToString() ?? ""}'", (int)LogFeed.IntegrationEvent, false);

            var azureRequestManager = AzureUtility.CreateAzureRequestManager(deviceData, deviceInfo, loggingOracle);
            AzureUtility.InitializeAPI(azureRequestManager);
            // Throwing here means the caller never stores the manager, so a failed setup leaves no
            // entry in s_validAzureConnections and the next call tries again.
            if (!AzureUtility.IsAPIInitialized(azureRequestManager))
            {
                throw new Exception(string.Format("Failed to initialize Microsoft Graph for device '{0}' on integrated system '{1}'", deviceInfo, deviceData?.ToString()));
            }
            Logger.Log(loggingOracle, $"Successfully initialized Microsoft Graph for device '{deviceInfo}' on integrated system '{deviceData?.ToString() ?? ""}'", (int)LogFeed.IntegrationEvent, false);

            return azureRequestManager;
        }

        /// <summary>
        /// Attempts to retrieve an existing connection or creates one if neccessary
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <returns></returns>
        internal static AzureRequestManager GetOrCreateRequestManager(DeviceInfo deviceInfo)
        {
            lock (_lock)
            {
                // Deserialized before the cache check so the logging oracle uses the verbosity
                // from the incoming attributes rather than the cached ones.
                var deviceData = IntegrationSerializeHelper.DeserializeItem<AzureSystemData>(deviceInfo.Attributes);
                var loggingOracle = new LoggingOracle(AzurePluginDescription.IntegrationName, Activator.m_hostInterface, deviceData.DeviceData.LogVerbosity);

                if (s_intSystemInfoCache.TryGetValue(deviceInfo.DeviceId, out var data))
                {
                    // Example: a device cached with attributes A and now passed with B has its
                    // manager built from A disposed, so the lookup below misses and a new manager
                    // is built from B.
                    if (data.Attributes != deviceInfo.Attributes)
                    {
                        // Assign the latest data
                        Logger.Log(loggingOracle, $"Assigned latest device data '{deviceInfo}'", (int)LogFeed.IntegrationEvent);

                        // Shutdown the old connection
                        DisposeConnection(deviceInfo.DeviceId);
                    }
                }

                // Add/update the device info
                s_intSystemInfoCache[deviceInfo.DeviceId] = deviceInfo;

                // Already assigned
                if (s_validAzureConnections.TryGetValue(deviceInfo.DeviceId, out var con))
                {
                    // A stored manager whose API no longer reports initialized is disposed and
                    // rebuilt rather than returned.
                    if (AzureUtility.IsAPIInitialized(con))
                    {
                        Logger.Log(loggingOracle, $"Reusing Microsoft Graph connection for device '{deviceInfo}'", (int)LogFeed.IntegrationEvent);
                        return con;
                    }
                    else //provisionally handle
                    {
                        Logger.Log(loggingOracle, $"Attempted to refresh Microsoft Graph '{deviceInfo}' with same controller, should reinitialize instead", (int)LogFeed.LogWarning, false);
                        DisposeConnection(deviceInfo.DeviceId);
                    }
                }

                // Create and store a new connection
                var manager = CreateNewConnection(loggingOracle, deviceInfo, deviceData.DeviceData);
                // If CreateNewConnection threw, this store is skipped and the exception reaches
                // the caller, while the cache above already holds the new DeviceInfo.
                s_validAzureConnections[deviceInfo.DeviceId] = manager;

                return manager;
            }
        }
    }
}
