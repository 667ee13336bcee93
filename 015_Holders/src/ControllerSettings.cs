using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;

namespace Holders
{
    /// <summary>
    /// One controller session's crypto settings, under the names the controller server uses:
    /// the pairing code is the cipher's session id, the site code its session key and the
    /// serial number the panel serial. The keys are worked out by 012's PanelCipher.
    /// </summary>
    public sealed class ControllerSettings : IPanelCrypto, IDisposable
    {
        private readonly PanelCipher cipher;

        public ControllerSettings(WELLEVIO_CRYPT_TYPES_T cryptType)
        {
            cipher = new PanelCipher(cryptType);
        }

        public Guid PairingCode { get => cipher.SessionId; set => cipher.SessionId = value; }

        public byte[] SiteCode { get => cipher.SessionKey; set => cipher.SessionKey = value; }

        public PanelSerialNumber SerialNumber { get => cipher.PanelSerial; set => cipher.PanelSerial = value; }

        public WELLEVIO_CRYPT_TYPES_T CryptType { get => cipher.CryptType; set => cipher.CryptType = value; }

        public PanelSerialNumber PanelSerial { get => cipher.PanelSerial; set => cipher.PanelSerial = value; }

        public Guid SessionId { get => cipher.SessionId; set => cipher.SessionId = value; }

        public byte[] SessionKey { get => cipher.SessionKey; set => cipher.SessionKey = value; }

        public byte[] EncryptionKey { get => cipher.EncryptionKey; set => cipher.EncryptionKey = value; }

        public byte[] DecryptionKey { get => cipher.DecryptionKey; set => cipher.DecryptionKey = value; }

        public bool TryEncrypt(byte[] data, out byte[] encryptedData) => cipher.TryEncrypt(data, out encryptedData);

        public bool TryEncryptSegment(byte[] data, out byte[] encryptedData, int paddedSize) => cipher.TryEncryptSegment(data, out encryptedData, paddedSize);

        public void Dispose() => cipher.Dispose();
    }
}
