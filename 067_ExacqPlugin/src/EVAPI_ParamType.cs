using PluginServices;
using System;
using System.ComponentModel;

namespace ExacqPlugin
{
    /// <summary>
    /// Values are implicit and count up from Invalid = 0, so inserting or reordering a member
    /// renumbers every later one. Append new kinds only after StoragePrep.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum EVAPI_ParamType
    {
        /// <summary>
        /// The description strings are display text only. Editing one never changes the number the
        /// member stands for.
        /// </summary>
        [EnumDescription("Invalid")] Invalid = 0,

        /// <summary>
        /// Counting goes one per member: Discover = 1, Login = 2, Config = 3, and so on.
        /// </summary>
        [EnumDescription("Discover")] Discover,

        [EnumDescription("Login")] Login,

        [EnumDescription("Config")] Config,

        [EnumDescription("Status")] Status,

        [EnumDescription("Video Loss")] VideoLoss,

        [EnumDescription("Motion")] Motion,

        [EnumDescription("Connected")] Connected,

        [EnumDescription("Live Video")] LiveVideo,

        [EnumDescription("Stored Video")] StoredVideo,

        [EnumDescription("Soft Trigger")] SoftTrigger,

        [EnumDescription("Input Trigger")] InputTrigger,

        [EnumDescription("Display")] Display,

        [EnumDescription("Search Complete")] SearchComplete,

        [EnumDescription("Temperature")] Temperature,

        [EnumDescription("License")] License,

        [EnumDescription("Device Fail")] DeviceFail,

        [EnumDescription("Storage Alarm")] StorageAlarm,

        [EnumDescription("Device Button")] DeviceButton,

        [EnumDescription("License Packet")] LicensePacket,

        [EnumDescription("Core Throttling")] CoreThrottling,

        [EnumDescription("Device Fan Fail")] DeviceFanFail,

        [EnumDescription("System Management")] SysMgmt,

        [EnumDescription("Update Status")] UpdateStatus,

        [EnumDescription("Meta Data Search")] MetaDataSearch,

        [EnumDescription("Soft Trigger Search")] SoftTriggerSearch,

        [EnumDescription("Input Trigger Search")] InputTriggerSearch,

        [EnumDescription("Archive Alarm")] ArchiveAlarm,

        [EnumDescription("Sensor Alarm")] SensorAlarm,

        [EnumDescription("Sensor Change")] SensorChange,

        [EnumDescription("Archive Change")] ArchiveChange,

        [EnumDescription("Archive Task Alarm")] ArchiveTaskAlarm,

        [EnumDescription("Live Audio")] LiveAudio,

        [EnumDescription("Search Response")] SearchResponse,

        [EnumDescription("Stored Audio")] StoredAudio,

        [EnumDescription("Live Serial")] LiveSerial,

        [EnumDescription("Serial Keyword")] SerialKeyword,

        [EnumDescription("Content Age Alarm")] ContentAgeAlarm,

        [EnumDescription("Stored Serial")] StoredSerial,

        [EnumDescription("Soft Trigger Created")] SoftTriggerCreated,

        [EnumDescription("Binary Data")] BinaryData,

        [EnumDescription("Audit Data")] AuditData,

        [EnumDescription("Time Trigger")] TimeTrigger,

        [EnumDescription("Time Trigger Created")] TimeTriggerCreated,

        [EnumDescription("Time Trigger Updated")] TimeTriggerUpdated,

        [EnumDescription("Time Trigger Deleted")] TimeTriggerDeleted,

        [EnumDescription("Settings Export")] SettingsExport,

        [EnumDescription("Space Limit Reached")] SpaceLimitReached,

        [EnumDescription("Storage Age")] StorageAge,

        [EnumDescription("Event Link")] EventLink,

        [EnumDescription("Search Timeout")] SearchTimeout,

        [EnumDescription("Event Link Update")] EventLinkUpdate,

        [EnumDescription("Binary Stored")] BinaryStored,

        [EnumDescription("Binary Deleted")] BinaryDeleted,

        [EnumDescription("Device Power Supply Alarm")] DevicePowerSupplyAlarm,

        [EnumDescription("Server Unresponsive")] ServerUnresponsive,

        [EnumDescription("Server Log Data")] ServerLogData,

        /// <summary>
        /// With no gaps in the list, Analytics works out to 57.
        /// </summary>
        [EnumDescription("Analytics")] Analytics,

        [EnumDescription("LDAP Users")] LdapUsers,

        [EnumDescription("Failover Status")] FailoverStatus,

        [EnumDescription("User's Status")] UsersStatus,

        [EnumDescription("Output Trigger")] OutputTrigger,

        [EnumDescription("Server Running Since")] ServerRunningSince,

        [EnumDescription("Server HW Info")] ServerHwInfo,

        [EnumDescription("Module Info")] ModuleInfo,

        [EnumDescription("Timezones Info")] TimezonesInfo,

        [EnumDescription("Server Time")] ServerTime,

        [EnumDescription("Video Push")] VideoPush,

        [EnumDescription("Auto Connection")] AutoConnection,

        [EnumDescription("Accepted Socket")] AcceptedSocket,

        [EnumDescription("IP Cameras Detected")] IpCamerasDetected,

        /// <summary>
        /// LoginEx is 71 and sits apart from Login (2), so the two are distinct kinds.
        /// </summary>
        [EnumDescription("Login (Ex)")] LoginEx,

        [EnumDescription("Event Monitoring Profile")] EventMonitoringProfile,

        [EnumDescription("Source Group")] SourceGroup,

        [EnumDescription("LDAP Query Result")] LdapQueryResult,

        [EnumDescription("LDAP SPN Status")] LdapSpnStatus,

        /// <summary>
        /// AccessControlDeviceStatus is 76, and the two access-control members after it are 77 and
        /// 78.
        /// </summary>
        [EnumDescription("Access Control Device Status")] AccessControlDeviceStatus,

        [EnumDescription("Access Control Sensor Status")] AccessControlSensorStatus,

        [EnumDescription("Access Control Operator Status")] AccessControlOperatorStatus,

        [EnumDescription("POR Port Status")] PoePortStatus,

        [EnumDescription("Case Update")] CaseUpdate,

        [EnumDescription("Serial Port Status")] SerialPortStatus,

        [EnumDescription("IP Camera Scan Adapters")] IpCameraScanAdapters,

        [EnumDescription("Second Reviewer Authentication")] SecondReviewerAuthentication,

        [EnumDescription("Export Profile Status")] ExportProfileStatus,

        [EnumDescription("Export Drive Status")] ExportDriveStatus,

        [EnumDescription("Export Partition Status")] ExportPartitionStatus,

        [EnumDescription("Export Viewer App Status")] ExportViewerAppStatus,

        [EnumDescription("Drive Self Scan Status")] DriveSelfScanStatus,

        [EnumDescription("Drive Attribute")] DriveAttribute,

        [EnumDescription("Archive Search Authentication")] ArchiveSearchAuthentication,

        [EnumDescription("Drive Storage Space")] DriveStorageSpace,

        /// <summary>
        /// ConnectedEx is 92, separate from Connected (7).
        /// </summary>
        [EnumDescription("Connected (Ex)")] ConnectedEx,

        [EnumDescription("Fallback License")] FallbackLicense,

        [EnumDescription("Notify Status")] NotifyStatus,

        [EnumDescription("Event Source Search")] EventSourceSearch,

        [EnumDescription("User Account Status")] UserAccountStatus,

        /// <summary>
        /// StoragePrep is 97, the highest value. The enum has no Max sentinel, so code cannot bound
        /// it by one.
        /// </summary>
        [EnumDescription("Storage Prep")] StoragePrep    
    }
}
