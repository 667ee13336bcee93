/*
 * Bundles what is needed to send a cloud credential invitation: its id and code, the target user,
 * card and communication handler, and the email and mobile contacts.
 */
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public class CloudCredentialSendInvitationParameters
    {
        /// <summary>
        /// The three reference properties start as new empty references, so callers can fill them
        /// without creating them first.
        /// </summary>
        public CloudCredentialSendInvitationParameters()
        {
            this.User = new SerializedEntityRef<User>();
            this.Card = new SerializedIntegritiObjectRef<Card>();
            this.Handler = new SerializedIntegritiObjectRef<CommunicationService>();
        }
        public string InvitationId { get; set; }
        public string InvitationCode { get; set; }

        public SerializedEntityRef<User> User { get; set; }
        public SerializedIntegritiObjectRef<Card> Card { get; set; }
        public SerializedIntegritiObjectRef<CommunicationService> Handler { get; set; }

        public string EmailAddress { get; set; }
        public string MobileNumber { get; set; }
    }
}
