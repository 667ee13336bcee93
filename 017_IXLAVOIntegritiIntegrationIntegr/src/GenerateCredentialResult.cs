/*
 * Carries the outcome of generating a credential: the credential data object plus two strings,
 * each left null until a caller assigns it.
 */
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    public class GenerateCredentialResult
    {
        public GenerateCredentialResult()
        {
        }
        public ExternalCredentialData GeneratedCredential { get; set; }
        public string CreatedThirdPartyUserId { get; set; }
        public string CredentialSerialNumber { get; set; }
    }
}
