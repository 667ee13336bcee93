using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// Encryption of texts the actions store (report passwords) under a fixed key: AES-CBC with a key
    /// hashed from the key text, a random IV written before the cipher text, Base64 as the stored form.
    /// </summary>
    internal static class StringEncryption
    {
        internal const string StaticStringKey = "IXLAVO.Integriti.Scheduler.Actions";

        public static string EncryptString(this string text, string key)
        {
            if (text == null)
            {
                return null;
            }
            using (var aes = Aes.Create())
            {
                aes.Key = DeriveKey(key);
                aes.GenerateIV();
                using (var output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        var data = Encoding.UTF8.GetBytes(text);
                        crypto.Write(data, 0, data.Length);
                    }
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        public static bool DecryptString(this string cipherText, string key, out string text)
        {
            text = null;
            try
            {
                var data = Convert.FromBase64String(cipherText);
                using (var aes = Aes.Create())
                {
                    aes.Key = DeriveKey(key);
                    var iv = new byte[aes.BlockSize / 8];
                    Array.Copy(data, iv, iv.Length);
                    aes.IV = iv;
                    using (var decryptor = aes.CreateDecryptor())
                    {
                        var plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                        text = Encoding.UTF8.GetString(plain);
                        return true;
                    }
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is CryptographicException || ex is ArgumentException || ex is NullReferenceException)
            {
                return false;
            }
        }

        private static byte[] DeriveKey(string key)
        {
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
        }
    }
}
