/*
 * Error kinds for exchanges between MA, an ACS and the SkyTunnel. Each value's position-based
 * number becomes the three-digit part of generated error codes.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon
{
    public enum InteractionBetweenSystemsErrorType
    {
        UnexpectedError, // Used as a placeholder, and appears in the analyzable detail below
        /// <summary>
        /// Numbers come from declaration order: InvitationCodeIsInvalid is 1 and
        /// InvitationCodeHasExpired is 3, so the latter's codes start with "EC003".
        /// </summary>
        InvitationCodeIsInvalid,
        InvitationCodeHasBeenClaimed,
        InvitationCodeHasExpired,
        CredentialHasBeenRevoked,
        /// <summary>
        /// This may NOT be an error in all cases.  Like when an app is downloading all credentials for additions to the app 'may as well also get revokes'
        /// </summary>
        CredentialNotYetClaimed,
        CustomerSystemHasNoLinkedAcs,
        AcsInternalError,
        CredentialIdDoesNotExistInMA,
        CredentailDataHashIsInvalid,
        NoPermissionToCustomerSystem,
        AcsNotLoggedIn,
        InvalidAcsConnectionCode,
        AcsSentInvalidDtoObject,
        AcsRequestIsEmpty,
        AcsRequestDataHasBadFormat,
        FailedToGenerateInvitationCode,
        /// <summary>
        /// Kept in place at value 17, because removing it would renumber AcsOffline and everything
        /// after it, changing their error codes.
        /// </summary>
        DEPRECATED_SameAppClaimingMultiCredentialsInSameSystem_DEPRECATED,
        AcsOffline,
        AcsNotAuthorizedToAccessCustomerSystem,
        AcsNotLinkedToCustomerSystem,
        SkyTunnelUrlNotSpecified,
        FailedToConnectToSkyTunnel,
        FailedToSendDataToSkyTunnel,
        /// <summary>This happens a lot, and everything is usually fine.</summary>
        SkyTunnelDisconnected,
        /// <summary>The SkyTunnel indicated this error, MA suffered an unknown error.</summary>
        SkyTunnelIndicatedUnknownError,
        SkyTunnelSentInvalidDTO,
        /// <summary>
        /// This is the last value, 27; members appended after it leave existing codes unchanged.
        /// </summary>
        ConfigAppFirmwareError,
    }
}
