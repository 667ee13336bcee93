/*
 * Builds, once in the static constructor, a lookup from a feature type to its replacement record.
 * Each record names the feature and the feature that takes its place, or FeatureType.None where no
 * replacement is given. Several features can share one replacement, as the three PreSimplifi
 * client features do with ClientSeat.
 */
using System.Collections.Generic;
using IXLAVO.Integriti.Common.Licensing;

namespace App.Mqtt
{
    /// <summary>
    /// Features and the feature that replaces them
    /// </summary>
    public class FeatureReplacement
    {
        /// <summary>
        /// Keyed by the locked feature type and filled by CreateFeatureLock when the type
        /// initializes, so it is populated before any use of the class.
        /// </summary>
        public static Dictionary<FeatureType, FeatureReplacement> Replacements = new Dictionary<FeatureType, FeatureReplacement>();

        static FeatureReplacement()
        {
            CreateFeatureLock(FeatureType.IACCountedAsControllers);
            CreateFeatureLock(FeatureType.AllowRemote);
            CreateFeatureLock(FeatureType.IACConnectionsAllowedForFree);
            CreateFeatureLock(FeatureType.VingCardSlaveIntegration);
            CreateFeatureLock(FeatureType.LicencePlateRecognitionIntegration);

            CreateFeatureLock(FeatureType.PreSimplifi_WebInterface_X1, FeatureType.ClientSeat);
            CreateFeatureLock(FeatureType.PreSimplifi_FixedClient_X1, FeatureType.ClientSeat);
            CreateFeatureLock(FeatureType.PreSimplifi_FloatingClient_X1, FeatureType.ClientSeat);

            CreateFeatureLock(FeatureType.CellGuardIntegration, FeatureType.IntercomIntegration);
            CreateFeatureLock(FeatureType.VeldadexLiftIntegration, FeatureType.LiftHLI);
            CreateFeatureLock(FeatureType.HIDMobileCredentialsCounted, FeatureType.MobileCredentialIntegration);
            CreateFeatureLock(FeatureType.StanleyRTLSIntegration, FeatureType.RTLSIntegration);
            CreateFeatureLock(FeatureType.IxdalinSecurityEscortIntegration, FeatureType.RTLSIntegration);
            CreateFeatureLock(FeatureType.BiometricReaderIntegration, FeatureType.BiometricManagementIntegration);
            CreateFeatureLock(FeatureType.ThirdPartyIFaceAlertManagement);
            CreateFeatureLock(FeatureType.ThirdPartyIFaceReviewIO);
            CreateFeatureLock(FeatureType.ThirdPartyIFaceBasicStatusAndControl);
        }

        private static void CreateFeatureLock(FeatureType type, FeatureType ReplacedBy = FeatureType.None) 
        {
            // Dictionary.Add throws on a repeated key, so registering one feature twice makes the
            // static constructor fail and the type unusable.
            Replacements.Add(type, new FeatureReplacement() { FeatureType = type, ReplacedBy = ReplacedBy });
        }

        public FeatureType FeatureType { get; set; }
        public FeatureType ReplacedBy { get; set; }
    }
}
