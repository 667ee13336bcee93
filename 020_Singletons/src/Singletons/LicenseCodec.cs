using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.SharedTypes.Exceptions;
using System;
using System.Collections.Generic;

namespace Singletons
{
    /// <summary>
    /// Reads the system code and the stored licence keys for LicenseManager2. The key format is
    /// not in the code, so both reads refuse: no key ever decodes and no licence is found.
    /// </summary>
    public static class LicenseCodec
    {
        public static ulong ToUInt64(byte[] systemCode)
        {
            throw new LicensingException("The licence code format is not available.");
        }

        public static LicenseFeature Decode(byte[] key, ulong systemCode)
        {
            throw new LicensingException("The licence key format is not available.");
        }
    }

    /// <summary>
    /// One decoded licence key: the feature it grants, the activation it carries and the system
    /// code it was issued for.
    /// </summary>
    public class LicenseFeature
    {
        public LicenseFeature(FeatureType feature, ActivationInfo activation, ulong systemCode)
        {
            Feature = feature;
            Activation = activation;
            SystemCode = systemCode;
        }

        public FeatureType Feature { get; private set; }

        public ActivationInfo Activation { get; private set; }

        public ulong SystemCode { get; private set; }

        /// <summary>The count or value the key grants for its feature (an edition, camera or version key's amount).</summary>
        public int ItemKey { get; set; }

        /// <summary>The counts a licence summary key carries.</summary>
        public LicenseSummaryInfo Summary { get; set; }

        /// <summary>The item an unlock key unlocks.</summary>
        public LicenseUnlockData UnlockData { get; set; }

        public bool IsActivated(ulong systemCode)
        {
            return SystemCode == systemCode;
        }
    }

    /// <summary>
    /// The licensed counts one summary key carries, and the further feature counts listed in it.
    /// </summary>
    public class LicenseSummaryInfo
    {
        private readonly List<LicenseFeatureCount> featureSummaries = new List<LicenseFeatureCount>();

        public int ControllerLimit { get; set; }

        public int ReaderLimit { get; set; }

        public int CameraLimit { get; set; }

        public int Version { get; set; }

        public List<LicenseFeatureCount> GetFeatureSummaries()
        {
            return featureSummaries;
        }
    }

    public class LicenseFeatureCount
    {
        public ushort FeatureType { get; set; }

        public int Count { get; set; }
    }

    public class LicenseUnlockData
    {
        public int ItemId { get; set; }
    }

    /// <summary>
    /// The product-key range and expiry of an activation. The default value covers no key.
    /// </summary>
    public struct ActivationInfo
    {
        public ActivationInfo(ProductKeyRange keyRange, DateTime? expiry)
        {
            KeyRange = keyRange;
            Expiry = expiry;
        }

        public ProductKeyRange KeyRange { get; private set; }

        public DateTime? Expiry { get; private set; }

        public bool IsExpired(DateTime now)
        {
            return Expiry.HasValue && Expiry.Value < now;
        }
    }

    public struct ProductKeyRange
    {
        public ProductKeyRange(ProductKey first, ProductKey last)
        {
            First = first;
            Last = last;
        }

        public ProductKey First { get; private set; }

        public ProductKey Last { get; private set; }

        public bool IsActivated(ProductKey key)
        {
            return key.HasValue && First.HasValue && Last.HasValue && key.Value >= First.Value && key.Value <= Last.Value;
        }

        public bool MatchesExactly(ProductKey key)
        {
            return IsActivated(key) && First.Value == key.Value && Last.Value == key.Value;
        }
    }

    /// <summary>
    /// A product key; the default value is "no key".
    /// </summary>
    public struct ProductKey
    {
        public ProductKey(ulong value)
        {
            Value = value;
            HasValue = true;
        }

        public ulong Value { get; private set; }

        public bool HasValue { get; private set; }
    }

    public static class ProductKeys
    {
        /// <summary>
        /// The stored product key is kept in a format that is not in the code, so no key is
        /// read and the current key is "no key": activation checks against it fail.
        /// </summary>
        public static ProductKey GetCurrent()
        {
            return default(ProductKey);
        }
    }

    public class LicensingSystemException : LicensingException
    {
        public LicensingSystemException(string message) : base(message)
        {
        }
    }
}
