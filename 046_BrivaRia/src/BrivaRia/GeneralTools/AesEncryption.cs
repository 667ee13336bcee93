/*
 * Wraps AES in static helpers that make a random key and IV, and encrypt or decrypt a whole byte
 * array or a slice of it. Key and IV can be passed as raw bytes or as Base64 strings; the string
 * overloads decode them and call the byte overloads. Encrypt and Decrypt both give their provider
 * the shared static block size, so changing BlockSize affects every later call. Decryption needs
 * the key, IV, padding mode and cipher mode used for encryption; the defaults are PKCS7 and CBC.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace BrivaRia.GeneralTools
{
    public static class AesEncryption
    {
        // Fields
        private static int c_iBlockSize = 128;

        // Properties
        public static int BlockSize { set => c_iBlockSize = value; get => c_iBlockSize; }

        // Methods
        public static void CreateRandomKeyAndInitialVector(AesEncryptionKeySize keySize, out byte[] keyBytes, out byte[] ivBytes)
        {
            using var aesCryptoService = new AesCryptoServiceProvider();
            // The enum's numeric value is used as the key size in bits, and it is set before Key
            // is first read so the generated key has that length; a value of 256, for example,
            // gives a 32-byte key.
            aesCryptoService.KeySize = (int)keySize;

            // Reading Key and IV on a new provider generates random values; the IV follows the
            // 128-bit block and is 16 bytes, the only IV length Encrypt and Decrypt accept.
            keyBytes = aesCryptoService.Key;
            ivBytes = aesCryptoService.IV;
        }

        public static void CreateRandomKeyAndInitialVector(AesEncryptionKeySize keySize, out string strKey, out string strIv)
        {
            CreateRandomKeyAndInitialVector(keySize, out byte[] keyBytes, out byte[] ivBytes);

            // A 32-byte key becomes 44 Base64 characters and a 16-byte IV becomes 24; these
            // strings can go straight into the Base64 overloads of Encrypt and Decrypt.
            strKey = Convert.ToBase64String(keyBytes);
            strIv = Convert.ToBase64String(ivBytes);
        }

        public static byte[] Encrypt(string strBase64Key, string strBase64Iv, byte[] unencryptedBytes, int startAtIndex = -1, int length = -1, PaddingMode paddingMode = PaddingMode.PKCS7, CipherMode cipherMode = CipherMode.CBC)
        {
            return Encrypt(Convert.FromBase64String(strBase64Key), Convert.FromBase64String(strBase64Iv), unencryptedBytes, startAtIndex, length, paddingMode, cipherMode);
        }

        public static byte[] Encrypt(byte[] keyBytes, byte[] ivBytes, byte[] unencryptedBytes, int startAtIndex = -1, int length = -1, PaddingMode paddingMode = PaddingMode.PKCS7, CipherMode cipherMode = CipherMode.CBC)
        {
            // validate ivBytes
            if (ivBytes.Length != 16)
            {
                throw new Exception("Invalid encryption Iv length");
            }

            // validate parameters
            if (unencryptedBytes is null || unencryptedBytes.Length == 0)
            {
                throw new ArgumentNullException(nameof(unencryptedBytes));
            }
            if (keyBytes is null || keyBytes.Length == 0)
            {
                throw new ArgumentNullException(nameof(keyBytes));
            }
            if (ivBytes is null || ivBytes.Length == 0)
            {
                throw new ArgumentNullException(nameof(ivBytes));
            }

            // The slice is all or nothing: both -1 means the whole array, and both non-negative
            // means an explicit offset and count; a mixed pair such as (-1, 10) or (4, -1) throws.
            if (startAtIndex == -1 && length >= 0 || startAtIndex >= 0 && length == -1)
            {
                throw new ArgumentException($"Both {nameof(startAtIndex)} and {nameof(length)}  must not be set to -1 or both arguments must be set to values greater than or equal to zero.");
            }

            if (startAtIndex == -1)
            {
                startAtIndex = 0;
                length = unencryptedBytes.Length;
            }

            // create AesCryptoServiceProvider object and set key and iv and create encryptor
            using var rijAlg = new AesCryptoServiceProvider();
            using var encrypted = new MemoryStream();

            // Block size, padding and mode are set before Key and IV, so the IV is checked against
            // the final block size.
            rijAlg.BlockSize = c_iBlockSize;
            rijAlg.Padding = paddingMode;
            rijAlg.Mode = cipherMode;
            rijAlg.Key = keyBytes;
            rijAlg.IV = ivBytes;

            ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);

            // Disposing the CryptoStream writes the final padded block and closes the
            // MemoryStream; ToArray still works on a closed MemoryStream and must run after this
            // block to include that last block. With PKCS7, 20 input bytes give 32 output bytes,
            // and 16 also give 32.
            using (CryptoStream cs = new CryptoStream(encrypted, encryptor, CryptoStreamMode.Write))
            {
                cs.Write(unencryptedBytes, startAtIndex, length);
            }
            return encrypted.ToArray();
        }

        public static byte[] Decrypt(string strBase64Key, string strBase64Iv, byte[] encryptedBytes, int startAtIndex = -1, int length = -1, PaddingMode paddingMode = PaddingMode.PKCS7, CipherMode cipherMode = CipherMode.CBC)
        {
            return Decrypt(Convert.FromBase64String(strBase64Key), Convert.FromBase64String(strBase64Iv), encryptedBytes, startAtIndex, length, paddingMode, cipherMode);
        }

        public static byte[] Decrypt(byte[] keyBytes, byte[] ivBytes, byte[] encryptedBytes, int startAtIndex = -1, int length = -1, PaddingMode paddingMode = PaddingMode.PKCS7, CipherMode cipherMode = CipherMode.CBC)
        {
            // validate ivBytes
            if (ivBytes.Length != 16)
            {
                throw new Exception("Invalid encryption Iv length");
            }

            // validate parameters
            if (encryptedBytes is null || encryptedBytes.Length == 0)
            {
                throw new ArgumentNullException(nameof(encryptedBytes));
            }
            if (keyBytes is null || keyBytes.Length == 0)
            {
                throw new ArgumentNullException(nameof(keyBytes));
            }
            if (ivBytes is null || ivBytes.Length == 0)
            {
                throw new ArgumentNullException(nameof(ivBytes));
            }

            if (startAtIndex == -1 && length >= 0 || startAtIndex >= 0 && length == -1)
            {
                throw new ArgumentException($"Both {nameof(startAtIndex)} and {nameof(length)}  must not be set to -1 or both arguments must be set to values greater than or equal to zero.");
            }
            if (startAtIndex == -1)
            {
                startAtIndex = 0;
                length = encryptedBytes.Length;
            }

            // create AesCryptoServiceProvider object and set key, iv and create decryptor
            using var rijAlg = new AesCryptoServiceProvider();
            rijAlg.BlockSize = c_iBlockSize;
            rijAlg.Padding = paddingMode;
            rijAlg.Mode = cipherMode;
            rijAlg.Key = keyBytes;
            rijAlg.IV = ivBytes;

            var decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

            // The source stream covers only the chosen slice of ciphertext, so offset and length
            // are applied here and not in the read loop.
            using var encrypted = new MemoryStream(encryptedBytes, startAtIndex, length);
            using var cs = new CryptoStream(encrypted, decryptor, CryptoStreamMode.Read);

            // Plaintext is read in 16 KiB chunks until Read returns 0; padding is checked and
            // removed on the last block, so a wrong key, IV or padding mode usually shows up here
            // as a CryptographicException.
            byte[] buffer = new byte[16 * 1024];
            using var instream = new MemoryStream();
            int read;
            while ((read = cs.Read(buffer, 0, buffer.Length)) > 0)
            {
                instream.Write(buffer, 0, read);
            }
            return instream.ToArray();
        }
    }
}
