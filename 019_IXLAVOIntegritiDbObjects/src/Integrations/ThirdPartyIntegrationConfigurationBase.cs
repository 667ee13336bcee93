using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Integrations
{
    /// <summary>
    /// This is the abstract base for configurations of third-party integrated devices. It holds
    /// video streaming, export, associated door and PTZ settings shared by derived integrations.
    /// </summary>
    [Union]
    public abstract class ThirdPartyIntegrationConfigurationBase : IntegratedDevice
    {
        /// <summary>
        /// The constructor is protected because only derived integration types create instances.
        /// </summary>
        protected ThirdPartyIntegrationConfigurationBase()
        {
        }

        #region Video Streaming

        /// <summary>
        /// Select an amount of time before an event occurs to start video playback for this device or its children. This applies to video playback started from an event
        /// anywhere in Integriti, such as from Review, Control Workstation Task Action, Alerts, etc.
        /// </summary>
        [PersistedProperty("ReviewPlaybackBufferTicks")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = ushort.MaxValue * 1000, EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        [IRCategory("Video Streaming")]
        [IRDisplayName("Pre-Event Playback Buffer")]
        [IRDescription("Select an amount of time before an event occurs to start video playback for this device or its children. " +
            "This applies to video playback started from an event anywhere in Integriti, such as from Review, Control Workstation Task Action, Alerts, etc.")]
        public TimeSpan ReviewPlaybackBuffer
        {
            // The TimeSpan view is computed from ReviewPlaybackBufferTicks on each read, and no
            // separate field is kept.
            get
            {
                // The stored ticks are converted back, one tick being 100 ns. For example,
                // 15,000,000 ticks gives 1.5 seconds.
                return TimeSpan.FromTicks(ReviewPlaybackBufferTicks);
            }
            // Writes go straight into the tick column, so both properties always agree.
            set
            {
                // The full tick count is stored, so sub-millisecond precision survives the round
                // trip even though the editor works in whole seconds.
                ReviewPlaybackBufferTicks = value.Ticks;
            }
        }

        /// <summary>
        /// If true, this device's "ReviewPlaybackBuffer" will override its parent's "ReviewPlaybackBuffer", or the Site default if this device has no parent.
        /// </summary>
        [Column, IRCategory("Video Streaming")]
        [IRDisplayName("Override Site Default Pre-Event Playback Buffer")]
        [IRDescription("Set to True for this device's Pre-Event Playback Buffer time to override the Parent device's settings if this device has a parent " +
            "(e.g. a Camera in a Recorder) and the Site defaults for the Site this device is in if this device has no parent " +
            "(e.g. is a Recorder).")]
        public bool OverridePreRecordTime { get; set; }

        /// <summary>
        /// This is the persisted column behind ReviewPlaybackBuffer, named in its PersistedProperty
        /// attribute. Renaming either side breaks that link.
        /// </summary>
        [Column]
        public long ReviewPlaybackBufferTicks { get; set; }

        /// <summary>
        /// Select the Aspect Ratio to use for associated Video Streams.
        /// If Custom is selected, specify the Aspect Ratio in 'Custom Aspect Ratio' as width/height.
        /// </summary>
        [Column, IRCategory("Video Streaming")]
        [IRDisplayName("Aspect Ratio")]
        [IRDescription("Select the Aspect Ratio to use for associated Video Streams.\r\n" +
                       "If Custom is selected, specify the Aspect Ratio in 'Custom Aspect Ratio' as width/height.")]
        public VideoAspectRatio AspectRatio { get; set; }

        /// <summary>
        /// Select the Aspect Ratio to use for associated Video Streams. This should be the desired width divided by the desired height
        /// (i.e. for an aspect ratio of 16:9, enter 1.78).
        /// </summary>
        [Column]
        [IRCategory("Video Streaming")]
        [IRDisplayName("Custom Aspect Ratio")]
        [IRDescription("Select the Aspect Ratio to use for associated Video Streams. This should be the desired width divided by the desired height (i.e. for an aspect ratio of 16:9, enter 1.78).")]
        public double CustomAspectRatio { get; set; }
        #endregion

        #region - Export Settings
        /// <summary>
        /// Subclasses supply the accessors, and the persisted value lives in ExportDelayTimeTicks.
        /// The editor allows 0 to 180000 ms, which is 0 to 180 seconds, so a seconds-only mask
        /// covers the whole range.
        /// </summary>
        [PersistedProperty("ExportDelayTimeTicks"), IRDescription, IRCategory("Export"), IRDisplayName("Footage Export Delay Time")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 180000, EditMask = "ss 'secs'")]
        public abstract TimeSpan ExportDelayTime { get; set; }

        /// <summary>
        /// This is the persisted column behind the abstract ExportDelayTime, named in its
        /// PersistedProperty attribute. Keep the names in step.
        /// </summary>
        [Column]
        public long ExportDelayTimeTicks { get; set; }

        #endregion

        #region - Associated Door Settings

        /// <summary>
        /// This is the persisted column behind the abstract AssociatedDoorUnlockTime, named in its
        /// PersistedProperty attribute. Keep the names in step.
        /// </summary>
        [Column]
        public long AssociatedDoorUnlockTimeTicks { get; set; }

        /// <summary>
        /// Subclasses supply the accessors, and the stored value is AssociatedDoorUnlockTimeTicks.
        /// The upper bound is ushort.MaxValue * 1000 = 65,535,000 ms, which is 65,535 seconds, or
        /// 18 h 12 m 15 s. This fits the hours/minutes/seconds mask.
        /// </summary>
        [PersistedProperty("AssociatedDoorUnlockTimeTicks"), IRDisplayName("Associated Door Unlock Time"), IRDescription, IRCategory("Associated Door")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = (ushort.MaxValue * 1000), EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        public abstract TimeSpan AssociatedDoorUnlockTime { get; set; }

        /// <summary>
        /// If configured, this camera will automatically go to the selected PTZ preset on opening a video stream. If viewing the CCTV stream from an associated Entity with an associated PTZ Preset, the PTZ Preset associated with the Entity will be used instead.
        /// </summary>
        [Column]
        [IRCategory("PTZ")]
        [IRDisplayName("Default PTZ Preset")]
        [IRDescription("If configured, this camera will automatically go to the selected PTZ preset on opening a video stream. If viewing the CCTV stream from an associated Entity with an associated PTZ Preset, the PTZ Preset associated with the Entity will be used instead.")]
        [Range(0, 10000)]
        public string DefaultPtzPreset { get; set; }

        /// <summary>
        /// Select the percentage of the default speed to use by default for Pan commands to this device. Set to 100 to use the built-in default and set to 0 to use the Default Pan Speed of this device's parent. This value will be used by child devices unless explicitly overriden.\r\n
        /// NOTE: This property is only relevant for integrations that support specifying PTZ speeds.
        /// </summary>
        [Column]
        [IRCategory("PTZ")]
        [IRDisplayName("Default Pan Speed")]
        [IRDescription("Select the percentage of the default speed to use by default for Pan commands to this device. Set to 100 to use the built-in default and set to 0 to use the Default Pan Speed of this device's parent. This value will be used by child devices unless explicitly overriden." +
                       "\r\nNOTE: This property is only relevant for integrations that support specifying PTZ speeds.")]
        [Range(0, 10000)]
        public int DefaultPanSpeed { get; set; }

        /// <summary>
        /// Select the percentage of the default speed to use by default for Tilt commands to this device. Set to 100 to use the built-in default and set to 0 to use the Default Tilt Speed of this device's parent. This value will be used by child devices unless explicitly overriden.\r\n
        /// NOTE: This property is only relevant for integrations that support specifying PTZ speeds.
        /// </summary>
        [Column]
        [IRCategory("PTZ")]
        [IRDisplayName("Default Tilt Speed")]
        [IRDescription("Select the percentage of the default speed to use by default for Tilt commands to this device. Set to 100 to use the built-in default and set to 0 to use the Default Tilt Speed of this device's parent. This value will be used by child devices unless explicitly overriden." +
                       "\r\nNOTE: This property is only relevant for integrations that support specifying PTZ speeds.")]
        [Range(0, 10000)]
        public int DefaultTiltSpeed { get; set; }

        /// <summary>
        /// Select the percentage of the default speed to use by default for Zoom commands to this device. Set to 100 to use the built-in default and set to 0 to use the Default Zoom Speed of this device's parent. This value will be used by child devices unless explicitly overriden.\r\n
        /// NOTE: This property is only relevant for integrations that support specifying PTZ speeds.
        /// </summary>
        [Column]
        [IRCategory("PTZ")]
        [IRDisplayName("Default Zoom Speed")]
        [IRDescription("Select the percentage of the default speed to use by default for Zoom commands to this device. Set to 100 to use the built-in default and set to 0 to use the Default Zoom Speed of this device's parent. This value will be used by child devices unless explicitly overriden." +
                       "\r\nNOTE: This property is only relevant for integrations that support specifying PTZ speeds.")]
        [Range(0, 10000)]
        public int DefaultZoomSpeed { get; set; }

        #endregion

        /// <summary>
        /// This decides per property whether it is shown, and lets aspect ratio settings depend on
        /// the selected mode.
        /// </summary>
        public override bool IsPropertyVisible(string propertyName)
        {
            // CustomAspectRatio only means something when AspectRatio is Custom, so it is hidden
            // otherwise. Its stored value is kept either way.
            if (propertyName == nameof(CustomAspectRatio))
            {
                // Comparing against the enum value means any mode other than Custom hides the
                // field.
                return AspectRatio == VideoAspectRatio.Custom;
            }

            // Every other property falls back to the base visibility rules.
            return base.IsPropertyVisible(propertyName);
        }
    }
}
