/*
 * Wraps the platform Aes class with padding turned off, for CBC encryption and decryption,
 * single-block ECB, and CBC decryption with ciphertext stealing. Outside the stealing path, input
 * lengths have to be multiples of the 16-byte block, since no padding is added or removed.
 * AESDecryptCBCCTS rebuilds a whole-block buffer from the stolen tail, restores block order with
 * SwapLastTwoBlocks and decrypts it through DoAESDecryptCBC. XorByteArray stands on its own.
 */
namespace IXLAVO.Util.BouncyCastle {
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;

    public static class FipsAESHelper {
        public static byte[] AESEncryptCBC(byte[] paddedPlainText, byte[] key, byte[] iv) {
            using (var aes = Aes.Create()) {
                aes.Key = key;
                aes.IV = iv;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.None;
                using (var cryptoTransform = aes.CreateEncryptor())
                    return cryptoTransform.TransformFinalBlock(paddedPlainText, 0, paddedPlainText.Length);
            }
        }

        public static byte[] AESDecryptCBC(byte[] cipherText, byte[] key, byte[] iv) {
            using (var aes = Aes.Create()) {
                aes.Key = key;
                aes.IV = iv;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.None;
                using (var cryptoTransform = aes.CreateDecryptor())
                    return cryptoTransform.TransformFinalBlock(cipherText, 0, cipherText.Length);
            }
        }

        /// <summary>
        /// Decrypts CBC with ciphertext stealing, where the last two blocks arrive swapped. Input
        /// shorter than one block is returned unchanged.
        /// </summary>
        public static byte[] AESDecryptCBCCTS(byte[] cipherText, byte[] key, byte[] iv) {
            // A remainder of zero gives 16, which marks whole-block input; a 40-byte input gives
            // 16 - 8 = 8.
            int paddingLength = 16 - cipherText.Length % 16;

            if (cipherText.Length < 16)
                return cipherText;

            if (paddingLength == 16) {
                var buffer = new byte[cipherText.Length];
                System.Buffer.BlockCopy(cipherText, 0, buffer, 0, cipherText.Length);
                // Whole-block input of at least 32 bytes only needs its last two blocks put back
                // in order. A single 16-byte block is decrypted with an all-zero IV of iv's
                // length.
                if (cipherText.Length >= 32) SwapLastTwoBlocks(buffer);

                return DoAESDecryptCBC(buffer, key, buffer.Length == 16 ? new byte[iv.Length] : iv);
            }

            // For 40 bytes this takes bytes 16 to 31, the last full block. Decrypting it with a
            // zero IV gives its raw block decryption, whose last 8 bytes are the ones stolen from
            // the short final block.
            byte[] cascadedCipherText = DoAESDecryptCBC(cipherText.Skip(cipherText.Length - 32 + paddingLength).Take(16).ToArray(), key, new byte[iv.Length]);

            byte[] buffer1 = new byte[cipherText.Length + paddingLength];
            System.Buffer.BlockCopy(cipherText, 0, buffer1, 0, cipherText.Length);
            System.Buffer.BlockCopy(cascadedCipherText, cascadedCipherText.Length - paddingLength, buffer1, cipherText.Length, paddingLength);
            // The 48-byte buffer has the short block padded back to full size; swapping bytes 16
            // to 31 with 32 to 47 restores CBC order, and the output is cut back to 40 bytes.
            SwapLastTwoBlocks(buffer1);
            return DoAESDecryptCBC(buffer1, key, iv).Take(cipherText.Length).ToArray();
        }

        static byte[] DoAESDecryptCBC(byte[] cipherText, byte[] key, byte[] iv) {
            using (var aes = Aes.Create()) {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.None;
                using (var cryptoTransform = aes.CreateDecryptor(key, iv))
                using (MemoryStream memStream = new MemoryStream()) {
                    // Disposing the CryptoStream flushes the final block into memStream, so
                    // ToArray has to come after this using.
                    using (CryptoStream cs = new CryptoStream(memStream, cryptoTransform, CryptoStreamMode.Write))
                        cs.Write(cipherText, 0, cipherText.Length);
                    return memStream.ToArray();
                }
            }
        }

        /// <summary>
        /// Swaps the final 16 bytes with the 16 before them; the buffer has to be at least 32 bytes
        /// long.
        /// </summary>
        static void SwapLastTwoBlocks(byte[] buffer) {
            for (int i = 0; i < 16; i++) {
                byte temp = buffer[i + buffer.Length - 32];
                buffer[i + buffer.Length - 32] = buffer[i + buffer.Length - 16];
                buffer[i + buffer.Length - 16] = temp;
            }
        }

        /// <summary>
        /// ECB with no IV encrypts each 16-byte block on its own, so it is meant for one-block use.
        /// </summary>
        public static byte[] AESEncryptBlock(byte[] plainText, byte[] key) {
            using (var aes = Aes.Create()) {
                aes.Key = key;
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                using (var cryptoTransform = aes.CreateEncryptor())
                    return cryptoTransform.TransformFinalBlock(plainText, 0, plainText.Length);
            }
        }

        public static byte[] AESDecryptBlock(byte[] cipherText, byte[] key) {
            using (var aes = Aes.Create()) {
                aes.Key = key;
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                using (var cryptoTransform = aes.CreateDecryptor())
                    return cryptoTransform.TransformFinalBlock(cipherText, 0, cipherText.Length);
            }
        }

        /// <summary>
        /// XORs src into dest in place, byte by byte; the offsets and length are not checked beyond
        /// normal array indexing.
        /// </summary>
        public static void XorByteArray(byte[] dest, int destOffset, byte[] src, int srcOffset, int length) {
            for (int i = 0; i < length; i++) {
                dest[i + destOffset] ^= src[i + srcOffset];
            }
        }
    }
}
