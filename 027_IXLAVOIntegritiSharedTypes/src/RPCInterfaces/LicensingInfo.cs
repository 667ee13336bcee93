/*
 * Plain data types for licensing: single license keys, feature quantity summaries, client seat
 * records, software and controller license details that hold lists of keys, and a usage map.
 * LicenseKeyInfo equality and hashing depend only on the key string, so list lookups match on the
 * key regardless of row ID, expiry or description.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Sockets;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public class LicenseKeyInfo
    {
        public LicenseKeyInfo() { }

        /// <summary>
        /// The stored key's row ID, as RemoveLicenseKey takes it.
        /// </summary>
        public int Id { get; set; }

        public string LicenseKey { get; set; }
        public string Description { get; set; }

        public DateTime ExpiryDate { get; set; }

        /// <summary>
        /// MaxValue and MinValue stand for no expiry and a bad date and give translated words. Any
        /// other date is written day/month/year with no leading zeros and a 12-hour time. The / and
        /// : in the format are the current culture's separators.
        /// </summary>
        public string ExpiryText
        {
            get {
                if (this.ExpiryDate.Equals(DateTime.MaxValue))
                    return TS.Translate("Never");
                if (this.ExpiryDate.Equals(DateTime.MinValue))
                    return TS.Translate("Invalid");

                return this.ExpiryDate.ToString("d/M/yyyy h:mm:ssttt"); 
            }
        }
        public bool Disabled { get; set; }
        public UInt16 FeatureType { get; set; }

        /// <summary>
        /// A key that must not be recycled is destroyed rather than deleted when removed.
        /// </summary>
        public bool DoNotRecycle { get; set; }

        /// <summary>
        /// Only LicenseKey is compared, using ordinal string.Equals, so two infos with different Id
        /// or ExpiryDate but the same key are equal. Two null keys are also equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            LicenseKeyInfo obj2 = obj as LicenseKeyInfo;
            if (obj2 == null)
                return false;

            return string.Equals(this.LicenseKey, obj2.LicenseKey);
        }

        public override int GetHashCode()
        {
            // A null key hashes like the empty string, which keeps equal objects (null with null)
            // at the same hash.
            return (this.LicenseKey ?? "").GetHashCode();
        }

    }

    public class FeatureDimensionSummary
    {
        /// <summary>
        /// The array is stored as passed, not copied. GroupedFeatures and FeatureSummary stay false
        /// and null until a caller sets them.
        /// </summary>
        public FeatureDimensionSummary(string featureName, UInt16[] featureTypes, int quantity)
        {
            this.FeatureName = featureName;
            this.FeatureTypes = featureTypes;
            this.Quantity = quantity;
        }
        public string FeatureName { get; set; }
        public UInt16[] FeatureTypes { get; set; }
        public int Quantity { get; set; }
        public bool GroupedFeatures { get; set; }

        public string FeatureSummary { get; set; }
    }
    public class FeatureTypeSummary
    {
        public FeatureTypeSummary(UInt16 featureType, int quantity)
        {
            this.FeatureType = featureType;
            this.Quantity = quantity;
        }
        public UInt16 FeatureType { get; set; }
        public int Quantity { get; set; }
    }
    public class ClientSeatInfo
    {
        public ClientSeatInfo(SeatTypes seatType, string hostname, string key)
        {
            this.SeatType = seatType;
            this.HostName = hostname;
            this.KeyData = key;
        }
        /// <summary>
        /// The explicit values 0 to 3 fix each seat type's number, so reordering the members does
        /// not change it.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum SeatTypes
        {
            [Util.Translation.IRDescription("Fixed")]
            Fixed = 0,

            [Util.Translation.IRDescription("Floating")]
            Floating = 1,

            [Util.Translation.IRDescription("Server")]
            Server = 2,

            [Util.Translation.IRDescription("Web")]
            Web = 3,
        }



        public SeatTypes SeatType { get; set; }
        public string HostName { get; set; }
        public string KeyData { get; set; }
    }

    public class SoftwareLicenseInfo
    {
        /// <summary>
        /// The explicit numbers keep each state's value fixed, so reordering the members does not
        /// change it.
        /// </summary>
        public enum ActivationState
        {
            RequiresRegistration = 0,
            RequiresActivation = 1,
            ActivationBlocked = 2
        }
        public SoftwareLicenseInfo() { }

        public Byte ProductTypeData { get; set; }

        public ActivationState State { get; set; }
        public string ProductKey { get; set; }

        public string ActivationRequestCode { get; set; }

        public int LicensedVersion { get; set; }

        /// <summary>
        /// LicenseKeys and FeatureDimensions have no initializer and stay null until set, whereas
        /// LicensedFeatures and Warnings start as empty collections.
        /// </summary>
        public List<LicenseKeyInfo> LicenseKeys { get; set; }

        public List<FeatureDimensionSummary> FeatureDimensions { get; set; }
        public HashSet<int> LicensedFeatures { get; set; } = new HashSet<int>();

        public List<string> Warnings { get; set; } = new List<string>();

    }
    public class ControllerLicenseInfo
    {
        public ControllerLicenseInfo() { }

        public string ControllerSerialNumber { get; set; }
        public string SmartCardSerialNumber { get; set; }

        /// <summary>
        /// Like the software info's key list, this starts null, so readers must check it before
        /// iterating.
        /// </summary>
        public List<LicenseKeyInfo> LicenseKeys { get; set; }


    }
    public class LicenseUsageSummary
    {
        public LicenseUsageSummary() { }
        /// <summary>
        /// This starts as an empty dictionary, so callers can add entries without a null check.
        /// </summary>
        public Dictionary<int, int> LicenseUsage { get; set; } = new Dictionary<int, int>();
    }
}
