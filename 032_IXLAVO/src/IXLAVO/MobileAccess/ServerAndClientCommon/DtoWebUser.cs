/*
 * Plain user-account record with login, password history, MFA, lockout and verification fields. It
 * has no logic, so every rule about these values lives in the code that reads and writes them.
 */
using System;

namespace IXLAVO.MobileAccess.ServerAndClientCommon
{
    public class DtoWebUser
    {
        public DtoWebUser()
        {
        }

        public Guid UserId { get; set; }

        public string FullName { get; set; }

        public byte[] ProfilePhoto { get; set; }

        public string Email { get; set; }

        public string HashedLoginPassword { get; set; }

        public string PasswordHashingClues { get; set; }

        public string PreviouslyUsedPasswordsCsv { get; set; }

        public bool EmailVerified { get; set; }

        public Guid MfaOptionId { get; set; }

        public string TotpKey { get; set; }

        public bool InTheMiddleOfSettingUpMFA { get; set; }

        public string PushAuthenServerUserId { get; set; }

        /// <summary>
        /// Nullable times and the attempt count let an unset value be told apart from a real one; a
        /// null locked time differs from DateTimeOffset.MinValue.
        /// </summary>
        public Nullable<DateTimeOffset> AccountLockedTime { get; set; }

        public Nullable<DateTimeOffset> PasswordSetTime { get; set; }

        public string TempHashedPassword { get; set; }

        public Nullable<DateTimeOffset> TempPasswordSetDatetime { get; set; }

        public Nullable<int> EmailVerificationAttempts { get; set; }

        public bool Active { get; set; }

        public bool IsGod { get; set; }
    }
}
