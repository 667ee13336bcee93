/*
 * Server-side RPC handlers that let the calling operator read and update their own record, and let
 * an operator update other operators' passwords and two-factor data. Most public methods first
 * check the invoking thread through OperatorContext2.OperatorContext. They then open a database
 * session, load an Operator by id, change fields and save it before the session is disposed.
 * Password changes share ChangePasswordInternal, which applies the security policy, rolls the
 * password history and stores a fresh salt and hash. Two-factor enrolment either checks a TOTP
 * code against the supplied key or waits for an approved Duo push. Backup codes are kept only as
 * salted hashes.
 */
using System;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using System.Security;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.RPC;
using IXLAVO.Util;
using System.Threading;
using Duo2FA;
using System.Collections.Generic;
using IR.TwoFactorAuth;
using System.Configuration;

namespace App.Reporting 
{
    public sealed class OperatorService : IOperatorServices, IRPCInterface
    {
        public OperatorService() { }
        /// <summary>
        /// Gets the operator related to this operator service
        /// </summary>
        /// <returns></returns>
        public IXLAVO.Integriti.DbObjects.Operator GetCurrentOperator()
        {
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                // The id comes from the operator context of the current call, not from a
                // parameter; the loaded object is returned after its session has been disposed.
                Operator model = session.GetObject<Operator>(OperatorContext2.OperatorContext.OperatorId);
                return model;
            }
        }

        public void Logout()
        {
            OperatorContext2.OperatorContext.Logout();
        }

        /// <summary>
        /// Decrypts the supplied password with EasyCrypto, hashes it with the stored salt of the
        /// operator given by operatorID, and compares the result with that operator's stored hash.
        /// </summary>
        public bool IsCurrentOperatorPassword(long operatorID, string ezCryptodPassword)
        {
            OperatorContext2.OperatorContext.ValidateInvokingThread();
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                var ez = new EasyCrypto();
                var password = ez.Decrypt(ezCryptodPassword, "ENCRYPTION_KEY_PLACEHOLDER", null);

                Operator op = session.GetObject<Operator>(operatorID);
                // Adds a fixed 25 ms pause to every check, whether or not the password matches.
                Thread.Sleep(25);
                return LoginParameters.IsHashMatch(op.PasswordHash, LoginParameters.ComputePasswordHash(op.PasswordSalt, password));
            }
        }

        /// <summary>
        /// Sets the auto-save flag on the current operator's record; the finally block disposes the
        /// session even if loading or saving throws.
        /// </summary>
        public void ChangeAutoSavePreferences(bool autoSaveOn)
        {
            OperatorContext2.OperatorContext.ValidateInvokingThread();
            ISession session = ServerApplication.Current.GetDatabaseSession();
            try
            {
                Operator op = session.GetObject<Operator>(OperatorContext2.OperatorContext.OperatorId);
                op.AutoSaveOn = autoSaveOn;
                session.Save(op);

            }
            finally 
            {
              session.Dispose();
            }
        }
    
        public void ChangePassword(string newPassword, string oldPassword)
        {
            OperatorContext2.OperatorContext.ValidateInvokingThread();

            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                Operator op = session.GetObject<Operator>(OperatorContext2.OperatorContext.OperatorId);

                // The old password must hash, with the stored salt, to the stored hash; otherwise
                // a SecurityException is thrown and nothing is saved.
                if (!LoginParameters.IsHashMatch(op.PasswordHash, LoginParameters.ComputePasswordHash(op.PasswordSalt, oldPassword)))
                    throw new SecurityException(TS.Translate("V-VTQBJVYRHH-GPTWBLI03D"));

                // forceChange false leaves PasswordExpired cleared after a self-service change.
                ChangePasswordInternal(session, op, newPassword, false);
            }
        }

        /// <summary>
        /// Sets a password for any operator by id without the old password, and passes forceChange
        /// true so the new password is saved as expired.
        /// </summary>
        public void ChangeSomeoneElsesPassword(long operatorId, string newPassword)
        {
            OperatorContext2.OperatorContext.ValidateInvokingThread();
            // Unlike the other methods, this one opens its session through OpenSession instead of
            // GetDatabaseSession.
            ISession session = ServerApplication.Current.OpenSession();
            try
            {
                Operator operatorToChange = session.GetObject<Operator>(operatorId);
                ChangePasswordInternal(session, operatorToChange, newPassword, true);
            }
            finally
            {
              session.Dispose();
            }
        }

        private void ChangePasswordInternal(ISession session, Operator whoseToChange, string newPassword, bool forceChange)
        {
            // The policy is chosen from the first SystemSettings row and the operator's type; it
            // may be null, in which case the history is left unchanged but validation still runs
            // with the null policy.
            SecurityPolicy securityPolicy = LoginParameters.DetermineRelevantSecurityPolicy(session.CreateQuery<SystemSettings>().FirstResult(), whoseToChange.OperatorType);

            // The current salt and hash are pushed into the history, bounded by
            // PasswordHistorySize, before they are overwritten below; doing this after the
            // assignments would record the new password instead.
            if(securityPolicy != null)
                whoseToChange.PasswordHistory = LoginParameters.UpdatePasswordHistory(whoseToChange.PasswordHistory, whoseToChange.PasswordSalt, whoseToChange.PasswordHash, securityPolicy.PasswordHistorySize);

            // validate password
            LoginParameters.ValidatePasswordSecurity(whoseToChange, newPassword, securityPolicy);

            // Every change gets a new 32-byte salt, so the stored hash depends on both the salt
            // and the new password.
            whoseToChange.PasswordSalt = LoginParameters.Make32ByteSalt();
            whoseToChange.PasswordHash = LoginParameters.ComputePasswordHash(whoseToChange.PasswordSalt, newPassword);
            whoseToChange.PasswordExpired = forceChange;
            whoseToChange.DateTimePasswordLastSet = DateTimeOffset.Now;

            session.Save(whoseToChange);
        }

        public void EnrolSomeoneElses2FATotpData(long operatorId, byte[] key, string enrolCode)
        {
            OperatorContext2.OperatorContext.ValidateInvokingThread();
            ISession session = ServerApplication.Current.GetDatabaseSession();
            try
            {
                Operator operatorToChange = session.GetObject<Operator>(operatorId);
                Enrol2FATotpDataInternal(session, operatorToChange, key, enrolCode);
            }
            finally
            {
                session.Dispose();
            }
        }

        private void Enrol2FATotpDataInternal(ISession session, Operator whoseToChange, byte[] key, string enrolCode)
        {
            // The enrolment code must be valid for the supplied key, which shows the authenticator
            // holds the same key; on failure nothing is saved.
            if(!TotpCodeHelper.ValidateCode(enrolCode, key))
                throw new SecurityException(TS.Translate("V-VTQBJVYRHH-6P0569JX2T"));

            // A new object replaces any earlier two-factor data, including its backup code salt
            // and hash.
            whoseToChange.TwoFactorAuthData = new TotpTwoFactorAuthData()
            {
                Enrolled = true, 
                Key = key,
            };

            session.Save(whoseToChange);
        }

        public void EnrolSomeoneElses2FADuoData(long operatorId, string userId)
        {
            OperatorContext2.OperatorContext.ValidateInvokingThread();
            ISession session = ServerApplication.Current.GetDatabaseSession();
            try
            {
                Operator operatorToChange = session.GetObject<Operator>(operatorId);
                Enrol2FADuoDataInternal(session, operatorToChange, userId);
            }
            finally
            {
                session.Dispose();
            }
        }

        private void Enrol2FADuoDataInternal(ISession session, Operator whoseToChange, string userId)
        {
            // check to see if the operator can authenticate a push

            SystemSettings settings = session.CreateQuery<SystemSettings>().FirstResult();
            // The Duo keys and host from the first SystemSettings row are written into the
            // process-wide AppSettings collection before the push; they stay set after the call
            // and are seen by every thread, and both host entries use TwoFactorDuoHost.
            ConfigurationManager.AppSettings.Set("IKEY", settings.TwoFactorDuoAuthIKey);
            ConfigurationManager.AppSettings.Set("SKEY", settings.TwoFactorDuoAuthSKey);
            ConfigurationManager.AppSettings.Set("HOST", settings.TwoFactorDuoHost);

            ConfigurationManager.AppSettings.Set("ADMIN_IKEY", settings.TwoFactorDuoAdminIKey);
            ConfigurationManager.AppSettings.Set("ADMIN_SKEY", settings.TwoFactorDuoAdminSKey);
            ConfigurationManager.AppSettings.Set("ADMIN_HOST", settings.TwoFactorDuoHost);

            // Sends a push to the Duo user, with the product name as the request text and the
            // operator's name, then blocks on the result with 30 as the wait argument; any result
            // other than Push_Authentication_Passed throws and leaves the operator unchanged.
            var pushResult = Duo2faApi.AuthenticateUser_AsynchronousPush(userId, $"{IXLAVO.Util.IRDefaults.PRODUCT_NAME} PUSH AUTHENTICATION REQUEST", whoseToChange.Name, null);
            if (Duo2faApi.GetPushAuthenResult_Synchronous(pushResult, 30).Result != Duo2faApi.DuoPushAuthenResult.Push_Authentication_Passed)
            {
                throw new SecurityException(TS.Translate("V-VTQBJVYRHH-6P0569JX2T"));
            }

            // The Duo user id is stored only after an approved push, replacing any earlier
            // two-factor data.
            whoseToChange.TwoFactorAuthData = new DuoTwoFactorAuthData()
            {
                Enrolled = true,
                UserId = userId,
            };

            session.Save(whoseToChange);
        }

        /// <summary>
        /// Accepts any kind of two-factor data; an operator with none gets a SecurityException.
        /// </summary>
        public string Generate2FABackupCode(long operatorId)
        {
            OperatorContext2.OperatorContext.ValidateInvokingThread();

            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                Operator op = session.GetObject<Operator>(operatorId);
                
                var ad = op.TwoFactorAuthData;
                if(ad == null)
                    throw new SecurityException(TS.Translate("V-VTQBJVYRHH-7BE7W1E2O2"));

                // Only the salted hash of the new code is stored, so the plain code is returned
                // once and cannot be read back, and each call replaces the previous hash.
                string code = TotpCodeHelper.GenerateBackupCode();

                ad.BackupCodeSalt = LoginParameters.Make32ByteSalt();
                ad.BackupCodeHash = LoginParameters.ComputePasswordHash(ad.BackupCodeSalt, code);
                op.TwoFactorAuthData = ad;
                session.Save(op);

                return code;
            }
        }

        /// <summary>
        /// Requires Duo two-factor data; TOTP data or no data throws.
        /// </summary>
        public string Generate2FABackupCodeDuo(long operatorId)
        {
            OperatorContext2.OperatorContext.ValidateInvokingThread();

            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                Operator op = session.GetObject<Operator>(operatorId);

                var ad = op.TwoFactorAuthData as DuoTwoFactorAuthData;
                if (ad == null)
                    throw new SecurityException(TS.Translate("V-VTQBJVYRHH-7BE7W1E2O2"));

                SystemSettings settings = session.CreateQuery<SystemSettings>().FirstResult();
                // The admin API client is built from the admin keys and the shared Duo host.
                Duo.DuoApi api = new Duo.DuoApi(settings.TwoFactorDuoAdminIKey, settings.TwoFactorDuoAdminSKey, settings.TwoFactorDuoHost);
                string userId = ad.UserId;

                // Without a stored Duo user id, nothing is requested or saved and an empty string
                // is returned.
                if (string.IsNullOrEmpty(userId))
                    return string.Empty;

                // Asks Duo for one reusable bypass code for the user and reads the response as a
                // list.
                var responseObject = api.JSONApiCall<System.Collections.ArrayList>("POST", "/admin/v1/users/" + userId + "/bypass_codes", new Dictionary<String, String>{{"count", "1"},{"reusable", "1"}});
                var codes = responseObject;
                string code = string.Empty;
                // Only a single-element response is taken as the code; any other count leaves it
                // empty, and that empty value is still hashed, saved and returned.
                if(codes.Count == 1)
                    code = codes[0].ToString(); 
                
                ad.BackupCodeSalt = LoginParameters.Make32ByteSalt();
                ad.BackupCodeHash = LoginParameters.ComputePasswordHash(ad.BackupCodeSalt, code);
                op.TwoFactorAuthData = ad;
                session.Save(op);

                return code;
            }
        }

        public void UpdateCurrentOperatorTheme(string theme, string themePaletteName)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                Operator op = session.GetObject<Operator>(OperatorContext2.OperatorContext.OperatorId);

                // Operators without an operator type may always change the theme; others need
                // CanCustomiseTheme, or the call returns without saving.
                if(op.OperatorType != null && !op.OperatorType.FeaturePermissions.CanCustomiseTheme)
                    return;
                
                // Skips the save when both values are already current.
                if (op.Theme == theme && op.ThemePaletteName == themePaletteName)
                    return;
                
                op.Theme = theme;
                op.ThemePaletteName = themePaletteName;
                session.Save(op);
            }
        }
    }
}
