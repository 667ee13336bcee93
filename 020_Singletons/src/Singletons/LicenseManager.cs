/*
 * Builds a license state from a hardware key and a set of stored license keys. It decodes each
 * software key against the hardware key, skips expired or disabled ones, and passes each decoded
 * feature to ProcessLicenseKeyUpgradeTiers. That method updates per-feature counts, camera
 * counters, the licensed version and the product tier. After all keys are read, the constructor
 * adds the tier's default controller limit, then FinalizeProductType adds edition defaults, and
 * only then writes the camera limit and derives the support flags. Counts from several sources add
 * up, and sums are capped at MaxFeatureLimit; readers go through GetFeatureValue, which returns 0
 * for absent features.
 */
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using ProductKind = ActionCommands.ProductType;

namespace Singletons
{
    public class LicenseManager
    {
        /// <summary>
        /// Hardware key that every license key is decoded against in the constructor.
        /// </summary>
        private ulong _hardwareKey;
        /// <summary>
        /// Set by a FirstCCTVCameras_X32 feature or by a bundle summary with at least 32 cameras;
        /// CameraLimit stays 0 until this is true.
        /// </summary>
        private bool _hasInitial32Cameras;
        /// <summary>
        /// Cameras beyond the first 32; grows by 8 per AdditionalCCTVCamera_X8 unit and by any
        /// bundle cameras above 32.
        /// </summary>
        private int _xtraCameras;
        private ProductKind _productType;
        private bool _supportsSchematicsMaps;
        private bool _supportsALERT;
        private bool _supportsClientServer;
        private int _licensedVersion;

        /// <summary>
        /// Upper bound for summed feature counts; also stored directly as the Users count for most
        /// editions and as the extra cameras for Enterprise.
        /// </summary>
        private const int MaxFeatureLimit = 999000000;

        // For tracking feature counts: key is feature, value is the licensed count for that feature
        internal ConcurrentDictionary<FeatureType, int> FeatureLimits = new ConcurrentDictionary<FeatureType, int>();

        // For tracking features unlocked
        private readonly ConcurrentDictionary<FeatureType, HashSet<int>> _featureUnlockedItems =
            new ConcurrentDictionary<FeatureType, HashSet<int>>();

        /// <summary>
        /// Leaves every count at 0, CameraLimit at 0 and all support flags false.
        /// </summary>
        public LicenseManager()
        {
            ProductType = ProductKind.Unlicensed;
        }

        public LicenseManager(ulong hardwareKey, IEnumerable<LicenseKeyData> licenseKeyDatas, DateTime editionExpirationForKeyFallback)
            : this()
        {
            // The tier from the hardware key replaces the Unlicensed value set by the chained
            // constructor; keys processed below can still raise it.
            ProductType = LicenseManager2.ProductKindFromCode(hardwareKey);
            FeatureLimits = new ConcurrentDictionary<FeatureType, int>();
            _featureUnlockedItems = new ConcurrentDictionary<FeatureType, HashSet<int>>();
            _hardwareKey = hardwareKey;
            HasInitial32Cameras = false;
            XtraCameras = 0;
            
            // Only software-license keys are read; other key types are ignored.
            foreach (var licKeyData in licenseKeyDatas.Where(k => k.KeyType == LicenseKeyType.SoftwareLicense))
            {
                // An exception while decoding or applying one key is caught so the remaining keys
                // are still read; anything that key already applied stays.
                try
                {
                    var lic = LicenseCodec.Decode(licKeyData.KeyData, _hardwareKey);
                    // A key that IsExpired reports as expired for the fallback date, or that is
                    // disabled, contributes nothing.
                    if (lic.Activation.IsExpired(editionExpirationForKeyFallback) || licKeyData.Disabled)
                        continue;
                    // Applies the key's feature with its item key as count. For a trial key, days
                    // are truncated and kept at the largest value, never below 0: an expiry 10.5
                    // days after the fallback date gives 10.
                    ProcessLicenseKeyUpgradeTiers(lic.Feature, lic.ItemKey, lic);
                    // A trial key's expiry sets the days left (LicenseManager2's trial check).
                    if (lic.Feature == FeatureType.TrialLicense && lic.Activation.Expiry.HasValue)
                        DaysRemaining = Math.Max(DaysRemaining, (int)(lic.Activation.Expiry.Value - editionExpirationForKeyFallback).TotalDays);
                }
                catch (Exception e)
                {
                }
            }

            // Runs after all keys, so it uses any tier upgrade they applied, and it adds to
            // controller counts from bundles: a Professional tier plus a bundle with 10
            // controllers gives 10 + 255 = 265.
            SetFeatureItemLimit(FeatureType.Controller_Connection, GetDefaultControllerLimit(ProductType));
            FinalizeProductType(ProductType);
            if (HasInitial32Cameras)
            {
                // Runs after FinalizeProductType because Enterprise changes XtraCameras there;
                // replacing instead of adding makes the stored value equal CameraLimit exactly.
                SetFeatureItemLimitReplace(FeatureType.FirstCCTVCameras_X32, CameraLimit);
            }

            // Set Calculated Values Based on Product Type
            SupportsSchematicsMaps = ProductKindInfo.IsLicensedProduct(ProductType);
            // Derived from the final ProductType, after all upgrades.
            SupportsALERT = ProductKindInfo.IsLicensedProduct(ProductType) || ProductKindInfo.IsTrialProduct(ProductType);
            SupportsClientServer = ProductKindInfo.IsLicensedProduct(ProductType) || ProductKindInfo.IsTrialProduct(ProductType);
        }

        /// <summary>
        /// Returns the live dictionary, so callers see and can change the same sets.
        /// </summary>
        public ConcurrentDictionary<FeatureType, HashSet<int>> FeatureUnlockedItems => _featureUnlockedItems;

        /// <summary>
        /// Snapshot of the present keys; a feature with a stored count of 0 is still listed, and
        /// Controller_Connection is always present after the full constructor.
        /// </summary>
        public IEnumerable<FeatureType> EnabledFeatures => FeatureLimits.Keys.ToList();

        /// <summary>
        /// An absent feature reads as 0, so callers cannot tell it from a zero count.
        /// </summary>
        public int GetFeatureValue(FeatureType featureType)
        {
            if (!FeatureLimits.TryGetValue(featureType, out var result))
                return 0;

            return result;
        }

        public int MaxUsers => GetFeatureValue(FeatureType.Users);

        /// <summary>Whole days left on the trial key; 0 without one.</summary>
        public int DaysRemaining { get; private set; }

        private bool HasInitial32Cameras
        {
            get => _hasInitial32Cameras;
            set => _hasInitial32Cameras = value;
        }

        private int XtraCameras
        {
            get => _xtraCameras;
            set => _xtraCameras = value;
        }

        /// <summary>
        /// With the 32-camera flag and 16 extras this gives 48; without the flag it is 0 even if
        /// extras were licensed.
        /// </summary>
        public int CameraLimit
        {
            get
            {
                if (HasInitial32Cameras)
                    return 32 + XtraCameras;
                return 0;
            }
        }
        
        public int Feature73Count => GetFeatureValue(FeatureType.ManagedBiometricReader);

        public int Feature77Count => GetFeatureValue(FeatureType.IotSensorCounted);

        public int ControllerLimit => GetFeatureValue(FeatureType.Controller_Connection);

        /// <summary>How many other servers the message bus connects to (the multi-server feature's count).</summary>
        public int ServerConnectionLimit => GetFeatureValue(FeatureType.MultiServer);

        public int Feature44Count => GetFeatureValue(FeatureType.ThirdPartyDoor);

        public int ReaderCount => GetFeatureValue(FeatureType.ClientSeat);

        public int Feature74Count => GetFeatureValue(FeatureType.WebClientSeat);

        /// <summary>
        /// A nonzero count is reported one higher: 2 gives 3, 0 stays 0.
        /// </summary>
        public int Feature45Count
        {
            get
            {
                var count = GetFeatureValue(FeatureType.HighAvailabilityMultiActivation);
                return count == 0 ? 0 : count + 1;
            }
        }

        public int Feature48Count => GetFeatureValue(FeatureType.MobileReaderInface);

        public ProductKind ProductType
        {
            get => _productType;
            private set => _productType = value;
        }

        public bool SupportsSchematicsMaps
        {
            get => _supportsSchematicsMaps;
            private set => _supportsSchematicsMaps = value;
        }

        public bool SupportsALERT
        {
            get => _supportsALERT;
            private set => _supportsALERT = value;
        }

        public bool SupportsClientServer
        {
            get => _supportsClientServer;
            private set => _supportsClientServer = value;
        }

        public int Feature56Count => GetFeatureValue(FeatureType.PartitionedSystems);

        /// <summary>
        /// Holds the highest version seen across keys and bundle summaries.
        /// </summary>
        public int LicensedVersion
        {
            get => _licensedVersion;
            set => _licensedVersion = value;
        }
        
        /// <summary>
        /// Adds to an existing count; the sum is done in long so it cannot overflow int, then
        /// capped: 998999990 + 20 gives 999000000. A first value is stored as given, and only sums
        /// are capped.
        /// </summary>
        private void SetFeatureItemLimit(FeatureType featureType, int itemKey)
        {
            var newValue = FeatureLimits.AddOrUpdate(featureType, itemKey, (_, oldValue) => {
                var val = (int)Math.Min(MaxFeatureLimit, (long)oldValue + itemKey);
                return val;
            });
        }
        
        /// <summary>
        /// Overwrites any existing count instead of adding.
        /// </summary>
        private void SetFeatureItemLimitReplace(FeatureType featureType, int itemKey)
        {
            var newValue = FeatureLimits.AddOrUpdate(featureType, itemKey,
                (_, oldValue) => {
                    return itemKey;
                });
        }

        /// <summary>
        /// Collects the editions this tier includes: its own, plus Professional and Standard for
        /// Enterprise, and Standard for Professional. Those editions choose the attribute-declared
        /// defaults below.
        /// </summary>
        private void FinalizeProductType(ProductKind tier)
        {
            var edition = ProductEditions.GetEdition(tier);
            var editions = new List<ProductEdition>();
            editions.Add(edition);

            // Client seats from an edition are added to seats from keys, so Professional with a
            // 2-seat key gives 5. Editions not listed here add no users or seats.
            switch (edition)
            {
                case ProductEdition.Lite:
                    SetFeatureItemLimit(FeatureType.Users, 1);
                    break;
                case ProductEdition.Compact:
                    ProcessLicenseKeyUpgradeTiers(FeatureType.ClientSeat, 1, default(LicenseFeature));
                    SetFeatureItemLimit(FeatureType.Users, MaxFeatureLimit);
                    break;
                case ProductEdition.Enterprise:
                    XtraCameras = MaxFeatureLimit;
                    ProcessLicenseKeyUpgradeTiers(FeatureType.ClientSeat, 28, default(LicenseFeature));
                    SetFeatureItemLimit(FeatureType.Users, MaxFeatureLimit);
                    editions.Add(ProductEdition.Professional);
                    editions.Add(ProductEdition.Standard);
                    break;
                case ProductEdition.Professional:
                    ProcessLicenseKeyUpgradeTiers(FeatureType.ClientSeat, 3, default(LicenseFeature));
                    SetFeatureItemLimit(FeatureType.Users, MaxFeatureLimit);
                    editions.Add(ProductEdition.Standard);
                    break;
                case ProductEdition.Standard:
                    SetFeatureItemLimit(FeatureType.Users, MaxFeatureLimit);
                    break;
            }

            // Features carrying a default count for one of the included editions
            var props = typeof(FeatureType)
                .GetFields()
                .Where(c => c.CustomAttributes.Any())
                .Select(c => (feature: (FeatureType)Enum.Parse(typeof(FeatureType), c.Name), formula: AttributeHelper.GetFirstCustomAttribute<FeatureCountFormula>(c, false)))
                .Where(c => c.formula != null && editions.Contains(c.formula.Edition));
            // Each FeatureType field with a FeatureCountFormula for an included edition is mapped
            // back to its enum value by name. Only the first formula on a field is read, and its
            // count is added through the normal key path.
            foreach (var fCFormula in props)
            {
                ProcessLicenseKeyUpgradeTiers(fCFormula.feature, fCFormula.formula.Count, default(LicenseFeature));
            }
        }

        /// <summary>
        /// Applies one feature. itemKey is a count for most features and a version number for
        /// VersionLicense. Edition features only change ProductType, and FirstCCTVCameras_X32 only
        /// sets the flag, so neither stores a count here.
        /// </summary>
        private void ProcessLicenseKeyUpgradeTiers(FeatureType featureType, int itemKey, LicenseFeature keyData)
        {
            switch (featureType)
            {
                case FeatureType.FirstCCTVCameras_X32:
                {
                    HasInitial32Cameras = true;
                    break;
                }
                case FeatureType.AdditionalCCTVCamera_X8:
                {
                    // Each unit adds 8 cameras: itemKey 3 adds 24.
                    XtraCameras = XtraCameras + itemKey * 8;
                    break;
                }
                case FeatureType.StandardEdition:
                {
                    ProductType = ProductEditions.WithEdition(ProductEdition.Standard, ProductType);
                    break;
                }
                case FeatureType.VersionLicense:
                {
                    // A lower version from a later key does not lower the value; the feature entry
                    // always holds the current maximum.
                    LicensedVersion = Math.Max(LicensedVersion, itemKey);
                    SetFeatureItemLimitReplace(featureType, LicensedVersion);
                    break;
                }
                case FeatureType.ExpressToProUpgrade:
                {
                    ProductType = ProductEditions.WithEdition(ProductEdition.Professional, ProductType);
                    break;
                }
                case FeatureType.EnterpriseEdition:
                {
                    ProductType = ProductEditions.WithEdition(ProductEdition.Enterprise, ProductType);
                    break;
                }
                case FeatureType.BundleLicenseKey:
                {
                    // Expands the summary held in the decoded key into individual limits.
                    ApplyLicenseSummary(keyData.Summary);
                    break;
                }
                case FeatureType.UnlockIntegrationLicense:
                {
                    // Items are stored under FeatureType.UnlockIntegrationLicense itself. IsFeatureUnlocked must
                    // be asked with that type to find them.
                    FeatureUnlockedItems.GetOrAdd(featureType, new HashSet<int>()).Add(keyData.UnlockData.ItemId);
                    break;
                }
                // These go through the same additive path as the default case.
                case FeatureType.IRMobileAccessCredentialsCounted:
                case FeatureType.IotSensorCounted:
                {
                    SetFeatureItemLimit(featureType, itemKey);
                    break;
                }
                default:
                {
                    SetFeatureItemLimit(featureType, itemKey);
                    break;
                }
            }
        }

        /// <summary>
        /// Controller and reader limits are added. Cameras count only from 32 up: 40 sets the flag
        /// and adds 8 extras, while 20 adds nothing. It raises LicensedVersion without writing the
        /// VersionLicense entry, then sends each nested feature summary back through
        /// ProcessLicenseKeyUpgradeTiers.
        /// </summary>
        private void ApplyLicenseSummary(LicenseSummaryInfo summary)
        {
            SetFeatureItemLimit(FeatureType.Controller_Connection, summary.ControllerLimit);
            SetFeatureItemLimit(FeatureType.ClientSeat, summary.ReaderLimit);
            if (summary.CameraLimit >= 32)
            {
                HasInitial32Cameras = true;
                XtraCameras = XtraCameras + (summary.CameraLimit - 32);
            }
            LicensedVersion = Math.Max(LicensedVersion, summary.Version);

            foreach (var featureSummary in summary.GetFeatureSummaries())
            {
                ProcessLicenseKeyUpgradeTiers((FeatureType)featureSummary.FeatureType, featureSummary.Count, default(LicenseFeature));
            }
        }

        /// <summary>
        /// Tier default controller count: 16 for the listed standard-level tiers, 255 for the
        /// Professional tiers, 5000 for the Enterprise tiers, and 0 for Demo and any other tier,
        /// including Unlicensed.
        /// </summary>
        private int GetDefaultControllerLimit(ProductKind tier)
        {
            switch (tier)
            {
                case ProductKind.Standard:
                    return 16;
                case ProductKind.Lite:
                    return 16;
                case ProductKind.LitePlus:
                    return 16;
                case ProductKind.Business:
                    return 16;
                case ProductKind.Education:
                    return 16;
                case ProductKind.Residential:
                    return 16;
                case ProductKind.StandardPlus:
                    return 16;
                case ProductKind.Small:
                    return 16;
                case ProductKind.Professional:
                    return 255;
                case ProductKind.ProfessionalPlus:
                    return 255;
                case ProductKind.Enterprise:
                    return 5000;
                case ProductKind.EnterprisePlus:
                    return 5000;
                case ProductKind.Demo:
                    return 0;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// True for any stored entry, including one whose count is 0.
        /// </summary>
        internal bool HasFeature(FeatureType featureType)
        {
            return FeatureLimits.ContainsKey(featureType);
        }
        
        /// <summary>
        /// False when no set exists for the type, so the lookup must use the exact type the items
        /// were stored under.
        /// </summary>
        internal bool IsFeatureUnlocked(FeatureType featureType, int itemKey)
        {
            if (!FeatureUnlockedItems.TryGetValue(featureType, out var items))
                return false;

            return items.Contains(itemKey);
        }
    }
}
