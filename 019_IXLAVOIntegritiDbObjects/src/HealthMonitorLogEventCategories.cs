using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the categories of events for the health monitor log.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum HealthMonitorLogEventCategories
    {
        /// <summary>
        /// An event from the AD service
        /// </summary>
        [IRDescription("AD Service")]
        ADService = 0,

        /// <summary>
        /// A database event
        /// </summary>
        [IRDescription("Database")]
        Database = 1,

        /// <summary>
        /// An event from an IXLAVO IP device
        /// </summary>
        [IRDescription("WELLEVIO")]
        WELLEVIO = 2,

        /// <summary>
        /// A report event
        /// </summary>
        [IRDescription("Report")]
        Report = 3,

        /// <summary>
        /// An event from the RPC Server
        /// </summary>
        [IRDescription("RPC")]
        RPC = 4,

        /// <summary>
        /// An event from the scheduler
        /// </summary>
        [IRDescription("Scheduler")]
        Scheduler = 5,

        /// <summary>
        /// An event from the server service
        /// </summary>
        [IRDescription("Server Service")]
        ServerService = 6,

        /// <summary>
        /// A `null` event (for disabling logging)
        /// </summary>
        [IRDescription("Null")]
        Null = 128
    }
}
