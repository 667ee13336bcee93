/*
 * Defines the database-mapped record for health-monitor settings. It holds an SNMP target
 * (address, port, community string), a minimum interval between events stored as ticks, and an
 * owned list of per-event-type entries. A shared static list holds one predefined entry for each
 * listed log event type. The ID is set in the constructor, the event list is created in
 * Preconstructor, and ToString returns a fixed label.
 */
using System.Collections.Generic;
using IXLAVO.Util.Translation;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// Marked as a mapped table, so each property carrying Column or PrimaryKey is persisted.
	/// </summary>
	[Table]
	[EntityDisplayName( "Health Monitor Settings", "Health Monitor Settings" )]
	public class HealthMonitorSettings : DBObject
	{
		public HealthMonitorSettings()
		{
			// A fresh Guid gives every new instance a distinct key before it is ever saved.
			ID = System.Guid.NewGuid();
		}

        /// <summary>
        /// A static field, so all instances share this one list; it has 25 entries, and each sets
        /// only LogEventType.
        /// </summary>
        public static List<HealthMonitorLogEventInfo> PreDefiniedLogEvents = new List<HealthMonitorLogEventInfo>()
        {            
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.AdServiceInvalidADPath},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.DatabaseCompatibilityError},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.DatabaseDisconnectedReviewDatabase},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.DatabaseErrorCreatingOperator},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.DatabaseErrorCreatingReviewDB},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.DatabaseErrorInitializingDatabase},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.DatabaseErrorInitializingObjectMapping},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.DatabaseFatalErrorInitializingDatabase},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.DatabaseSevereError},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.DatabaseSQLExceptionThrown},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.DatabaseUnableToSaveEntity},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.WellevioSerialTransportInvalidPacketHeader},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.WellevioSkytunnelExceptionAcceptingConnection},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.WellevioSkytunnelInvalidPacketHeader},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.WellevioTCPListenerExceptionAcceptingConnection},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.WellevioTCPSocketReaderInvalidPacketHeader},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.WellevioTCPSocketReaderSocketError},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.ReportExceptionRunningReport},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.RpcErrorInitializingServer},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.RpcErrorStartingListener},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.SchedulerErrorShuttingDown},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.ServerServiceCantRegisterService},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.ServerServiceExceptionStartingApp},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.ServerServiceExceptionStartingController},
            new HealthMonitorLogEventInfo() {LogEventType = HealthMonitorLogEventTypes.ServerServiceExceptionStartingIntegration},
        };

        [PrimaryKey]
		public System.Guid ID { get; set; }

		/// <summary>
		/// Composition marks these child rows as owned by this settings record rather than shared
		/// references.
		/// </summary>
		[OneToMany]
		[Composition]
		public List<HealthMonitorLogEventInfo> LogEventInfo { get; set; }

		[Column]
		public string SNMPServerIPAddress { get; set; }

		[Column]
		public string SNMPServerPort { get; set; }
		
		[Column]
		public string SNMPCommunityString { get; set; }

		[Column]
		public long TimeBetweenEventsTicks { get; set; }


        /// <summary>
        /// Not a column; it only converts to and from TimeBetweenEventsTicks, and the round trip is
        /// exact because both sides use whole ticks.
        /// </summary>
        public System.TimeSpan TimeBetweenEvents
        {
            get { return System.TimeSpan.FromTicks(TimeBetweenEventsTicks); }
            set { TimeBetweenEventsTicks = value.Ticks; }
        }

		protected override void Preconstructor()
		{
			base.Preconstructor();
			// Runs after the base step so LogEventInfo starts as an empty list rather than null.
			LogEventInfo = new List<HealthMonitorLogEventInfo>();
		}

		public override string ToString()
		{
			// Returns the same label whatever the settings hold.
			return "Edit Settings...";
		}
	}
}
