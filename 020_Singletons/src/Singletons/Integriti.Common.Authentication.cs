using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;

namespace Singletons
{
    /// <summary>
    /// Checks a second login factor for an operator whose password step is already done; every path
    /// ends in Ok or Fail for that same operator.
    /// </summary>
    public static class LoginFlow
    {
        static internal LoginResult Login(ISession session, Operator anOperator, LoginParameters loginParameters, TwoFactorAuthMode authMode)
        {
            //  do we need to check push?
            if (authMode == TwoFactorAuthMode.DuoPush)
            {
                // A push that is not approved falls through, so the same request can still be
                // settled by a typed code.
                if (IsPushApproved(authMode, anOperator, loginParameters.ExtraAuthFactor, session))
                {
                    return LoginResult.Ok(anOperator);
                }
            }

            //  nothing has been entered yet, so a code is needed
            if (string.IsNullOrWhiteSpace(loginParameters.ExtraAuthFactor))
            {
                // Only when both fields are blank is the caller asked for a code; a blank factor
                // with a recovery code goes on to the recovery check.
                if (string.IsNullOrWhiteSpace(loginParameters.TwoFactorAuthCode))
                {
                    return LoginResult.Fail(LoginResult.AuthenticationResult.TotpNeeded, anOperator);
                }
            }

            //  a recovery code was entered, check it against the stored one
            if (!string.IsNullOrWhiteSpace(loginParameters.TwoFactorAuthCode))
            {
                // A recovery code takes precedence over any one-time code sent in the same
                // request, and a wrong one fails without trying the other.
                if (VerifyRecoveryCode(session, anOperator, loginParameters.TwoFactorAuthCode))
                {
                    return LoginResult.Ok(anOperator);
                }

                return LoginResult.Fail(LoginResult.AuthenticationResult.RecoveryCodeFailed, anOperator);
            }

            if (VerifyCode(authMode, anOperator, loginParameters.ExtraAuthFactor, session))
            {
                return LoginResult.Ok(anOperator);
            }

            return LoginResult.Fail(LoginResult.AuthenticationResult.TotpFailed, anOperator);
        }

        /// <summary>
        /// Checks a recovery code and removes it once it has been used
        /// </summary>
        static private bool VerifyRecoveryCode(ISession session, Operator anOperator, string recoveryCode)
        {
            // An operator with no stored recovery hash cannot pass this check, including after a
            // previous code has been used up.
            if (anOperator.Mapped_TwoFactorAuthData == null || anOperator.Mapped_TwoFactorAuthData.RecoveryCodeHash == null || string.IsNullOrWhiteSpace(recoveryCode))
                return false;

            if (string.Equals(RecoveryCodeHasher.Hash(anOperator.Mapped_TwoFactorAuthData.RecoveryCodeSalt, recoveryCode), anOperator.Mapped_TwoFactorAuthData.RecoveryCodeHash))
            {
                IXLAVO.Integriti.DbObjects.TwoFactorAuthData authData = anOperator.Mapped_TwoFactorAuthData;

                // Clearing hash and salt makes the code single use; a second attempt with it hits
                // the null check above.
                authData.RecoveryCodeHash = null;
                authData.RecoveryCodeSalt = null;

                // The data is assigned back before the update so the changed values are what gets
                // saved.
                anOperator.Mapped_TwoFactorAuthData = authData;
                session.Update(anOperator);

                Log.Instance.Write(LogLevel.INFO, ResourceStrings.FromMilliseconds(267876) + anOperator.Name + ResourceStrings.FromMilliseconds(267895));
                return true;
            }

            return false;
        }

        static private bool VerifyCode(TwoFactorAuthMode authMode, Operator anOperator, string code, ISession session)
        {
            // A blank code is refused here so the provider is never asked to verify it.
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
