/*
 * Login and session outcomes, grouped into initial, error, success, in-progress and session
 * regions, followed by two codes declared after UnknownError.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon
{
    /// <summary>
    /// There are 4 groups of Authentication codes.  Initial, Error, In Progress, and Success.
    /// </summary>
    public enum AuthenticationStatus
    {
        Initial, // No login attempt yet.

        #region Error
        InvalidAuthenToken,
        WrongApiCalled,
        EmailDoesNotExist,
        IncorrectCredentials,
        PasswordFailedPolicyCheck,
        UserInactive,
        UserAccountLocked,
        PasswordIncorrect,
        MfaNotSetup,
        #endregion
        #region Success.
        /// <summary>
        /// Numbers follow declaration order, so Authenticated is 10; inserting a member above it
        /// renumbers everything after it.
        /// </summary>
        Authenticated,
        #endregion
        #region In Progress
        TotpRequired,
        PushAuthenRequired,
        MfaCheckFailed,
        #endregion
        #region Session Specific
        SessionExpired,
        #endregion

        /// <summary>
        /// An error that should never happen, will need to be recorded in event log.
        /// </summary>
        UnknownError,
        /// <summary>
        /// These two sit outside any region and take the values 16 and 17.
        /// </summary>
        IpAddressNotWhiteListed,
        SecondaryAcsIdMismatch
    }
}
