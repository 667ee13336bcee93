/*
 * Holds the configuration of a biometric enrolment system, with separate fingerprint, face and
 * hand settings for scan quality, enrolled counts, verification and card templates, each mapped to
 * a column through the ORM attributes. Preconstructor fills in the defaults after the base class
 * has set its own, so the values here win for any property both of them set. IsPropertyVisible
 * decides which settings to show from the device's children. A modality's settings appear only
 * when at least one child BiometricReaderDevice reports support for that credential type. A
 * minimum scan quality also stays hidden while its quality check is disabled.
 */
using PostSharp.Patterns.Model;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;


namespace IXLAVO.Integriti.DbObjects.Integrations
{
    #region Biometric System

    // endpoints of defined type
    [EntityDisplayName("Biometric System", "Biometric Systems")]
    [Union]
    [IXLAVO.ORM.Mapping.TypeId(IntegratedDeviceType.BiometricSystem)]
    public class BiometricSystemDevice : IntegratedSystem
    {
        #region Configuration

        /// <summary>
        /// When true, IsPropertyVisible hides MinimumScanQuality_Fingerprint, since there is no
        /// quality reading to compare against.
        /// </summary>
        [Column]
        [IRCategory("Biometric Scan Options")]
        [IRDisplayName("Quality Check Disabled (Fingerprint)")]
        [IRDescription("Optionally specify if the Biometric credentials cannot obtain a Quality reading from this device.")]
        public bool QualityCheckDisabled_Fingerprint { get; set; }

        /// <summary>
        /// The declared range is 1 to 100, and Preconstructor sets 80. The threshold is shown only
        /// while QualityCheckDisabled_Fingerprint is false and some child reader supports
        /// fingerprints.
        /// </summary>
        [Column]
        [IRCategory("Biometric Scan Options")]
        [IRDisplayName("Minimum Scan Quality (Fingerprint)")]
        [IRDescription("Optionally specify a minimum scan quality required for fingerprints enrolled from this device. This should be between 1 and 100, any scan with a lower quality than the specified value will not be accepted.")]
        [Range(1, 100)]
        public int MinimumScanQuality_Fingerprint { get; set; }

        /// <summary>
        /// The face counterpart of QualityCheckDisabled_Fingerprint; setting it true hides
        /// MinimumScanQuality_Face.
        /// </summary>
        [Column]
        [IRCategory("Biometric Scan Options")]
        [IRDisplayName("Quality Check Disabled (Face)")]
        [IRDescription("Optionally specify if the Biometric credentials cannot obtain a Quality reading from this device.")]
        public bool QualityCheckDisabled_Face { get; set; }

        /// <summary>
        /// Same 1 to 100 range and default of 80 as the fingerprint threshold, with visibility
        /// governed by QualityCheckDisabled_Face and face support.
        /// </summary>
        [Column]
        [IRCategory("Biometric Scan Options")]
        [IRDisplayName("Minimum Scan Quality (Face)")]
        [IRDescription("Optionally specify a minimum scan quality required for faces enrolled from this device. This should be between 1 and 100, any scan with a lower quality than the specified value will not be accepted.")]
        [Range(1, 100)]
        public int MinimumScanQuality_Face { get; set; }

        /// <summary>
        /// The hand counterpart of the quality check flags; setting it true hides
        /// MinimumScanQuality_Hand.
        /// </summary>
        [Column]
        [IRCategory("Biometric Scan Options")]
        [IRDisplayName("Quality Check Disabled (Hand)")]
        [IRDescription("Optionally specify if the Biometric credentials cannot obtain a Quality reading from this device.")]
        public bool QualityCheckDisabled_Hand { get; set; }

        /// <summary>
        /// Same 1 to 100 range and default of 80, with visibility governed by
        /// QualityCheckDisabled_Hand and hand support on a child reader.
        /// </summary>
        [Column]
        [IRCategory("Biometric Scan Options")]
        [IRDisplayName("Minimum Scan Quality (Hand)")]
        [IRDescription("Optionally specify a minimum scan quality required for hands enrolled from this device. This should be between 1 and 100, any scan with a lower quality than the specified value will not be accepted.")]
        [Range(1, 100)]
        public int MinimumScanQuality_Hand { get; set; }


        /// <summary>
        /// Carries no Range attribute, unlike the quality thresholds. Preconstructor sets 1, and
        /// the field is shown only when a child reader supports fingerprints.
        /// </summary>
        [Column]
        [IRCategory("Biometric Scan Options")]
        [IRDisplayName("Minimum Enrolled Fingerprints")]
        [IRDescription("Optionally specify the minimum number of fingerprints that must be enrolled for each user. If less than the specified number of fingerprints are configured, an error will be shown, preventing completion of the enrolment until more fingerprints are enrolled.")]
        public int MinimumEnrolledFingerprints { get; set; }

        /// <summary>
        /// Defaults to 1 and is shown only when a child reader supports faces.
        /// </summary>
        [Column]
        [IRCategory("Biometric Scan Options")]
        [IRDisplayName("Minimum Enrolled Faces")]
        [IRDescription("Optionally specify the minimum number of faces that must be enrolled for each user. If less than the specified number of faces are configured, an error will be shown, preventing completion of the enrolment until more faces are enrolled.")]
        public int MinimumEnrolledFaces { get; set; }

        /// <summary>
        /// Defaults to 1 and is shown only when a child reader supports hands.
        /// </summary>
        [Column]
        [IRCategory("Biometric Scan Options")]
        [IRDisplayName("Minimum Enrolled Hands")]
        [IRDescription("Optionally specify the minimum number of hands that must be enrolled for each user. If less than the specified number of hands are configured, an error will be shown, preventing completion of the enrolment until more hands are enrolled.")]
        public int MinimumEnrolledHands { get; set; }


        /// <summary>
        /// Defaults to 2, so with the default minimum of 1 a user may hold one or two fingerprints.
        /// </summary>
        [Column]
        [IRCategory("Biometric Scan Options")]
        [IRDisplayName("Maximum Enrolled Fingerprints")]
        [IRDescription("Optionally specify the maximum number of fingerprints that can be enrolled for each user.")]
        public int MaximumEnrolledFingerprints { get; set; }

        /// <summary>
        /// Defaults to 1, which with the minimum of 1 allows exactly one face per user by default.
        /// </summary>
        [Column]
        [IRCategory("Biometric Scan Options")]
        [IRDisplayName("Maximum Enrolled Faces")]
        [IRDescription("Optionally specify the maximum number of faces that can be enrolled for each user.")]
        public int MaximumEnrolledFaces { get; set; }

        /// <summary>
        /// Defaults to 2, the same as fingerprints.
        /// </summary>
        [Column]
        [IRCategory("Biometric Scan Options")]
        [IRDisplayName("Maximum Enrolled Hands")]
        [IRDescription("Optionally specify the maximum number of hands that can be enrolled for each user.")]
        public int MaximumEnrolledHands { get; set; }


        /// <summary>
        /// All three verification flags default to false in Preconstructor and share their
        /// modality's visibility rule.
        /// </summary>
        [Column]
        [IRCategory("Biometric Scan Options")]
        [IRDisplayName("Verification Required (Fingerprint)")]
        [IRDescription("Optionally specify if the Biometric credentials should be enrolled double checked from this device.")]
        public bool VerificationRequired_Fingerprint { get; set; }

        [Column]
        [IRCategory("Biometric Scan Options")]
        [IRDisplayName("Verification Required (Face)")]
        [IRDescription("Optionally specify if the Biometric credentials should be enrolled double checked from this device.")]
        public bool VerificationRequired_Face { get; set; }

        [Column]
        [IRCategory("Biometric Scan Options")]
        [IRDisplayName("Verification Required (Hand)")]
        [IRDescription("Optionally specify if the Biometric credentials should be enrolled double checked from this device.")]
        public bool VerificationRequired_Hand { get; set; }
        
        #endregion

        #region Configuration

        /// <summary>
        /// Enrolling biometric or other credential types may require the user to accept certain conditions.
        /// </summary>
        [Column(FieldLength = int.MaxValue)]
        [DataType(DataType.MultilineText)]
        [IRCategory("Biometric Scan Options")]
        [IRDisplayName("Condition Text")]
        [IRDescription("Optionally specify conditions to be shown to a user prior to enrolling any biometric credentials on this device. Users must accept the specified conditions prior to enrolling a biometric credential.\r\nThe condition shown for an individual device can be optionally overriden in that device's settings.")]
        public string ConditionDialog { get; set; }

        /// <summary>
        /// Acts as the fingerprint template. Unlike the hand and face templates, this override
        /// declares no ManyToOne column of its own, and IsPropertyVisible groups it with the
        /// fingerprint settings.
        /// </summary>
        [IRCategory("Configuration")]
        [IRDisplayName("Fingerprint Generation Card Template")]
        [IRDescription("Specify a Fingerprint Card Template to associated with this integrated device.\r\nNew Fingerprint credentials created using this Integrated Device or one of its children will be configured with the selected Card Template.\r\nIf not configured, the first Card ordered by the Priority of their Card Template will be used for the 3rd Party System.")]
        public override CardTemplate GenerationCardTemplate { get; set; }

        /// <summary>
        /// Stored through the HandGenerationCardTemplate_ID column and shown only when some child
        /// reader supports hands.
        /// </summary>
        [ManyToOne(ColumnName = "HandGenerationCardTemplate_ID")]
        [IRCategory("Configuration")]
        [IRDisplayName("Hand Generation Card Template")]
        [IRDescription("Specify a Hand Card Template to associated with this integrated device.\r\nNew Hand credentials created using this Integrated Device or one of its children will be configured with the selected Card Template.\r\nIf not configured, the first Card ordered by the Priority of their Card Template will be used for the 3rd Party System.")]
        public CardTemplate HandCardTemplate { get; set; }

        /// <summary>
        /// The Face Card Template which biometric credentials are created with when uploaded to this Biometric Device.
        /// </summary>
        [ManyToOne(ColumnName = "FaceGenerationCardTemplate_ID")]
        [IRCategory("Configuration")]
        [IRDisplayName("Face Card Generation Template")]
        [IRDescription("Specify a Face Card Template to associated with this integrated device.\r\nNew Face credentials created using this Integrated Device or one of its children will be configured with the selected Card Template.\r\nIf not configured, the first Card ordered by the Priority of their Card Template will be used for the 3rd Party System.")]
        public CardTemplate FaceCardTemplate { get; set; }

        #endregion

        #region Initialisation

        /// <summary>
        /// Runs base.Preconstructor first, so every assignment below overwrites any value the base
        /// set for the same property, including the card range and DeleteUsersWithNoCredentials.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
            
            // set defaults
            this.MinimumScanQuality_Fingerprint = 80;
            this.MinimumScanQuality_Face = 80;
            this.MinimumScanQuality_Hand = 80;

            this.MinimumEnrolledFingerprints = 1;
            this.MinimumEnrolledFaces = 1;
            this.MinimumEnrolledHands = 1;

            // With these defaults a user needs at least one credential of each supported modality,
            // and may hold up to two fingerprints, one face and two hands.
            this.MaximumEnrolledFingerprints = 2;    // max 2 fingerprints per user by default
            this.MaximumEnrolledFaces = 1;
            this.MaximumEnrolledHands = 2;

            this.VerificationRequired_Fingerprint = false;
            this.VerificationRequired_Face = false;
            this.VerificationRequired_Hand = false;

            // Quality checks start enabled, so each 80 threshold is visible as soon as a child
            // reader supports that modality.
            this.QualityCheckDisabled_Fingerprint = false;
            this.QualityCheckDisabled_Face = false;
            this.QualityCheckDisabled_Hand = false;

            // CardStartPoint is always visible, while CardEndPoint is shown only when
            // RandomCardNumbers is true, so the end value of 2000 matters to the user only in that
            // mode.
            this.CardStartPoint = 1000;     // always want to start card numbers from some big number by default
            this.CardEndPoint = 2000;

            // TFS #38360 - by default, the users should only have enrolled biometrics deleted
            this.DeleteUsersWithNoCredentials = true;
        }

        #endregion

        #region Overrides
        
        /// <summary>
        /// Matches the TypeId attribute on the class, which uses the same BiometricSystem value.
        /// </summary>
        protected override IntegratedDeviceType Type => IntegratedDeviceType.BiometricSystem;

        /// <summary>
        /// Children added by default are readers, which are the BiometricReaderDevice children that
        /// IsPropertyVisible inspects.
        /// </summary>
        public override IntegratedDeviceType DefaultChildType => IntegratedDeviceType.BiometricReader;

        /// <summary>
        /// Worked case: one child reader supports only Fingerprint, and
        /// QualityCheckDisabled_Fingerprint is false. Fingerprint settings and
        /// MinimumScanQuality_Fingerprint are visible, and every face and hand setting is hidden.
        /// With no reader children, Any over an empty sequence returns false, so all modality
        /// settings are hidden.
        /// </summary>
        public override bool IsPropertyVisible(string propertyName)
        {
            switch(propertyName)
            {
                // fingerprint generation card
                case nameof(GenerationCardTemplate):
                case nameof(MinimumEnrolledFingerprints):
                case nameof(MaximumEnrolledFingerprints):
                case nameof(QualityCheckDisabled_Fingerprint):
                case nameof(VerificationRequired_Fingerprint):
                    // HasFlag treats the supported types as flags, so a reader that reports
                    // Fingerprint together with Face makes both groups visible. OfType skips
                    // children that are not BiometricReaderDevice.
                    return Children.OfType<BiometricReaderDevice>().Any(c => c.SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Fingerprint));
                
                // face generation card
                case nameof(FaceCardTemplate):
                case nameof(MaximumEnrolledFaces):
                case nameof(MinimumEnrolledFaces):
                case nameof(QualityCheckDisabled_Face):
                case nameof(VerificationRequired_Face):
                    return Children.OfType<BiometricReaderDevice>().Any(c => c.SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Face));
                
                // hand generation card
                case nameof(HandCardTemplate):
                case nameof(MaximumEnrolledHands):
                case nameof(MinimumEnrolledHands):
                case nameof(QualityCheckDisabled_Hand):
                case nameof(VerificationRequired_Hand):
                    return Children.OfType<BiometricReaderDevice>().Any(c => c.SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Hand));

                // These two are always visible and ignore any rule the base class applies to them.
                case nameof(RandomCardNumbers):
                case nameof(CardStartPoint):
                    return true;
                // The end point matters only for random numbering, so it follows RandomCardNumbers
                // directly.
                case nameof(CardEndPoint):
                    return RandomCardNumbers;
                    
                // The && short-circuits, so the children are not scanned at all while the hand
                // quality check is disabled.
                case nameof(MinimumScanQuality_Hand):
                    return !QualityCheckDisabled_Hand && Children.OfType<BiometricReaderDevice>().Any(c => c.SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Hand));
                case nameof(MinimumScanQuality_Face):
                    return !QualityCheckDisabled_Face && Children.OfType<BiometricReaderDevice>().Any(c => c.SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Face));
                case nameof(MinimumScanQuality_Fingerprint):
                    return !QualityCheckDisabled_Fingerprint && Children.OfType<BiometricReaderDevice>().Any(c => c.SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Fingerprint));
                // Covers ConditionDialog and all inherited properties, which keep the base class
                // rules.
                default:
                    return base.IsPropertyVisible(propertyName);
            }
        }

        /// <summary>
        /// Only delegates to the base validation and adds no checks of its own for the biometric
        /// settings.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();
        }


        #endregion
    }

    
    #endregion
}
