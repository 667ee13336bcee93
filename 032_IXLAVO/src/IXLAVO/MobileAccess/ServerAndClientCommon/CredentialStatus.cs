/*
 * Credential states whose numeric codes are set explicitly rather than by order.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon
{
    public enum CredentialStatus
    {
        InvitationToBeSent = 84,
        InvitationSent = 83,
        Valid = 86,
        Revoked = 82,
        FailedToSendInvitation = 70
    }
}
