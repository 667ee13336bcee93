/*
 * Adds ORM-mapped settings to the partial Area class: three boolean options, six siren-tone
 * choices for exit, entry, arming and warning events, and two delays. Each delay is stored as a
 * long tick count in its own column. Each is shown to editors through a TimeSpan property whose
 * PersistedProperty attribute names that column, so the TimeSpan and its tick field read and write
 * the same stored value.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM;
using Newtonsoft.Json.Converters;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class Area : ControllerEntity, IControlNeedsConfirmation, ILocationBoundsProvider
    {
        #region Properties

        [IRCategory("General")]
        [IRDisplayName("Invert Re-Arm Qualifier")]
        [IRDescription("If checked, the re-arm qualifier must be invalid for area rearm to occur.")]
        [IXLAVO.ORM.Mapping.Column]
        public bool InvertReArmQualifier { get; set; }

        [IRCategory("General")]
        [IRDisplayName("Battery test on area arm")]
        [IRDescription("Forces a short Battery Test on all Batteries in the System on an Area Arming.")]
        [IXLAVO.ORM.Mapping.Column]
        public bool BatteryTest { get; set; }

        [IRCategory("General")]
        [IRDisplayName("Is muster point")]
        [IRDescription("Designates the area to be a muster point.")]
        [IXLAVO.ORM.Mapping.Column]
        public bool MusterPoint { get; set; }

        /// <summary>
        /// The tone properties use the SirenTones enum nested in ProcessGroup, so their allowed
        /// values are the members defined there.
        /// </summary>
        [IRCategory("Event Tones")]
        [IRDisplayName("Exit Tone")]
        [IRDescription("Siren tone to sound during Exit Delay period.")]
        [IXLAVO.ORM.Mapping.Column]
        public ProcessGroup.SirenTones ExitTone { get; set; }

        [IRCategory("Event Tones")]
        [IRDisplayName("Entry Tone")]
        [IRDescription("Siren tone to sound during Entry Delay period.")]
        [IXLAVO.ORM.Mapping.Column]
        public ProcessGroup.SirenTones EntryTone { get; set; }

        [IRCategory("Event Tones")]
        [IRDisplayName("Arm Problem Tone")]
        [IRDescription("Siren tone to sound if there is a problem during the arming procedure.  E.g. Unsealed Zones.")]
        [IXLAVO.ORM.Mapping.Column]
        public ProcessGroup.SirenTones ArmProblemTone { get; set; }

        [IRCategory("Event Tones")]
        [IRDisplayName("Arm Fail Tone")]
        [IRDescription("Siren tone to sound if the Area failed to Arm.")]
        [IXLAVO.ORM.Mapping.Column]
        public ProcessGroup.SirenTones ArmFailTone { get; set; }

        [IRCategory("Event Tones")]
        [IRDisplayName("Arm Ok Tone")]
        [IRDescription("Siren tone to sound when the Area successfully Arms.")]
        [IXLAVO.ORM.Mapping.Column]
        public ProcessGroup.SirenTones ArmOkTone { get; set; }

        [IRCategory("Event Tones")]
        [IRDisplayName("Warn Tone")]
        [IRDescription("Siren tone to sound during the Defer Arm warning period.")]
        [IXLAVO.ORM.Mapping.Column]
        public ProcessGroup.SirenTones WarnTone { get; set; }

        /// <summary>
        /// Backing store for WarningTimerDuration, so assigning either one changes what the other
        /// returns.
        /// </summary>
        [IXLAVO.ORM.Mapping.Column]
        public long WarningTimerDurationTicks { get; set; }

        /// <summary>
        /// The editor accepts 0 to 6553500 milliseconds, which is at most 1 hour 49 minutes 13.5
        /// seconds, shown as hours, minutes and seconds.
        /// </summary>
        [RequiredFirmwareVersion("23.0")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 6553500, EditMask = "h 'hours' mm 'mins' ss 'secs'")]
        [IRCategory("General")]
        [IRDisplayName("Warning Time")]
        [IRDescription("Determines the Warning Time that will be provided prior to an Area Arming when it has a Defer Arm Timer running.")]
        [PersistedProperty("WarningTimerDurationTicks")]
        public TimeSpan WarningTimerDuration
        {
            get
            {
                // One tick is 100 nanoseconds, so a stored value of 300000000 comes back as a
                // TimeSpan of 30 seconds.
                return TimeSpan.FromTicks(WarningTimerDurationTicks);
            }
            set
            {
                // The tick count is stored as given, and the TimeEditor bounds are not checked in
                // this setter.
                WarningTimerDurationTicks = value.Ticks;
            }
        }

        /// <summary>
        /// Backing store for Arm2ndStageDelay, held in ticks in the same way as
        /// WarningTimerDurationTicks.
        /// </summary>
        [IXLAVO.ORM.Mapping.Column]
        public long Arm2ndStageDelayTicks { get; set; }

        /// <summary>
        /// The editor limits this delay to 0 to 25500 milliseconds, at most 25.5 seconds, entered
        /// as seconds with one decimal place, such as 2.5 seconds.
        /// </summary>
        [PersistedProperty("Arm2ndStageDelayTicks")]
        [IRDescription("")]
        [IRDisplayName("Arm 2nd Stage Delay")]
        [IRCategory("General")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 25500, EditMask = "ss.f 'secs'")]
        public TimeSpan Arm2ndStageDelay
        {
            get
            {
                // For example, 25.5 seconds is stored as 255000000 ticks and reads back here as
                // 25.5 seconds.
                return TimeSpan.FromTicks(Arm2ndStageDelayTicks);
            }
            set
            {
                // All ticks of the assigned TimeSpan are kept, including precision finer than the
                // tenths the edit mask shows.
                Arm2ndStageDelayTicks = value.Ticks;
            }
        }

        #endregion        
    }
}
