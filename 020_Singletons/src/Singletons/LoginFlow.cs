/*
 * Runs the second-factor step of a login for an operator, returning success, a request for a code,
 * or a failure result. It first tries a Duo push approval, then asks for a code when neither a
 * code nor a recovery code was entered. A recovery code takes precedence over an authenticator
 * code and is single-use: a match clears the stored hash and salt and saves the operator.
 * Otherwise the code is checked by the provider for the mode.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;

namespace Singletons
{
    public static class LoginFlow
    {
        /// <summary>
        /// Example: both code fields blank under a non-Duo mode gives TotpNeeded; an authenticator
        /// code plus a recovery code checks only the recovery code.
        /// </summary>
        static internal LoginResult Login(ISession session, Operator anOperator, LoginParameters loginParameters, TwoFactorAuthMode authMode)
        {
            //  do we need to check push?
            if (authMode == TwoFactorAuthMode.Duo)
            {
                // A push that is not approved falls through to the code checks below.
                if (IsPushApproved(authMode, anOperator, loginParameters.TwoFactorAuthCode, session))
                {
                    return new LoginResult(anOperator);
                }
            }

            //  nothing has been entered yet, so a code is needed
            if (string.IsNullOrWhiteSpace(loginParameters.TwoFactorAuthCode))
            {
                if (string.IsNullOrWhiteSpace(loginParameters.TwoFactorBackupCode))
                {
                    return new LoginResult(LoginResult.AuthenticationResult.TotpNeeded, anOperator);
                }
            }

            //  a recovery code was entered, check it against the stored one
            if (!string.IsNullOrWhiteSpace(loginParameters.TwoFactorBackupCode))
            {
                if (VerifyRecoveryCode(session, anOperator, loginParameters.TwoFactorBackupCode))
                {
                    return new LoginResult(anOperator);
                }

                // A wrong recovery code fails outright without trying the authenticator code.
                return new LoginResult(LoginResult.AuthenticationResult.RecoveryCodeFailed, anOperator);
            }

            if (VerifyCode(authMode, anOperator, loginParameters.TwoFactorAuthCode, session))
            {
                return new LoginResult(anOperator);
            }

            return new LoginResult(LoginResult.AuthenticationResult.TotpFailed, anOperator);
        }

        /// <summary>
        /// Checks a recovery code and removes it once it has been used
        /// </summary>
        static private bool VerifyRecoveryCode(ISession session, Operator anOperator, string recoveryCode)
        {
            // An operator without stored recovery data, or a blank entry, never matches.
            if (anOperator.TwoFactorAuthData == null || anOperator.TwoFactorAuthData.BackupCodeHash == null || string.IsNullOrWhiteSpace(recoveryCode))
                return false;

            // The entry is hashed with the stored salt and compared with the stored hash.
            if (LoginParameters.IsHashMatch(LoginParameters.ComputePasswordHash(anOperator.TwoFactorAuthData.BackupCodeSalt, recoveryCode), anOperator.TwoFactorAuthData.BackupCodeHash))
            {
                IXLAVO.Integriti.DbObjects.TwoFactorAuthData authData = anOperator.TwoFactorAuthData;

                // Clearing both values makes the recovery code unusable for any later login.
                authData.BackupCodeHash = null;
                authData.BackupCodeSalt = null;

                anOperator.TwoFactorAuthData = authData;
                session.Save(anOperator);

                Log.Write(LogLevel.INFO, ResourceStrings.FromMilliseconds(267876) + anOperator.Name + ResourceStrings.FromMilliseconds(267895));
                return true;
            }

            return false;
        }

        static private bool VerifyCode(TwoFactorAuthMode authMode, Operator anOperator, string code, ISession session)
        {
            // Blank codes are rejected without creating a provider.
            if (string.IsNullOrWhiteSpace(code))
                return false;

            return TwoFactorAuthFactory.CreateProvider(authMode).VerifyCode(anOperator, code, session);
        }

        static private bool IsPushApproved(TwoFactorAuthMode authMode, Operator anOperator, string code, ISession session)
        {
            return TwoFactorAuthFactory.CreateProvider(authMode).IsPushApproved(anOperator, code, session);
        }
    }
}
