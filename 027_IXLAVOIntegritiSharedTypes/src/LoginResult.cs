/*
 * Reports the outcome of a login attempt together with the operator it matched, if any. The status
 * is either given directly or derived from the operator's disabled and lockout state. Description
 * turns it into display text through EnumDescriptionTypeConverter. The enum's later names are
 * aliases for earlier values.
 */
#region

using System;
using System.ComponentModel;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

#endregion

namespace IXLAVO.Integriti.SharedTypes
{
    [Serializable]
    public class LoginResult
    {
        /// <summary>
        /// Takes the outcome as given; op may stay null when no operator was matched.
        /// </summary>
        public LoginResult(AuthenticationResult result, Operator op = null)
        {
            MatchingOperator = op;
            Result = result;
        }

        /// <summary>
        /// op must not be null. Disabled is checked before lockout, so an operator who is both
        /// disabled and locked out reports OperatorDisabled. A LockedOutUntil at or before the
        /// current time counts as not locked.
        /// </summary>
        public LoginResult(Operator op)
        {
            MatchingOperator = op;

            if (op.Disabled)
            {
                Result = AuthenticationResult.OperatorDisabled;
            }
            else if (op.LockedOutUntil > DateTimeOffset.Now)
            {
                Result = AuthenticationResult.OperatorLockedOut;
            }
            else
            {
                Result = AuthenticationResult.Success;
            }
        }

        public AuthenticationResult Result { get; set; }

        public Operator MatchingOperator { get; set; }

        /// <summary>
        /// True only for the three scheme-related outcomes; every other result, Success included,
        /// gives false.
        /// </summary>
        public bool IsSchemeAllowed => Result == AuthenticationResult.InvalidOperatorScheme || Result == AuthenticationResult.AuthenticationSchemeNotConfigured ||
                                       Result == AuthenticationResult.AuthenticationSchemeNotLicensed;

        public string Description => EnumDescriptionTypeConverter.GetEnumDescription(Result);

        [Serializable]
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum AuthenticationResult
        {
            [IRDescription("Success")]
            Success,
            [IRDescription("Invalid Operator Scheme")]
            InvalidOperatorScheme,
            [IRDescription("Authentication scheme not configured")]
            AuthenticationSchemeNotConfigured,
            [IRDescription("Authentication scheme not licensed")]
            AuthenticationSchemeNotLicensed,
            [IRDescription("Unknown user or incorrect password")]
            UnknownOperatorOrIncorrectPassword,
            [IRDescription("Operator disabled")]
            OperatorDisabled,
            [IRDescription("Insufficient Active Directory Group Membership")]
            InsufficientActiveDirectoryGroupMembership,
            [IRDescription("Authentication Failed")]
            Failure,
            [IRDescription("Server Locked Out")]
            ServerLockedOut,
            [IRDescription("Operator Locked Out")]
            OperatorLockedOut,
            [IRDescription("Two-Factor Authentication code required")]
            TwoFactorAuthCodeRequired,
            [IRDescription("Invalid Two-Factor Authentication code")]
            TwoFactorAuthCodeInvalid,
            [IRDescription("Invalid 2FA Backup code")]
            BackupCodeInvalid,
            [IRDescription("Unable to Communicate with Authentication Server")]
            UnableToCommunicateWithAuthenticationServer,
            [IRDescription("Access Denied")]
            AccessDenied,
            /// <summary>
            /// Each alias holds the same value as its target, so LoginFailed == Failed == Failure,
            /// and ToString on such a value may return any of the names that share it.
            /// </summary>
            Failed = Failure,
            InvalidLoginCredentials = UnknownOperatorOrIncorrectPassword,
            LoginFailed = Failure,
            NotLicensed = AuthenticationSchemeNotLicensed,
            Denied = AccessDenied,
            Revoked = InsufficientActiveDirectoryGroupMembership,
            Successful = Success,
            UserNotFound = UnknownOperatorOrIncorrectPassword,
            OperatorNotFound = UnknownOperatorOrIncorrectPassword,
            FeatureNotLicensed = AuthenticationSchemeNotLicensed,
            AdLoginDisabledAccount = OperatorDisabled,
            LockedOut = OperatorLockedOut,
            RateLimitExceeded = ServerLockedOut,
            TotpNeeded = TwoFactorAuthCodeRequired,
            TotpFailed = TwoFactorAuthCodeInvalid,
            RecoveryCodeFailed = BackupCodeInvalid,
            ExternalAuthError = UnableToCommunicateWithAuthenticationServer,
            SecondFactorRequired = TwoFactorAuthCodeRequired
        }
    }
}
