using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    /// <summary>
    /// What the operator asked for when generating an external credential
    /// (IExternalCredentialGenerator.GenerateCredential): the credential type and, where given,
    /// the site code and card number to use.
    /// </summary>
    public partial class GenerateExternalCredentialParams
    {
        public GenerateExternalCredentialParams()
        {
        }

        public ExternalCredentialType ExternalCredentialType { get; set; }
        public string SiteCode { get; set; }
        public string CardNumber { get; set; }

        // Name that plugins use for the same value.
        public ExternalCredentialType CredentialType { get => ExternalCredentialType; set => ExternalCredentialType = value; }
    }
}
