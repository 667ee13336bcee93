using System;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace AiphonePlugin.PluginDescription
{
    /// <summary>
    /// Reports a persisted connection's life and its events to the host, through the logging
    /// oracle of the connection they belong to.
    /// </summary>
    public static class EventProcessor
    {
        private static LoggingOracle Logger(Guid connectionId)
        {
            return AiphonePersistedConnection.GetPersistedConnectionForDevice(connectionId)?.LoggingOracle
                ?? new LoggingOracle(AiphonePluginDescription.IntegrationName, AiphonePluginDescription.HostInterface);
        }

        public static void ConnectionEstablished(Guid connectionId, DeviceInfo device) => Logger(connectionId).LogPersistedConnectionStarted(device);

        public static void ConnectionFailed(Guid connectionId, DeviceInfo device, Exception ex) => Logger(connectionId).LogPersistedConnectionFailedToBegin(device, ex);

        public static void ConnectionClosed(Guid connectionId, DeviceInfo device) => Logger(connectionId).LogPersistedConnectionStopped(device);

        public static void ListenerStopped(Guid connectionId, DeviceInfo device) => Logger(connectionId).LogPersistedConnectionStoppedMonitoringThread(device);

        /// <summary>The event's transition for the argument, else its general one, else the default.</summary>
        public static Transitions GenerateEventValue(EventType eventType, Transitions defaultTransition, string argument)
        {
            return eventType.GetAssociatedTransition(defaultTransition, argument);
        }

        public static void GenerateNewEvent(Guid connectionId, DeviceInfo device, DeviceInfo otherDevice, string eventName, string details, Transitions transition, DateTimeOffset time)
        {
            Logger(connectionId).LogEvent(device, otherDevice, eventName, details, transition, time);
        }
    }
}
