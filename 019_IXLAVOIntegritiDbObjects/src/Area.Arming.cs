/*
 * Holds the arming-related settings of an Area as persisted columns: flags for user checks,
 * pre-arm walk tests and deferral, pulse and self-test counts, and links to a sub area and a
 * re-arm qualifier. Each duration is stored as a long tick column and exposed through a TimeSpan
 * property that reads and writes that column. PersistedProperty ties each TimeSpan to its tick
 * column, so editors work on the TimeSpan while the ORM stores the ticks.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class Area : ControllerEntity, IControlNeedsConfirmation, ILocationBoundsProvider
    {
        [IRDescription("Provides a warning if any Users are considered to still be in the Area when it is about to be armed.")]
        [Column]
        [IRDisplayName("Test for Users when arming")]
        [IRCategory("General")]
        public bool UserArm { get; set; }

        [Column]
        [IRDisplayName("Force Area Pre-arm Walk Test")]
        [IRDescription("If there are any inputs in the area that must be tested before the next arm, force a pre-arm walk test when the area is armed at an LCD or Graphic Terminal.")]
        [IRCategory("General")]
        public bool ForceZoneSelfTest { get; set; }

        /// <summary>
        /// Links to another Area row through this table's Area_ID column.
        /// </summary>
        [IRDisplayName("Sub Area")]
        [IRCategory("General")]
        [IRDescription("Sub area for this area that will be armed/disarmed along with this area.")]
        [ManyToOne(ColumnName = "Area_ID")]
        public Area SubArea { get; set; }

        [IRCategory("General")]
        [IRDescription("Allows this Area to be timed off (deferred) by a User with the appropriate permission settings. \r\nUsed where automatic re-arming of an area is required to ensure an area remains secure. Users with defer arming enabled will be able to disarm areas but will start a timer that when expired will re-arm said area.")]
        [IRDisplayName("Defer Area")]
        [Column]
        public bool DeferArming { get; set; }

        /// <summary>
        /// Raw storage behind DeferTime. The TimeSpan property keeps no state of its own, so
        /// setting either one changes the other.
        /// </summary>
        [Column]
        public long DeferTimeTicks { get; set; }
        [IRCategory("General")]
        [IRDescription("After being Defer armed, this is the time that the area will remain off for before it rearms.")]
        [IRDisplayName("Defer Time")]
        [PersistedProperty("DeferTimeTicks")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 6553500, EditMask = "h 'hours' mm 'mins' ss 'secs'")]
        public TimeSpan DeferTime
        {
            // Ticks are 100 ns units, so a 90-second defer time is stored as 900,000,000 and read
            // back exactly.
            get { return TimeSpan.FromTicks(DeferTimeTicks); }
            // Stores the full tick count, so sub-millisecond precision survives the round trip
            // even though the editor works in milliseconds.
            set { DeferTimeTicks = value.Ticks; }
        }

        [IRCategory("General")]
        [Column]
        [IRDescription("Determines the number of pulse counts required within the pulse count time to generate an alarm.")]
        [IRDisplayName("Max Pulse Count")]
        public byte MaxPulseCount { get; set; }

        /// <summary>
        /// Raw ticks behind PulseTime, the window within which MaxPulseCount must be reached.
        /// </summary>
        [Column]
        public long PulseTimeTicks { get; set; }
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 6553500, EditMask = "h 'hours' mm 'mins' ss 'secs'")]
        [IRDescription("Determines the pulse count time to apply to Inputs that are programmed as Pulse Inputs via their Process Group in this Area. \r\nThe nominated Pulse Count, must be reached within the programmed Pulse Time to trigger an alarm.")]
        [IRCategory("General")]
        [IRDisplayName("Pulse Time")]
        [PersistedProperty("PulseTimeTicks")]
        public TimeSpan PulseTime
        {
            // For example, 300,000,000 stored ticks read back as a 30-second pulse window.
            get { return TimeSpan.FromTicks(PulseTimeTicks); }
            set { PulseTimeTicks = value.Ticks; }
        }

        /// <summary>
        /// Raw ticks behind TestTime, converted in the same way as the other durations.
        /// </summary>
        [Column]
        public long TestTimeTicks { get; set; }
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 6553500, EditMask = "h 'hours' mm 'mins' ss 'secs'")]
        [IRDisplayName("Test Time")]
        [PersistedProperty("TestTimeTicks")]
        [IRCategory("General")]
        [IRDescription("Maximum time that area can be walktested for.")]
        public TimeSpan TestTime
        {
            get { return TimeSpan.FromTicks(TestTimeTicks); }
            set { TestTimeTicks = value.Ticks; }
        }

        /// <summary>
        /// A byte column, so at most 255 arms can pass between self tests.
        /// </summary>
        [IRDisplayName("Arm Self Test Count")]
        [IRDescription("Number of times an area is armed before Zone Self Test is initiated.\r\nWhen left at 0, no zone self test this area.")]
        [Column]
        [IRCategory("General")]
        public byte NumArmsSelfTest { get; set; }

        /// <summary>
        /// Raw ticks behind ReArmTimer. A stored zero reads back as TimeSpan.Zero, the value the
        /// description treats as never re-arming.
        /// </summary>
        [Column]
        public long ReArmTimerTicks { get; set; }
        /// <summary>
        /// Unlike the other durations, this editor allows a far larger maximum and shows days as
        /// well as hours.
        /// </summary>
        [IRDisplayName("Re Arm Time")]
        [IRCategory("General")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 429496729500L, EditMask = "dd 'days,' hh 'hours' mm 'mins' ss 'secs'")]
        [IRDescription("Program a re-arm time.  \r\nIf there is no Input activity in this Area for the nominated period of time, the Area will re-arm.\r\nWhen left at 0, the area will never re-arm automatically.")]
        [PersistedProperty("ReArmTimerTicks")]
        public TimeSpan ReArmTimer
        {
            get { return TimeSpan.FromTicks(ReArmTimerTicks); }
            set { ReArmTimerTicks = value.Ticks; }
        }

        /// <summary>
        /// Typed as the general Entity, so any Entity subtype can serve as the qualifier; it is
        /// stored by its ID in the ReArmQualifier_ID column.
        /// </summary>
        [IRDescription("A Re-arm Qualifier may be assigned to the re-arm operation.  This entity must be valid for Rearm to occur.")]
        [ManyToOne(ColumnName = "ReArmQualifier_ID")]
        [IRDisplayName("Re-Arm Qualifier")]
        [IRCategory("General")]
        public Entity ReArmQualifier { get; set; }
    }
}
