/*
 * Keeps one live connection per device GUID in static dictionaries guarded by a single lock, along
 * with the last DeviceInfo seen for each ID. GetConnection deserializes the device's attributes
 * and reuses the cached connection. It first drops that connection when the attributes differ from
 * the cached DeviceInfo or when it no longer reports Connected. A replacement is built and
 * connected, and only then stored. Initialize must run first, because every other method reads the
 * dictionaries it creates. Disconnect and DisconnectAll close connections and remove them from the
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AssemblyMetadata;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integration.Util;
using IXLAVO.Logging;
using IXLAVO.Util;
using TrakaPlugin;

namespace TrakaPlugin
{
    public class TrakaConnectionManager
    {
        /// <summary>
        /// Keyed by DeviceInfo.ID; GetConnection adds an entry only after its connection reports
        /// Connected, and Disconnect removes it.
        /// </summary>
        private static Dictionary<Guid, ITrakaConnection> m_trakaConnectionDictionary;

        /// <summary>
        /// Holds the last DeviceInfo passed to GetConnection for each ID so a change in attributes
        /// can be detected; Disconnect leaves entries here, and only DisconnectAll clears them.
        /// </summary>
        private static Dictionary<Guid, DeviceInfo> m_deviceInfoDictionary;

        /// <summary>
        /// Guards both dictionaries; Disconnect is called while this lock is already held, which
        /// works because a C# lock can be re-entered by the same thread.
        /// </summary>
        private static object m_Lock = new object();

        /// <summary>
        /// Replaces both dictionaries with empty ones without taking the lock or disconnecting
        /// anything, so it must run before any other call.
        /// </summary>
        internal static void Initialize()
        {
            m_trakaConnectionDictionary = new Dictionary<Guid, ITrakaConnection>();
            m_deviceInfoDictionary = new Dictionary<Guid, DeviceInfo>();
        }

        internal static void DisconnectAll()
        {
            lock (m_Lock)
            {
                // A snapshot is needed because Disconnect removes entries, and removing from a
                // Dictionary while enumerating it throws InvalidOperationException.
                List<KeyValuePair<Guid, ITrakaConnection>> devicesToTerminate = m_trakaConnectionDictionary.ToList();

                foreach (var connectionItem in devicesToTerminate)
                {
                    //ensure the connection terminated
                    Disconnect(connectionItem.Key);
                }

                // The connection dictionary is already empty after the loop; these clears also
                // reset the DeviceInfo cache.
                m_trakaConnectionDictionary.Clear();
                m_deviceInfoDictionary.Clear();
            }
        }

        internal static void Disconnect(Guid sdmGUID)
        {
            lock (m_Lock)
            {
                // Unknown IDs are ignored, so a second call for the same device returns here.
                if (!m_trakaConnectionDictionary.TryGetValue(sdmGUID, out ITrakaConnection trakaConnectionForSDM))
                {
                    return;
                }

                new LoggingOracle(TrakaPluginDescription.IntegrationName, TrakaPluginDescription.HostInterface).WriteToLog(LogLevel.Information, Constants.MessageTerminatingConnection);

                //ensure the connection terminated
                trakaConnectionForSDM.Disconnect();
                m_trakaConnectionDictionary.Remove(sdmGUID);
            }
        }

        /// <summary>
        /// Builds the transport for the device's ConnectionType, connects it, and throws unless
        /// Connected is true afterwards; the caller stores the result, so a connection that failed
        /// never reaches the cache.
        /// </summary>
        private static ITrakaConnection GetNewTrakaConnection(LoggingOracle loggingOracle, DeviceInfo deviceInfo, TrakaDeviceData trakaDeviceData)
        {
            loggingOracle.WriteToLog(LogLevel.Debug, $"Creating new connection. Address {trakaDeviceData.Address} and Connection type {trakaDeviceData.ConnectionType}");

            ITrakaConnection trakaConnectionForSDM = null;
            switch (trakaDeviceData.ConnectionType)
            {
                case TrakaConnectionType.Traka:
                    trakaConnectionForSDM = new TrakaRESTConnection();
                    break;

                case TrakaConnectionType.MuleSoft:
                    //do nothing just yet
                    trakaConnectionForSDM = null;
                    break;

                default:
                    // Any ConnectionType not handled above ends up here and aborts GetConnection,
                    // leaving the connection dictionary unchanged.
                    throw new Exception(string.Format("Leave_Empty_Cannot_Get_Connection_Manager_WithDeviceId_GUID_0_And_ConnectionID_1", deviceInfo.ID, trakaDeviceData.ConnectionType));
            }

            trakaConnectionForSDM.Connect(trakaDeviceData);
            if (!trakaConnectionForSDM.Connected)
            {
                //if we cannot connect, then ensure we don't have a bad connection, before reaturning the connection
                throw new Exception(string.Format("Leave_Empty_Cannot_Establish_Connection_With_Device_0_And_ConnectionId_1", deviceInfo.ID, trakaDeviceData.Address));
            }

            loggingOracle.WriteToLog(LogLevel.Debug, $"Creating new connection. Address {trakaDeviceData.Address} and Connection type {trakaDeviceData.ConnectionType}");

            //only add to dictionary if connection is fully established
            return trakaConnectionForSDM;
        }

        internal static ITrakaConnection GetConnection(DeviceInfo deviceInfo)
        {
            lock (m_Lock)
            {
                // Attributes holds serialized TrakaSystemData, whose DeviceData supplies both the
                // connection settings and the log verbosity.
                TrakaSystemData trakaSystemData = deviceInfo.Attributes.DeserializeItem<TrakaSystemData>();
                IXLAVO.Integration.Util.LoggingOracle loggingOracle = new IXLAVO.Integration.Util.LoggingOracle(TrakaPluginDescription.IntegrationName, TrakaPluginDescription.HostInterface, trakaSystemData.DeviceData.LogVerbosity);

                //Update deviceInfo cache
                if (m_deviceInfoDictionary.TryGetValue(deviceInfo.ID, out DeviceInfo cachedDeviceInfo))
                {
                    // Changed attributes may mean changed connection settings, so the old
                    // connection is dropped and rebuilt further down.
                    if (cachedDeviceInfo.Attributes != deviceInfo.Attributes)
                    {
                        //remove the cached connection
                        loggingOracle.WriteToLog(LogLevel.Debug, $"System data has changed now updating cache and recreating connection for deviceInfo {deviceInfo.ToString()}");
                        Disconnect(deviceInfo.ID);
                    }
                }

                // Stored before the connection lookup, so the next call compares against these
                // attributes even if connecting then throws.
                m_deviceInfoDictionary[deviceInfo.ID] = deviceInfo;

                //get the handler or create it if it does not exist
                if (m_trakaConnectionDictionary.TryGetValue(deviceInfo.ID, out ITrakaConnection trakaConnection))
                {
                    //ok so this device has been cached before, so there will already be a connection handler
                    //ok let's get this connection handler and see if it is connected
                    if (trakaConnection.Connected)
                    {
                        loggingOracle.WriteToLog(LogLevel.Debug, $"Using cached TrakaConnection for deviceInfo {deviceInfo.ToString()}");
                        return trakaConnection;
                    }

                    //connection does not appear to be connected so terminate it and let it recreate
                    loggingOracle.WriteToLog(LogLevel.Error, $"The cached connection {trakaConnection.ConnectionType} with Id {deviceInfo.ID} failed so terminating and will attempt recreating the connection.");

                    // Removes the stale entry so execution falls through to building a new
                    // connection.
                    Disconnect(deviceInfo.ID);
                }

                //we need to create a new connection
                trakaConnection = GetNewTrakaConnection(loggingOracle, deviceInfo, trakaSystemData.DeviceData);
                m_trakaConnectionDictionary[deviceInfo.ID] = trakaConnection;

                return trakaConnection;
            }
        }
    }
}
