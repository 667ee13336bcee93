/*
 * Stores one database row per health monitor log event type, recording whether that event should
 * raise an SNMP trap and whether it should be written to the Windows Application Log. Only the ID,
 * the event type (in the LogEvent column) and the two flags carry mapping attributes. The category
 * and both display strings are not held in fields. They are recomputed from LogEventType on every
 * read, so changing the event type immediately changes the reported category and text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Health Monitor Log Event Info
    /// </summary>
    [Table]
    public class HealthMonitorLogEventInfo : DBObject
    {
        /// <summary>
        /// Backing fields are kept separate from the properties, and the mapped properties read and
        /// write them directly with no validation.
        /// </summary>
        private Guid _id;
        private HealthMonitorLogEventTypes _logEventType;
        private bool _triggersSNMPTrap;
        private bool _triggersWindowsAppLog;

        public HealthMonitorLogEventInfo()
        {
            // Each new instance gets a fresh random GUID, so unsaved objects never share the
            // default empty key. Loading a row is expected to overwrite it through the public
            // setter.
            this.ID = Guid.NewGuid();
        }

        /// <summary>
        /// The Unique Database ID of the Entity
        /// </summary>
        [PrimaryKey]
        public Guid ID { get => _id; set => _id = value; }

        /// <summary>
        /// Name of the Health Monitor Log Event
        /// </summary>
        [Column(ColumnName = "LogEvent")]
        public HealthMonitorLogEventTypes LogEventType
        {
            get => _logEventType;
            set => _logEventType = value;
        }

        /// <summary>
        /// Derived through the static switch below rather than stored. For example,
        /// RpcErrorStartingListener yields RPC.
        /// </summary>
        public HealthMonitorLogEventCategories LogEventCategory => GetHealthMonitorLogEventCategory(this.LogEventType);

        /// <summary>
        /// Uses the enum value's description text, so the display wording follows the enum
        /// definition, not this class.
        /// </summary>
        public string EventTypeString => EnumDescriptionTypeConverter.GetEnumDescription(this.LogEventType);

        /// <summary>
        /// Depends on LogEventCategory, so an unmapped event type shows the description of the Null
        /// category.
        /// </summary>
        public string CategoryString => EnumDescriptionTypeConverter.GetEnumDescription(this.LogEventCategory);

        /// <summary>
        /// If an SNMP Trap should be sent when the log event is triggered
        /// </summary>
        [Column]
        public bool TriggersSNMPTrap
        {
            get => _triggersSNMPTrap;
            set => _triggersSNMPTrap = value;
        }

        /// <summary>
        /// If an event should be written to the Windows Application Log
        /// </summary>
        [Column]
        public bool TriggersWindowsAppLog
        {
            get => _triggersWindowsAppLog;
            set => _triggersWindowsAppLog = value;
        }

        public override string ToString()
        {
            // Formats as category text, then " - ", then event text, giving the category-first
            // label shown for this entry.
            return TS.TranslateFS("{0} - {1}", this.CategoryString, this.EventTypeString);
        }

        /// <summary>
        /// Maps each event type to its subsystem category. Several types share one category through
        /// fall-through case labels, so adding an event type means adding a case here.
        /// </summary>
        private static HealthMonitorLogEventCategories GetHealthMonitorLogEventCategory(HealthMonitorLogEventTypes logEventType)
        {
            switch (logEventType)
            {
                case HealthMonitorLogEventTypes.AdServiceInvalidADPath:
                    return HealthMonitorLogEventCategories.ADService;
                case HealthMonitorLogEventTypes.DatabaseCompatibilityError:
                case HealthMonitorLogEventTypes.DatabaseDisconnectedReviewDatabase:
                case HealthMonitorLogEventTypes.DatabaseErrorCreatingOperator:
                case HealthMonitorLogEventTypes.DatabaseErrorCreatingReviewDB:
                case HealthMonitorLogEventTypes.DatabaseErrorInitializingDatabase:
                case HealthMonitorLogEventTypes.DatabaseErrorInitializingObjectMapping:
                case HealthMonitorLogEventTypes.DatabaseFatalErrorInitializingDatabase:
                case HealthMonitorLogEventTypes.DatabaseSevereError:
                case HealthMonitorLogEventTypes.DatabaseSQLExceptionThrown:
                case HealthMonitorLogEventTypes.DatabaseUnableToSaveEntity:
                    return HealthMonitorLogEventCategories.Database;
                case HealthMonitorLogEventTypes.WellevioSerialTransportInvalidPacketHeader:
                case HealthMonitorLogEventTypes.WellevioSkytunnelExceptionAcceptingConnection:
                case HealthMonitorLogEventTypes.WellevioSkytunnelInvalidPacketHeader:
                case HealthMonitorLogEventTypes.WellevioTCPListenerExceptionAcceptingConnection:
                case HealthMonitorLogEventTypes.WellevioTCPSocketReaderInvalidPacketHeader:
                case HealthMonitorLogEventTypes.WellevioTCPSocketReaderSocketError:
                    return HealthMonitorLogEventCategories.WELLEVIO;
                case HealthMonitorLogEventTypes.ReportExceptionRunningReport:
                    return HealthMonitorLogEventCategories.Report;
                case HealthMonitorLogEventTypes.RpcErrorInitializingServer:
                case HealthMonitorLogEventTypes.RpcErrorStartingListener:
                    return HealthMonitorLogEventCategories.RPC;
                case HealthMonitorLogEventTypes.SchedulerErrorShuttingDown:
                    return HealthMonitorLogEventCategories.Scheduler;
                case HealthMonitorLogEventTypes.ServerServiceCantRegisterService:
                case HealthMonitorLogEventTypes.ServerServiceExceptionStartingApp:
                case HealthMonitorLogEventTypes.ServerServiceExceptionStartingController:
                case HealthMonitorLogEventTypes.ServerServiceExceptionStartingIntegration:
                    return HealthMonitorLogEventCategories.ServerService;
                // Any event type not listed, including newly added enum members, falls into the
                // Null category instead of throwing.
                default:
                    return HealthMonitorLogEventCategories.Null;
            }
        }
    }
}
