/*
 * Holds AES key material for one panel session and converts packet payloads with it. Setting
 * CryptType, SessionId, PanelSerial or SessionKey calls RegenKeys, which derives EncryptionKey and
 * DecryptionKey from whatever values are current at that moment, so the keys reflect the most
 * recent setter call. TryEncrypt runs AES-CBC encryption with EncryptionKey. TryEncryptSegment
 * runs AES-CBC decryption with DecryptionKey and then checks the trailing padding bytes. Both use
 * the static V1_AES_KEY array as the CBC IV. In CROSS_PLATFORM mode the keys are built from the
 * serial number, localIV and the session Guid, each step XORed and then ECB-encrypted under
 * SESSION_KEY_GUARD_KEY.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.IO;

namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed class PanelCipher : IPanelCrypto, IDisposable
    {
        /// <summary>
        /// Size of localIV, and of every SessionKey after the setter runs; 16 is one AES block.
        /// </summary>
        private const int IV_Length = 16;
        public const int BlockLength = 16;
        /// <summary>
        /// Static, so every instance shares it; both CbcTransform callers pass it as the CBC IV.
        /// </summary>
        static byte[] V1_AES_KEY = new byte[16];
        /// <summary>
        /// In AES256IV mode RegenKeys assigns this same array to both EncryptionKey and
        /// DecryptionKey.
        /// </summary>
        static byte[] V2_AES_KEY = new byte[16];
        /// <summary>
        /// Key for the single ECB step in SSG_Encrypt during CROSS_PLATFORM key derivation.
        /// </summary>
        static byte[] SESSION_KEY_GUARD_KEY = new byte[16];
        private Guid InitialisationID;
        private PanelSerialNumber CrossPlatformSerialNumber;
        private WELLEVIO_CRYPT_TYPES_T cryptType;
        /// <summary>
        /// Exposed as SessionKey and XORed into both CROSS_PLATFORM keys; it is not passed as the
        /// CBC IV.
        /// </summary>
        private byte[] localIV;
        private byte[] Attempt1_Encr_Key;
        private byte[] Attempt1_Decr_Key;

        /// <summary>
        /// localIV must be allocated before CryptType is set, because the setter runs RegenKeys,
        /// and in CROSS_PLATFORM mode XOR reads localIV.Length.
        /// </summary>
        public PanelCipher(WELLEVIO_CRYPT_TYPES_T c = WELLEVIO_CRYPT_TYPES_T.NONE)
        {
            localIV = new byte[IV_Length];
            this.CryptType = c;
        }

        public WELLEVIO_CRYPT_TYPES_T CryptType
        {
            get
            {
                return cryptType;
            }
            set
            {
                cryptType = value;
                
                //Regen the keys
                RegenKeys();
            }
        }

        public Guid SessionId
        {
            get
            {
                return InitialisationID;
            }
            set
            {
                InitialisationID = value;

                //Regen the keys
                RegenKeys();
            }
        }

        public PanelSerialNumber PanelSerial
        {
            get
            {
                return CrossPlatformSerialNumber;
            }
            set
            {
                CrossPlatformSerialNumber = value;

                //Regen the keys
                RegenKeys();
            }
        }

        public byte[] SessionKey
        {
            get
            {
                // The constructor and the setter both allocate localIV, so the empty-array
                // fallback only applies if it is null.
                if (localIV != null) return localIV;
                return new byte[0];
            }
            set
            {
                //just make sure we're the right length
                localIV = new byte[IV_Length];
                // Copies at most 16 bytes. A 20-byte value keeps its first 16 bytes; an 8-byte
                // value fills 8 bytes and leaves the last 8 as zeros. A null value makes BlockCopy
                // throw.
                Buffer.BlockCopy(value, 0, localIV, 0, (value.Length > localIV.Length ? localIV.Length : value.Length));

                //Regen the keys
                RegenKeys();
            }
        }

        public byte[] EncryptionKey
        {
            get
            {
                return Attempt1_Encr_Key;
            }
            // Assigning directly does not call RegenKeys, so the value lasts until the next setter
            // that does.
            set
            {
                Attempt1_Encr_Key = value;
            }
        }

        public byte[] DecryptionKey
        {
            get
            {
                return Attempt1_Decr_Key;
            }
            set
            {
                Attempt1_Decr_Key = value;
            }
        }

        /// <summary>
        /// Only drops the key references; any later setter that calls RegenKeys assigns them again.
        /// </summary>
        public void Dispose()
        {
            //Always clear the keys
            EncryptionKey = null;
            DecryptionKey = null;
        }

        /// <summary>
        /// With PaddingMode.None the input length must be a multiple of 16, or the transform
        /// throws; the output has the same length as the input. The key length must be a valid AES
        /// size.
        /// </summary>
        private byte[] CbcTransform(byte[] input, byte[] key, byte[] IV, bool encrypt)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.IV = IV;

                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.None;
                
                using (var enc = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (CryptoStream cs = new CryptoStream(ms, enc, CryptoStreamMode.Write))
                        {
                            cs.Write(input, 0, input.Length);
                        }
                        // The CryptoStream is disposed before this line, which flushes the final
                        // block; reading ms inside that using block would miss it.
                        return ms.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// ECB takes no IV and handles each 16-byte block on its own; SSG_Encrypt only passes it
        /// single 16-byte blocks.
        /// </summary>
        private byte[] EcbTransform(byte[] input, byte[] key, bool encrypt)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                
                using (var enc = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (CryptoStream cs = new CryptoStream(ms, enc, CryptoStreamMode.Write))
                        {
                            cs.Write(input, 0, input.Length);
                        }
                        return ms.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Despite the name, this decrypts: it runs CBC decryption with DecryptionKey, then
        /// requires PaddingLength trailing bytes of zeros, optionally ended by 0x80. It throws on
        /// an invalid crypt type, empty input, a missing key or bad padding, and returns false when
        /// PaddingLength exceeds the output length.
        /// </summary>
        public bool TryEncryptSegment(byte[] payloadIn, out byte[] payloadOut, int PaddingLength)
        {
            bool success = false;
            payloadOut = null;
            if (!PacketValidator.IsCryptTypeValid(cryptType))
            {
                throw (new Exception("Unknown crypt type " + CryptType));
            }
            if(payloadIn.Length == 0)
            {
                throw (new Exception("Encrypted payload in input must be non-empty"));
            }
            if (CryptType == WELLEVIO_CRYPT_TYPES_T.CROSS_PLATFORM || CryptType == WELLEVIO_CRYPT_TYPES_T.AES256IV)
            {
                if (DecryptionKey == null)
                {
                    throw new Exception(string.Format("Decryption Key is null, but expected in {0} mode", CryptType));
                }
                byte[] payloadCache = CbcTransform(payloadIn, DecryptionKey, V1_AES_KEY, false);
                if (payloadCache.Length == 0)
                {
                    return success;
                }
                else
                {
                    payloadOut = payloadCache;
                    success = true;
                }
            }
            else if (CryptType == WELLEVIO_CRYPT_TYPES_T.NONE)
            {
                // Copies the input rather than returning it, so the caller's buffer and the output
                // are never the same array.
                payloadOut = new byte[payloadIn.Length];
                Buffer.BlockCopy(payloadIn, 0, payloadOut, 0, payloadIn.Length);
                success = true;
            }
            else
            {
                // Any other type yields false and a null output, and the padding check below is
                // skipped.
                payloadOut = null;
                success = false;
            }
            //Check the padding
            if (payloadOut == null) return success;
            if(PaddingLength > payloadOut.Length)
            {
                success = false;
                return success;
            }
            // Scans backwards from the end. With PaddingLength 3, an ending of 80 00 00 counts 0,
            // 0, then 0x80 for a total of 3, so it passes. An ending of 41 80 00 stops at 0x80
            // with a count of 2, giving Error 2. A final byte of 0x05 gives Error 1. PaddingLength
            // 0 skips the loop and passes.
            int paddingCount = 0;
            for (int i = 0; i < PaddingLength; i++)
            {
                if (payloadOut[payloadOut.Length - 1 - i] == 0)    //if data [Length - 1 - i] == 0
                {
                    paddingCount++;                                                 //paddingCount++
                }
                else
                {
                    if (payloadOut[payloadOut.Length - 1 - i] != 0x80)//else if data  [Length - 1 - i] != 0x80
                    {
                        payloadOut = null;                                              //payloadOut = null
                        throw (new Exception("Crypto Padding Error 1"));                //throw Crypto padding error
                    }
                    paddingCount++;                                                    //paddingCount++; break;
                    break;
                }
            }
            if (paddingCount != PaddingLength)                                          //if paddingCount != PaddingLength
            {
                throw (new Exception("Crypto Padding Error 2"));                        //throw crypto padding error
            }

            //Return the valid payload
            return success;
        }

        /// <summary>
        /// Unlike TryEncryptSegment, this does not check the crypt type's validity or reject empty
        /// input. In either CBC mode the caller must supply a whole number of 16-byte blocks.
        /// </summary>
        public bool TryEncrypt(byte[] payloadIn, out byte[] payloadOut)
        {
            bool success = false;
            payloadOut = null;

            if (CryptType == WELLEVIO_CRYPT_TYPES_T.CROSS_PLATFORM || CryptType == WELLEVIO_CRYPT_TYPES_T.AES256IV)
            {
                if (EncryptionKey == null)
                {
                    payloadOut = null;
                    throw (new Exception(String.Format("Encryption Key is null, but expected in {0} mode", CryptType)));
                }
                else
                {
                    byte[] payloadCache = CbcTransform(payloadIn, EncryptionKey, V1_AES_KEY, true);
                    // Empty input produces empty ciphertext, which is reported as failure with a
                    // null output.
                    if (payloadCache.Length == 0) return success;
                    payloadOut = payloadCache;
                    success = true;
                }
            }
            else if (CryptType == WELLEVIO_CRYPT_TYPES_T.NONE)
            {
                payloadOut = new byte[payloadIn.Length];
                Buffer.BlockCopy(payloadIn, 0, payloadOut, 0, payloadIn.Length);
                success = true;
            }
            else
            {
                payloadOut = null;
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Reads the current CryptType, serial, session Guid and localIV, so its result depends on
        /// every value set so far, not just the one that triggered it.
        /// </summary>
        private void RegenKeys()
        {
            switch (CryptType)
            {
                case WELLEVIO_CRYPT_TYPES_T.NONE:
                    EncryptionKey = null;
                    DecryptionKey = null;
                    break;
                case WELLEVIO_CRYPT_TYPES_T.AES256IV:
                    EncryptionKey = V2_AES_KEY;
                    DecryptionKey = V2_AES_KEY;
                    break;
                case WELLEVIO_CRYPT_TYPES_T.CROSS_PLATFORM:
                    //First get the checksum
                    byte[] checksum = new byte[16];
                    // With no serial, checksum stays all zeros and DecryptionKey keeps its
                    // previous value. A serial longer than 16 bytes makes BlockCopy throw.
                    if (CrossPlatformSerialNumber != null)
                    {
                        Buffer.BlockCopy(CrossPlatformSerialNumber.SerialNumberBytes, 0, checksum, 0, CrossPlatformSerialNumber.SerialNumberBytes.Length);
                        DecryptionKey = SSG_Encrypt(XOR(checksum, localIV));
                    }

                    //Then mess with the SessionInit block
                    Guid localSession = InitialisationID;
                    // Guid.ToByteArray gives 16 bytes, matching checksum, so the length check in
                    // XOR passes.
                    byte[] sessionInitBytes = SSG_Encrypt(XOR(localSession.ToByteArray(), checksum));

                    // The encryption key is E(E(session XOR checksum) XOR localIV), while the
                    // decryption key above is E(checksum XOR localIV).
                    EncryptionKey = SSG_Encrypt(XOR(sessionInitBytes, localIV));
                    break;
                default:
                    EncryptionKey = null;
                    DecryptionKey = null;
                    break;
            }
        }

        private byte[] SSG_Encrypt(byte[] inBytes)
        {
            return EcbTransform(inBytes, SESSION_KEY_GUARD_KEY, true);
        }

        private byte[] XOR(byte[] A, byte[] b)
        {
            // A length mismatch throws a plain Exception with no message.
            if (A.Length != b.Length) throw new Exception();    //We always expect the lengths to be the same

            byte[] C = new byte[A.Length];
            for (int i = 0; i < A.Length; i++)
            {
                // XOR of two bytes always lies between 0 and 255, so Convert.ToByte cannot
                // overflow.
                C[i] = Convert.ToByte(A[i] ^ b[i]);
            }
            
            return C;
        }
    }
}
