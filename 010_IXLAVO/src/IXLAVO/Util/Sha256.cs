/*
 * Computes SHA-256 digests and returns them as raw bytes, as ASCII-decoded text, or as
 * hyphen-separated hex. The string overload hashes the UTF-16 little-endian bytes of the string.
 */
using System;
using System.Security.Cryptography;
using System.Text;


namespace IXLAVO.Util
{
    public static class Sha256
    {
        public static byte[] HashToBytes(byte[] bytes)
        {
            using (SHA256 src = SHA256.Create())
                return src.ComputeHash(bytes);
        }

        public static string Hash(byte[] bytes) => Encoding.ASCII.GetString(Sha256.HashToBytes(bytes));

        /// <summary>
        /// BitConverter.ToString writes each of the 32 digest bytes as two uppercase hex digits
        /// joined by hyphens, such as "AB-01-…".
        /// </summary>
        public static string HashToHex(byte[] bytes) => BitConverter.ToString(Sha256.HashToBytes(bytes));

        public static string Hash(string str) => Sha256.Hash(Encoding.Unicode.GetBytes(str));
    }
}
