using System;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines types of PersistedConnection run modes.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum PersistedConnectionRunMode
    {
        /// <summary>
        /// Run on any single server
        /// </summary>
        [IRDescription("Automatically Maintain Connection on Any Single Server")]
        AnySingleServer = 0,
        /// <summary>
        /// Run on the single specified server
        /// </summary>
        [IRDescription("Maintain Connection on the Specified Server")]
        SpecifiedServer = 1,
        /// <summary>
        /// Run on all of the servers
        /// </summary>
        [IRDescription("Simultaneously Maintain Connection on All Servers")]
        AllServers = 2,
        /// <summary>
        /// Don't connect
        /// </summary>
        [IRDescription("Disabled")]
        Disabled = 3,

        // The device editor's name for a connection kept on its own server (even offline).
        PerCluster = SpecifiedServer,
        // Set on a refreshed endpoint until its persisted connection is restarted (IntegrationBridge)
        WaitForStart = 4
    }
}
