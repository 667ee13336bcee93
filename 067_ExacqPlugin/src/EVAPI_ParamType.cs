/*
 * Defines the parameter kinds as a plain int-backed enum. Members run from 0 through 97 in
 * declaration order. Each member carries a readable label in an IRDescription attribute, and the
 * type itself holds no logic. Only the first member has an explicit value, so each member's number
 * depends on where it sits in the list.
 */
using PluginServices;
using System;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace ExacqPlugin
{
    /// <summary>
    /// TypeDescriptor.GetConverter on this enum returns EnumDescriptionTypeConverter, so property
    /// grids and other ComponentModel code use it for member-to-text conversion. Without the
    /// attribute they would fall back to the stock EnumConverter, which works from member names.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum EVAPI_ParamType
    {
        /// <summary>
        /// Invalid is pinned to 0, which is also the default of any uninitialized field of this
        /// type. Every following member takes the previous value plus one, so inserting, removing
        /// or reordering a member shifts the number of every member after it.
        /// </summary>
        [IRDescription("Invalid")] Invalid = 0,

        /// <summary>
        /// Discover is 1 and Login is 2, counting on from Invalid.
        /// </summary>
        [IRDescription("Discover")] Discover,

        [IRDescription("Login")] Login,

        [IRDescription("Config")] Config,

        [IRDescription("Status")] Status,

        /// <summary>
        /// VideoLoss is 5: Invalid 0, Discover 1, Login 2, Config 3, Status 4, VideoLoss 5.
        /// </summary>
        [IRDescription("Video Loss")] VideoLoss,

        [IRDescription("Motion")] Motion,

        [IRDescription("Connected")] Connected,

        [IRDescription("Live Video")] LiveVideo,

        [IRDescription("Stored Video")] StoredVideo,

        [IRDescription("Soft Trigger")] SoftTrigger,

        [IRDescription("Input Trigger")] InputTrigger,

        [IRDescription("Display")] Display,

        [IRDescription("Search Complete")] SearchComplete,

        [IRDescription("Temperature")] Temperature,

        [IRDescription("License")] License,

        [IRDescription("Device Fail")] DeviceFail,

        [IRDescription("Storage Alarm")] StorageAlarm,

        [IRDescription("Device Button")] DeviceButton,

        [IRDescription("License Packet")] LicensePacket,

        [IRDescription("Core Throttling")] CoreThrottling,

        [IRDescription("Device Fan Fail")] DeviceFanFail,

        /// <summary>
        /// The label need not match the member name: SysMgmt has value 22 and is shown as System
        /// Management.
        /// </summary>
        [IRDescription("System Management")] SysMgmt,

        [IRDescription("Update Status")] UpdateStatus,

        [IRDescription("Meta Data Search")] MetaDataSearch,

        [IRDescription("Soft Trigger Search")] SoftTriggerSearch,

        [IRDescription("Input Trigger Search")] InputTriggerSearch,

        [IRDescription("Archive Alarm")] ArchiveAlarm,

        [IRDescription("Sensor Alarm")] SensorAlarm,

        [IRDescription("Sensor Change")] SensorChange,

        [IRDescription("Archive Change")] ArchiveChange,

        [IRDescription("Archive Task Alarm")] ArchiveTaskAlarm,

        [IRDescription("Live Audio")] LiveAudio,

        [IRDescription("Search Response")] SearchResponse,

        [IRDescription("Stored Audio")] StoredAudio,

        [IRDescription("Live Serial")] LiveSerial,

        [IRDescription("Serial Keyword")] SerialKeyword,

        [IRDescription("Content Age Alarm")] ContentAgeAlarm,

        [IRDescription("Stored Serial")] StoredSerial,

        [IRDescription("Soft Trigger Created")] SoftTriggerCreated,

        [IRDescription("Binary Data")] BinaryData,

        [IRDescription("Audit Data")] AuditData,

        [IRDescription("Time Trigger")] TimeTrigger,

        [IRDescription("Time Trigger Created")] TimeTriggerCreated,

        [IRDescription("Time Trigger Updated")] TimeTriggerUpdated,

        [IRDescription("Time Trigger Deleted")] TimeTriggerDeleted,

        [IRDescription("Settings Export")] SettingsExport,

        [IRDescription("Space Limit Reached")] SpaceLimitReached,

        [IRDescription("Storage Age")] StorageAge,

        [IRDescription("Event Link")] EventLink,

        [IRDescription("Search Timeout")] SearchTimeout,

        [IRDescription("Event Link Update")] EventLinkUpdate,

        [IRDescription("Binary Stored")] BinaryStored,

        [IRDescription("Binary Deleted")] BinaryDeleted,

        [IRDescription("Device Power Supply Alarm")] DevicePowerSupplyAlarm,

        [IRDescription("Server Unresponsive")] ServerUnresponsive,

        [IRDescription("Server Log Data")] ServerLogData,

        [IRDescription("Analytics")] Analytics,

        [IRDescription("LDAP Users")] LdapUsers,

        [IRDescription("Failover Status")] FailoverStatus,

        [IRDescription("User's Status")] UsersStatus,

        [IRDescription("Output Trigger")] OutputTrigger,

        [IRDescription("Server Running Since")] ServerRunningSince,

        [IRDescription("Server HW Info")] ServerHwInfo,

        [IRDescription("Module Info")] ModuleInfo,

        [IRDescription("Timezones Info")] TimezonesInfo,

        [IRDescription("Server Time")] ServerTime,

        [IRDescription("Video Push")] VideoPush,

        [IRDescription("Auto Connection")] AutoConnection,

        [IRDescription("Accepted Socket")] AcceptedSocket,

        [IRDescription("IP Cameras Detected")] IpCamerasDetected,

        /// <summary>
        /// LoginEx has value 71, a separate number from Login at 2.
        /// </summary>
        [IRDescription("Login (Ex)")] LoginEx,

        [IRDescription("Event Monitoring Profile")] EventMonitoringProfile,

        [IRDescription("Source Group")] SourceGroup,

        [IRDescription("LDAP Query Result")] LdapQueryResult,

        [IRDescription("LDAP SPN Status")] LdapSpnStatus,

        [IRDescription("Access Control Device Status")] AccessControlDeviceStatus,

        [IRDescription("Access Control Sensor Status")] AccessControlSensorStatus,

        [IRDescription("Access Control Operator Status")] AccessControlOperatorStatus,

        /// <summary>
        /// PoePortStatus has value 79, and its display text is the attribute string exactly as
        /// written, not anything derived from the member name.
        /// </summary>
        [IRDescription("POR Port Status")] PoePortStatus,

        [IRDescription("Case Update")] CaseUpdate,

        [IRDescription("Serial Port Status")] SerialPortStatus,

        [IRDescription("IP Camera Scan Adapters")] IpCameraScanAdapters,

        [IRDescription("Second Reviewer Authentication")] SecondReviewerAuthentication,

        [IRDescription("Export Profile Status")] ExportProfileStatus,

        [IRDescription("Export Drive Status")] ExportDriveStatus,

        [IRDescription("Export Partition Status")] ExportPartitionStatus,

        [IRDescription("Export Viewer App Status")] ExportViewerAppStatus,

        [IRDescription("Drive Self Scan Status")] DriveSelfScanStatus,

        [IRDescription("Drive Attribute")] DriveAttribute,

        [IRDescription("Archive Search Authentication")] ArchiveSearchAuthentication,

        [IRDescription("Drive Storage Space")] DriveStorageSpace,

        /// <summary>
        /// ConnectedEx is 92, distinct from Connected at 7.
        /// </summary>
        [IRDescription("Connected (Ex)")] ConnectedEx,

        [IRDescription("Fallback License")] FallbackLicense,

        [IRDescription("Notify Status")] NotifyStatus,

        [IRDescription("Event Source Search")] EventSourceSearch,

        [IRDescription("User Account Status")] UserAccountStatus,

        /// <summary>
        /// StoragePrep is the last member at value 97, giving 98 members in all. Members appended
        /// after it take 98 onward without disturbing existing values.
        /// </summary>
        [IRDescription("Storage Prep")] StoragePrep    
    }
}
