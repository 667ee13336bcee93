/*
 * Models a biometric reader as a credential endpoint whose settings mostly come in pairs: a stored
 * column value and a computed Actual value. The Actual value falls back to the parent biometric
 * system when the stored value is zero, negative, blank or set to inherit. Enrolment counts are
 * resolved maximum first, and a positive minimum is then capped by that maximum.
 * SupportedExternalCredentialTypes, CanCheckScanQuality and CanVerifyCredentials decide which
 * settings IsPropertyVisible shows. ValidateBeforeSave rejects minimum counts above their maximum,
 * then forces quality checks off and verification to optional for any credential type the device
 * cannot check or verify. The associated door is held as an entry in the Associations list.
 */
using System;
using System.Linq;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects.Integrations
{
    [EntityDisplayName("Biometric Reader", "Biometric Readers")]
    [Union]
    [TypeId(IntegratedDeviceType.BiometricReader)]
    public partial class BiometricReaderDevice : ExternalCredentialEndpoint
    {
        protected override IntegratedDeviceType Type { get { return IntegratedDeviceType.BiometricReader; } }
        /// <summary>
        /// The default parent type is the biometric system, which is the type every Actual fallback
        /// below casts Parent to. Under any other parent, or with no parent, those fallbacks yield
        /// false, 0 or null.
        /// </summary>
        public override IntegratedDeviceType DefaultParentType { get { return IntegratedDeviceType.BiometricSystem; } }

        [IRDisplayName("Associated Door"), IRDescription("Select the Door to associate with this Biometric Reader. This will be used to determine which Users are synchronised to this device, based on whether or not they have permission ot the selected Door."), IRCategory("Configuration")]
        public Door AssociatedDoor
        {
            // Reads the door back out of the associations. If several doors are linked, the one
            // with the lowest ID is returned, and null is returned when none is linked.
            get { return Associations.Select(a => a.Entity).OfType<Door>().OrderBy(d => d.ID).FirstOrDefault(); }
            set
            {
                // Drops every door association whose ID differs from the new door's, so no more
                // than one door ID stays linked; assigning null drops all doors. Associations to
                // anything other than a door are left alone.
                Associations.RemoveAll(a => a.Entity is Door && (value == null || a.Entity.ID != value.ID));
                
                // Null clears the door and stops here, after the removal above has already run.
                if (value == null) return;

                // Adds the association only when no Door with this ID is already linked. Setting
                // the same Door twice leaves a single entry.
                if (!Associations.Any(a => a.Entity is Door && a.Entity.ID == value.ID))
                    Associations.Add(new RefCCTVCameraEntity(this, value));
            }
        }

        [Column] public int ReaderType { get; set; }

        [IRDisplayName("Biometric Credential Type")]
        [IRDescription("Optionally select the Biometric Credential Type eg Face or Fingerprint. Only required if you have not Refreshed the Device.")]
        [IRCategory("Biometric Scan Options")]
        [CheckedComboBoxEditor(EnumType = typeof(ExternalCredentialType), AllowSelectAll = true)]
        public string CredentialType
        {
            get
            {
                // When the list field is null, the getter reports every credential type except
                // None, joined with commas, so the checked-combo editor shows all real types
                // ticked.
                if (m_supportedExternalCredentialTypes_List == null)
                {
                    string result = string.Join(",",
                    Enum.GetValues(typeof(ExternalCredentialType))
                        .OfType<ExternalCredentialType>()
                        .Where(q => q != ExternalCredentialType.None));

                    return result;
                }
                else
                {
                    // Otherwise the list field is joined with commas in its own order, which need
                    // not match SupportedExternalCredentialTypes if that was set elsewhere.
                    return string.Join(",", m_supportedExternalCredentialTypes_List);
                }
            }
            set
            {
                // The comma-separated names are OR-ed into one flags value. An empty list stores
                // None.
                var types = Misc.ConvertCommaSeparatedStringToEnumList<ExternalCredentialType>(value);
                SupportedExternalCredentialTypes = types.Aggregate(ExternalCredentialType.None, (c, q) => c | q);
            }
        }

        [IRDisplayName("Quality Check Disabled (Fingerprint)")]
        [IRDescription("Optionally specify if the Biometric credentials cannot obtain a Quality reading from this device.")]
        [IRCategory("Biometric Scan Options")]
        [Column]
        public BoolWithInheritFromParent QualityCheckDisabled_Fingerprint { get; set; }

        public bool ActualQualityCheckDisabledFingerprint
        {
            get
            {
                // Inherit uses the parent's value as a bool, or false (quality check on) when the
                // parent is not a biometric system. True and False are taken as stored.
                if (QualityCheckDisabled_Fingerprint == BoolWithInheritFromParent.InheritFromParent)
                {
                    return (Parent as BiometricSystemDevice)?.QualityCheckDisabled_Fingerprint ?? false;
                }
                else
                    return QualityCheckDisabled_Fingerprint == BoolWithInheritFromParent.True;
            }
        }

        [IRDisplayName("Minimum Scan Quality (Fingerprint)"), IRDescription("Optionally specify a minimum scan quality required for fingerprints enrolled from this device. This should be between 1 and 100, any scan with a lower quality than the specified value will not be accepted.\r\nSet to 0 to inherit the default settings from the parent device."), IRCategory("Biometric Scan Options")]
        [Column] [Range(0, 100)]
        public int MinimumScanQuality_Fingerprint { get; set; } = 0;

		public int ActualMinimumScanQuality_Fingerprint
		{
			get
			{
				// Zero or negative means inherit: the parent's stored value is used, or 0 without
				// a biometric-system parent. A positive value is capped at 100, so 150 would yield
				// 100.
				if (MinimumScanQuality_Fingerprint <= 0)
				{
					return (Parent as BiometricSystemDevice)?.MinimumScanQuality_Fingerprint ?? 0;
				}
				else
					return Math.Min(MinimumScanQuality_Fingerprint, 100);
			}
		}

        [IRDisplayName("Quality Check Disabled (Face)")]
        [IRDescription("Optionally specify if the Biometric credentials cannot obtain a Quality reading from this device.")]
        [IRCategory("Biometric Scan Options")]
        [Column]
        public BoolWithInheritFromParent QualityCheckDisabled_Face { get; set; }

        public bool ActualQualityCheckDisabledFace
        {
            get
            {
                // Same three-way resolution as the fingerprint flag, applied to faces.
                if (QualityCheckDisabled_Face == BoolWithInheritFromParent.InheritFromParent)
                {
                    return (Parent as BiometricSystemDevice)?.QualityCheckDisabled_Face ?? false;
                }
                else
                    return QualityCheckDisabled_Face == BoolWithInheritFromParent.True;
            }
        }

        [IRDisplayName("Minimum Scan Quality (Face)"), IRDescription("Optionally specify a minimum scan quality required for faces enrolled from this device. This should be between 1 and 100, any scan with a lower quality than the specified value will not be accepted.\r\nSet to 0 to inherit the default settings from the parent device."), IRCategory("Biometric Scan Options")]
        [Column] [Range(0, 100)]
        public int MinimumScanQuality_Face { get; set; } = 0;

		public int ActualMinimumScanQuality_Face
		{
			get
			{
				// Same as the fingerprint quality rule: 0 inherits from the parent, and 120 would
				// yield 100.
				if (MinimumScanQuality_Face <= 0)
				{
					return (Parent as BiometricSystemDevice)?.MinimumScanQuality_Face ?? 0;
				}
				else
					return Math.Min(MinimumScanQuality_Face, 100);
			}
		}

        [IRDisplayName("Quality Check Disabled (Hand)")]
        [IRDescription("Optionally specify if the Biometric credentials cannot obtain a Quality reading from this device.")]
        [IRCategory("Biometric Scan Options")]
        [Column]
        public BoolWithInheritFromParent QualityCheckDisabled_Hand { get; set; }

        public bool ActualQualityCheckDisabledHands
        {
            get
            {
                // Same three-way resolution as the fingerprint flag, applied to hands.
                if (QualityCheckDisabled_Hand == BoolWithInheritFromParent.InheritFromParent)
                {
                    return (Parent as BiometricSystemDevice)?.QualityCheckDisabled_Hand ?? false;
                }
                else
                    return QualityCheckDisabled_Hand == BoolWithInheritFromParent.True;
            }
        }

        [IRDisplayName("Minimum Scan Quality (Hand)"), IRDescription("Optionally specify a minimum scan quality required for hands enrolled from this device. This should be between 1 and 100, any scan with a lower quality than the specified value will not be accepted.\r\nSet to 0 to inherit the default settings from the parent device."), IRCategory("Biometric Scan Options")]
        [Column] [Range(0, 100)]
        public int MinimumScanQuality_Hand { get; set; } = 0;

		public int ActualMinimumScanQuality_Hand
		{
			get
			{
				// Same as the fingerprint quality rule, applied to hands.
				if (MinimumScanQuality_Hand <= 0)
				{
					return (Parent as BiometricSystemDevice)?.MinimumScanQuality_Hand ?? 0;
				}
				else
					return Math.Min(MinimumScanQuality_Hand, 100);
			}
		}

        [IRDisplayName("Minimum Enrolled Fingerprints"), IRDescription("Optionally specify the minimum number of fingerprints that must be enrolled for each user. If less than the specified number of fingerprints are configured, an error will be shown, preventing completion of the enrolment until more fingerprints are enrolled.\r\nSet to 0 to inherit the default settings from the parent device."), IRCategory("Biometric Scan Options")]
        [Column]
        public int MinimumEnrolledFingerprints { get; set; } = 0;

        /// <summary>
        /// Resolved by the handler below, which reads ActualMaximumEnrolledFingerprints, so the
        /// maximum is always resolved before the minimum.
        /// </summary>
        public int ActualMinimumEnrolledFingerprints => GetActualMinimumsHAndler();

        private int GetActualMinimumsHAndler()
        {
            // A positive own minimum is capped by the effective maximum, so minimum 5 with maximum
            // 3 yields 3. Because that maximum may itself be inherited, minimum 2 with own maximum
            // 0 and no biometric-system parent yields 0.
            if (MinimumEnrolledFingerprints > 0)

                return MinimumEnrolledFingerprints <= ActualMaximumEnrolledFingerprints
                    ? MinimumEnrolledFingerprints
                    : ActualMaximumEnrolledFingerprints;
            // Zero or negative inherits the parent's stored minimum, which is not capped by any
            // maximum here.
            return (Parent as BiometricSystemDevice)?.MinimumEnrolledFingerprints ?? 0;

        }

        [IRDisplayName("Minimum Enrolled Faces"), IRDescription("Optionally specify the minimum number of faces that must be enrolled for each user. If less than the specified number of faces are configured, an error will be shown, preventing completion of the enrolment until more faces are enrolled.\r\nSet to 0 to inherit the default settings from the parent device."), IRCategory("Biometric Scan Options")]
        [Column]
        public int MinimumEnrolledFaces { get; set; } = 0;

        public int ActualMinimumEnrolledFaces
        {
            get
            {
                // Same capping rule as fingerprints: minimum 4 with own maximum 0 and parent
                // maximum 2 yields 2.
                if (MinimumEnrolledFaces > 0)
                {
                    return MinimumEnrolledFaces <= ActualMaximumEnrolledFaces
                        ? MinimumEnrolledFaces
                        : ActualMaximumEnrolledFaces;
                }
                else
                    return (Parent as BiometricSystemDevice)?.MinimumEnrolledFaces ?? 0;
            }
        }

        [IRDisplayName("Minimum Enrolled Hand"), IRDescription("Optionally specify the minimum number of hands that must be enrolled for each user. If less than the specified number of hands are configured, an error will be shown, preventing completion of the enrolment until more hands are enrolled.\r\nSet to 0 to inherit the default settings from the parent device."), IRCategory("Biometric Scan Options")]
        [Column]
        public int MinimumEnrolledHands { get; set; } = 0;

        public int ActualMinimumEnrolledHands => GetActualMinimumEnrolledHandsHandler();

        private int GetActualMinimumEnrolledHandsHandler()
        {
            // Same capping rule as fingerprints, using the effective maximum for hands.
            if (MinimumEnrolledHands > 0)
            {
                return MinimumEnrolledHands <= ActualMaximumEnrolledHands
                    ? MinimumEnrolledHands
                    : ActualMaximumEnrolledHands;
            }

            // Zero or negative inherits the parent's uncapped minimum, or 0 without a
            // biometric-system parent.
            return (Parent as BiometricSystemDevice)?.MinimumEnrolledHands ?? 0;
        }

        [IRDisplayName("Maximum Enrolled Fingerprints"), IRDescription("Optionally specify the maximum number of fingerprints that can be enrolled for each user."), IRCategory("Biometric Scan Options")]
        [Column]
        public int MaximumEnrolledFingerprints { get; set; } = 0;

        public int ActualMaximumEnrolledFingerprints => GetActualMaximumEnrolledFingersHandler();

        private int GetActualMaximumEnrolledFingersHandler()
        {
            // Zero or negative inherits the parent's maximum, or 0 without a biometric-system
            // parent. A positive value is used as is, with no upper bound.
            if (MaximumEnrolledFingerprints <= 0)
            {

                return (Parent as BiometricSystemDevice)?.MaximumEnrolledFingerprints ?? 0;
            }

            return MaximumEnrolledFingerprints;
        }

        [IRDisplayName("Maximum Enrolled Faces"), IRDescription("Optionally specify the maximum number of faces that can be enrolled for each user."), IRCategory("Biometric Scan Options")]
        [Column]
        public int MaximumEnrolledFaces { get; set; } = 0;

        public int ActualMaximumEnrolledFaces
        {
            get
            {
                // Same fallback rule as the fingerprint maximum, applied to faces.
                if (MaximumEnrolledFaces <= 0)
                {
                    return (Parent as BiometricSystemDevice)?.MaximumEnrolledFaces ?? 0;
                }
                else
                    return MaximumEnrolledFaces;
            }
        }

        [IRDisplayName("Maximum Enrolled Hands"), IRDescription("Optionally specify the maximum number of hands that can be enrolled for each user."), IRCategory("Biometric Scan Options")]
        [Column]
        public int MaximumEnrolledHands { get; set; } = 0;

        public int ActualMaximumEnrolledHands
        {
            get
            {
                // Same fallback rule as the fingerprint maximum, applied to hands.
                if (MaximumEnrolledHands <= 0)
                {

                    return (Parent as BiometricSystemDevice)?.MaximumEnrolledHands ?? 0;
                }
                else
                    return MaximumEnrolledHands;
            }
        }

        [IRDisplayName("Verification Required (Fingerprint)"), IRDescription("Optionally specify if the Biometric credentials should be enrolled double checked from this device."), IRCategory("Biometric Scan Options")]
        [Column] public VerifyBiometricCredentialMode VerificationRequired_Fingerprint { get; set; }

        public bool ActualVerificationRequired_Fingerprint
        {
            get
            {
                // Any mode other than inherit is resolved locally, and only VerificationRequired
                // gives true. Inherit takes the parent's value as a bool, or false without a
                // biometric-system parent.
                if (VerificationRequired_Fingerprint != VerifyBiometricCredentialMode.InheritFromParent)
                    return VerificationRequired_Fingerprint == VerifyBiometricCredentialMode.VerificationRequired;
                return (Parent as BiometricSystemDevice)?.VerificationRequired_Fingerprint ?? false;
            }
        }

        [IRDisplayName("Verification Required (Face)"), IRDescription("Optionally specify if the Biometric credentials should be enrolled double checked from this device."), IRCategory("Biometric Scan Options")]
        [Column] public VerifyBiometricCredentialMode VerificationRequired_Face { get; set; }

        public bool ActualVerificationRequired_Face
        {
            get
            {
                // Same resolution as fingerprint verification, applied to faces.
                if (VerificationRequired_Face != VerifyBiometricCredentialMode.InheritFromParent)
                    return VerificationRequired_Face == VerifyBiometricCredentialMode.VerificationRequired;
                return (Parent as BiometricSystemDevice)?.VerificationRequired_Face ?? false;
            }
        }

        [IRDisplayName("Verification Required (Hand)"), IRDescription("Optionally specify if the Biometric credentials should be enrolled double checked from this device."), IRCategory("Biometric Scan Options")]
        [Column] public VerifyBiometricCredentialMode VerificationRequired_Hand { get; set; }

        public bool ActualVerificationRequired_Hand
        {
            get
            {
                // Same resolution as fingerprint verification, applied to hands.
                if (VerificationRequired_Hand != VerifyBiometricCredentialMode.InheritFromParent)
                    return VerificationRequired_Hand == VerifyBiometricCredentialMode.VerificationRequired;
                return (Parent as BiometricSystemDevice)?.VerificationRequired_Hand ?? false;
            }
        }

        [IRDisplayName("Condition Text"), IRDescription("Optionally specify conditions to be shown to a user prior to enrolling any biometric credentials on this device. Users must accept the specified conditions prior to enrolling a biometric credential.\r\nIf left blank, the Condition Text configured in this Device's parent Biometric System will be used. If no Condition Text is configured in the parent, no condition dialog will be shown."), IRCategory("Biometric Scan Options"), Column(FieldLength = int.MaxValue), DataType(DataType.MultilineText)]
        public string ConditionDialog { get; set; }

        public string ActualConditionDialog
        {
            get
            {
                // Null, empty or whitespace-only text falls back to the parent's text. That may
                // itself be null when there is no biometric-system parent.
                if (string.IsNullOrWhiteSpace(ConditionDialog))
                    return (Parent as BiometricSystemDevice)?.ConditionDialog;
                return ConditionDialog;
            }
        }


        /// <summary>
        /// Flags for the credential types this reader can report a scan quality for; all three
        /// types start set. IsPropertyVisible and ValidateBeforeSave test it per type.
        /// </summary>
        [Column]
        public ExternalCredentialType CanCheckScanQuality { get; set; } = ExternalCredentialType.Fingerprint | ExternalCredentialType.Face | ExternalCredentialType.Hand;

        /// <summary>
        /// Flags for the credential types this reader can double-check at enrolment, used the same
        /// way as CanCheckScanQuality.
        /// </summary>
        [Column]
        public ExternalCredentialType CanVerifyCredentials { get; set; } = ExternalCredentialType.Fingerprint | ExternalCredentialType.Face | ExternalCredentialType.Hand;

        /// <summary>
        /// Maps each property name to a visibility rule built from the supported types and
        /// capability flags. Names not matched here fall through to the base class.
        /// </summary>
        public override bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                // Enrolment counts show whenever the device supports the matching credential type,
                // regardless of capability flags.
                case nameof(MinimumEnrolledFingerprints):
                case nameof(MaximumEnrolledFingerprints):
                    {
                        return SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Fingerprint);
                    }

                // The quality toggle also needs the matching capability flag, so a reader that
                // cannot check fingerprint quality hides it even when fingerprints are supported.
                case nameof(QualityCheckDisabled_Fingerprint):
                    {
                        return SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Fingerprint) && CanCheckScanQuality.HasFlag(ExternalCredentialType.Fingerprint);
                    }

                // The verification toggle likewise needs the matching CanVerifyCredentials flag.
                case nameof(VerificationRequired_Fingerprint):
                    {
                        return SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Fingerprint) && CanVerifyCredentials.HasFlag(ExternalCredentialType.Fingerprint);
                    }

                case nameof(MinimumEnrolledFaces):
                case nameof(MaximumEnrolledFaces):
                    {
                        return SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Face);
                    }

                case nameof(QualityCheckDisabled_Face):
                    {
                        return SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Face) && CanCheckScanQuality.HasFlag(ExternalCredentialType.Face);
                    }

                case nameof(VerificationRequired_Face):
                    {
                        return SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Face) && CanVerifyCredentials.HasFlag(ExternalCredentialType.Face);
                    }

                case nameof(MinimumEnrolledHands):
                case nameof(MaximumEnrolledHands):
                    {
                        return SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Hand);
                    }

                case nameof(QualityCheckDisabled_Hand):
                    {
                        return SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Hand) && CanCheckScanQuality.HasFlag(ExternalCredentialType.Hand);
                    }

                case nameof(VerificationRequired_Hand):
                    {
                        return SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Hand) && CanVerifyCredentials.HasFlag(ExternalCredentialType.Hand);
                    }

                // The minimum scan quality hides once the quality check resolves to disabled,
                // including when it is disabled on the parent through inherit.
                case nameof(MinimumScanQuality_Fingerprint):
                    {
                        return !ActualQualityCheckDisabledFingerprint && SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Fingerprint);
                    }

                case nameof(MinimumScanQuality_Face):
                    {
                        return !ActualQualityCheckDisabledFace && SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Face);
                    }

                case nameof(MinimumScanQuality_Hand):
                    {
                        return !ActualQualityCheckDisabledHands && SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Hand);
                    }

                // These card settings are always shown for this device, whatever the base class
                // would decide.
                case nameof(RandomCardNumbers):
                case nameof(CardStartPoint):
                case nameof(CardEndPoint):
                    {
                        return true;
                    }
            }

            return base.IsPropertyVisible(propertyName);
        }

        /// <summary>
        /// Runs the base checks, then the count checks, then the capability normalisation. A thrown
        /// exception stops the method before any forced values are applied.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();

            // The stored minimum is compared with the effective maximum, so an inherited maximum
            // counts: minimum 3, own maximum 0, parent maximum 2 throws. With no maximum on the
            // device or its parent the effective maximum is 0, so any positive minimum throws.
            if (MinimumEnrolledFingerprints > ActualMaximumEnrolledFingerprints)
            {
                throw new Exception(TS.Translate("Minimum Enrolled Fingerprints higher than Maximum Enrolled Fingerprints."));
            }

            if (MinimumEnrolledFaces > ActualMaximumEnrolledFaces)
            {
                throw new Exception(TS.Translate("Minimum Enrolled Faces higher than Maximum Enrolled Faces."));
            }

            if (MinimumEnrolledHands > ActualMaximumEnrolledHands)
            {
                throw new Exception(TS.Translate("Minimum Enrolled Hands higher than Maximum Enrolled Hands."));
            }

            // A type the reader cannot quality-check gets its check forced off, overriding
            // inherit. This in turn hides the matching minimum scan quality field.
            if (!this.CanCheckScanQuality.HasFlag(ExternalCredentialType.Hand))
            {
                this.QualityCheckDisabled_Hand = BoolWithInheritFromParent.True;
            }

            // A type the reader cannot verify gets verification forced to optional, replacing
            // required or inherit.
            if (!this.CanVerifyCredentials.HasFlag(ExternalCredentialType.Hand))
            {
                this.VerificationRequired_Hand = VerifyBiometricCredentialMode.VerificationOptional;
            }

            if (!this.CanCheckScanQuality.HasFlag(ExternalCredentialType.Face))
            {
                this.QualityCheckDisabled_Face = BoolWithInheritFromParent.True;
            }

            if (!this.CanVerifyCredentials.HasFlag(ExternalCredentialType.Face))
            {
                this.VerificationRequired_Face = VerifyBiometricCredentialMode.VerificationOptional;
            }

            if (!this.CanCheckScanQuality.HasFlag(ExternalCredentialType.Fingerprint))
            {
                this.QualityCheckDisabled_Fingerprint = BoolWithInheritFromParent.True;
            }

            // The same two rules then run for faces and fingerprints, so after saving no
            // unsupported capability keeps a required or inherited setting.
            if (!this.CanVerifyCredentials.HasFlag(ExternalCredentialType.Fingerprint))
            {
                this.VerificationRequired_Fingerprint = VerifyBiometricCredentialMode.VerificationOptional;
            }

        }
    }
}
