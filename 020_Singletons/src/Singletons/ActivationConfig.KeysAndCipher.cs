using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Singletons
{
    // What the VELDADEX 1K certificate request (Veldadex1KCertificateService.GenerateCertificate,
    // Veldadex1KCertificateClient.DigitalySign) carries beside the activation codes.
    internal partial class ActivationConfig
    {
        public string ServerIdentityKeyHex { get; set; }
        public string ServerSigningPublicCertificateBase64 { get; set; }
        public string KeyPairCertificateBase64 { get; set; }
        public string ParametersJson { get; set; }
        public string ContentTypePrefix { get; set; }
    }

    /// <summary>
    /// Encrypts text with AES under a key derived from the cipher key and a salt (PBKDF2); the
    /// result is base64 of the IV followed by the cipher text. Used for the stored private key.
    /// </summary>
    public class StringCipher
    {
        private readonly byte[] key;

        public StringCipher(byte[] key)
        {
            this.key = key;
        }

        public string Encrypt(string text, string salt, byte[] iv)
        {
            using (Aes aes = CreateAes(salt))
            {
                aes.IV = iv ?? aes.IV;
                using (var output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] data = Encoding.UTF8.GetBytes(text);
                        crypto.Write(data, 0, data.Length);
                    }
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        public string Decrypt(string text, string salt, byte[] iv)
        {
            byte[] data = Convert.FromBase64String(text);
            using (Aes aes = CreateAes(salt))
            {
                int ivLength = aes.BlockSize / 8;
                byte[] storedIv = new byte[ivLength];
                Array.Copy(data, storedIv, ivLength);
                aes.IV = iv ?? storedIv;
                using (var input = new MemoryStream(data, ivLength, data.Length - ivLength))
                using (var crypto = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var reader = new StreamReader(crypto, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private Aes CreateAes(string salt)
        {
            Aes aes = Aes.Create();
            using (var derive = new Rfc2898DeriveBytes(key, Encoding.UTF8.GetBytes(salt), 10000))
            {
                aes.Key = derive.GetBytes(32);
            }
            return aes;
        }
    }
}
