// Stand-in for the library HKDF.Standard (HkdfStandard.Hkdf): only what the callers use, HKDF
// (RFC 5869) key derivation, done by BouncyCastle's HkdfBytesGenerator.
using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;

namespace HkdfStandard
{
    public static class Hkdf
    {
        public static byte[] DeriveKey(HashAlgorithmName hashAlgorithmName, byte[] ikm, int outputLength, byte[] salt = null, byte[] info = null)
        {
            var generator = new HkdfBytesGenerator(CreateDigest(hashAlgorithmName));
            generator.Init(new HkdfParameters(ikm, salt, info));
            var okm = new byte[outputLength];
            generator.GenerateBytes(okm, 0, outputLength);
            return okm;
        }

        private static IDigest CreateDigest(HashAlgorithmName name)
        {
            if (name == HashAlgorithmName.SHA256) return new Sha256Digest();
            if (name == HashAlgorithmName.SHA384) return new Sha384Digest();
            if (name == HashAlgorithmName.SHA512) return new Sha512Digest();
            if (name == HashAlgorithmName.SHA1) return new Sha1Digest();
            throw new ArgumentOutOfRangeException(nameof(name));
        }
    }
}
