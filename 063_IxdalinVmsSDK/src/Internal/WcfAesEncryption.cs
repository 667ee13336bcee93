/*
 * Encrypts strings with AES under a fixed key and IV that the static constructor computes from a
 * formula, so every process using this type derives the same bytes. Text is encoded as UTF-16,
 * encrypted with the algorithm's default mode and padding, and returned as Base64, and the working
 * buffers are cleared afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Ixdalin.Vms.SDK.Internal
{
    internal class WcfAesEncryption
    {
        private const int Keysize = 32;
        private const int IvSize = 16;

        private static readonly byte[] RgbKey;
        private static readonly byte[] RgbIv;

        static WcfAesEncryption()
        {
            RgbKey = new byte[Keysize];
            RgbIv = new byte[IvSize];

            // Keygeneration for WCF
            double factor = Math.PI / 32;
            for (int id = 0; id < Keysize; id++)
            {
                // Each value is 127 times (1 + sine), which lies between 0 and 254, so the byte
                // cast never wraps; the IV loop uses cosine the same way.
                RgbKey[id] = (byte)Math.Round(127 * (1 + Math.Sin(factor * ((2 * id) + 1))));
            }

            factor = Math.PI / 16;
            for (int iv = 0; iv < IvSize; iv++)
            {
                RgbIv[iv] = (byte)Math.Round(127 * (1 + Math.Cos(factor * ((2 * iv) + 1))));
            }
        }

        internal static string EncryptString(string input)
        {
            // Empty input returns an empty string without encryption; a null input throws
            // NullReferenceException here.
            if (input.Length == 0)
            {
                return string.Empty;
            }

            Aes aesAlg = null;
            byte[] encrypted = null;
            MemoryStream msEncrypt = null;
            CryptoStream csEncrypt = null;
            try
            {
                aesAlg = CreateAesInstance();

                var encryptor = aesAlg.CreateEncryptor(RgbKey, RgbIv);
                byte[] bytes = UnicodeEncoding.Unicode.GetBytes(input);
                
                msEncrypt = new MemoryStream();
                csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);

                // Encrypt
                csEncrypt.Write(bytes, 0, bytes.Length);
                // Writes the final padded block. Example: a 5-character string gives 10 UTF-16
                // bytes, padded to one 16-byte block, which becomes 24 Base64 characters. An
                // 8-character string fills a block exactly, so padding adds a second block and the
                // result is 44 characters.
                csEncrypt.FlushFinalBlock();
                encrypted = msEncrypt.ToArray();

                // Cleanup
                Array.Clear(bytes, 0, bytes.Length);
                aesAlg.Clear();

                // Convert encrypted bytes to base 64 string
                return Convert.ToBase64String(encrypted);
            }
            finally
            {
                // The return value is built before this block runs, so clearing encrypted does not
                // change it. Cleanup here covers both the success and the failure path.
                if (encrypted != null)
                {
                    Array.Clear(encrypted, 0, encrypted.Length);
                }

                if (msEncrypt != null)
                {
                    msEncrypt.Close();
                }

                if (csEncrypt != null)
                {
                    csEncrypt.Close();
                }

                aesAlg?.Clear();
            }
        }

        private static Aes CreateAesInstance()
        {
            Aes aesAlgorithm = Aes.Create();
            if (aesAlgorithm == null)
            {
                throw new Exception("Creation of Aes instance failed.");
            }

            // Throws when the platform's default key or IV length differs from the 32 and 16 bytes
            // of the fixed key and IV.
            if (aesAlgorithm.Key.Length != Keysize)
            {
                throw new Exception($"Aes predefined keysize {aesAlgorithm.Key.Length} differs from expectation {Keysize}");
            }

            if (aesAlgorithm.IV.Length != IvSize)
            {
                throw new Exception($"Aes predefined Ivsize {aesAlgorithm.IV.Length} differs from expectation {IvSize}");
            }

            return aesAlgorithm;
        }
    }
}
