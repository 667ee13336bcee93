namespace IXLAVO.Util.Cloud
{
    using System.Linq;
    using System.Security.Cryptography;
    using IXLAVO.SecurityToolkits;

    public class LoginUtilities : ILoginUtilities
    {
        /// <summary>
        /// This stays null under the parameterless constructor. Throttling calls then do nothing
        /// and HasLoginFailedTooManyTimes returns null.
        /// </summary>
        private LoginFailuresThrottler loginFailuresThrottler = null;

        /// <summary>
        /// Defines the rules and generates the instance variable that will be used for the remainder of the instance lifetime.
        /// </summary>
        /// <param name="movingWindowsWidthInMins">
        ///     The width of the moving time window in minutes, for which the login history will be kept. If older events are older than these many minutes, then they will be removed from the list of existing failures.
        /// </param>
        /// <param name="cleanOldFailuresIntervalInSecs">
        ///     Timespan of how frequently to invoke the timer event that will remove old failures using the parameter 'movingWindowsWidthInMins'   
        /// </param>
        public LoginUtilities(IDateTimeGetter dateTimeGetter, int movingWindowsWidthInMins, int maxFailedAttempts, int cleanOldFailuresIntervalInSecs)
        {
            this.loginFailuresThrottler = new LoginFailuresThrottler(dateTimeGetter, movingWindowsWidthInMins, maxFailedAttempts, cleanOldFailuresIntervalInSecs);
        }

        public LoginUtilities()
        {
        }

        /// <summary>
        /// The result is the check from CanTryLogin; CanLogin false means the limit has been
        /// reached. It is null for a null or empty email or when no throttler exists.
        /// </summary>
        public LoginFailuresThrottlerCheckResult HasLoginFailedTooManyTimes(string email)
        {
            return this.loginFailuresThrottler?.CanTryLogin(email);
        }

        public void LoginFailed(string email)
        {
            this.loginFailuresThrottler?.LoginFailed(email);
        }

        /// <summary>
        /// hashingClues records the algorithm and factor so the hash can be checked later; store it
        /// alongside hashedPassword.
        /// </summary>
        public void HashNewPassword(string newPassword, out string hashingClues, out string hashedPassword, PasswordHashingAlgorithm algorith = PasswordHashingAlgorithm.BCrypt__Net, int hashingFactor = 11)
        {
            var password2 = new SecurePasswordHashing(algorith, hashingFactor);
            hashedPassword = password2.HashPassword(newPassword);
            hashingClues = password2.GetPasswordHashingClue();
        }

        /// <summary>
        /// The default clue string has to match the format that CheckPassword passes to
        /// SecurePasswordHashing.
        /// </summary>
        public string HashNewPassword(string newPassword, string passwordHashingClues = "BCrypt.Net,11")
        {
            var password = new SecurePasswordHashing(passwordHashingClues);
            return password.HashPassword(newPassword);
        }

        public bool CheckPassword(string password, string serverSideHashedPassword, string hashingClues)
        {
            // The same clue string that was used to hash must be supplied here, or verification
            // uses the wrong settings.
            var passwordChecker = new SecurePasswordHashing(hashingClues);
            return passwordChecker.VerifyHashedPassword(password, serverSideHashedPassword);
        }
    }
}
