/*
 * Carries a client's login request and holds the password rules that login and password-change
 * code applies. The constructors fill in the request and store the password only as the output of
 * EasyCrypto.Encrypt, keyed by the supplied Guid. The static helpers share one storage format. A
 * password is kept as a SHA-256 hash of a salt followed by the password's UTF-16 bytes, and an
 * operator's history is a '?'-joined list of "salt;hash" Base64 pairs. ValidatePasswordSecurity
 * checks a candidate against the policy chosen by DetermineRelevantSecurityPolicy, including a
 * lookup in that history, and UpdatePasswordHistory appends the new salt and hash afterwards.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using TS = IXLAVO.Util.TS;

#endregion

namespace IXLAVO.Integriti.SharedTypes
{
    [Serializable]
    public class LoginParameters
    {
        /// <summary>
        /// Used when the client supplies its own details; the plain password is never kept in a
        /// property, only its encrypted form in EncryptedPassword.
        /// </summary>
        public LoginParameters(ClientApplicationType applicationType, byte[] hwFingerprint, string userName, string password, string hostName, string osVersion, int osBuildNumber, string dotNetVersion, Guid encryptionKey = default(Guid))
        {
            ApplicationType = applicationType;
            ClientFingerprint = hwFingerprint;
            UserName = userName;
            ClientHostName = hostName;
            ClientOSVersion = osVersion;
            ClientOSBuildNumber = osBuildNumber;
            ClientDotNetVersion = dotNetVersion;
            EasyCrypto cryptoSig = new EasyCrypto(encryptionKey);
            EncryptedPassword = cryptoSig.Encrypt(password, "<password-encryption-key>", null);
        }

        /// <summary>
        /// Credentials only: the application type is None, the host, OS and .NET fields are null
        /// and ClientOSBuildNumber stays 0. Two-factor codes, OAuth and seat fields are set by
        /// callers after either constructor.
        /// </summary>
        public LoginParameters(string userName, string password, Guid encryptionKey = default(Guid))
        {
            UserName = userName;
            EasyCrypto cryptoSig = new EasyCrypto(encryptionKey);
            EncryptedPassword = cryptoSig.Encrypt(password, "<password-encryption-key>", null);
            ApplicationType = ClientApplicationType.None;
            ClientFingerprint = null;
            ClientHostName = null;
            ClientOSVersion = null;
            ClientDotNetVersion = null;
        }

        public bool UseCurrentWindowsUser { get; set; }
        public string UserName { get; set; }

        public string EncryptedPassword { get; set; }

        public string TwoFactorAuthCode { get; set; }

        public string TwoFactorBackupCode { get; set; }

        public byte[] ClientFingerprint { get; set; }

        public ClientApplicationType ApplicationType { get; set; }

        public string ClientHostName { get; set; }

        public string ClientOSVersion { get; set; }

        public int ClientOSBuildNumber { get; set; }

        public string ClientDotNetVersion { get; set; }

        public string TimeZoneInfo { get; set; }

        public string ClientLanguageName { get; set; }

        public string WindowsAccount { get; set; }

        // OAuth
        public Guid OAuthProviderId { get; set; }
        public string OAuthPkcsVerifier { get; set; }
        public string OAuthRedirectUri { get; set; }

        public ReservedSeatBehaviours ReservedSeatBehaviour { get; set; }

        public string SessionToCloseHostName { get; set; }

        /// <summary>
        /// Prepends the salt to the password's UTF-16LE bytes and hashes the whole, giving 32
        /// bytes; a null salt hashes the password alone. The same salt and password always give the
        /// same hash, which lets IsPasswordInHistory re-check stored entries.
        /// </summary>
        public static byte[] ComputePasswordHash(byte[] salt, string strPassword)
        {
            byte[] password = Encoding.Unicode.GetBytes(strPassword);
            byte[] byteArray = salt != null ? salt.Concat(password).ToArray() : password;
            using (var algorithm = new SHA256Managed())
            {
                var byteResult = algorithm.ComputeHash(byteArray.ToArray());
                return byteResult;
            }
        }

        public static bool IsHashMatch(byte[] pass1, byte[] pass2)
        {
            return pass1.SequenceEqual(pass2);
        }

        /// <summary>
        /// Takes the global policy first, then the operator type's own policy, then the default; a
        /// null settings or opType just skips its step. The result can be null, which
        /// ValidatePasswordSecurity treats as a minimum-length-one rule only.
        /// </summary>
        public static SecurityPolicy DetermineRelevantSecurityPolicy(SystemSettings settings, OperatorType opType)
        {
            if (settings?.GlobalSecurityPolicy != null)
            {
                return settings.GlobalSecurityPolicy;
            }

            if (opType?.SecurityPolicy != null)
            {
                return opType.SecurityPolicy;
            }

            return settings?.DefaultSecurityPolicy;
        }

        //if the policy is null, use default settings. Otherwise evaluate the security policy
        public static void ValidatePasswordSecurity(Operator user, string newPassword, SecurityPolicy policy)
        {
            // With no policy the minimum is 1, so only a null or empty password fails.
            int securityPolicyMinlength = policy?.MinimumPasswordLength ?? 1;

            if (newPassword == null || (newPassword.Length < securityPolicyMinlength))
            {
                throw new SecurityException(TS.TranslateFS("Password must be at least {0} characters in length.", securityPolicyMinlength));
            }
            else if (policy == null)
                return;

            // Entries are separated by ';' and must match the whole password, ignoring case; a
            // password that merely contains an entry passes.
            List<string> blackListPasswords = policy.Blacklist?.Split(';').ToList() ?? new List<string>();

            if (blackListPasswords.Any(x => newPassword.Equals(x, StringComparison.OrdinalIgnoreCase)))
            {
                throw new SecurityException(TS.Translate("Password is on a blacklist and may not be used."));
            }

            // user is read only by this check and the history check, so a null user passes when
            // both are switched off.
            if (policy.OperatorName && !string.IsNullOrWhiteSpace(user.Name))
            {
                // Each space-separated part of the name is tested as a substring, forwards and
                // reversed. Example: 'Jo Smith' gives 'jo' and 'smith'; 'Xhtims7' lowercased
                // contains 'htims', so it is rejected. A one-letter part rejects any password
                // containing that letter.
                string[] split = user.Name.ToLower().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in split)
                {
                    string pw = newPassword.ToLower();
                    if (pw.Contains(s) || pw.Contains(new string(s.Reverse().ToArray()))) // check for the name reversed
                        throw new SecurityException(TS.Translate("Password may not match or contain the Operator Name in the clear."));
                }
            }

            if (policy.UpperAndLowerCase && (!newPassword.Any(char.IsUpper) || !newPassword.Any(char.IsLower)))
            {
                throw new SecurityException(TS.Translate("Password must contain at least one upper and one lower case letter."));
            }

            if (policy.NumericDigit && !newPassword.Any(char.IsDigit))
            {
                throw new SecurityException(TS.Translate("Password must contain at least one numeric digit."));
            }

            // Any char that is neither letter nor digit counts, including a space.
            if (policy.SpecialCharacter && !newPassword.Any(c => !char.IsLetterOrDigit(c)))
            {
                throw new SecurityException(TS.Translate("Password must contain at least one special character e.g. '_', '%' , '&' etc."));
            }

            // The size only switches the lookup on; every stored entry is checked, whatever its
            // number.
            if (policy.PasswordHistorySize > 0 && IsPasswordInHistory(user.PasswordHistory, newPassword))
            {
                throw new SecurityException(TS.Translate("Password is not new. It must not div from any of the most recently used passwords."));
            }
        }

        /// <summary>
        /// Any exception gives false and its message is lost, not only a failed rule; a malformed
        /// history entry also makes this return false.
        /// </summary>
        public static bool TryValidatePasswordSecurity(Operator user, string password, SecurityPolicy policy)
        {
            try
            {
                ValidatePasswordSecurity(user, password, policy);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 32 bytes from the cryptographic RNG, suitable as the salt for ComputePasswordHash and
        /// UpdatePasswordHistory.
        /// </summary>
        public static byte[] Make32ByteSalt()
        {
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                byte[] tokenData = new byte[32];
                rng.GetBytes(tokenData);
                return tokenData;
            }
        }

        /// <summary>
        /// Base64 never produces '?' or ';', so splitting on them can't cut inside a salt or hash.
        /// Empty entries, such as those left by an empty history, are skipped.
        /// </summary>
        public static bool IsPasswordInHistory(string history, string newPassword)
        {
            if (string.IsNullOrEmpty(history))
            {
                return false;
            }

            var entries = history.Split('?');
            foreach (var entry in entries)
            {
                if (string.IsNullOrEmpty(entry))
                {
                    continue;
                }
                var saltPass = entry.Split(';');

                var salt = Convert.FromBase64String(saltPass[0]);
                var pass = Convert.FromBase64String(saltPass[1]);
                var hash = ComputePasswordHash(salt, newPassword);
                if (IsHashMatch(hash, pass))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A size of 0 clears the history. Otherwise the new pair goes at the end and the oldest
        /// entries are dropped from the front until only the newest historySize remain. Example:
        /// 'A?B?C' with size 3 plus D becomes 'B?C?D'.
        /// </summary>
        public static string UpdatePasswordHistory(string history, byte[] saltToAdd, byte[] passwordHashToAdd, int historySize)
        {
            if (historySize == 0)
                return string.Empty;

            // An empty, non-null history splits into one empty entry, which takes a slot until it
            // is trimmed: '' with size 2 plus X gives '?X', and then adding Y gives 'X?Y'.
            var ownHistory = history?.Split('?').ToList() ?? new List<string>();
            var newEntry = $"{Convert.ToBase64String(saltToAdd)};{Convert.ToBase64String(passwordHashToAdd)}";
            ownHistory.Add(newEntry);

            if (ownHistory.Count > historySize)
            {
                ownHistory.RemoveRange(0, ownHistory.Count - historySize);
            }

            return string.Join("?", ownHistory);
        }

        /// <summary>
        /// The alias names share the values of the first three, so Ignore equals
        /// KeepExistingConnections and a switch can't list both as cases.
        /// </summary>
        [Serializable]
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ReservedSeatBehaviours
        {
            [IRDescription("Keep existing connection(s)")]
            KeepExistingConnections,
            [IRDescription("Close existing connection(s)")]
            CloseExistingConnections,
            [IRDescription("Ask me if there are existing connections")]
            Ask,

            // Names the server uses: its own services keep existing connections; a seat check throws so that the client can ask.
            Ignore = KeepExistingConnections,
            ThrowAttendantLicensingException = Ask
        }
    }
}
