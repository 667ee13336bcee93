/*
 * Builds the three kinds of credential payload sent to a card: card data, an initial key-setting
 * config, and a permission config. Each public method checks its 32-byte inputs and lays out a
 * plaintext body. It then computes an AES-CMAC over the phone hash, creatorKey, a two-byte
 * kind/length header and the body, appends the first 4 MAC bytes, encrypts the result with AES-CBC
 * and puts the header in front. The CMAC key and the returned BleKey are both HKDF-SHA256
 * derivations from the same key, told apart only by their info bytes. The helpers keep no state,
 * and the two static key arrays are only read.
 */
using System;
using System.Security.Cryptography;
using System.Linq;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Macs;
using Org.BouncyCastle.Crypto.Parameters;
using IXLAVO.MobileAccess.ServerAndClientCommon;
using IXLAVO.CommonCloudUtilities;

namespace IXLAVO.MobileAccessEncryptionUtil
{
  public static class CredentialHelper
  {
    /// <summary>
    /// This kind byte is written first in every header. It is also prepended to the phone hash as
    /// HKDF info for BleKey, so each kind yields a different BleKey from the same key.
    /// </summary>
    internal enum CredentialKind : byte
    {
      CardData = 1,
      InitialConfig = 2,
      Config = 3
    };

    /// <summary>
    /// The static creator key
    /// </summary>
    private static byte[] creatorKey = new byte[] {
        0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00
    };

    /// <summary>
    /// The default Initial Config encrypt key. This is used for updating the key
    /// on a card that does not have a valid site key.
    /// </summary>
    private static byte[] InitialConfigKey = new byte[] { 0x00, 0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
                                                          0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00};

    /// <summary>
    /// Packs an 8-byte record: the 0x38 tag, cardNum in little-endian order, then only the low
    /// three bytes of siteCode. For example, siteCode 0x01ABCDEF contributes EF CD AB and its top
    /// byte is dropped.
    /// </summary>
    private static byte[] cardData(UInt32 siteCode, UInt32 cardNum)
    {
      return new byte[]
      {
        0x38,
        (byte)(0xff & cardNum),
        (byte)(0xff & (cardNum >> 8)),
        (byte)(0xff & (cardNum >> 16)),
        (byte)(0xff & (cardNum >> 24)),
        (byte)(0xff & siteCode),
        (byte)(0xff & (siteCode >> 8)),
        (byte)(0xff & (siteCode >> 16)),
      };
    }

    /**
     * Generates a CMac using AES
     */
    private static byte[] amac(byte[] v, byte[] k) {
      // A 128-bit MAC size gives a 16-byte tag. The key must be a valid AES length (16, 24 or 32
      // bytes), which callers meet with 32-byte HKDF output.
      CMac m = new CMac(new AesEngine(), 128);

      m.Init(new KeyParameter(k));
      m.BlockUpdate(v, 0, v.Length);
      byte[] mac = new byte[m.GetMacSize()];
      int len = m.DoFinal(mac, 0);

      return mac;
    }

    /**
     * Encrypts a buffer using AES (CBC)
     */
    private static byte[] aencrypt(byte[] v, byte[] key, byte[] iv)
    {
      using (Aes aesAlg = Aes.Create())
      {
        aesAlg.Key = key;
        // With no padding the input must be a whole number of 16-byte blocks, so the output is
        // exactly as long as the input. Callers size their plaintext to 16 or 48 bytes for this
        // reason.
        aesAlg.Padding = PaddingMode.None;
        aesAlg.Mode = CipherMode.CBC;
        aesAlg.IV = iv;

        using (ICryptoTransform encryptor = aesAlg.CreateEncryptor())
        {
          using (var ms = new System.IO.MemoryStream())
          {
            // Disposing the CryptoStream flushes the final block, so the buffer is read only after
            // this using block has closed.
            using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
            {
              cs.Write(v, 0, v.Length);
            }

            return ms.ToArray();
          }
        }
      }
    }

    /// <summary>
    /// Generates the encrypted card credential data using the encryptionKey and phoneId (hash).
    /// </summary>
    /// <param name="phoneIdHash">Phone identifier hash.</param>
    /// <param name="encryptionKey">Encryption key</param>
    /// <returns>A DtoCredentialData.</returns>
    public static DtoCredentialData GenerateEncryptedCardData(byte[] phoneIdHash, byte[] encryptionKey, UInt32 siteCode, UInt32 cardNum)
    {
      if (phoneIdHash.Length != 32)
      {
        throw new ArgumentException("phoneIdHash length invalid");
      }
      else if (encryptionKey.Length != 32)
      {
        throw new ArgumentException("encryptionKey length invalid");
      }

      var data = cardData(siteCode, cardNum);
      // The 8 card bytes sit in a zero-filled 12-byte buffer so that, once the 4 MAC bytes are
      // appended, the plaintext is exactly one 16-byte AES block.
      byte[] mseq = new byte[12];
      Buffer.BlockCopy(data, 0, mseq, 0, data.Length);

      byte[] info = new byte[]
      {
        (byte)CredentialKind.CardData,
        16  /* The unencrypted card data length */
      };

      // Bytes 58 to 61 stay zero, matching mseq's zero tail. This gives the 62-byte MAC input the
      // same layout as in GenerateEncryptedConfigData: hash, creatorKey, header, then a 12-byte
      // body.
      byte[] v = new byte[62];
      Buffer.BlockCopy(phoneIdHash, 0, v, 0, 32);
      Buffer.BlockCopy(creatorKey, 0, v, 32, 16);
      Buffer.BlockCopy(info, 0, v, 48, 2);
      Buffer.BlockCopy(mseq, 0, v, 50, 8);

      // The CMAC key and BleKey both come from encryptionKey but with different HKDF info (hash
      // plus "CRED_CMAC" versus kind byte plus hash), so the two keys differ.
      Byte[] macInfo = Enumerable.ToArray(Enumerable.Concat(phoneIdHash, Encoding.UTF8.GetBytes("CRED_CMAC")));
      byte[] keyEncrypt = HkdfStandard.Hkdf.DeriveKey(HashAlgorithmName.SHA256, encryptionKey, 32, null, macInfo);
      byte[] mac = amac(v, keyEncrypt);

      // Only the first 4 of the 16 MAC bytes are kept, giving 12 + 4 = 16 bytes of plaintext.
      byte[] toEncrypt = Enumerable.ToArray(Enumerable.Concat(mseq, Enumerable.Take(mac, 4)));
      byte[] encrypted = aencrypt(toEncrypt, encryptionKey, creatorKey);

      // The result is 18 bytes: the kind byte, the length 16, then the 16-byte ciphertext.
      byte[] blkData = Enumerable.ToArray(Enumerable.Concat(info, encrypted));

      byte[] hkdfKeyInfo = Enumerable.ToArray(Enumerable.Prepend(phoneIdHash, (byte)CredentialKind.CardData));
      byte[] bleKey = HkdfStandard.Hkdf.DeriveKey(HashAlgorithmName.SHA256, encryptionKey, 32, null, hkdfKeyInfo);

      DtoCredentialData credData = new DtoCredentialData
      {
        BleKey = bleKey,
        Data = blkData
      };

      return credData;
    }

    /// <summary>
    /// Generates the encrypted credential data using the initial config key and the phoneId (hash). This 
    /// credential will be sent to a card so that the card's site key can be changed to a valid site key rather
    /// than corrupt key.
    /// </summary>
    /// <param name="phoneIdHash">Phone identifier hash.</param>
    /// <param name="siteEncryptionKey">Encryption key.</param>
    /// <param name="encryptionKeyNumber">Key credential encryption number that will be saved on the card.
    /// This is used if the site data needs to be rolled over on the site (ensuring that old credentials do not
    /// work after a certain time.)</param>
    /// <returns>A DtoCredentialData.</returns>
    public static DtoCredentialData GenerateEncryptedInitialConfigData(byte[] phoneIdHash, byte[] siteEncryptionKey, UInt32 encryptionKeyNumber)
    {
      if (phoneIdHash.Length != 32)
      {
        throw new ArgumentException("phoneIdHash length invalid");
      }
      else if (siteEncryptionKey.Length != 32)
      {
        throw new ArgumentException("siteEncryptionKey length invalid");
      }
      else if (encryptionKeyNumber > 0xFFFFFF)
      {
        // encryption number is 24 bit so it should not be higher than this number.
        throw new ArgumentException("siteId exceeds the max value of an unsigned 24 bit integer (16,777,215)");
      }

      // BitConverter uses the host's byte order. On a little-endian host the fourth byte is always
      // zero because of the 24-bit check above.
      byte[] encKeyNum = BitConverter.GetBytes(encryptionKeyNumber);

      // The MAC key, the encryption key and BleKey all come from InitialConfigKey rather than
      // siteEncryptionKey. A card lacking a valid site key can therefore still decrypt the new key
      // carried inside.
      byte[] message = InitialConfigKey;
      byte[] info = new byte[]
      {
        (byte)CredentialKind.InitialConfig,
        48 /* The siteEncryptionKey + encKeyNum data length */
      };

      // The 32-byte key plus the 4-byte number fill 36 bytes, and the last 8 stay zero. With the 4
      // MAC bytes this makes 48 bytes of plaintext, three AES blocks, matching the length 48 in
      // the header.
      byte[] v = new byte[44];
      Buffer.BlockCopy(siteEncryptionKey, 0, v, 0, 32);
      Buffer.BlockCopy(encKeyNum, 0, v, 32, 4);

      // The MAC input is 32 + 16 + 2 + 44 = 94 bytes.
      byte[] message2 = Enumerable.ToArray(Enumerable.Concat(Enumerable.Concat(Enumerable.Concat(phoneIdHash, creatorKey), info), v));

      Byte[] macInfo = Enumerable.ToArray(Enumerable.Concat(phoneIdHash, Encoding.UTF8.GetBytes("CRED_CMAC")));
      byte[] keyEncrypt = HkdfStandard.Hkdf.DeriveKey(HashAlgorithmName.SHA256, message, 32, null, macInfo);
      byte[] mac = amac(message2, keyEncrypt);

      byte[] toEncrypt = Enumerable.ToArray(Enumerable.Concat(v, Enumerable.Take(mac, 4)));
      byte[] ciphertext = aencrypt(toEncrypt, message, creatorKey);

      // The result is 2 + 48 = 50 bytes.
      byte[] blkData = Enumerable.ToArray(Enumerable.Concat(info, ciphertext));

      byte[] hkdfKeyInfo = Enumerable.ToArray(Enumerable.Prepend(phoneIdHash, (byte)CredentialKind.InitialConfig));
      byte[] bleKey = HkdfStandard.Hkdf.DeriveKey(HashAlgorithmName.SHA256, message, 32, null, hkdfKeyInfo);

      DtoCredentialData credData = new DtoCredentialData
      {
        BleKey = bleKey,
        Data = blkData
      };

      return credData;
    }

    /// <summary>
    /// Generates a config DtoCredentialData object containing multiple permission values set to their desired state,
    /// using the siteEncryptionKey and phone Id (hash).
    /// </summary>
    public static DtoCredentialData GenerateEncryptedConfigData(byte[] phoneIdHash, byte[] siteEncryptionKey,
      ConfigCredentialPermissions permissionFlags)
    {
      if (phoneIdHash.Length != 32)
      {
        throw new ArgumentException("phoneIdHash length invalid");
      }
      else if (siteEncryptionKey.Length != 32)
      {
        throw new ArgumentException("siteEncryptionKey length invalid");
      }

      byte[] info = new byte[]
      {
                (byte)CredentialKind.Config,
                16  /* The unencrypted config data length */
      };

      byte[] v = new byte[12];
      // Only the low 8 bits of the flags are carried, and the other 11 body bytes stay zero.
      v[0] = (byte)permissionFlags;

      // The MAC input is 32 + 16 + 2 + 12 = 62 bytes, the same layout as the card-data MAC input.
      byte[] message = Enumerable.ToArray(Enumerable.Concat(Enumerable.Concat(Enumerable.Concat(phoneIdHash, creatorKey), info), v));

      Byte[] macInfo = Enumerable.ToArray(Enumerable.Concat(phoneIdHash, Encoding.UTF8.GetBytes("CRED_CMAC")));
      byte[] keyEncrypt = HkdfStandard.Hkdf.DeriveKey(HashAlgorithmName.SHA256, siteEncryptionKey, 32, null, macInfo);
      byte[] mac = amac(message, keyEncrypt);

      // The plaintext is 12 + 4 = 16 bytes, one AES block, so with the header the returned Data is
      // 18 bytes.
      byte[] toEncrypt = Enumerable.ToArray(Enumerable.Concat(v, Enumerable.Take(mac, 4)));
      byte[] encrypted = aencrypt(toEncrypt, siteEncryptionKey, creatorKey);

      byte[] blkData = Enumerable.ToArray(Enumerable.Concat(info, encrypted));

      byte[] hkdfKeyInfo = Enumerable.ToArray(Enumerable.Prepend(phoneIdHash, (byte)CredentialKind.Config));
      // BleKey differs from the other kinds only through the kind byte 3 at the front of the HKDF
      // info.
      byte[] bleKey = HkdfStandard.Hkdf.DeriveKey(HashAlgorithmName.SHA256, siteEncryptionKey, 32, null, hkdfKeyInfo);

      DtoCredentialData credData = new DtoCredentialData
      {
        BleKey = bleKey,
        Data = blkData
      };

      return credData;
    }
  }
}
