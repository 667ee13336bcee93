using System;
using System.Security.Cryptography;

namespace IR.TwoFactorAuth
{
    /// <summary>Checks a six-digit authenticator code (RFC 6238: HMAC-SHA1, 30-second steps) against an operator's stored key.</summary>
    public static class TotpCodeHelper
    {
        public static bool ValidateCode(string code, byte[] key)
        {
            if (key == null || string.IsNullOrWhiteSpace(code))
                return false;

            code = code.Trim();
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 30;
            // one step either side allows for clock drift between server and phone
            for (long step = now - 1; step <= now + 1; step++)
            {
                byte[] counter = BitConverter.GetBytes(step);
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(counter);

                byte[] hash;
                using (var hmac = new HMACSHA1(key))
                    hash = hmac.ComputeHash(counter);

                int offset = hash[hash.Length - 1] & 0x0F;
                int binary = ((hash[offset] & 0x7F) << 24) | (hash[offset + 1] << 16) | (hash[offset + 2] << 8) | hash[offset + 3];
                if ((binary % 1000000).ToString("D6") == code)
                    return true;
            }

            return false;
        }

        /// <summary>A new one-time backup code for an operator's two-factor login: ten random digits (the callers store only its hash).</summary>
        public static string GenerateBackupCode()
        {
            byte[] bytes = new byte[10];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(bytes);
            char[] digits = new char[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
                digits[i] = (char)('0' + bytes[i] % 10);
            return new string(digits);
        }
    }
}
