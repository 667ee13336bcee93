using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    /// <summary>
    /// This interface specified that a plugin can send External Credential data to an external
    /// hardware, e.g. a smart card reader/writer.
    /// </summary>
    public interface ISendExternalCredential : 
        IIntegrationSummary,
        IPluginDescription,
        ISpecifyTargetProcessorType,
        ISpecifyLicenseRequirements,
        ISpecifySupportedTransitions,
        IUseDefaultConfigurationEditor
    {
        /// <summary>
        /// Sends the credential data to the external hardware and returns nothing.
        /// ISendExternalCredentialAndSave is the variant that hands back updated credential data.
        /// </summary>
        void SendCredential(DeviceInfo deviceInfo, ExternalCredentialData credentialData);
        /// <summary>
        /// Produces the code that GenerateCredentialLink takes as its first argument, so this is
        /// called before building a link.
        /// </summary>
        string GetCredentialLinkCode(DeviceInfo deviceInfo, ExternalCredentialData credentialData);
        string GenerateCredentialLink(string credentialLinkCode, DeviceInfo deviceInfo, ExternalCredentialData credentialData);

    }
}
