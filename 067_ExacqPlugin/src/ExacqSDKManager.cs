/*
 * Keeps one native ExacqVision connection per device, keyed by the device's Guid, in static maps
 * shared by every caller. Initialize must run first to create the maps. GetConnectionHandle then
 * returns the stored handle or builds one through CreateNewConnection, and it drops and rebuilds
 * the connection when the device's attributes differ from those last seen. CloseConnection and
 * CloseAllConnections release handles through the SDK's delete-then-destruct pair. One static lock
 * guards all map access; because it is re-entrant, the close calls made while already holding it
 * proceed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace ExacqPlugin
{
    public class ExacqSDKManager
    {
        /// <summary>
        /// Maps a device Guid to its native connection handle; an entry exists only while a
        /// connection is open.
        /// </summary>
        private static Dictionary<Guid, nint> m_SdkDictionary;
        /// <summary>
        /// Maps a device Guid to the DeviceInfo last passed to GetConnectionHandle, used to spot
        /// attribute changes; CloseConnection leaves this entry in place.
        /// </summary>
        private static Dictionary<Guid, DeviceInfo> m_IntDictionary;

        private static object _objLoc = new();

        internal static void Initialize()
        {
            m_SdkDictionary = new Dictionary<Guid, nint>();
            m_IntDictionary = new Dictionary<Guid, DeviceInfo>();
        }

        internal static void CloseAllConnections()
        {
            //Shutdown by ExacqVision SDK
            lock (_objLoc)
            {
                // ToList copies the entries first because CloseConnection removes from the same
                // dictionary, which would break a live enumeration.
                foreach (var sdkconnection in m_SdkDictionary.ToList())
                {
                    CloseConnection(sdkconnection.Key);
                }
                m_SdkDictionary.Clear();
                m_IntDictionary.Clear();
            }
        }

        internal static void CloseConnection(Guid deviceGuid)
        {
            lock (_objLoc)
            {
                // An unknown or already closed Guid returns without doing anything, so repeated
                // closes do nothing.
                if (!m_SdkDictionary.TryGetValue(deviceGuid, out nint hFSF))
                {
                    return;
                }

                var logger = new LoggingOracle(nameof(ExacqSDKManager));

                logger.WriteToLog(LogLevel.Debug, hFSF.ToString());

                // The SDK connection is deleted before its context is destructed, and the map
                // entry is removed only after both calls.
                var delStatus = ExacqVision_Native.EVAPI_DeleteConnection(hFSF);
                EVAPI_Ctx_free_Native.EVAPI_ConnectionDestruct(hFSF);

                m_SdkDictionary.Remove(deviceGuid);
            }
        }

        /// <summary>
        /// Allocates a handle, initialises it with the credentials, then connects to Address and
        /// Port; each step returns a status where 0 is success. It reads and writes no map, so only
        /// the caller stores the handle.
        /// </summary>
        public static nint CreateNewConnection(LoggingOracle loggingOracle, DeviceInfo deviceInfo, ExacqRecorderData recorderData)
        {
            loggingOracle.WriteToLog(LogLevel.Debug, $"{deviceInfo.Name}: Attempting to Create New Connection. Connection Details: User / Pass: {recorderData.Username} / ********");

            var hFSF = ExacqVision_Native.EVAPI_AllocConnection();
            int iResult = EVAPI_Ctx_init_Native.EVAPI_ConnectionInit(hFSF, recorderData.Username, recorderData.Password );

            // Any status other than 0 counts as failure and throws; the allocated handle is
            // released first and not stored.
            if (iResult != 0)
            {
                ExacqVision_Native.EVAPI_DeleteConnection(hFSF);
                EVAPI_Ctx_free_Native.EVAPI_ConnectionDestruct(hFSF);
                throw new Exception($"{deviceInfo.Name}: Error Initing ExacqVision Connection: {recorderData.Username}]] hFSF={hFSF}, statusCode={iResult}");
            }

            iResult = ExacqVision_Native.EVAPI_ConnectionCreate(hFSF, recorderData.Address, recorderData.Port);
            if (iResult != 0)
            {
                ExacqVision_Native.EVAPI_DeleteConnection(hFSF);
                EVAPI_Ctx_free_Native.EVAPI_ConnectionDestruct(hFSF);
                throw new Exception($"{deviceInfo.Name}: Error Creating ExacqVision Connection: {recorderData.Username}] statusCode={iResult}");
            }

            int m_connectionHandle = ExacqVision_Native.EVAPI_GetConnectionHandle(hFSF, 0);

            loggingOracle.WriteToLog(LogLevel.Debug, $"{deviceInfo.Name}: Attempting to Create New Connection. Connection Details: User / Pass: {recorderData.Username} / ********");

            return hFSF;
        }

        internal static nint GetConnectionHandle(DeviceInfo deviceInfo)
        {
            lock (_objLoc)
            {
                // Deserialized on every call because both the logger name and the settings for a
                // new connection come from the attributes.
                var deserializedDevice = IntegrationSerializeHelper.DeserializeItem<ExacqRecorderData>(deviceInfo.Attributes);
                var logger = new LoggingOracle(ExacqVision_Native.LogDriverPrefix + " " + deserializedDevice.Name);

                //Check if Device Info Has changed
                if (m_IntDictionary.TryGetValue(deviceInfo.ID, out DeviceInfo existingInfo))
                {
                    // Changed attributes, such as a new address or password, close the old
                    // connection, so the lookup below misses and a new connection is built with
                    // the new settings.
                    if (existingInfo.Attributes != deviceInfo.Attributes)
                    {
                        logger.LogSdkManagerAttributesChanged(deviceInfo);
                        CloseConnection(deviceInfo.ID);
                    }
                }
                // Recorded before connecting, so a failed attempt still marks these attributes as
                // seen, and the next call retries without a close.
                m_IntDictionary[deviceInfo.ID] = deviceInfo;

                if (m_SdkDictionary.TryGetValue(deviceInfo.ID, out nint existingSdkHsf))
                {
                    logger.LogSdkManagerExistingOnlineConnection(deviceInfo);
                    return existingSdkHsf;
                }

                // Creation runs under the lock, so every other map call waits until it returns; if
                // it throws, nothing is stored.
                var newSdk = CreateNewConnection(logger, deviceInfo, deserializedDevice);

                m_SdkDictionary[deviceInfo.ID] = newSdk;

                return newSdk;
            }
        }

        /// <summary>True when no connection is held for the device (never made, or closed since).</summary>
        internal static bool HasBeenDisconnected(Guid deviceGuid)
        {
            lock (_objLoc)
            {
                return !m_SdkDictionary.ContainsKey(deviceGuid);
            }
        }

        // The persisted connection's calls on a recorder's connection.
        internal static int GetServerTimeZoneMinutes(nint connection) => ExacqVision_Native.EVAPI_GetServerTimeZoneMinutes(connection);

        internal static int Exacq_RegisterNotify(nint connection, EVAPI_CallbackDelegate callback) => ExacqVision_Native.EVAPI_RegisterNotify(connection, callback);

        /// <summary>
        /// The channel test and Poll pass the connection and arguments straight to the SDK and
        /// return its int status unchanged.
        /// </summary>
        internal static int Exacq_IsChannelConnected(nint connection, uint channel) => ExacqVision_Native.EVAPI_IsChannelConnected(connection, channel);

        internal static int Exacq_Poll(nint connection, int timeoutMs) => ExacqVision_Native.EVAPI_Poll(connection, timeoutMs);

    }
}
