/*
 * Caches one MobileAccessIntegration per device ID in static concurrent dictionaries, together
 * with the DeviceInfo last seen for that ID. GetConnection deserializes the device's Attributes,
 * drops the cached connection if the attributes changed or it is no longer authenticated, and
 * otherwise reuses it. NewConnection validates the details, connects, and throws when
 * authentication fails. Initialize must run first because it creates the shared Logger that
 * Disconnect writes to, and Shutdown logs out every cached connection and empties both maps.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Cryptography;
using System;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Integration.Util;
using IXLAVO.Logging;
using CyvoLin;
using CyvoLin.PluginDescription;
using IXLAVO.Integriti.Integration;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace Sentinels
{
    internal class ConnectionManager
    {
        /// <summary>
        /// Set only by Initialize at Trace level; per-device logs are created separately with each
        /// device's own verbosity.
        /// </summary>
        static public LoggingOracle Logger;

        /// <summary>
        /// Live connections keyed by DeviceInfo.ID; an entry is removed before its Logout is
        /// called.
        /// </summary>
        private static ConcurrentDictionary<Guid, MobileAccessIntegration> ActiveConnections = new ConcurrentDictionary<Guid, MobileAccessIntegration>();
        /// <summary>
        /// Holds the last DeviceInfo seen per ID. Its Attributes are compared on the next
        /// GetConnection to detect edited settings.
        /// </summary>
        private static ConcurrentDictionary<Guid, DeviceInfo> KnownConnectionSettings = new ConcurrentDictionary<Guid, DeviceInfo>();
        internal static void Initialize()
        {
            try
            {
                // Replaces both maps, so connections cached before a repeated Initialize are
                // dropped without Logout.
                ActiveConnections = new ConcurrentDictionary<Guid, MobileAccessIntegration>();
                KnownConnectionSettings = new ConcurrentDictionary<Guid, DeviceInfo>();
                Logger = new LoggingOracle("DorteVio", MobileCredentialPlugin.HostInterface, (IXLAVO.Integration.Util.LogVerbosity)IXLAVO.Integration.Util.LogVerbosity.Trace);
            }
            catch (Exception e)
            {
                Logger.WriteExceptionToLog(LogLevel.Error, "DorteVio Mobile Credential System encountered an error initializing the connection manager", e);
            }
        }
        internal static void Shutdown()
        {
            try
            {
                // Iterates over a snapshot while Disconnect removes each entry from the live map.
                foreach (var connection in ActiveConnections.ToList())
                    Disconnect(connection.Key);

                // Clear also drops anything added while the loop ran, without logging it out.
                ActiveConnections.Clear();
                KnownConnectionSettings.Clear();
            }
            catch (Exception e)
            {
                Logger.WriteExceptionToLog(LogLevel.Error, "DorteVio Mobile Credential System encountered an error shutting down the connection manager", e);
            }
        }
        internal static void Disconnect(Guid guid)
        {
            // TryRemove comes first, so only the caller that removes the entry logs it out; an
            // unknown ID does nothing.
            if (!ActiveConnections.TryRemove(guid, out var connection))
                return;

            Logger.WriteToLog(LogLevel.Debug, $"Removing connection to device at {connection}");
            connection.Logout();
        }



        /// <summary>
        /// The connection object is returned only if authenticated. On failure it throws, and the
        /// object it created is neither cached nor logged out, so the next GetConnection builds
        /// another.
        /// </summary>
        private static MobileAccessIntegration NewConnection(DeviceInfo deviceInfo, CredentialConnectionDetails SerializeConnectionDetails)
        {
            VerifyConnectionDetails(SerializeConnectionDetails);

            var log = new LoggingOracle("DorteVio", MobileCredentialPlugin.HostInterface, (IXLAVO.Integration.Util.LogVerbosity)SerializeConnectionDetails.LogVerbosity);
            log.WriteToLog(LogLevel.Debug, "'" + deviceInfo.Name + "' connecting to device at " + SerializeConnectionDetails.Address);

            var connection = new MobileAccessIntegration(log);
            connection.Connect(SerializeConnectionDetails, deviceInfo.ID);
            if (!connection.IsAuthenticated())
            {
                throw new Exception(Token43.Call($"Unable to begin connection: {Token26.Invoke(connection.Client).Result}"));
            }
            log.WriteToLog(LogLevel.Debug, "'" + deviceInfo.Name + "' successfully connected to device at " + SerializeConnectionDetails.Address);
            return connection;
        }

        /// <summary>
        /// Throws when details are null, or when Address is null or whitespace. For example, Server
        /// = Custom with CustomURL "" gives Address "", which is rejected with the URL prompt.
        /// </summary>
        private static void VerifyConnectionDetails(CredentialConnectionDetails details)
        {
            if (details == null)
                throw new Exception("Invalid connection details");

            if (string.IsNullOrWhiteSpace(details.Address))
                throw new Exception("Please enter the DorteVio Mobile Access URL.");
        }

        /// <summary>
        /// Return a connection that is valid to be used with the interface method
        /// </summary>
        internal static MobileAccessIntegration GetConnection(DeviceInfo deviceInfo)
        {
            //Decode the connection from the DB
            var DeserializeConnectionDetails = SerializeHelper.DeserializeItem<DorteVioCredentialData>(deviceInfo.Attributes);
            // A logger is built on every call at the device's configured verbosity; the shared
            // Logger is used only for disconnects and lifecycle errors.
            var log = new LoggingOracle("DorteVio", MobileCredentialPlugin.HostInterface, (IXLAVO.Integration.Util.LogVerbosity)DeserializeConnectionDetails.Details.LogVerbosity);

            if (KnownConnectionSettings.TryGetValue(deviceInfo.ID, out var existingDeviceInfo))
            {
                // Any difference in the stored Attributes discards the cached connection, so the
                // code below rebuilds it with the new settings.
                if (existingDeviceInfo.Attributes != deviceInfo.Attributes)
                {
                    log.WriteToLog(LogLevel.Debug, "Settings modified for '" + deviceInfo.Name + "' since last connection. Restarting any existing connections");
                    Disconnect(deviceInfo.ID);
                }
            }

            // Update our known device info;
            KnownConnectionSettings[deviceInfo.ID] = deviceInfo;

            //Check if a connection already exists
            if (ActiveConnections.TryGetValue(deviceInfo.ID, out var connection))
            {
                // An authenticated cached connection is reused; an unauthenticated one is logged
                // out and replaced below.
                if (connection.IsAuthenticated())
                {
                    log.WriteToLog(LogLevel.Debug, "Existing online system found for '" + deviceInfo.Name + "'");
                    return connection;
                }
                else
                {
                    log.WriteToLog(LogLevel.Debug, "Existing connection found for '" + deviceInfo.Name + "' is offline: Restarting connection");
                    Disconnect(deviceInfo.ID);
                }

            }

            // Reached on the first call, after a settings change, or after going offline.
            // KnownConnectionSettings is already updated, so if NewConnection throws, the new
            // settings are still recorded and the next call retries.
            connection = NewConnection(deviceInfo, DeserializeConnectionDetails.Details); //Make the new connection object
            ActiveConnections[deviceInfo.ID] = connection; //Add it to the list
            return connection;
        }
    }
}
