/*
 * Plain data carrier tagged SKY_MULTIPATH_STATS_UPDATE that holds one snapshot of device counts,
 * connection counts, health flags and connection-start times.
 */
using System;

namespace IXLAVO.Skytunnel.Common.Messages
{
    public class MultiPathStatsUpdate : BaseMessage
    {
        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_MULTIPATH_STATS_UPDATE;
        }

        /// <summary>
        /// Nothing here keeps offline counts within totals or connected counts within configured
        /// ones; each field holds whatever the sender assigns.
        /// </summary>
        public int TotalMonitoredDevices { get; set; }
        public int OfflineMonitoredDevices { get; set; }
        public int TotalUnmonitoredDevices { get; set; }
        public int OfflineUnmonitoredDevices { get; set; }
        public int OfflineForMoreThan_6_HoursMonitoredDevices { get; set; }

        /// <summary>
        /// DateTime properties left unassigned read as DateTime.MinValue, and this class sets no
        /// DateTimeKind, so whoever assigns them decides how UTC is handled.
        /// </summary>
        public DateTime UTCSystemStarted { get; set; }

        public int ConfiguredAsAgents { get; set; }
        public int ConnectedAsAgents { get; set; }
        public int QueuedASMessages { get; set; }
        public int ConfiguredReceivers { get; set; }
        public int ConnectedReceivers { get; set; }
        public int ConfiguredSkyTunnels { get; set; }
        public int ConnectedSkyTunnels { get; set; }

        public bool DatabaseConnectionOK { get; set; }
        public bool EventLogOK { get; set; }
        public int ConfiguredSMSConnections { get; set; }
        public int ConnectedSMSConnections { get; set; }

        public DateTime AsAgentsConnectedSince { get; set; }
        public DateTime ReceiversConnectedSince { get; set; }
        public DateTime SkytunnelsConnectedSince { get; set; }
        public DateTime SMSProvidersConnectedSince { get; set; }
    }
}
