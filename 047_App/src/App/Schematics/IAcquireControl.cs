namespace App.Schematics
{
    /// <summary>
    /// A contract for a control that enrols credentials from an external device. Initialize takes
    /// the user and the generator. The acquireControl parameter is optional and defaults to null,
    /// so implementations must accept calls without it.
    /// </summary>
    public interface IAcquireControl
    {
        System.Type ModuleType { get; }
        System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.ExternalCredentialType> SupportedCredentialTypes { get; }
        bool SupportsImageCredentials { get; }
        /// <summary>
        /// The acquireControl parameter defaults to null, so callers may omit it.
        /// </summary>
        void Initialize(IXLAVO.Integriti.DbObjects.User user, IXLAVO.Integriti.Integration.IntegritiInterface.IExternalCredentialGenerator generator, ExternalCredentialAcquireControl acquireControl = null);
        void ResetState();
        System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.ExternalCredentialData> GetCredentialData();
        System.Collections.Generic.List<System.Guid> GetSessionIds();
        /// <summary>
        /// Returns a separate session id for the empty case, apart from the list that GetSessionIds
        /// returns.
        /// </summary>
        System.Guid EmptySessionId();
        IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo DeviceInfo { get; set; }
        IXLAVO.Integriti.DbObjects.IntegratedDevice Device { get; set; }
        IXLAVO.Integriti.DbObjects.Integrations.ThirdPartyEntityId ExistingThirdPartyUserId { get; set; }
        System.Guid UpdateExternalCredentialSessionId { get; set; }

    }
}
