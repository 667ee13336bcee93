using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    /// <summary>
    /// This interface specified that a plugin can send External Credential data to an external
    /// hardware, e.g. a smart card reader/writer.
    /// </summary>
    public interface ISendExternalCredentialAndSave
    {
        /// <summary>
        /// the plugin must save the credential when its saved normally, most implementations will return credential data after
        /// it has saved any required additional data like smart card cid and csn
        /// </summary>
        ExternalCredentialData SendCredentialReturnCredData(DeviceInfo deviceInfo, ExternalCredentialData credentialData);
    }
}
