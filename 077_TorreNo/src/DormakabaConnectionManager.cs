using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorreNo
{
    /// <summary>
    /// Holds one started request client per device Guid. All state is static, so InitializeStorage
    /// must run before any other member, or the dictionaries are null.
    /// </summary>
    public class DormakabaConnectionManager
    {
        /// <summary>
        /// Dictionary of all HTTP clients we connect to.
        /// </summary>
        private static Dictionary<Guid, DormakabaRequestManager> HttpClients;

        /// <summary>
        /// Dictionary keeping track of all known devices by their device GUIDs. Used to spot changes in configuration.
        /// </summary>
        private static Dictionary<Guid, DeviceInfo> DeviceInfoByGuid;

        /// <summary>
        /// Lock to be used around all connection management.
        /// </summary>
        private static readonly object ConnectionManagementLock = new object();

        /// <summary>
        /// Initialises the empty Request Manager and Device Info Dictionaries.
        /// </summary>
        internal static void InitializeStorage()
        {
            HttpClients = new Dictionary<Guid, DormakabaRequestManager>();
            DeviceInfoByGuid = new Dictionary<Guid, DeviceInfo>();
        }

        /// <summary>
        /// Clears the Request Manager and Device Info Dictionaries. This will automatically disconnect all open HttpClients.
        /// </summary>
        internal static void CloseAll()
        {
            lock (ConnectionManagementLock)
            {
                // Iterates a copy because RemoveRequestManager removes entries from HttpClients,
                // which would break enumeration of the live dictionary.
                foreach (var httpClient in HttpClients.ToList())
                {
                    RemoveRequestManager(httpClient.Key);
                }

                // Every client was already removed in the loop, so this only resets the
                // dictionary; the device-info clear is what makes the next call treat each device
                // as new.
                HttpClients.Clear();
                DeviceInfoByGuid.Clear();
            }
        }

        /// <summary>
        /// Stops the DormakabaRequestManager added under the provided Guid and removes it from the Connections Dictionary.
        /// </summary>
        internal static void RemoveRequestManager(Guid connectionID)
        {
            // The lock is re-entrant for the same thread, so CloseAll and
            // GetOrCreateRequestManager can call this while already holding it.
            lock (ConnectionManagementLock)
            {
                // An unknown Guid is a no-op, so removing twice or removing a device that never
                // connected is harmless.
                if (!HttpClients.TryGetValue(connectionID, out DormakabaRequestManager httpClient))
                {
                    return;
                }

                new LoggingOracle(TorreNoDescription.INTEGRATION_NAME, TorreNoDescription.HostInterface).Debug("Integration Stopping client with ID: {0}", connectionID);
                httpClient.Disconnect();
                HttpClients.Remove(connectionID);
            }
        }

        /// <summary>
        /// Creates and starts a new DormakabaRequestManager for the provided device.
        /// </summary>
        private static DormakabaRequestManager CreateDormakabaRequestManager(LoggingOracle loggingHandler, DeviceInfo deviceInfo, DormakabaDeviceData config)
        {
            loggingHandler.Debug(string.Format("Creating TCP Client to {0}:{1}", config.Address, config.Port));

            DormakabaRequestManager httpClient = new DormakabaRequestManager(config, loggingHandler);
            httpClient.Connect(); 

            // A client that fails to start is thrown away rather than stored, so the caller gets
            // an exception and the next call tries again from scratch.
            if (!httpClient.Connected)
            {
                throw new Exception(string.Format("Integration: Couldn't start Integration HTTP Client for device result {0} at {1}", deviceInfo.Name, config.Address));
            }

            loggingHandler.Debug(string.Format("Started HttpClient to {0}:{1}", config.Address, config.Port));

            return httpClient;
        }

        /// <summary>
        /// Gets a created Dormakaba Request Manager linked to the passed Device Info and Dormakaba Server Settings. If the Request Manager doesn't yet exist, it will be created.
        /// </summary>
        internal static DormakabaRequestManager GetOrCreateRequestManager(DeviceInfo deviceInfo)
        {
            lock (ConnectionManagementLock)
            {
                // Settings are read before the change check, so a device whose SystemData cannot
                // be deserialised fails here without touching the existing client.
                var dormakabaSettings = IntegrationSerializeHelper.DeserializeItem<DormakabaSystemData>(deviceInfo.Attributes);
                var loggingHandler = new LoggingOracle(TorreNoDescription.INTEGRATION_NAME, TorreNoDescription.HostInterface, dormakabaSettings.DeviceData.LogVerbosity);

                //  If the DeviceInfo we're trying to connect has changed, disconnect the old connection (if it exists) and remove it from the Dictionaries.
                if (DeviceInfoByGuid.TryGetValue(deviceInfo.Guid, out DeviceInfo oldDeviceInfo))
                {
                    // Change detection is a plain string comparison of the serialised settings, so
                    // any textual difference, even one that deserialises to equal values, restarts
                    // the client.
                    if (oldDeviceInfo.Attributes != deviceInfo.Attributes)
                    {
                        loggingHandler.Debug(string.Format("Device Info changed, Disconnecting Client"));
                        RemoveRequestManager(deviceInfo.Guid);
                    }
                }

                // Add the new DeviceInfo to the DeviceInfoDictionary.
                DeviceInfoByGuid[deviceInfo.Guid] = deviceInfo;

                // The new DeviceInfo is stored before the client is created, so if creation
                // throws, the next call with the same settings does not see a change and just
                // creates a client again.
                DormakabaRequestManager httpClient;

                // If we find an existing DormakabaRequestManager check its valid, otherwise create a new one.
                if (HttpClients.TryGetValue(deviceInfo.Guid, out httpClient))
                {
                    // A stored client that has stopped is replaced rather than restarted, so
                    // callers only ever receive a started client.
                    if (httpClient.Connected)
                    {
                        loggingHandler.Debug($"Integration Connection Manager Connection Exists With ID: {deviceInfo.Guid}");
                        //  If the HttpClient is configured and connecting, return it.
                        return httpClient;
                    }
                    else
                    {
                        loggingHandler.Debug($"Integration Connection Manager Connection Exists But Not Started, Dispose With ID: {deviceInfo.Guid}");
                        //  If the HttpClient is stopped or finalising. Disconnect the Http Client and fall through to create a new one.
                        RemoveRequestManager(deviceInfo.Guid);
                    }
                }

                // Reached when there was no client, the settings changed, or the old client had
                // stopped; the stored entry is overwritten with the new one.
                httpClient = CreateDormakabaRequestManager(loggingHandler, deviceInfo, dormakabaSettings.DeviceData);
                HttpClients[deviceInfo.Guid] = httpClient;

                return httpClient;
            }
        }
    }
}
