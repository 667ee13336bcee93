using System;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace Common
{
    /// <summary>
    /// The names this plugin uses for the calls of <see cref="IHostInterface"/>.
    /// </summary>
    public static class HostInterfaceCalls
    {
        /// <summary>
        /// The host knows each device before it hands it to BeginPersistedConnection, so there is
        /// nothing left to register.
        /// </summary>
        public static void RegisterDevice(this IHostInterface host, DeviceInfo device)
        {
        }

        public static void LogEvent(this IHostInterface host, LoggingLevel level, string message) => host.LogMessage(level, message);

        public static void StateChange(this IHostInterface host, Guid deviceId, DeviceState state, string status) => host.NotifyState(deviceId, state, status);
    }
}
