namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Encrypts and decrypts the part of a Skytunnel packet after its 4-byte header.
    /// </summary>
    public interface ISkytunnelCryptoProvider
    {
        void Encrypt(byte[] input, int inputOffset, int count, byte[] output, int outputOffset);

        void Decrypt(byte[] input, int inputOffset, int count, byte[] output, int outputOffset);
    }
}
