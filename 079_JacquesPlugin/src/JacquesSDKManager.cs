/*
 * Keeps one native session handle per device id, shared by all callers, and makes every change to
 * the session and device tables under one static lock. GetOrCreateHandle reuses a handle whose
 * state reads 0; otherwise it drops any stale handle and connects a new session to the address in
 * the device's attributes. RemoveHandle takes a handle out of the table and destroys it, and
 * CloseAllHandles does the same for every session.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Bindings;
using JacquesPlugin.PluginDescription;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace JacquesPlugin
{
    public static class JacquesSDKManager
    {
        /// <summary>
        /// Open native handles by device id; a handle is stored here only after IrMainConnect has
        /// succeeded.
        /// </summary>
        static Dictionary<Guid, IntPtr> _sessions = new Dictionary<Guid, IntPtr>();
        /// <summary>
        /// Last DeviceInfo seen for each id, compared on the next call to detect changed
        /// attributes; RemoveHandle leaves these entries in place.
        /// </summary>
        static Dictionary<Guid, DeviceInfo> _deviceInfos = new Dictionary<Guid, DeviceInfo>();

        static object _lock = new object();

        internal static void CloseAllHandles()
        {
            lock (_lock)
            {
                // ToList copies the entries so RemoveHandle can remove from _sessions during the
                // loop; the lock is re-entrant for the same thread, so RemoveHandle's own lock
                // does not block.
                foreach (var session in _sessions.ToList())
                {
                    RemoveHandle(session.Key);
                }
                _sessions.Clear();
            }
        }

        public static void RemoveHandle(Guid id)
        {
            IntPtr value;

            lock (_lock)
            {
                // An unknown id returns at once, so removing the same id twice is harmless.
                if (!_sessions.TryGetValue(id, out value))
                {
                    return;
                }

                new LoggingOracle(JacquesPluginDescription.IntegrationName, JacquesPluginDescription.HostInterface).LogSdkManagerRemovingConnection(value.ToString());

                _sessions.Remove(id);
            }

            // Destruction runs after the entry leaves the table and outside this method's lock
            // block, although callers that already hold _lock still hold it here.
            NativeMethods.IrMainDestroy(value);
        }

        // _lock must be aquired before calling this function
        static IntPtr CreateSessionInternal(LoggingOracle logging, DeviceInfo deviceInfo, JacquesIntercomSystemData systemInfo)
        {
            // Checked before any native handle is created, so a blank address throws without
            // creating a handle.
            if (string.IsNullOrWhiteSpace(systemInfo.Address))
            {
                throw new Exception($"No IpAddress for device {deviceInfo}");
            }

            // If the connect fails, the handle created here is destroyed before the exception is
            // thrown.
            var logObj = NativeMethods.IrMainCreate();
            int rc = NativeMethods.IrMainConnect(logObj, "CLIENT_NAME", systemInfo.Address);
            if (0 != rc)
            {
                NativeMethods.IrMainDestroy(logObj);
                throw new Exception($"Failed to IrMainConnect {rc}");
            }

            logging.WriteToLog(LogLevel.info, $"Created Jacques Session for {deviceInfo}");
            
            return logObj;
        }

        internal static IntPtr GetOrCreateHandle(DeviceInfo deviceInfo)
        {
            lock (_lock)
            {
                var systemInfo = IntegrationSerializeHelper.DeserializeItem<JacquesIntercomSystemData>(deviceInfo.Attributes);
                var logViewer = new LoggingOracle(
                    JacquesPluginDescription.IntegrationName, 
                    JacquesPluginDescription.HostInterface, 
                    systemInfo.LogVerbosity);

                // Make sure we are not replacing a different device with the same ID
                if(_deviceInfos.TryGetValue(deviceInfo.DeviceId, out var di))
                {
                    // The same id with different attributes is treated as another device, so
                    // its old session is dropped.
                    if(di.Attributes != deviceInfo.Attributes)
                    {
                        logViewer.LogSdkManagerAttributesChanged(deviceInfo);
                        RemoveHandle(deviceInfo.DeviceId);
                    }
                }

                // The current DeviceInfo is recorded even when the session below is reused, so the
                // next comparison uses these attributes.
                _deviceInfos[deviceInfo.DeviceId] = deviceInfo;

                // if we've already been initialised just return the handle
                if (_sessions.TryGetValue(deviceInfo.DeviceId, out var irManager))
                {

                    // A state of 0 is treated as online and the handle is returned as is; any
                    // other state removes it and falls through to a new connection.
                    if (NativeMethods.IrMainGetState(irManager) == 0)
                    {
                        logViewer.LogSdkManagerExistingOnlineConnection(deviceInfo);
                        return irManager;
                    }
                    logViewer.LogSdkManagerExistingOfflineConnection(deviceInfo);
                    RemoveHandle(deviceInfo.DeviceId);
                }

                // If creation throws, _sessions has no entry for this id, so the next call tries
                // to connect again.
                irManager = CreateSessionInternal(logViewer, deviceInfo, systemInfo);
                _sessions[deviceInfo.DeviceId] = irManager;

                return irManager;
            }
        }
    }
}
