/*
 * Holds one cloud credential invitation by its id, code and status, all set by the constructor.
 * Status is plain text here, while the card details use CredentialState.
 */
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public class CloudCredentialInvitationDetails
    {
        public CloudCredentialInvitationDetails(string id, string invitationCode, string status)
        {
            this.Id = id;
            this.InvitationCode = invitationCode;
            this.Status = status;
        }
        public string Id { get; set; }

        [IRDisplayName("Invitation Code")]
        public string InvitationCode { get; set; }

        [IRDisplayName("Status")]
        public string Status { get; set; }
    }
}
