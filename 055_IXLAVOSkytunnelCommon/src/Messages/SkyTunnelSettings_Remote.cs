/*
 * Holds a flat, mutable set of values as public auto-implemented properties with no logic,
 * validation or defaults of its own. Every new instance therefore starts with zeros, false and
 * nulls until a caller assigns each member.
 */
using System.Collections.Generic;
using System;

namespace IXLAVO.Skytunnel.Common.Messages
{
    /// <summary>
    /// Has only the implicit parameterless constructor, so it can be built with an object
    /// initializer and filled member by member; nothing ties members together or checks them
    /// against each other.
    /// </summary>
    public class SkyTunnelSettings_Remote 
    {
        /// <summary>
        /// Like every int member here, reads 0 until set and accepts any value, including
        /// negatives, since the setter does no range check.
        /// </summary>
        public int DefaultListeningPort { get; set; }

        public int DefaultHTTPPort { get; set; }

        public int DefaultHTTPSPort { get; set; }

        public int DefaultProxyHTTPPort { get; set; }

        public string SkyCommandAddress { get; set; }

        public int SkyCommandConnectionTimeoutMS { get; set; }

        public int SkyCommandCacheMinutes { get; set; }

        public int SkyCommandBulkUpdateBatchSize { get; set; }

        public int UnmonitoredDeviceHeartBeatSecs { get; set; }

        public int MonitoredDeviceHeartBeatSecs { get; set; }

        /// <summary>
        /// Bool members such as this one read false on a new instance.
        /// </summary>
        public bool UseBulkSkyCommandUpdate { get; set; }

        /// <summary>
        /// The class never creates its lists, so this reads null until assigned; the list may hold
        /// duplicate Guids, and assigning replaces the whole reference rather than merging.
        /// </summary>
        public List<Guid> AuthorizedAggregators { get; set; }

        public List<string> AllowedTechSupportPaths { get; set; }

        public bool EnableUnencryptedHttp { get; set; }

        public bool AllowUnauthenticatedInceptions { get; set; }

        public int WebServerAcceptThreadCount { get; set; }

        /// <summary>
        /// Stored as text, unlike the other count-like members, so any string or null is kept here
        /// without conversion.
        /// </summary>
        public string MaxSocketBacklog { get; set; }

        public string Portal_Title { get; set; }

        public string Portal_InstanceName { get; set; }

        public string Portal_InstanceColor { get; set; }

        public string Portal_LogoHTML { get; set; }

        public int TcpMssBytes { get; set; }

        public bool DisableNagle { get; set; }

        public int MaxT4000GsmConnectionMinutes { get; set; }

        public string T4000Sim1Apn { get; set; }

        public string T4000Sim2Apn { get; set; }

        /// <summary>
        /// Null by default with duplicates allowed; the list object handed in is stored by
        /// reference, so later changes to it show through.
        /// </summary>
        public List<Guid> MipHealthRecipients { get; set; }

        public int MipHealthHoldoffSeconds { get; set; }

        public int MipHealthASCheckHoldoff_Iterations { get; set; }

        public bool MipHealthNotifications { get; set; }

        public int MipHealthT4000_5_Minute_Threshhold { get; set; }

        public int KeepConnDisconnHistoryForHours { get; set; }

        public int MonitorFrequentlyDisconnectingDevicesForHours { get; set; }

        public int FaultyDeviceThreshold_NumOfDisconnections { get; set; }

        public int DoNotDropOldConnectionHistoryIfTotalLessThan { get; set; }

        public string RegionSpecificDomainName { get; set; }

        public bool IsTestInstance { get; set; }

        public string SslCertificateThumbprint { get; set; }

        public int InstanceSpecificHttpsPortNumberStartsWith { get; set; }

        public string LoadBalancerIpAddress { get; set; }

        public bool IsStandAloneInstance { get; set; }

        public bool PreventLocalWebProxyRequests { get; set; }

        public int MinThreadPoolWorkerThreads { get; set; }

        public int MinThreadPoolIocpThreads { get; set; }

        public int ServicePointMaxHttpConnections { get; set; }

        public int SlowPacketHandlerLogThresholdMs { get; set; }

        public int InstanceConnectivityCheckPeriodMs { get; set; }

        public bool DisableProxyAssetCache { get; set; }

        public int NewConnectionAttemptTimeout { get; set; }

        public int MaximumSimultaneousConnectionAttempts { get; set; }

        public int SocketAsyncEventArgsPoolSize { get; set; }

        public int PreAllocateReceiveBufferCount { get; set; }

        /// <summary>
        /// String members, this one included, read null until set; an empty string is kept as
        /// empty, not turned into null.
        /// </summary>
        public string ApplicationInsightsConnectionString { get; set; }

        public string ApplicationInsightsLoggingFilters { get; set; }

        public string AssetsFolderPath { get; set; }

        public string RedisConfigurationString { get; set; }

        public bool EnableRedisInstancePortAssignment { get; set; }

        public int RedisConnectivityNotificationDebounceMs { get; set; }

        public string ContentSecurityPolicyHeader { get; set; }

        /// <summary>
        /// The last member is a plain switch like the others, false until set.
        /// </summary>
        public bool EnableChangeServerCommand { get; set; }
    }
}
