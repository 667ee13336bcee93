using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integration.Util
{
    /// <summary>
    /// Keeps one connection per device, made from the device's stored details. A device whose
    /// address or username changed, or whose connection is down, gets a new connection; the old
    /// one is disconnected first.
    /// </summary>
    public abstract class BaseSDKManager<TConnection, TDetails> : IDisposable
        where TConnection : class
        where TDetails : class
    {
        private readonly Dictionary<Guid, (TConnection Connection, TDetails Details)> connections = new Dictionary<Guid, (TConnection, TDetails)>();

        protected abstract TConnection CreateConnection(LoggingOracle loggingOracle, DeviceInfo deviceInfo, TDetails details);

        protected abstract LoggingOracle CreateLoggingOracle(TDetails deviceDetails, DeviceInfo deviceInfo);

        protected abstract void Disconnect(TConnection connection);

        protected abstract string GetConnectionAddress(TDetails details);

        protected abstract string GetConnectionAddress(TConnection connection);

        protected abstract TDetails GetDeviceDetails(DeviceInfo deviceInfo);

        protected abstract string GetUsername(TDetails details);

        protected abstract bool IsConnected(TConnection connection);

        /// <summary>
        /// Details must be present, with an address and a username.
        /// </summary>
        protected virtual void ValidateConnectionDetails(TDetails connection)
        {
            if (connection == null)
                throw new ArgumentNullException(nameof(connection), "Connection Details Not Provided");
            if (string.IsNullOrWhiteSpace(GetConnectionAddress(connection)))
                throw new ArgumentException("Address Not Provided", nameof(connection));
            if (string.IsNullOrWhiteSpace(GetUsername(connection)))
                throw new ArgumentException("Username Not Provided", nameof(connection));
        }

        public TConnection RetrieveConnection(DeviceInfo deviceInfo)
        {
            var details = GetDeviceDetails(deviceInfo);
            ValidateConnectionDetails(details);
            var loggingOracle = CreateLoggingOracle(details, deviceInfo);

            lock (connections)
            {
                if (connections.TryGetValue(deviceInfo.ID, out var existing))
                {
                    bool unchanged = GetConnectionAddress(existing.Connection) == GetConnectionAddress(details) &&
                                     GetUsername(existing.Details) == GetUsername(details);
                    if (unchanged && IsConnected(existing.Connection))
                    {
                        loggingOracle.LogSdkManagerExistingOnlineConnection(deviceInfo);
                        return existing.Connection;
                    }

                    if (unchanged)
                        loggingOracle.LogSdkManagerExistingOfflineConnection(deviceInfo);
                    else
                        loggingOracle.LogSdkManagerAttributesChanged(deviceInfo);
                    loggingOracle.LogSdkManagerRemovingConnection(GetConnectionAddress(existing.Connection), deviceInfo.Name);
                    connections.Remove(deviceInfo.ID);
                    Disconnect(existing.Connection);
                }

                loggingOracle.LogSdkManagerConnecting(deviceInfo, GetConnectionAddress(details), GetUsername(details));
                var connection = CreateConnection(loggingOracle, deviceInfo, details);
                connections[deviceInfo.ID] = (connection, details);
                loggingOracle.LogSdkManagerConnected(deviceInfo, GetConnectionAddress(connection));
                return connection;
            }
        }

        public void Dispose()
        {
            lock (connections)
            {
                foreach (var entry in connections.Values)
                    Disconnect(entry.Connection);
                connections.Clear();
            }
        }
    }
}
