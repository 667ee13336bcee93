/*
 * Turns an Int32 key into an opaque Base64 token and back again. EncodeId builds a 16-byte block
 * from the key, four random bytes and two fixed marker values, then encrypts it with
 * Utilities.AesCipher.EncryptEcb. TryDecodeId reverses these steps and accepts the token only when
 * both markers come back intact.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Singletons
{
    public class PageIdCodec
    {
        private static readonly RandomNumberGenerator ran = RandomNumberGenerator.Create();
        private const Int32 magic1 = 0x7FFB6C1F;
        private const Int32 magic2 = 0x44655B78;
        private static byte[] iv128;

        public PageIdCodec()
        {
        }

        public static string EncodeId(Int32 PK)
        {
            byte[] bytes = BitConverter.GetBytes(PK);

            // Create 4 random bytes
            byte[] random = new byte[4];
            // These random bytes make two encodings of the same key differ, and decoding ignores
            // them.
            ran.GetBytes(random);

            byte[] byteMagic1 = BitConverter.GetBytes(magic1);
            byte[] byteMagic2 = BitConverter.GetBytes(magic2);

            // Layout: bytes 0-3 hold the key, 4-7 the random bytes, 8-11 magic1 and 12-15 magic2,
            // each in BitConverter's platform byte order.
            byte[] token = new byte[16];
            Buffer.BlockCopy(bytes, 0, token, 0, 4);
            Buffer.BlockCopy(random, 0, token, 4, 4);

            Buffer.BlockCopy(byteMagic1, 0, token, 8, 4);
            Buffer.BlockCopy(byteMagic2, 0, token, 12, 4);

            return Convert.ToBase64String(Utilities.AesCipher.EncryptEcb(token, iv128));
        }

        /// <summary>
        /// Attempts to decode the provided encrypted token
        /// </summary>
        public static bool TryDecodeId(string encryptedToken, out Int32 PK)
        {
            PK = 0;
            if (string.IsNullOrWhiteSpace(encryptedToken)) return false;

            try
            {
                byte[] decrypt = Utilities.AesCipher.DecryptEcb(Convert.FromBase64String(encryptedToken), iv128);

                PK = BitConverter.ToInt32(decrypt, 0);

                Int32 m1 = BitConverter.ToInt32(decrypt, 8);
                Int32 m2 = BitConverter.ToInt32(decrypt, 12);

                // When the markers do not match, PK still holds the decoded value, so callers must
                // ignore PK whenever false is returned.
                if (m1 != magic1 || m2 != magic2)
                {
                    IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.Verbose, "Magic invalid");

                    return false;
                }
            }
            catch (Exception ex)
            {
                // Bad Base64 and any exception from decrypting or reading a short result end here,
                // so the method returns false instead of throwing.
                IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, ex, "Exception validating Verification Token {0}", encryptedToken);

                return false;
            }

            return true;
        }
    }
}
