using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    /// <summary>
    /// This interface specifies that a plugin can generate External Credential data on request
    /// from Integriti.
    /// </summary>
    public interface IExternalCredentialGeneratorCountedLicense : IExternalCredentialGenerator
    {
        /// <summary>
        /// Identifies which counted license this generator consumes. Implementing this interface
        /// instead of the base one marks the generator as needing a counted license.
        /// </summary>
        int CountedLicenseType { get; }
    }
}
