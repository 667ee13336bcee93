/*
 * Shared hashing, so that MA and an ACS compute matching Base64 SHA-1 digests of invitation codes,
 * connection codes and credential data.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace IXLAVO.MobileAccess.ServerAndClientCommon
{
    public static class MobileAccessAndAcsSharedHasher
    {
        /// <summary>
        /// The cryptographic service provider class is not thread-safe and
        /// can only be accessed by a single app-domain.
        /// </summary>
        public static string HashInvitationCode(string invitationCode)
        {
            // A new hasher is created per call and disposed at once, so no instance is shared. The
            // text is UTF-8 encoded first, and the 20-byte digest becomes a 28-character Base64
            // string.
            using (var hasher = new SHA1Managed())
            {
                return (System.Convert.ToBase64String(hasher.ComputeHash(Encoding.UTF8.GetBytes(invitationCode))));
            }
        }

        public static string HashAcsToMobileAccessConnectionCode(string connectionCode)
        {
            using (var hasher = new SHA1Managed())
            {
                return (System.Convert.ToBase64String(hasher.ComputeHash(Encoding.UTF8.GetBytes(connectionCode))));
            }
        }

        /// <summary>
        /// The cryptographic service provider class is not thread-safe and
        /// can only be accessed by a single app-domain.
        /// </summary>
        /// <remarks>
        /// THERE IS THIS BUG: Even though the BleKey is NOT a part of the credential, it must be present for the hash.
        /// </remarks>
        public static string HashCredentialData(DtoCredentialData dto)
        {
            using (var hasher = new SHA1Managed())
            {
                // Hashes the bytes of Data followed by those of BleKey as one sequence, so both
                // sides must concatenate in this same order to get matching hashes.
                return (System.Convert.ToBase64String(hasher.ComputeHash(dto.Data.Concat(dto.BleKey).ToArray())));
            }
        }
    }
}
