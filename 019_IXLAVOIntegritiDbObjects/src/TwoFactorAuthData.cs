/*
 * Holds per-user two-factor authentication settings as an XML-serializable class hierarchy. A
 * shared base records enrollment and a backup-code hash and salt, and each subclass reports its
 * mode and stores its own method data. The TOTP subclass persists only an encrypted key string,
 * and its Key property converts between raw bytes and that string through Base64 and EasyCrypto on
 * every access.
 */
using System;
using System.Xml.Serialization;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// XmlInclude lets the serializer handle a base-typed reference that holds either subclass.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(DuoTwoFactorAuthData))]
    [XmlInclude(typeof(TotpTwoFactorAuthData))]
    public abstract class TwoFactorAuthData
    {
        public abstract TwoFactorAuthMode Mode { get; }

        public bool Enrolled { get; set; }  

        public byte[] BackupCodeHash { get; set; }

        public byte[] BackupCodeSalt { get; set; }
    }

    public class TotpTwoFactorAuthData : TwoFactorAuthData
    {
        public string EncryptedKey;

        private readonly Guid TOTP_SYMMETRIC_KEY = new Guid("{00000000-0000-0000-0000-000000000000}");

        public override TwoFactorAuthMode Mode { get { return TwoFactorAuthMode.GoogleTotp; } }

        /// <summary>
        /// Only EncryptedKey is serialized, so this byte form is rebuilt on each read.
        /// </summary>
        [XmlIgnore]
        public byte[] Key
        {
            get
            {
                string key;
                // An empty or undecryptable EncryptedKey returns null instead of throwing.
                if (!string.IsNullOrEmpty(EncryptedKey) && new EasyCrypto(TOTP_SYMMETRIC_KEY).TryDecrypt(EncryptedKey, out key, "IDontCare", null))
                {
                    return Convert.FromBase64String(key);
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Assigning null clears the stored key instead of encrypting anything.
                EncryptedKey = value == null ? null : new EasyCrypto(TOTP_SYMMETRIC_KEY).Encrypt(Convert.ToBase64String(value), "IDontCare", null);
            }
        }
    }

    public class DuoTwoFactorAuthData : TwoFactorAuthData
    {
        private string _userId;
        
        public override TwoFactorAuthMode Mode { get { return TwoFactorAuthMode.Duo; } }

        public string UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }
    }
}
