/*
 * Holds the user, card, credential handler service, invitation code and invitation link for a
 * cloud credential invitation. Unlike the other contexts it derives from no base class and has no
 * descriptor list; instead, each property carries its own display label attribute.
 */
using IXLAVO.ORM;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Contexts
{
    [IRDisplayName("Cloud Credential Context")]
    public class CloudCredentialInvitationContext
    {
        /// <summary>
        /// All five values are stored unchanged; nothing is validated or defaulted.
        /// </summary>
        public CloudCredentialInvitationContext(User associatedUser, Card associatedCard,
            CommunicationService cloudCredentialHandler, string invitationCode, string invitationLink)
        {
            AssociatedUser = associatedUser;
            AssociatedCard = associatedCard;
            CloudCredentialHandler = cloudCredentialHandler;
            InvitationCode = invitationCode;
            InvitationLink = invitationLink;
        }

        [IRDisplayName("Associated User")]
        public User AssociatedUser { get; set; }

        [IRDisplayName("Associated Card")]
        public Card AssociatedCard { get; set; }

        [IRDisplayName("Cloud Credential Handler")]
        public CommunicationService CloudCredentialHandler { get; set; }

        [IRDisplayName("Invitation Code")]
        public string InvitationCode { get; set; }

        [IRDisplayName("Invitation Link")]
        public string InvitationLink { get; set; }
    }
}
