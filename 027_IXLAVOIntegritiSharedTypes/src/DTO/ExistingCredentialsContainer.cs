/*
 * Groups existing cloud credential cards with pending invitations. Both lists start empty, so they
 * are non-null unless a caller assigns null.
 */
using System.Collections.Generic;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public class ExistingCredentialsContainer
    {
        public List<CloudCredentialCardDetails> ExistingCredentials { get; set; } = new List<CloudCredentialCardDetails>();
        public List<CloudCredentialInvitationDetails> PendingInvitations { get; set; } = new List<CloudCredentialInvitationDetails>();
    }
}
