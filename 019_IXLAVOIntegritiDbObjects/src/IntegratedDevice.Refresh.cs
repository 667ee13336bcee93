using System;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    // What the integration server (030 IntegrationBridge: UpdateChildDevice, DoRefreshDevice,
    // credential-type summary of a system) writes onto a stored device from what its plug-in reports.
    public abstract partial class IntegratedDevice
    {
        /// <summary>The third-party id the plug-in reports for the device (DeviceInfo.EndpointId).</summary>
        public void SetEndpointId(object endpointId) => DeviceId = endpointId;

        [Column] public DevicePropertySupportMode CardCredentialSupport { get; set; } = DevicePropertySupportMode.Supported;
        [Column] public DevicePropertySupportMode PinCredentialSupport { get; set; } = DevicePropertySupportMode.Supported;
        [Column] public DevicePropertySupportMode FingerprintCredentialSupport { get; set; } = DevicePropertySupportMode.Supported;
        [Column] public DevicePropertySupportMode FaceCredentialSupport { get; set; } = DevicePropertySupportMode.Supported;
        [Column] public DevicePropertySupportMode MobileCredentialSupport { get; set; } = DevicePropertySupportMode.Supported;
        [Column] public DevicePropertySupportMode QrCodeCredentialSupport { get; set; } = DevicePropertySupportMode.Supported;

        public void SetCardCredentialSupport(DevicePropertySupportMode mode) => CardCredentialSupport = mode;
        public void SetPinCredentialSupport(DevicePropertySupportMode mode) => PinCredentialSupport = mode;
        public void SetFingerprintCredentialSupport(DevicePropertySupportMode mode) => FingerprintCredentialSupport = mode;
        public void SetFaceCredentialSupport(DevicePropertySupportMode mode) => FaceCredentialSupport = mode;
        public void SetMobileCredentialSupport(DevicePropertySupportMode mode) => MobileCredentialSupport = mode;
        public void SetQrCodeCredentialSupport(DevicePropertySupportMode mode) => QrCodeCredentialSupport = mode;
    }

    public abstract partial class IntegratedDeviceEndpoint
    {
        /// <summary>Whether the device opens its door strike itself (intercom points).</summary>
        [Column] public bool AutoDoorStrike { get; set; }

        /// <summary>Whether the plug-in can keep a persisted connection to the device.</summary>
        [Column] public bool SupportsPersistedConnections { get; set; }

        /// <summary>The user's choice of a persisted connection; unset until first seeded from what the device supports.</summary>
        [Column(FieldType = System.Data.DbType.Boolean)] public bool? UsePersistedConnection { get; set; }

        /// <summary>The persisted connection's mode when the server (re)starts it.</summary>
        [Column] public PersistedConnectionRunMode InitMode { get; set; }

        /// <summary>Whether the persisted connection is running now.</summary>
        [Column] public bool IsRunning { get; set; }

        /// <summary>The device's own description as its plug-in reports it.</summary>
        [Column] public string DeviceDescription { get; set; }

        /// <summary>The longest footage export the device allows; zero for no limit.</summary>
        public virtual TimeSpan MaxExportDuration => TimeSpan.Zero;

        public void SetAutoDoorStrike(bool value) => AutoDoorStrike = value;
        public void SetSupportsPersistedConnections(bool value) => SupportsPersistedConnections = value;
        public void SetUsePersistedConnection(bool value) => UsePersistedConnection = value;
        public void SetParentId(Guid parentId) => Parent = Parent?.ID == parentId ? Parent : null;
        public void SetEnabled(bool enabled) => Disabled = !enabled;
        public void SetInitMode(PersistedConnectionRunMode mode) => InitMode = mode;
        public void SetIsRunning(bool value) => IsRunning = value;
        public void SetDeviceDescription(string description) => DeviceDescription = description;
    }

    public partial class IntegratedDeviceState
    {
        /// <summary>The lock state a lock device last reported; null while it has reported none.</summary>
        [Column(FieldType = System.Data.DbType.Boolean)] public bool? IsLocked { get; set; }

        public void AcceptCurrentState(bool? isLocked) => IsLocked = isLocked;
    }
}

namespace IXLAVO.Integriti.DbObjects.Integrations
{
    public abstract partial class IntegratedSystem
    {
        /// <summary>A system is enabled while its persisted connection is not switched off.</summary>
        public bool Enabled => PersistedConnectionRunMode != PersistedConnectionRunMode.Disabled;
    }

    public partial class BiometricReaderDevice
    {
        [Column] public bool HasFingerSupport { get; set; }
        [Column] public bool HasFaceSupport { get; set; }
        [Column] public BoolWithInheritFromParent DuressFingerSupport { get; set; }
        [Column] public BoolWithInheritFromParent LivenessDetection { get; set; }
        [Column] public BoolWithInheritFromParent TemplateUpload { get; set; }
        /// <summary>The template formats the reader reports (plug-in text).</summary>
        [Column] public string FingerprintFormat { get; set; }
        [Column] public string FaceFormat { get; set; }

        public void SetHasFingerSupport(bool value) => HasFingerSupport = value;
        public void SetHasFaceSupport(bool value) => HasFaceSupport = value;
        public void SetDuressFingerSupport(BoolWithInheritFromParent value) => DuressFingerSupport = value;
        public void SetLivenessDetection(BoolWithInheritFromParent value) => LivenessDetection = value;
        public void SetTemplateUpload(BoolWithInheritFromParent value) => TemplateUpload = value;
        public void SetFingerprintFormat(string format) => FingerprintFormat = format;
        public void SetFaceFormat(string format) => FaceFormat = format;
    }
}

namespace IXLAVO.Integriti.Integration.Common
{
    public static class SupportModeExtensions
    {
        /// <summary>The server's support mode for what a plug-in reports (IntegrationHelper.ConvertPropertySupportMode).</summary>
        public static DbObjects.DevicePropertySupportMode ToSupportMode(this IntegratedDevicePropertySupportMode mode, DbObjects.DevicePropertySupportMode defaultMode)
            => mode.ConvertPropertySupportMode(defaultMode);
    }
}
