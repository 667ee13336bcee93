/*
 * Plain struct of key, salt and payload arrays, all null in a default instance.
 */
namespace Utilities {
    public struct CryptoBlock
    {
        public byte[] Key;
        public byte[] Salt;
        public byte[] Payload;
    }
}
