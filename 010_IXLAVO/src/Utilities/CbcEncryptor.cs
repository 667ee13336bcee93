/*
 * Turns a string and a 16-byte starting block into a 16-byte digest by chaining AES block
 * encryptions over the string's UTF-8 bytes. Derive prepares the bytes and CBCHash folds them into
 * the block.
 */
namespace Utilities
{
    using System;
    using System.Text;

    public static class CbcEncryptor
    {
        public static byte[] Derive(string inputString, byte[] IV)
        {
            byte[] hash;
            // Null, empty or whitespace input becomes one zero block, so CBCHash always runs at
            // least once.
            if (string.IsNullOrWhiteSpace(inputString))
                hash = new byte[16];
            else
                hash = Encoding.UTF8.GetBytes(inputString.Normalize(System.Text.NormalizationForm.FormC));

            return CBCHash(hash, IV);
        }


        /// <summary>
        /// The state starts as the first 16 bytes of IV. For each 16-byte chunk of key (the last
        /// one padded with zeros), the AesCipher.EncryptEcb result is XORed into the state. For
        /// example, 20 bytes give two chunks, the second holding 4 bytes and 12 zeros.
        /// </summary>
        private static byte[] CBCHash(byte[] key, byte[] IV)
        {
            var blockSize = 16;
            var rst = new byte[blockSize];
            // init vector value
            Array.Copy(IV, rst, blockSize);

            for (int start = 0; start < key.Length; start += blockSize)
            {
                var input = new byte[blockSize];
                Array.Copy(key, start, input, 0, Math.Min(blockSize, key.Length - start));

                var encryptedBlock = AesCipher.EncryptEcb(rst, input);
                for (int i = 0; i < blockSize; ++i)
                    rst[i] ^= encryptedBlock[i];
            }

            return rst;
        }

    }
}
