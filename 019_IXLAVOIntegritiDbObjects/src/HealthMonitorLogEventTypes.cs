using System;
using IXLAVO.Util;
using System.ComponentModel;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the types of events for the health monitor log.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum HealthMonitorLogEventTypes
    {
        /// <summary>
        /// AD has attempted to connect to an invalid AD path
        /// </summary>
        [IRDescription("Invalid Active Directory Path")]
        AdServiceInvalidADPath = 1,

        /// <summary>
        /// Incompatible database detected
        /// </summary>
        [IRDescription("Compatibility Error")]
        DatabaseCompatibilityError,

        /// <summary>
        /// Disconnected review database
        /// </summary>
        [IRDescription("Disconnected Review Database")]
        DatabaseDisconnectedReviewDatabase,

        /// <summary>
        /// Error creating a database operator
        /// </summary>
        [IRDescription("Error Creating Operator")]
        DatabaseErrorCreatingOperator,

        /// <summary>
        /// Error creating a review database
        /// </summary>
        [IRDescription("Error Creating Review Database")]
        DatabaseErrorCreatingReviewDB,

        /// <summary>
        /// Error initializing database
        /// </summary>
        [IRDescription("Error Initializing Database")]
        DatabaseErrorInitializingDatabase,

        /// <summary>
        /// Error initializing object mapping
        /// </summary>
        [IRDescription("Error Initializing Object Mapping")]
        DatabaseErrorInitializingObjectMapping,

        /// <summary>
        /// Fatal error initializing database
        /// </summary>
        [IRDescription("Fatal Error Initializing Database")]
        DatabaseFatalErrorInitializingDatabase,

        /// <summary>
        /// Severe error
        /// </summary>
        [IRDescription("Severe Error")]
        DatabaseSevereError,

        /// <summary>
        /// SQL exception thrown
        /// </summary>
        [IRDescription("SQL Exception Thrown")]
        DatabaseSQLExceptionThrown,

        /// <summary>
        /// Unable to save entity
        /// </summary>
        [IRDescription("Unable To Save Entity")]
        DatabaseUnableToSaveEntity,

        /// <summary>
        /// Invalid WELLEVIO packet header detected by a serial transport
        /// </summary>
        [IRDescription("Invalid WELLEVIOPacket Header via Serial Transport")]
        WellevioSerialTransportInvalidPacketHeader,

        /// <summary>
        /// Exception occurred accepting connection from a sky tunnel
        /// </summary>
        [IRDescription("Exception Accepting Skytunnel Connection")]
        WellevioSkytunnelExceptionAcceptingConnection,

        /// <summary>
        /// Invalid IXLAVO IP packet detected by a sky tunnel
        /// </summary>
        [IRDescription("Invalid WELLEVIOPacket Header via Skytunnel")]
        WellevioSkytunnelInvalidPacketHeader,

        /// <summary>
        /// An exception occurred when the listener began accepting a connection
        /// </summary>
        [IRDescription("Exception Accepting TCP Listener Connection")]
        WellevioTCPListenerExceptionAcceptingConnection,

        /// <summary>
        /// Invalid IXLAVO IP packet was received by a socket reader
        /// </summary>
        [IRDescription("Invalid WELLEVIOPacket Header via Socket Reader")]
        WellevioTCPSocketReaderInvalidPacketHeader,

        /// <summary>
        /// A socket error was reported, connection has probably been lost
        /// </summary>
        [IRDescription("Socket Error")]
        WellevioTCPSocketReaderSocketError,

        /// <summary>
        /// An exception was detected whilst executing a report
        /// </summary>
        [IRDescription("Excepting Running Report")]
        ReportExceptionRunningReport,

        /// <summary>
        /// An error was detected starting the RPC Server
        /// </summary>
        [IRDescription("Error Initializing RPC Server")]
        RpcErrorInitializingServer,

        /// <summary>
        /// An error was detected starting the listener
        /// </summary>
        [IRDescription("Starting Listener")]
        RpcErrorStartingListener,

        /// <summary>
        /// An error was detected shutting down the scheduler
        /// </summary>
        [IRDescription("Error Shutting Down")]
        SchedulerErrorShuttingDown,

        /// <summary>
        /// Service instance could not be registered
        /// </summary>
        [IRDescription("Can't Register Service Instance")]
        ServerServiceCantRegisterService,

        /// <summary>
        /// Exception thrown starting the app services
        /// </summary>
        [IRDescription("Exception Starting App Services")]
        ServerServiceExceptionStartingApp,

        /// <summary>
        /// Exception thrown starting the controller service
        /// </summary>
        [IRDescription("Exception Starting Controller Service")]
        ServerServiceExceptionStartingController,

        /// <summary>
        /// Exception thrown starting the integration service
        /// </summary>
        [IRDescription("Exception Starting Integration Service")]
        ServerServiceExceptionStartingIntegration,
        // Names the servers' start-up code uses for the same events.
        EntryError = ServerServiceExceptionStartingApp,
        eServiceFailedStart = ServerServiceExceptionStartingController,
        Server_Crash = RpcErrorStartingListener,

        // Names the application server's start and report runner use.
        ServerHealthServiceStop = RpcErrorInitializingServer,
        ServerStartupError = ServerServiceExceptionStartingApp,
        DatabaseConnectionLost = DatabaseDisconnectedReviewDatabase,
        ReportGenerationError = ReportExceptionRunningReport,
        // the server restarting itself after its database connection was lost (020's HealthWatcher)
        ServerRestarting = DatabaseSevereError,

        // names the controller server (015) reports under
        LE_ERROR_INVALID_PACKET = WellevioTCPSocketReaderInvalidPacketHeader,
        LE_ERROR_RUNTIME_OTHER01 = WellevioTCPSocketReaderSocketError,
        Integriti_Server_Connection_Error = WellevioTCPListenerExceptionAcceptingConnection,
        StationCommunicationError = WellevioSerialTransportInvalidPacketHeader,
        ControllerConnectionFailed = WellevioSkytunnelExceptionAcceptingConnection,
        ControllerSyncError = DatabaseUnableToSaveEntity
    }
}
