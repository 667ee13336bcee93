/*
 * Declares the services the cloud layer depends on: clock reads, password hashing and
 * login-failure throttling, TOTP setup and code checks, and server path mapping, plus the set of
 * MFA options. RealDateTimeGetter in this namespace implements the clock interface with the system
 * clock.
 */
using IXLAVO.SecurityToolkits;

using System;

namespace IXLAVO.Util.Cloud
{
    public interface IDateTimeGetter
    {
        DateTime GetNow();
        DateTime GetUtcNow();
    }

    public interface ILoginUtilities
    {
        LoginFailuresThrottlerCheckResult HasLoginFailedTooManyTimes(string email);
        void LoginFailed(string email);

        void HashNewPassword(string newPassword, out string passwordHashingClues, out string hashedPassword, PasswordHashingAlgorithm algorith = PasswordHashingAlgorithm.BCrypt, int hashingFactor = 11 /* 2048 Keys used as the hash factor! (more than the standard 10) */);
        /// <summary>
        /// The default clue string pairs a library name with the same factor 11 that the other
        /// overload uses by default. CheckPassword takes such clues together with the stored hash.
        /// </summary>
        string HashNewPassword(string newPassword, string passwordHashingClues = "BCrypt.Net,11");
        bool CheckPassword(string password, string serverSideHashedPassword, string hashingClues);
    }

    public interface ITotpUtilities
    {
        TotpSetup GetTotpSetup(string irIdentifier, string userIdentifier, string authenticationKey);
        bool ValidateTotpCode(string authenticationKey, string totpCode);
    }

    public interface IHostingEnvironment
    {
        string MapPath(string path);
    }

    public enum MfaOptionEnums { None, Email, TOTP, Push };
}
