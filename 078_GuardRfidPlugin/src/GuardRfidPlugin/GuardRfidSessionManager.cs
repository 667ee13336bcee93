using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace GuardRfidPlugin
{
    /// <summary>
    /// One logged-in web gateway session per tag server device, shared by the persisted connection,
    /// the refresh and the commands (which name it session tracker, session pool and session
    /// manager); the description's device calls go through it.
    /// </summary>
    public class GuardRfidSessionManager
    {
        private readonly Dictionary<Guid, GuardRfidSession> _sessions = new Dictionary<Guid, GuardRfidSession>();

        /// <summary>
        /// The device's session, logged in on first use with the device's settings.
        /// </summary>
        public GuardRfidSession GetSession(DeviceInfo device)
        {
            lock (_sessions)
            {
                if (!_sessions.TryGetValue(device.ID, out var session))
                {
                    var deviceData = IntegrationSerializeHelper.DeserializeItem<GuardRfidSystemData>(device.Attributes).DeviceData;
                    session = new GuardRfidSession(deviceData, new LoggingOracle(GuardRfidPluginDescription.INTEGRATION_NAME, GuardRfidPluginDescription.HostInterface, deviceData.LogVerbosity));
                    session.Login();
                    _sessions[device.ID] = session;
                }
                return session;
            }
        }

        /// <summary>
        /// Hands the device's session back; with end set it is dropped and disposed, so the next
        /// use logs in again.
        /// </summary>
        public void ReleaseSession(Guid deviceId, bool end)
        {
            GuardRfidSession session;
            lock (_sessions)
            {
                if (!end || !_sessions.TryGetValue(deviceId, out session))
                    return;
                _sessions.Remove(deviceId);
            }
            session.Dispose();
        }

        public void LoadSession(Guid pluginId, DeviceInfo device) => GetSession(device);

        public void InitialiseDevice(DeviceInfo device) => GuardRfidPersistedConnection.BeginPersistedConnection(device);

        public void StopDevice(Guid deviceId) => GuardRfidPersistedConnection.StopPersistedConnection(deviceId);

        public void RefreshDevice(DeviceInfo device) => GuardRfidRefreshDevice.RefreshDevice(device);

        public bool InvokeCommand(DeviceInfo device, GuardRfidCommandType commandType, BaseCommand commandData) => GuardRfidCommandInvoker.InvokeCommand(device, commandType, commandData);

        public void UnloadSession(Guid pluginId)
        {
            List<Guid> deviceIds;
            lock (_sessions)
                deviceIds = _sessions.Keys.ToList();
            foreach (var deviceId in deviceIds)
                ReleaseSession(deviceId, true);
        }
    }
}
