/*
 * Wraps EasyCrypto to turn strings into encrypted text and back. One pair of methods is keyed by a
 * Guid the caller supplies, and the other pair uses a fixed Guid for integration passwords. Each
 * pair passes the same Guid and the same fixed second argument on both sides. A change to either
 * value must be made in both methods of the pair, or values stored earlier will no longer decrypt.
 */
using IXLAVO.Util;
using System;

namespace IXLAVO.Integration.Util
{
    public static class Encryption
    {
        /// <summary>
        /// Encrypts a string with the supplied guid.
        /// </summary>
        /// <param name="toEncrypt">The string to encrypt.</param>
        /// <param name="secret">The guid to use as a password.</param>
        /// <returns>Returns an encrypted string.</returns>
        public static string EncryptString(string toEncrypt, Guid secret)
        {
            return new EasyCrypto(secret).Encrypt(toEncrypt, "11020");
        }

        /// <summary>
        /// Decrypts a string with the supplied guid.
        /// </summary>
        /// <param name="toDecrypt">The encrypted string to decrypt.</param>
        /// <param name="secret">The guid used to encrypt the string.</param>
        /// <returns>Returns a decrypted string.</returns>
        public static string DecryptString(string toDecrypt, Guid secret)
        {
            return new EasyCrypto(secret).Decrypt(toDecrypt, "11020");
        }

        /// <summary>
        /// Encrypts a string
        /// </summary>
        /// <param name="password">The string to encrypt.</param>
        /// <returns>Returns an encrypted string.</returns>
        public static string EncryptIntegrationPassword(string password)
        {
            return new EasyCrypto(new Guid("80BC44F1-2610-4D15-B9CA-14F06D5763E0")).Encrypt(password, "IntegritiThirdPartyIntegrationPassword");
        }

        /// <summary>
        /// Decrypts a string
        /// </summary>
        /// <param name="encryptedPassword">The encrypted string to decrypt.</param>
        /// <returns>Returns a decrypted string.</returns>
        public static string DecryptIntegrationPassword(string encryptedPassword)
        {
            var password = new EasyCrypto(new Guid("80BC44F1-2610-4D15-B9CA-14F06D5763E0"));
            var plainPassword = string.Empty;
            // Null or empty input skips decryption.
            if (!string.IsNullOrEmpty(encryptedPassword))
            {
                if (password.TryDecrypt(encryptedPassword, out plainPassword, "IntegritiThirdPartyIntegrationPassword"))
                    return plainPassword;
            }

            // The input comes back unchanged when it is empty or when TryDecrypt fails, so callers
            // cannot tell a failed decryption from stored text that was never encrypted.
            return encryptedPassword;
        }
    }
}
