using System;
using System.Runtime.InteropServices;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using IXLAVO.Util;

namespace IXLAVO.Skytunnel.Common.Licensing
{
    /// <summary>
    /// Used to decrypt product and feature keys supplied by production
    /// </summary>
    public class KeyDecryptor
    {
        static RsaKeyParameters featurePublicKey;
        static RsaKeyParameters productPublicKey;

        static byte[] innerFeatureKey;
        static byte[] outerProductKey;
        static byte[] outerActivationKey;

        /// <summary>
        /// Loads the specified keys
        /// </summary>
        static KeyDecryptor()
        {
            featurePublicKey = new RsaKeyParameters(false,
                new BigInteger("8722062511592157849512787866472157349656443303420870452669654302782738860706366343981853241682145154153328418935014452237504956859899167607781679252928624809993785062657440075292415920928732351370662499051689414161544356261256749039056890844301789103287791593826793975378789461471135132037940071718750400126051247839035123938037888849032003404961617416303100447752889252205121885357"),
                new BigInteger("65537"));
            productPublicKey = new RsaKeyParameters(false,
                new BigInteger("9209597492888839970526358967694896907895845067662437502888907032057885344802969574944689682405799800458342333054022830504881834097444524591280493743634531159347370637276148830524523779082706667231643166581014691339212857270333738552682674238902817951965193113134521203050901429321832332218134904180190589324468865409439071542567080840408465927806165656863494897481381383280387310093"),
                new BigInteger("65537"));

            innerFeatureKey = new Guid("144C1839-814E-49BC-8B8B-226AC0A9F581").ToByteArray();
            outerProductKey = new Guid("9E88BA0C-E309-4538-ABA4-45EE0F08EC76").ToByteArray();
            outerActivationKey = new Guid("A1B30BC3-1C6B-480A-99E8-679C458B6D41").ToByteArray();
        }

        /// <summary>
        /// Decrypts a licensed feature key from its encypted form into usable form provided a valid system id is supplied
        /// </summary>
        /// <typeparam name="T">The type of key to decrypt, used to determine structure size to read out</typeparam>
        /// <param name="encryptedKey">The encrypted key bytes</param>
        /// <param name="systemId">The ID of this panel to match the key against</param>
        /// <returns>The decrypted key</returns>
        public static T DecryptFeatureKey<T>(byte[] encryptedKey, ulong systemId) where T : struct, IIRLicenseKey
        {
            try
            {
                //last block is encrypted in system specific form, use AES to pull out RSA key (which should never be bigger than a single AES block)
                var aes = new AesLightEngine();
                // Only the first 16 bytes of encryptedKey are read; the AES key depends on the
                // systemId.
                aes.Init(false, new KeyParameter(CreateSystemSpecficKey(systemId)));
                byte[] lastBlock = new byte[16];
                aes.ProcessBlock(encryptedKey, 0, lastBlock, 0);

                var rsa = new RsaEngine();
                rsa.Init(false, featurePublicKey);

                // RSA output drops leading zeros, so it is left-padded back to 16 bytes before
                // mapping to T.
                T result = StructConverter.FromBytes<T>(KeyFormatter.PadArrayToLength(rsa.ProcessBlock(lastBlock, 0, lastBlock.Length), 16), 0);
                // A key for a different system decrypts to data that fails IsValid.
                if (!result.IsValid(systemId))
                {
                    throw new Exception();
                }
                return result;
            }
            catch (Exception)
            {
                // Every failure, including short input, is reported as the same
                // InvalidLicenseException.
                throw new InvalidLicenseException(TS.Translate("Invalid License Key"));
            }
        }

        /// <summary>
        /// Decrypts a product serial number from its encrypted form
        /// </summary>
        /// <param name="productKey">The encrypted product key bytes</param>
        /// <returns>The decrypted product key</returns>
        public static ulong DecryptProductKey(byte[] productKey)
        {
            try
            {
                //last block is encrypted in specific form, use AES to pull out RSA key (which should never be bigger than a single AES block)
                var aes = new AesLightEngine();
                aes.Init(false, new KeyParameter(outerProductKey));
                byte[] lastBlock = new byte[16];
                aes.ProcessBlock(productKey, 0, lastBlock, 0);

                var rsa = new RsaEngine();
                rsa.Init(false, productPublicKey);
                byte[] buffer = rsa.ProcessBlock(lastBlock, 0, lastBlock.Length);
                buffer = KeyFormatter.PadArrayToLength(buffer, 16);
                byte[] poly = new byte[8];
                // Plain text must be the 8-byte serial repeated twice; bytes 8–15 are the
                // reference copy.
                Array.Copy(buffer, 8, poly, 0, 8);
                for (int i = 0; i < buffer.Length; ++i)
                {
                    if (buffer[i] != poly[i % 8])
                    {
                        // Byte 0 is compared only on its low 7 bits.
                        if (i != 0 || (buffer[0] & 0x7f) != (poly[0] & 0x7f))
                        {
                            throw new Exception();
                        }
                    }
                }

                // Byte order follows BitConverter, little-endian on this platform.
                return BitConverter.ToUInt64(buffer, 8);
            }
            catch (Exception)
            {
                throw new InvalidLicenseException(TS.Translate("Invalid Product Key"));
            }
        }

        /// <summary>
        /// Encrypts the supplied machine fingerprint into an activation request
        /// </summary>
        /// <returns>The encrypted activation request</returns>
        public static byte[] GenerateActivationRequest(MachineFingerprint fp)
        {
            var fingerprint = StructConverter.ToBytes<MachineFingerprint>(fp);
            var paddedBuffer = new byte[16];
            // The fingerprint structure must be at most 16 bytes or the copy throws; the rest
            // stays zero.
            Array.Copy(fingerprint, paddedBuffer, fingerprint.Length);

            var aes = new AesLightEngine();
            aes.Init(true, new KeyParameter(outerActivationKey));
            byte[] buffer = new byte[16];
            aes.ProcessBlock(paddedBuffer, 0, buffer, 0);

            return buffer;
        }

        /// <summary>
        /// Creates an AES key specific to the supplied system ID
        /// the system ID is repeated to fill a 16 byte block which is then AES encrypted
        /// </summary>
        /// <param name="systemId">The system ID to base the key on</param>
        /// <returns>An AES Key specific to the supplied system ID</returns>
        private static byte[] CreateSystemSpecficKey(ulong systemId)
        {
            var aes = new AesLightEngine();
            aes.Init(true, new KeyParameter(innerFeatureKey));
            byte[] buffer = new byte[16];
            // The ID fills both halves, e.g. 8 bytes of ID followed by the same 8 bytes again.
            Array.Copy(BitConverter.GetBytes(systemId), buffer, 8);
            Array.Copy(BitConverter.GetBytes(systemId), 0, buffer, 8, 8);
            byte[] output = new byte[16];
            aes.ProcessBlock(buffer, 0, output, 0);
            return output;
        }
    }
}
