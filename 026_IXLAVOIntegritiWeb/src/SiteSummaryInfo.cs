/*
 * Holds a snapshot summary of one site as plain data: scalar counts of configured items, two
 * plugin strings, and lists of nested records for controllers, integrations, servers, scheduled
 * tasks and custom enhancements. No type here has any behaviour, so the counts and the lists are
 * set independently and nothing keeps them in step.
 */
namespace IXLAVO.Integriti.Web
{
    using System.Collections.Generic;

    public class SiteSummaryInfo
    {
        /// <summary>
        /// Unlike the lists further down, this one has no initializer, so it stays null until a
        /// caller assigns it.
        /// </summary>
        public List<ControllerInfo> Controllers { get; set; }
        public string ActivationKey { get; set; }
        /// <summary>
        /// Every count is a plain int that defaults to zero when unset; nothing here derives it
        /// from a list, so NumControllers need not equal Controllers.Count.
        /// </summary>
        public int NumSites { get; set; }
        public int NumPartitions { get; set; }
        public int NumControllers { get; set; }
        public int NumConfiguredIntegrations { get; set; }
        public int NumIntegratedDevices { get; set; }
        public int NumUsers { get; set; }
        public int NumDoors { get; set; }
        public int NumThirdPartyDoors { get; set; }
        public int NumAreas { get; set; }
        public int NumInputs { get; set; }
        public int NumSLAMs { get; set; }
        public int NumILAMs { get; set; }
        public int NumExpanders { get; set; }
        public int NumLcdTerminals { get; set; }
        public int NumGraphicTerminals { get; set; }
        public int NumScheduledTasks_Review { get; set; }
        public int NumScheduledTasks_Time { get; set; }
        public int NumScheduledTasks_CustomItem { get; set; }
        public int NumScheduledTasks_Integration { get; set; }
        public int NumCommunicationHandlers { get; set; }
        public int NumCustomEnhancements { get; set; }
        public int NumMaps { get; set; }
        public int NumOperators { get; set; }
        public int NumOperatorTypes { get; set; }
        public int NumMapGroups { get; set; }
        public int NumGuardTours { get; set; }
        public int NumAppServers { get; set; }
        public int NumControllerServers { get; set; }
        public int NumIntegrationServers64Bit { get; set; }
        public int NumIntegrationServers32Bit { get; set; }
        public int NumWorkstations { get; set; }
        public int NumAlertDefinitions { get; set; }
        /// <summary>
        /// These per-day figures are ints, so any average stored in them has no fractional part.
        /// </summary>
        public int NumAlertsPerDay_last_28_days { get; set; }
        public int NumAlertsTriggeredPerDay_last_28_days { get; set; }
        public int NumReviewPerDay_recently { get; set; }
        /// <summary>
        /// These are single strings rather than lists, and this class defines no format for joining
        /// several plugins into them.
        /// </summary>
        public string ConfiguredPlugins { get; set; }
        public string ConfiguredPluginNames { get; set; }
        /// <summary>
        /// The integration lists start empty, so callers can Add without a null check, but the
        /// public setters can still replace them with null.
        /// </summary>
        public List<IntegrationInfo> CCTV { get; set; } = new List<IntegrationInfo>();
        public List<IntegrationInfo> Intercoms { get; set; } = new List<IntegrationInfo>() ;
        public List<IntegrationInfo> KeyLockerIntegrations { get; set; } = new List<IntegrationInfo>();
        public List<IntegrationInfo> BiometricIntegrations { get; set; } = new List<IntegrationInfo>();
        public List<IntegrationInfo> RTLSIntegrations { get; set; } = new List<IntegrationInfo>();
        public List<IntegrationInfo> OtherIntegrations { get; set; } = new List<IntegrationInfo>();
        public List<ServerInfo> Servers { get; set; } = new List<ServerInfo>();
        /// <summary>
        /// This list reuses IntegrationInfo and is separate from NumCommunicationHandlers; neither
        /// is computed from the other.
        /// </summary>
        public List<IntegrationInfo> CommunicationHandlers { get; set; } = new List<IntegrationInfo>();
        public List<SchedulerInfo> ScheduledTasks { get; set; } = new List<SchedulerInfo>();
        public List<CustomEnhancementInfo> CustomEnhancements { get; set; } = new List<CustomEnhancementInfo>();

        /// <summary>
        /// One record shape is shared by every integration category list and by
        /// CommunicationHandlers. Outside this class it is referred to as
        /// SiteSummaryInfo.IntegrationInfo.
        /// </summary>
        public class IntegrationInfo
        {
            public string DeviceName { get; set; }
            public string NameAndVersion { get; set; }
            public string PluginName { get; set; }
            public string PluginVersion { get; set; }
            /// <summary>
            /// DeviceCount and ReferencedEntityCount are independent values, and both are zero
            /// until set.
            /// </summary>
            public int DeviceCount { get; set; }
            public int ReferencedEntityCount { get; set; }
        }

        public class SchedulerInfo
        {
            public string Name { get; set; }
            public string ActionSummary { get; set; }
            public string TriggerSummary { get; set; }
        }

        public class CustomEnhancementInfo
        {
            public string Name { get; set; }
            public string Description { get; set; }
            public string CustomEnhancementType { get; set; }
            public string EntityType { get; set; }
        }

        public class ControllerInfo
        {
            public string SerialNumber { get; set; }
            public string SmartCardSerial { get; set; }
            public string Firmware { get; set; }
        }

        /// <summary>
        /// An unset IsActive reads as false, and CPUCores and TotalMemoryMB read as zero. As an
        /// int, TotalMemoryMB tops out at 2,147,483,647 MB.
        /// </summary>
        public class ServerInfo
        {
            public string HostName { get; set; }
            public string ServerType { get; set; }
            public bool IsActive { get; set; }
            public string OSVersion { get; set; }
            public string DotNetVersion { get; set; }
            public int CPUCores { get; set; }
            public int TotalMemoryMB { get; set; }
        }

    }
}
