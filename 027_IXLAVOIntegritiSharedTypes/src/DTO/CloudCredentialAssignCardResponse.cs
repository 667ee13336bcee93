/*
 * Carries the result of assigning a cloud credential card: the card's id, number and state
 * together with the invitation id and code. The constructor sets every property, and each one
 * stays publicly settable afterwards.
 */
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public class CloudCredentialAssignCardResponse
    {
        public CloudCredentialAssignCardResponse(string cardId, string cardNumber, string invitationId, string invitationCode, CredentialState cardState)
        {
            this.CardId = cardId;
            this.CardNumber = cardNumber;
            this.InvitationId = invitationId;
            this.InvitationCode = invitationCode;
            this.CardState = cardState;
        }
        public string CardId { get; set; }
        public string CardNumber { get; set; }
        public string InvitationId { get; set; }
        public string InvitationCode { get; set; }
        public CredentialState CardState { get; set; }
    }
}
