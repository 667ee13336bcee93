/*
 * Models an abstract database-mapped device that sits under an integrated system. The device
 * stores its own settings, and for export delay, door unlock time and card templates it falls back
 * to its Parent when it doesn't override them. Licensing validity comes from the static set of
 * licensable types together with the Disabled and IsUnlicensed flags. IsPropertyVisible hides or
 * shows properties based on the values of other properties, so turning on an override or streaming
 * flag changes which settings appear. Bounds and fields of view are kept as serialized XML strings
 * in columns and are rebuilt from those strings on every read.
 */
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Represents a Connected Integrated Device.
    /// </summary>
    [Union]
    [EntityDisplayName("Integrated Device", "Integrated Devices")]
    public abstract partial class IntegratedDeviceEndpoint : ThirdPartyIntegrationConfigurationBase, IProvideDisplayHint, IFieldOfViewProvider, ILocationBoundsProvider, IProvideLocationProvider
    {
        /// <summary>
        /// Device types whose validity depends on licensing. DeviceValid and the visibility of
        /// Disabled both check this set, so adding a type here makes its Disabled and IsUnlicensed
        /// flags take effect.
        /// </summary>
        public static HashSet<IntegratedDeviceType> LicensableDeviceTypes = new HashSet<IntegratedDeviceType>
        {
            IntegratedDeviceType.Camera,
            IntegratedDeviceType.BiometricReader,
            IntegratedDeviceType.IntegratedSensorDevice
        };

        /// <summary>
        /// A null value means "inherit": the AssociatedCardTemplate getter then falls back to the
        /// Parent's template.
        /// </summary>
        private CardTemplate _AssociatedCardTemplate;
        /// <summary>
        /// A null value means the GenerationCardTemplate getter computes a default through
        /// GetDefaultGenerationCardTemplate instead.
        /// </summary>
        private CardTemplate _GenerationCardTemplate;

        public abstract IntegratedDeviceType DefaultParentType { get; }

        /// <summary>
        /// Declared with new, so code that reaches this object through the base type sees the base
        /// Parent member rather than this IntegratedSystem mapped to ParentCCTV_ID.
        /// </summary>
        [IRDescription("The parent Integrated System for this device. This typically represents the server this device is configured on, otherwise can be used to organise devices.")]
        [IRCategory("Device Details")]
        [IRDisplayName("Parent System")]
        [ManyToOne(ColumnName = "ParentCCTV_ID")]
        public new IntegratedSystem Parent { get; set; }

        [Visibility(VisLevel.Hidden)]
        [IRCategory("Device Details")]
        [IRDisplayName("Is Standalone Device")]
        [Column]
        public bool IsStandaloneDevice { get; set; }

        [IRCategory("Device Details")]
        [IRDescription("If this device is disabled, it can't be used in the system but doesn't apply to licensing.")]
        [IRDisplayName("Disabled")]
        [Column]
        public bool Disabled { get; set; }

        [Column]
        public bool IsUnlicensed { get; set; }
        [Column]
        public bool AppliesToCountedLicense { get; set; }

        public override bool DeviceValid
        {
            get
            {
                // Types outside the licensable set are always valid, whatever their flags. For
                // example, a Scanner with Disabled set to true still returns true here.
                if (!LicensableDeviceTypes.Contains(DeviceType)) return true;
                // A licensable device counts as valid only when it is both licensed and enabled.
                return !IsUnlicensed && !Disabled;
            }
        }

        protected IntegratedDeviceEndpoint() { }

        /// <summary>
        /// Hides the base member with new so that it gets its own column on this entity.
        /// </summary>
        [Column]
        [IRCategory("Events/Alarms")]
        [IRDisplayName("Generate Review Transitions Mode")]
        [IRDescription("Select whether to configure Generate Review Transitions for this specific Device, or to inherit the configuration from this Device's Parent.")]
        public new ConfigurationMode GenerateReviewTransitionsMode { get; set; }

        [Column]
        [IRDisplayName("Auto Input Triggers Mode")]
        [IRCategory("Events/Alarms")]
        [IRDescription("Select whether to configure Auto Input Triggers for this specific Device, or to inherit the configuration from this Device's Parent.")]
        public new ConfigurationMode AutoInputTriggerMode { get; set; }

        [IRCategory("Video Streaming")]
        [IRDisplayName("Video Streaming Supported")]
        [Column]
        [IRDescription("Select whether or not video streaming is supported on this device. If set to false, no video streaming options will be available for this device.")]
        public bool VideoStreamingSupported { get; set; }

        [IRCategory("Export")]
        [Column]
        [IRDescription("Set whether this device's Footage Export Delay Time should override the Recorder's settings.")]
        [IRDisplayName("Override Recorder Footage Export Delay Time")]
        public bool OverrideExportDelayTime { get; set; }

        [IRDescription("Select how long to delay triggering exports after the specified export 'End Time' on this device, up to 180 seconds. This is to ensure that the recorder is given enough time to prepare the footage for export.")]
        public override TimeSpan ExportDelayTime
        {
            // If the override flag is set, the stored ticks are used. Otherwise the Parent's value
            // is used, or 5 seconds when there is no Parent. The setter writes the ticks
            // regardless of the flag, so a value set while the override is off only becomes
            // visible after the override is turned on.
            get => OverrideExportDelayTime ? TimeSpan.FromTicks(ExportDelayTimeTicks) : Parent?.ExportDelayTime ?? TimeSpan.FromSeconds(5);
            set => ExportDelayTimeTicks = value.Ticks;
        }

        protected override void Preconstructor()
        {
            base.Preconstructor();
            // Runs after the base setup so that the stored ticks start at 5 seconds. Turning the
            // override on therefore begins from the same value as the no-parent fallback rather
            // than from zero.
            ExportDelayTime = TimeSpan.FromSeconds(5);
        }

        [IRDescription("Specify a Card Template to associated with this integrated device.\r\n" +
                     "When synchronising Card/s to a 3rd Party system, only cards with the selected Card Template will be synchronised.\r\n" +
                     "If not configured, the Card Template configured in this Device's Parent System will be used.")]
        public override CardTemplate AssociatedCardTemplate
        {
            // Returns null only when neither this device nor its Parent has a template.
            get => _AssociatedCardTemplate ?? Parent?.AssociatedCardTemplate;
            set => _AssociatedCardTemplate = value;
        }

        [IRDescription("Specify a Generation Card Template to associated with this integrated device.\r\n" +
                     "New credentials created using this Integrated Device will be configured with the selected Card Template.\r\n" +
                     "When synchronising Credential/s to a 3rd Party system, only credentials with the selected Card Template will be synchronised.\r\n" +
                     "If not configured, the Card Template configured in this Device's Parent System will be used.")]
        public override CardTemplate GenerationCardTemplate
        {
            get
            {
                // An explicitly set template always wins. Only a null backing field triggers the
                // computed default.
                return _GenerationCardTemplate ?? GetDefaultGenerationCardTemplate();
            }
            set => _GenerationCardTemplate = value;
        }

        private CardTemplate GetDefaultGenerationCardTemplate()
        {
            // A biometric reader under a biometric system picks the system's template that matches
            // its credential types. Every other device, including a reader whose Parent is some
            // other kind of system, falls through to the Parent's template.
            if (this is BiometricReaderDevice biometricReader && biometricReader.Parent is BiometricSystemDevice biometricSystem)
            {
                // Fingerprint support, or any combination of two or more credential flags, selects
                // the general generation template. For example, Face plus Hand has two bits set,
                // so it gets GenerationCardTemplate and not FaceCardTemplate.
                if (biometricReader.SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Fingerprint) || HasMultipleSetToTrue(biometricReader.SupportedExternalCredentialTypes))
                {
                    return biometricSystem.GenerationCardTemplate;
                }
                else if (biometricReader.SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Face))
                {
                    return biometricSystem.FaceCardTemplate;
                }
                else if (biometricReader.SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Hand))
                {
                    return biometricSystem.HandCardTemplate;
                }
                else
                {
                    // A reader with none of the checked flags also uses the system's general
                    // generation template.
                    return biometricSystem.GenerationCardTemplate;
                }
            }
            // The result is null when there is no Parent.
            return Parent?.GenerationCardTemplate;
        }
        private bool HasMultipleSetToTrue<T>(T value) where T : Enum
        {
            // check if there is more than one when converting to int, 01 = false, 11 = true, eg value = 1101
            int valueToInt = Convert.ToInt32(value);
            // Subtracting one flips the lowest set bit and every bit below it, so the AND is
            // nonzero only if a second bit remains. For 1101: 1101 & 1100 = 1100, which gives
            // true. For 0100: 0100 & 0011 = 0, which gives false. A value of 0 also gives false.
            return (valueToInt & (valueToInt - 1)) != 0;
        }

        /// <summary>
        /// Hides the base member with new. The AssociatedDoorUnlockTime getter reads this flag to
        /// decide between the stored value and the Parent's value.
        /// </summary>
        [IRDescription("Set whether this device's Associated Door Unlock Time should override the Intercom System's settings.")]
        [IRCategory("Associated Door")]
        [Column]
        [IRDisplayName("Override Associated Door Unlock Time")]
        public new bool OverrideAssociatedDoorUnlockTime { get; set; }

        [IRDescription("Determines how long to unlock any associated Doors for when 'Unlock Associated Doors' is run on this device.\r\n" +
                     "Programmed in Hours, Minutes and Seconds up to a maximum of 18 Hrs, 12 Mins and 15 Seconds.\r\n" +
                     "Set to 00:00:00 to unlock the associated Door/s until manually locked again.")]
        public override TimeSpan AssociatedDoorUnlockTime
        {
            // Uses the same override-or-inherit pattern as ExportDelayTime. Without a Parent it
            // falls back to TimeSpan.Zero, which the description above treats as unlocking until
            // the door is locked manually.
            get => OverrideAssociatedDoorUnlockTime ? TimeSpan.FromTicks(AssociatedDoorUnlockTimeTicks) : Parent?.AssociatedDoorUnlockTime ?? TimeSpan.Zero;
            set => AssociatedDoorUnlockTimeTicks = value.Ticks;
        }


        /// <summary>
        /// Decides visibility from the current values of other properties, so the answer changes as
        /// those values are edited. Names not listed here are passed to the base implementation.
        /// </summary>
        public override bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName) 
            {
                case nameof(GenerateReviewTransitionsMode):
                    // Choosing between inherit and selected only makes sense when there is a
                    // Parent to inherit from, and Scanners never show this setting.
                    return Parent != null && Type != IntegratedDeviceType.Scanner;
                case nameof(GenerateReviewTransitions):
                    // The actual value is shown only when this device uses its own setting instead
                    // of its Parent's.
                    return GenerateReviewTransitionsMode == ConfigurationMode.UseSelected;
                case nameof(AutoInputTriggerMode):
                    return Type != IntegratedDeviceType.Scanner;
                case nameof(AutoInputTriggers):
                    // The mode check alone is not enough, so Scanners are excluded here as well.
                    return AutoInputTriggerMode == ConfigurationMode.UseSelected && Type != IntegratedDeviceType.Scanner;
                case nameof(AutoInputRestores):
                    // Restores can only be edited when restoring is manual.
                    return InputRestoreMode == InputRestoreModes.Manual && Type != IntegratedDeviceType.Scanner;
                case nameof(SurroundingCameraN):
                case nameof(SurroundingCameraE):
                case nameof(SurroundingCameraS):
                case nameof(SurroundingCameraW):
                case nameof(SurroundingCameraNE):
                case nameof(SurroundingCameraNW):
                case nameof(SurroundingCameraSE):
                case nameof(SurroundingCameraSW):
                case nameof(OverridePreRecordTime):
                    // Neighbouring cameras and the pre-record override apply only to devices that
                    // stream video.
                    return VideoStreamingSupported;
                case nameof(ReviewPlaybackBuffer):
                    // Both the override and streaming support must be on before the buffer can be
                    // edited.
                    return OverridePreRecordTime && VideoStreamingSupported;
                case nameof(DefaultPtzPreset):
                case nameof(DefaultTiltSpeed):
                case nameof(DefaultZoomSpeed):
                case nameof(DefaultPanSpeed):
                    // Stays false unless a subclass overrides PtzControlSupported, because the
                    // base implementation returns false.
                    return PtzControlSupported;
                case nameof(OverrideExportDelayTime):
                    return VideoStreamingSupported;
                case nameof(ExportDelayTime):
                    // When this is hidden, the getter still returns the inherited or default
                    // delay.
                    return OverrideExportDelayTime && VideoStreamingSupported;
                case nameof(OverrideAssociatedDoorUnlockTime):
                    // Shown only if at least one association points at a Door. A null Associations
                    // collection counts as having none.
                    return Associations?.Any(x => x.Entity is Door) ?? false;
                case nameof(AssociatedDoorUnlockTime):
                    return OverrideAssociatedDoorUnlockTime && Associations != null && Associations.Any(x => x.Entity is Door);
                case nameof(Disabled):
                    // Only licensable types can be disabled, which matches the check in
                    // DeviceValid.
                    return LicensableDeviceTypes.Contains(DeviceType);
                case nameof(AssociatedServer):
                    // An associated server is only relevant for standalone devices.
                    return IsStandaloneDevice;
                default:
                    return base.IsPropertyVisible(propertyName);
            }
        }

        #region Surrounding Cameras
        /// <summary>
        /// Specify the Camera from the "CCTV Form" which is located North of this Camera.
        /// </summary>
        [IRDisplayName("Surrounding Camera (N)")]
        [IRDescription("Select which camera is North of the selected device. This Camera will be shown in the Surrounding Cameras view for the current device.")]
        [TypeFilter(typeof(CCTVCamera))]
        [ManyToOne(ColumnName = "SurroundingCameraN_ID")]
        [IRCategory("Surrounding Cameras")]
        public IntegratedDeviceEndpoint SurroundingCameraN { get; set; }

        /// <summary>
        /// Specify the Camera from the "CCTV Form" which is located North-East of this Camera.
        /// </summary>
        [IRDisplayName("Surrounding Camera (NE)")]
        [IRDescription("Select which camera is North-East of the selected device. This Camera will be shown in the Surrounding Cameras view for the current device.")]
        [TypeFilter(typeof(CCTVCamera))]
        [ManyToOne(ColumnName = "SurroundingCameraNE_ID")]
        [IRCategory("Surrounding Cameras")]
        public IntegratedDeviceEndpoint SurroundingCameraNE { get; set; }

        /// <summary>
        /// Specify the Camera from the "CCTV Form" which is located East of this Camera.
        /// </summary>
        [IRDisplayName("Surrounding Camera (E)")]
        [IRDescription("Select which camera is East of the selected device. This Camera will be shown in the Surrounding Cameras view for the current device.")]
        [TypeFilter(typeof(CCTVCamera))]
        [ManyToOne(ColumnName = "SurroundingCameraE_ID")]
        [IRCategory("Surrounding Cameras")]
        public IntegratedDeviceEndpoint SurroundingCameraE { get; set; }

        /// <summary>
        /// Specify the Camera from the "CCTV Form" which is located South-East of this Camera.
        /// </summary>
        [IRDisplayName("Surrounding Camera (SE)")]
        [IRDescription("Select which camera is South-East of the selected device. This Camera will be shown in the Surrounding Cameras view for the current device.")]
        [TypeFilter(typeof(CCTVCamera))]
        [ManyToOne(ColumnName = "SurroundingCameraSE_ID")]
        [IRCategory("Surrounding Cameras")]
        public IntegratedDeviceEndpoint SurroundingCameraSE { get; set; }

        /// <summary>
        /// Specify the Camera from the "CCTV Form" which is located South of this Camera.
        /// </summary>
        [IRDisplayName("Surrounding Camera (S)")]
        [IRDescription("Select which camera is South of the selected device. This Camera will be shown in the Surrounding Cameras view for the current device.")]
        [TypeFilter(typeof(CCTVCamera))]
        [ManyToOne(ColumnName = "SurroundingCameraS_ID")]
        [IRCategory("Surrounding Cameras")]
        public IntegratedDeviceEndpoint SurroundingCameraS { get; set; }

        /// <summary>
        /// Specify the Camera from the "CCTV Form" which is located South-West of this Camera.
        /// </summary>
        [IRDisplayName("Surrounding Camera (SW)")]
        [IRDescription("Select which camera is South-West of the selected device. This Camera will be shown in the Surrounding Cameras view for the current device.")]
        [TypeFilter(typeof(CCTVCamera))]
        [ManyToOne(ColumnName = "SurroundingCameraSW_ID")]
        [IRCategory("Surrounding Cameras")]
        public IntegratedDeviceEndpoint SurroundingCameraSW { get; set; }

        /// <summary>
        /// Specify the Camera from the "CCTV Form" which is located West of this Camera.
        /// </summary>
        [IRDisplayName("Surrounding Camera (W)")]
        [IRDescription("Select which camera is West of the selected device. This Camera will be shown in the Surrounding Cameras view for the current device.")]
        [TypeFilter(typeof(CCTVCamera))]
        [ManyToOne(ColumnName = "SurroundingCameraW_ID")]
        [IRCategory("Surrounding Cameras")]
        public IntegratedDeviceEndpoint SurroundingCameraW { get; set; }

        /// <summary>
        /// Specify the Camera from the "CCTV Form" which is located North-West of this Camera.
        /// </summary>
        [IRDisplayName("Surrounding Camera (NW)")]
        [IRDescription("Select which camera is North-West of the selected device. This Camera will be shown in the Surrounding Cameras view for the current device.")]
        [TypeFilter(typeof(CCTVCamera))]
        [ManyToOne(ColumnName = "SurroundingCameraNW_ID")]
        [IRCategory("Surrounding Cameras")]
        public IntegratedDeviceEndpoint SurroundingCameraNW { get; set; }

        #endregion


        /// <summary>
        /// Each read deserializes the stored string. To persist a change, assign the list back
        /// through the setter, which reserializes it into BoundsSerialized. Unlike FieldsOfView,
        /// this getter has no empty-list fallback.
        /// </summary>
        public List<Vec2D> Bounds
        {
            get => SerializeHelper.DeserializeItem<List<Vec2D>>(BoundsSerialized);
            set => BoundsSerialized = SerializeHelper.SerializeItem(value);
        }

        /// <summary>
        /// This is the stored form of Bounds. Writing it directly changes what Bounds returns on
        /// the next read.
        /// </summary>
        [Column(FieldType = System.Data.DbType.Xml)]
        public string BoundsSerialized { get; set; }

        public List<FieldOfViewBounds> FieldsOfView
        {
            // Falls back to an empty list when deserialization yields null, so callers can
            // enumerate the result without a null check.
            get => SerializeHelper.DeserializeItem<List<FieldOfViewBounds>>(FieldsOfViewSerialized) ?? new List<FieldOfViewBounds>();
            set => FieldsOfViewSerialized = SerializeHelper.SerializeItem(value);
        }

        /// <summary>
        /// This is the stored form of FieldsOfView, and it is kept in sync only through that
        /// property's setter.
        /// </summary>
        [Column(FieldType = System.Data.DbType.Xml)]
        public string FieldsOfViewSerialized { get; set; }

        /// <summary>
        /// Subclasses override this to expose the PTZ preset and speed properties in
        /// IsPropertyVisible.
        /// </summary>
        public virtual bool PtzControlSupported => false;
    }
}
