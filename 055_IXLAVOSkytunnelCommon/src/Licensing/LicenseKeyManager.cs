using System.Collections.Generic;

namespace IXLAVO.Skytunnel.Common.Licensing
{
    /// <summary>
    /// Licence checks of a product: activation, features, serial numbers, and the seed of the connection encryption key.
    /// Each Ensure* method throws when the check fails.
    /// </summary>
    public abstract class LicenseKeyManager
    {
        public abstract byte[] CreateEncryptionSeedKey(byte[] baseKey);

        public abstract void EnsureActivated();

        public abstract void EnsureFeatureLicensed(FeatureType featureType);

        public abstract void EnsureSerialNumberIsLicensed(string serialNumber);

        internal abstract void SaveCurrentLicenses(List<string> knownSerialNumbers);
    }
}
