using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    /// <summary>
    /// This interface specifies that a plugin can generate External Credential data on request
    /// from Integriti.
    /// </summary>
    public interface IExternalCredentialGenerator :
        IIntegrationSummary,
        IPluginDescription,
        ISpecifyTargetProcessorType,
        ISpecifyLicenseRequirements,
        ISpecifySupportedTransitions,
        IUseDefaultConfigurationEditor,
        IPersistedConnection
    {
        /// <summary>
        /// The types of <see cref="ExternalCredentialData"/> that can be created by an implementation of this interface
        /// </summary>
        ExternalCredentialType SupportedCredentialTypes { get; }
        /// <summary>
        /// Retrieve the run mode of an import, for exampe, disabling the user or failing the import in during applicability checks/card already exists
        /// </summary>
        /// <param name="deviceInfo">
        /// this is hydrated with the configuration of the integration. Use it to store any connection data
        /// needed to perform the requested operation.
        /// </param>
        GenerateExternalCredentialRunMode GetGenerateExternalCredentialRunMode(
            DeviceInfo deviceInfo);

        /// <summary>
        /// Returns the credentials already held for this user on the external system. The existing
        /// third party user ID is passed so an implementation can look the user up without creating
        /// one.
        /// </summary>
        IEnumerable<ExternalCredentialData> GetCurrentCredentials(DeviceInfo deviceInfo, User user, string existingThirdPartyUserID);
        /// <summary>
        /// Generate credential data based on the information in generateParams
        /// </summary>
        /// <param name="deviceInfo">
        /// this is hydrated with the configuration of the integration. Use it to store any connection data
        /// needed to perform the requested operation.
        /// </param>
        GenerateCredentialResult GenerateCredential(DeviceInfo deviceInfo, GenerateExternalCredentialParams generateParams, User user, string existingThirdPartyUserID);

        /// <summary>
        /// Verify the credential data that was provided to generate the external credential data
        /// </summary>
        /// <param name="deviceInfo">
        /// this is hydrated with the configuration of the integration. Use it to store any connection data
        /// needed to perform the requested operation.
        /// </param>
        bool VerifyCredential(DeviceInfo deviceInfo, ExternalCredentialData externalCredential, int requiredScanQuality);
    }
}
