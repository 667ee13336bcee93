/*
 * Holds one running server service as an audited, persisted row: its host and OS facts, heartbeat
 * settings, caches, connection limits and the range of task priorities it accepts. Setting
 * ServerType or HostName rebuilds Name as the type's description, "@", then the host. The
 * configured heartbeat frequency and timeout are clamped by EffectiveHeartbeatFrequencyMS and
 * EffectiveHeartbeatTimeoutMS, and those clamped values drive Status, DisplayHint and IsOffline.
 * ValidateBeforeSave keeps the owned Actor's name equal to ToString() and rejects an inverted
 * priority range. Equals and GetHashCode compare by ID alone.
 */
using IXLAVO.Util;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Mapping;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography;
using IXLAVO.Util.Translation;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Implements IDynamicPropertyVisibility and IProvideDisplayHint so callers can ask which
    /// settings apply to this server's type and which colour its Status should take.
    /// </summary>
    [Serializable]
    [Audit(Enabled = true)]
    [EntityDisplayName("Server Instance", "Server Instances")]
    [Table]
    public class ServerInstance : IntegritiObject, IDynamicPropertyVisibility, IProvideDisplayHint
    {
        /// <summary>
        /// The eight settings listed below apply only to app servers, so they are visible only
        /// while ServerType is AppServer. Every other name, including one this class does not
        /// define, reports visible.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(MaximumIntegritiClientConnections):
                case nameof(MaximumWebClientConnections):
                case nameof(ReviewCacheSize):
                case nameof(ReviewCacheMode):
                case nameof(ReviewCacheDuration):
                case nameof(MinimumPriorityToProcess):
                case nameof(HighestPriorityToProcess):
                case nameof(DisablePermissionSummaryMaintenance):
                    return ServerType == ServerType.AppServer;
            }

            return true;
        }

        /// <summary>
        /// Each new instance gets a fresh random identity. Equals and GetHashCode depend on it, so
        /// two default-constructed instances are never equal.
        /// </summary>
        public ServerInstance() : base()
        {
            ID = Guid.NewGuid();
        }

        /// <summary>
        /// Keeps a known identity instead of a fresh one, so the result compares equal to any other
        /// instance built with the same Guid.
        /// </summary>
        public ServerInstance(Guid serverId) : base()
        {
            ID = serverId;
        }

        /// <summary>
        /// Sets defaults for a new instance: an owned ServerActor, an empty address list, a
        /// 100000-record review cache, a 60000 ms heartbeat, and a timeout of three times that
        /// heartbeat, which is the ratio the HeartbeatTimeoutMS description recommends.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
            // An actor exists from the start, so ValidateBeforeSave always has one to rename
            // unless a caller clears it.
            Actor = new ServerActor();
            IPAddresses = new List<ServerIPAddress>();
            ReviewCacheSize = 100000;
            HeartbeatFrequencyMS = DEFAULT_SERVER_HEARTBEAT_UPDATE_MS;
            HeartbeatTimeoutMS = 3 * 60 * 1000; // 3 minutes in milliseconds
            MinimumPriorityToProcess = ServerTaskPriority.Low;
            HighestPriorityToProcess = ServerTaskPriority.Critical;
        }

        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        [IRCategory("Device Details")]
        [IRDescription("The ID of this object in the database.")]
        [IRDisplayName("Database ID"), IXLAVO.ORM.Mapping.PrimaryKey, System.ComponentModel.ReadOnly(true)]
        public Guid ID { get; set; }

        /// <summary>
        /// Only forwards to the base, but the attributes make Name read-only in the UI and the key
        /// used when importing. Its value normally comes from UpdateName.
        /// </summary>
        [Visibility(VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey)]
        [IRDisplayName("Name")]
        [ReadOnly(true)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        void UpdateName()
        {
            Name = ServerType.Description() + "@" + HostName;
        }

        /// <summary>
        /// Backs DisplayID only. It is separate from Name, and UpdateName never touches it.
        /// </summary>
        string m_name;
        [ReadOnly(true)]
        [Column]
        [IRDisplayName("Display ID")]
        public string DisplayID
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        /// <summary>
        /// Changing the type renames the server and also changes which app-server settings
        /// IsPropertyVisible reports.
        /// </summary>
        [IRDisplayName("Service Type"), Column]
        public ServerType ServerType
        {
            get
            {
                return m_serverType;
            }
            set
            {
                m_serverType = value;
                UpdateName();
            }
        }
        ServerType m_serverType;

        /// <summary>
        /// Assigning a host renames the server through UpdateName.
        /// </summary>
        string m_hostName;
        [IRDisplayName("Host Name")]
        [Column]
        public string HostName
        {
            get
            {
                return m_hostName;
            }
            set
            {
                m_hostName = value;
                UpdateName();
            }
        }

        [Column]
        [IRDisplayName("Operating System Version")]
        public string OSVersion
        {
            get
            {
                return m_osVersion;
            }
            set
            {
                m_osVersion = value;
            }
        }
        string m_osVersion;

        [IRDisplayName("Operating System Version"), Column]
        public int OSBuildNumber
        {
            get
            {
                return m_osBuild;
            }
            set
            {
                m_osBuild = value;
            }
        }
        int m_osBuild;

        [IRDisplayName("Dot Net Version"), Column]
        public string DotNetVersion
        {
            get
            {
                return m_dotNetVersion;
            }
            set
            {
                m_dotNetVersion = value;
            }
        }
        string m_dotNetVersion;

        [Column]
        public int ProcessorCores
        {
            get
            {
                return m_processorCores;
            }
            set
            {
                m_processorCores = value;
            }
        }
        int m_processorCores;

        [Column]
        public int TotalMemoryMB
        {
            get
            {
                return m_totalMemoryMB;
            }
            set
            {
                m_totalMemoryMB = value;
            }
        }
        int m_totalMemoryMB;

        [IRDisplayName("Server Language")]
        [IRDescription("Specify the language for this server to run as. Translatable text written by this server (such as some types of review) will be written in this language.\r\nA server restart is required for changes to be applied.")]
        [Column]
        public string ServerLanguage
        {
            get
            {
                return m_serverLanguage;
            }
            set
            {
                m_serverLanguage = value;
            }
        }
        string m_serverLanguage;

        [Column]
        [IRDisplayName("Time Zone")]
        public string TimeZoneInfo
        {
            get
            {
                return m_timeZoneInfo;
            }
            set
            {
                m_timeZoneInfo = value;
            }
        }
        string m_timeZoneInfo;

        [IRDisplayName("Service Name")]
        [Column]
        public string ServiceName
        {
            get
            {
                return m_serviceName;
            }
            set
            {
                m_serviceName = value;
            }
        }
        string m_serviceName;

        /// <summary>
        /// Left out of auditing because it changes with every heartbeat. Status, IsOffline and
        /// DisplayHint all compare it against DateTime.UtcNow, so it is expected to hold UTC.
        /// </summary>
        [IRDisplayName("Heartbeat Time"), Audit(Enabled = false), Column]
        public DateTime Heartbeat
        {
            get
            {
                return m_timestamp;
            }
            set
            {
                m_timestamp = value;
            }
        }
        DateTime m_timestamp;

        [IRDisplayName("Heartbeat Frequency (ms)"), Column]
        [IRDescription("Determines how often this updates its heartbeat time in the database.\nChanges take effect after the next service restart.")]
        public uint HeartbeatFrequencyMS
        {
            get
            {
                return m_heartbeatFrequencyms;
            }
            set
            {
                m_heartbeatFrequencyms = value;
            }
        }
        uint m_heartbeatFrequencyms;

        /// <summary>
        /// The frequency is unsigned, so the only value this rejects is 0, which falls back to the
        /// 60000 ms default. Every other value passes through unchanged, so the result is always at
        /// least 1.
        /// </summary>
        public uint EffectiveHeartbeatFrequencyMS
        {
            get
            {
                if (HeartbeatFrequencyMS <= 0)
                    return DEFAULT_SERVER_HEARTBEAT_UPDATE_MS;
                
                return HeartbeatFrequencyMS;
            }
        }

        //Protocol time limits to consider node active
        const UInt32 MIN_TIMEOUT = 1000;
        const UInt32 MIN_TIMEOUT2 = 3*60*1000;
        const UInt32 MAX_TIMEOUT = 120; //2 hours, in minutes


        /// <summary>
        /// Used both as the constructor default and as the fallback when the configured frequency
        /// is 0.
        /// </summary>
        public const uint DEFAULT_SERVER_HEARTBEAT_UPDATE_MS = 60000;

        /// <summary>
        /// Holds the raw configured value. Readers that decide online or offline use
        /// EffectiveHeartbeatTimeoutMS instead.
        /// </summary>
        [IRDisplayName("Heartbeat Timeout (ms)"), Column, IRDescription("This service is considered offline when the current time is newer than the 'Heartbeat Time' + Heartbeat Timeout.\nIt is recommended to set this value to 3 x the 'Heartbeat Frequency'")]
        public uint HeartbeatTimeoutMS
        {
            get
            {
                return m_heartbeattimeoutms;
            }
            set
            {
                m_heartbeattimeoutms = value;
            }
        }
        uint m_heartbeattimeoutms;

        /// <summary>
        /// Clamps the configured timeout between a floor tied to the heartbeat frequency and a
        /// ceiling of the frequency plus MAX_TIMEOUT minutes.
        /// </summary>
        [IRDisplayName("Effective Heartbeat Timeout (ms)"), IRDescription("This is the timeout value that will be used.  Will only differ from the configured value if it is outside of protocol boundaries."), ReadOnly(true)]
        public uint EffectiveHeartbeatTimeoutMS
        {
            get
            {
                // With a 60000 ms frequency, a configured 50000 is below 61000, so this returns
                // 1000 + 180000 = 181000. The floor that triggers the clamp is frequency + 1000,
                // but the value returned is three times the frequency plus 1000.
                if (HeartbeatTimeoutMS < (EffectiveHeartbeatFrequencyMS + MIN_TIMEOUT))
                    return MIN_TIMEOUT + (EffectiveHeartbeatFrequencyMS*3);
                // With a 60000 ms frequency the ceiling is 60000 + 7200000 = 7260000. A configured
                // 9000000 returns 7260000, and anything between the floor and the ceiling is
                // returned unchanged.
                if (HeartbeatTimeoutMS > (EffectiveHeartbeatFrequencyMS + (uint)TimeSpan.FromMinutes(MAX_TIMEOUT).TotalMilliseconds))
                    return (EffectiveHeartbeatFrequencyMS + (uint)TimeSpan.FromMinutes(MAX_TIMEOUT).TotalMilliseconds);

                return HeartbeatTimeoutMS;
            }
        }
        
        [ReadOnly(true)]
        [IRDisplayName("Status")]
        public string Status
        {
            get
            {
                // The stale-heartbeat check runs first, so a server that has stopped reporting
                // shows Offline even if its last stored RpcStatus was true. The RPC check only
                // matters for servers that are still live.
                if (Heartbeat.AddMilliseconds(EffectiveHeartbeatTimeoutMS) < DateTime.UtcNow)
                    return IXLAVO.Util.TS.Translate("Offline");

                if (!RpcStatus)
                    return IXLAVO.Util.TS.Translate("Check Server RPC Bus");

                return IXLAVO.Util.TS.Translate("Online");
            }
        }

        /// <summary>
        /// Excluded from auditing and read-only, so it carries runtime figures rather than user
        /// settings.
        /// </summary>
        [ReadOnly(true)]
        [Audit(Enabled = false)]
        [IRDisplayName("Server Status")]
        [Column]
        public string ServiceStats
        {
            get
            {
                return m_serviceStats;
            }
            set
            {
                m_serviceStats = value;
            }
        }
        string m_serviceStats;

        [Audit(Enabled = false)]
        [ReadOnly(true)]
        [IRDisplayName("RPC Ok"), Column]
        public bool RpcStatus
        {
            get
            {
                return m_rpcStatus;
            }
            set
            {
                m_rpcStatus = value;
            }
        }
        bool m_rpcStatus;

        [IRDescription("Summarizes AppServer message bus connectivity [x/y]\nEach App server requires a connection to all App Servers (including itself)\n  x = Number of current connections\n  y = number of configured and licensed connections")]
        [ReadOnly(true)]
        [Audit(Enabled = false)]
        [Column]
        [IRDisplayName("RPC Stats")]
        public string RpcStats
        {
            get
            {
                return m_rpcStats;
            }
            set
            {
                m_rpcStats = value;
            }
        }
        string m_rpcStats;

        /// <summary>
        /// Defaults to 100000 in Preconstructor and is shown only for app servers.
        /// </summary>
        [IRDisplayName("Review Cache Size"), Column]
        public int ReviewCacheSize
        {
            get
            {
                return m_reviewCacheMaxRecords;
            }
            set
            {
                m_reviewCacheMaxRecords = value;
            }
        }
        int m_reviewCacheMaxRecords;

        /// <summary>
        /// The type converter lets the UI show each member's description text rather than its
        /// identifier.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum RevCacheMode
        {
            [IRDescription("Records Only")]
            RecordsOnly,
            [IRDescription("Records And Queries")]
            RecordsAndQueries,
            [IRDescription("Not Available")]
            NotAvailable
        }

        [Column]
        [IRDisplayName("Review Cache Mode")]
        public RevCacheMode ReviewCacheMode
        {
            get
            {
                return m_reviewCacheMode;
            }
            set
            {
                m_reviewCacheMode = value;
            }
        }
        RevCacheMode m_reviewCacheMode;

        [Column]
        [IRDisplayName("Disable Permission Summary Maintenance")]
        [IRDescription("Set to true to disable Permission Cache Maintenance on this server. This will prevent Permission Group summaries from being generated on this server.\r\nNOTE: At least one Application Server must have permission summary maintenance enabled for Permission Cache functionality to work on any server (Required for some integrations and generation of Permission Reports).")]
        public bool DisablePermissionSummaryMaintenance
        {
            get
            {
                return m_disablePermissionSummaryPopulation;
            }
            set
            {
                m_disablePermissionSummaryPopulation = value;
            }
        }
        bool m_disablePermissionSummaryPopulation;

        [Column]
        [IRDescription("Select the size of the Permissions cache. This represents the number of Permission Group summaries that will be stored in memory")]
        [IRDisplayName("Permission Cache Size")]
        public int PermissionCacheSize
        {
            get
            {
                return m_permissionCacheSize;
            }
            set
            {
                m_permissionCacheSize = value;
            }
        }
        /// <summary>
        /// Starts at 0 before any stored value is loaded.
        /// </summary>
        int m_permissionCacheSize = 0;

        /// <summary>
        /// Range(1,50) only declares the limits for whoever reads the attribute. The setter itself
        /// accepts any int.
        /// </summary>
        [IRDisplayName("Maximum Integriti Client Connections"), Column, IRDescription("Select the maximum number of connections that can be made by Integriti Clients (System Designer, Gatekeeper, etc.) to this server.\nCan be set between 1 and 50."), Range(1,50)]
        public int MaximumIntegritiClientConnections
        {
            get
            {
                return m_maximumIntegritiClientConnections;
            }
            set
            {
                m_maximumIntegritiClientConnections = value;
            }
        }
        int m_maximumIntegritiClientConnections = 50;

        /// <summary>
        /// As with the client limit, Range(1,2000) is metadata only and the setter does not check
        /// it.
        /// </summary>
        [IRDisplayName("Maximum Web Client Connections"), Column, Range(1,2000), IRDescription("Select the maximum number of connections that can be made by Integriti Web Clients to this server.\nCan be set between 1 and 2000.")]
        public int MaximumWebClientConnections
        {
            get
            {
                return m_maximumWebClientConnections;
            }
            set
            {
                m_maximumWebClientConnections = value;
            }
        }
        int m_maximumWebClientConnections = 1000;
        
        /// <summary>
        /// The duration is stored as ticks in a long column. ReviewCacheDuration is the unstored
        /// TimeSpan view over this same value; for example, one hour is 36000000000 ticks.
        /// </summary>
        [Audit(Enabled = false)]
        [Column]
        public long ReviewCacheDurationTicks
        {
            get
            {
                return m_reviewCacheDuration;
            }
            set
            {
                m_reviewCacheDuration = value;
            }
        }
        long m_reviewCacheDuration;

        /// <summary>
        /// Not a column. Both accessors convert through ReviewCacheDurationTicks, so setting either
        /// property changes the other.
        /// </summary>
        public TimeSpan ReviewCacheDuration
        {
            get
            {
                return TimeSpan.FromTicks(ReviewCacheDurationTicks);
            }
            set
            {
                ReviewCacheDurationTicks = value.Ticks;
            }
        }

        /// <summary>
        /// Produces the grid text from ReviewCacheDuration at read time, so it always matches the
        /// stored ticks.
        /// </summary>
        [ReadOnly(true)]
        [IRDisplayName("Review Cache Duration")]
        [Visibility(Level = VisLevel.InGrid)]
        public string ReviewCacheDurationText
        {
            get
            {
                return Misc.formatTimeSpan(ReviewCacheDuration);
            }
        }

        /// <summary>
        /// Uses the same boundary as Status: offline once Heartbeat is older than now minus the
        /// effective timeout. For example, with a 181000 ms timeout, a heartbeat from four minutes
        /// ago is offline. Unary minus on a uint produces a long, so the negation does not wrap
        /// around.
        /// </summary>
        public bool IsOffline()
        {
            return (Heartbeat < DateTime.UtcNow.AddMilliseconds(EffectiveHeartbeatTimeoutMS > 0 ? -EffectiveHeartbeatTimeoutMS : -MIN_TIMEOUT2));
        }

        //priority selector
        [IRDescription("Specify the lowest priority of task for this server to process. Only tasks with a priority higher or equal to the specified priority will be processed by this server.\r\nNOTE: Changes to this option require a server restart to take effect.")]
        [Column]
        [IRDisplayName("Lowest Priority To Process")]
        public ServerTaskPriority MinimumPriorityToProcess
        {
            get
            {
                return m_lowPriorityToProcess;
            }
            set
            {
                m_lowPriorityToProcess = value;
            }
        }
        /// <summary>
        /// ValidateBeforeSave requires this to be no higher than HighestPriorityToProcess,
        /// comparing the enum's underlying values.
        /// </summary>
        ServerTaskPriority m_lowPriorityToProcess;

        [Column]
        [IRDisplayName("Highest Priority To Process")]
        [IRDescription("Specify the highest priority of task for this server to process. Only tasks with a priority lower or equal to the specified priority will be processed by this server.\r\nNOTE: Changes to this option require a server restart to take effect.")]
        public ServerTaskPriority HighestPriorityToProcess
        {
            get
            {
                return m_highPriorityToProcess;
            }
            set
            {
                m_highPriorityToProcess = value;
            }
        }
        ServerTaskPriority m_highPriorityToProcess;

        /// <summary>
        /// Mapped one-to-many with cascading delete and update, so in the ORM the address rows
        /// follow this server's saves and deletes.
        /// </summary>
        [IRDisplayName("IP Addresses"), OneToMany(CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        public List<ServerIPAddress> IPAddresses
        {
            get
            {
                return m_ipAddresses;
            }
            set
            {
                m_ipAddresses = value;
            }
        }
        List<ServerIPAddress> m_ipAddresses;

        /// <summary>
        /// Linked through the ServerActor_ID column with cascades and marked as a composition, so
        /// the actor is treated as part of this server. Its name is kept in step with the server on
        /// save.
        /// </summary>
        [IRDisplayName("Operator"), ManyToOne(ColumnName = "ServerActor_ID", CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade), IXLAVO.ORM.Entity.Changes.Composition]
        public Actor Actor
        {
            get
            {
                return m_actor;
            }
            set
            {
                m_actor = value;
            }
        }
        Actor m_actor;


        /// <summary>
        /// Runs the base checks first, then syncs the actor name, then checks the priority range. A
        /// plain Exception with a translated message aborts the save; for example, Low to Critical
        /// passes, while Critical as the highest with Low as the minimum would throw only if the
        /// enum places Critical below Low.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();

            //ensure actor name matches server name
            var serverName = ToString();

            if(Actor != null)
            {
                // The null test avoids calling Equals on a missing name. The actor is written only
                // when its name differs from the server's.
                if (Actor.Name == null || !Actor.Name.Equals(serverName))
                    Actor.Name = serverName;
            }

            //Ensure LowPriorityToProcess is <= HighPriorityToProcess
            if (HighestPriorityToProcess < MinimumPriorityToProcess)
                throw new Exception(IXLAVO.Util.TS.Translate("'Highest Priority to Process' should be set to a value greater than or equal to the value specified in 'Minimum Priority to Process'."));

        }

        /// <summary>
        /// Identity is ID alone: two instances with the same ID are equal even if every other field
        /// differs. Because of the "as" cast, instances of derived types also compare by ID.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as ServerInstance;
            if (other == null)
                return false;

            return ID.Equals(other.ID);
        }

        /// <summary>
        /// Hashes the same ID that Equals compares, which keeps the two consistent. ID has a public
        /// setter, so changing it while the object is a key in a hash-based collection would strand
        /// it.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        /// <summary>
        /// Mirrors the order of checks in Status, red for a stale heartbeat, then yellow for a
        /// failed RPC status, then green, so the colour matches the text. Any other property name
        /// gets null, which means no hint.
        /// </summary>
        public StatusDisplayHint DisplayHint(string property)
        {
            if (property == "Status")
            {
                if (Heartbeat.AddMilliseconds(EffectiveHeartbeatTimeoutMS) < DateTime.UtcNow)
                    return new StatusDisplayHint() { Intensity = StatusIntensity.Red};

                if (!RpcStatus)
                    return new StatusDisplayHint() { Intensity = StatusIntensity.Yellow };

                return new StatusDisplayHint() { Intensity = StatusIntensity.Green };
            }
            return null;
        }
    }
}
