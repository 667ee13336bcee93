using System.Collections.Generic;

namespace IXLAVO.Skytunnel.Common.Licensing
{
    /// <summary>
    /// Used for products that don't require license management
    /// </summary>
    public sealed class DummyLicenseKeyManager : LicenseKeyManager
    {
        public DummyLicenseKeyManager()
        { }

        /// <summary>
        /// Xors the supplied base key with a zero pad, returning a copy of the base key
        /// </summary>
        /// <param name="baseKey"></param>
        /// <returns></returns>
        public override byte[] CreateEncryptionSeedKey(byte[] baseKey)
        {
            // Four zero bytes, so every XOR leaves the key unchanged and the output is a copy.
            byte[] extra = new byte[4];
            byte[] finalKey = new byte[baseKey.Length];
            for( int i = 0; i < finalKey.Length; ++i)
            {
                finalKey[i] =(byte)(baseKey[i] ^ extra[i % extra.Length]);
            }
            return finalKey;
        }

        /// <summary>
        /// These checks never throw, so every feature and serial number passes.
        /// </summary>
        public override void EnsureActivated()
        { }

        public override void EnsureFeatureLicensed(FeatureType featureType)
        { }

        public override void EnsureSerialNumberIsLicensed(string serialNumber)
        { }

        internal override void SaveCurrentLicenses(List<string> knownSerialNumbers)
        { }
    }
}
