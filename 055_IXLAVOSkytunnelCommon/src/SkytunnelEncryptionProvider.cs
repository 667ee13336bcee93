using System;
using System.Security.Cryptography;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Skytunnel.Common
{
    /// <summary>
    /// AES-CBC over whole 16-byte blocks of a packet after its header (a packet is padded to a multiple of 16);
    /// bytes past the last whole block pass through unchanged. Each packet starts from the session IV.
    /// </summary>
    public class SkytunnelEncryptionProvider : ISkytunnelCryptoProvider
    {
        private readonly byte[] m_defaultIV;
        private byte[] m_key;
        private byte[] m_iv;

        public SkytunnelEncryptionProvider(byte[] key, byte[] iv)
        {
            m_key = (byte[])key.Clone();
            m_defaultIV = (byte[])iv.Clone();
            m_iv = (byte[])iv.Clone();
        }

        /// <summary>
        /// Starts a session: the seed key becomes the key, and the nonce is XORed into the first four bytes of the IV.
        /// </summary>
        public void Initialize(byte[] seedKey, uint nonce)
        {
            m_key = (byte[])seedKey.Clone();
            m_iv = (byte[])m_defaultIV.Clone();
            byte[] n = BitConverter.GetBytes(nonce);
            for (int i = 0; i < n.Length; i++)
                m_iv[i] ^= n[i];
        }

        public void Encrypt(byte[] input, int inputOffset, int count, byte[] output, int outputOffset)
        {
            Transform(true, input, inputOffset, count, output, outputOffset);
        }

        public void Decrypt(byte[] input, int inputOffset, int count, byte[] output, int outputOffset)
        {
            Transform(false, input, inputOffset, count, output, outputOffset);
        }

        private void Transform(bool encrypt, byte[] input, int inputOffset, int count, byte[] output, int outputOffset)
        {
            int whole = count - count % 16;
            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.None;
                using (ICryptoTransform t = encrypt ? aes.CreateEncryptor(m_key, m_iv) : aes.CreateDecryptor(m_key, m_iv))
                {
                    if (whole > 0)
                        t.TransformBlock(input, inputOffset, whole, output, outputOffset);
                }
            }
            Buffer.BlockCopy(input, inputOffset + whole, output, outputOffset + whole, count - whole);
        }
    }
}
