/*
 * Computes SHA-256 digests of bytes or strings, as the raw 32 bytes or as Base64 text.
 */
using System.Security.Cryptography;
using System.Text;

namespace BrivaRia.GeneralTools
{
    public static class Sha256Hash
    {
        public static byte[] HashAsBytes(byte[] originalData)
        {
            using (SHA256 sha256 = SHA256.Create())
                return sha256.ComputeHash(originalData);
        }
        public static byte[] HashAsBytes(string originalData)
        {
            // Strings are encoded as UTF-16 little-endian, so the digest differs from one over the
            // UTF-8 bytes of the same text.
            return HashAsBytes(Encoding.Unicode.GetBytes(originalData));
        }
        public static string HashAsString(byte[] originalData)
        {
            return System.Convert.ToBase64String(HashAsBytes(originalData));
        }
        public static string HashAsString(string originalData)
        {
            return System.Convert.ToBase64String(HashAsBytes(originalData));
        }
    }
}
