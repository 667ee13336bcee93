/*
 * Holds the confirmation and verification settings of an area: on/off flags, a verify group
 * number, three durations and a link to an auxiliary output. Each duration is persisted only as a
 * long tick count in its own column. A TimeSpan property reads and writes that same field, so the
 * two forms cannot drift apart. The attributes carry the category, display name, description and
 * editor limits, while the properties themselves do no range checking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM.Mapping;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class Area : ControllerEntity, IControlNeedsConfirmation, ILocationBoundsProvider
    {
		[Column]
        [IRCategory("Verify")]
        [IRDescription("Alarms on inputs in this area while the area is in entry delay will not generate a confirmed alarm. If Entry Delay expires without the area being disarmed then the primary zone will be treated as the first activation in the sequential confirmation logic and the confirm timer will start as normal. Any other alarms that occurred on other inputs in the area while the Entry Delay timer was running would be processed normally but would not count towards a confirmed intruder alarm. Applicable only to EN50131 markets.")]
        [IRDisplayName("No (C)onfirm on During Entry Delay")]
        public bool Confirm { get; set; }
		
		/// <summary>
		/// Stored as a byte, so the group number can only be 0 to 255.
		/// </summary>
		[Column]
        [IRDisplayName("Verify Group")]
        [IRDescription("Enter the Verify Group number for this Area.")]
        [IRCategory("Verify")]
        public byte VerifyGroup { get; set; }
		
		/// <summary>
		/// This is the persisted value behind ConfirmTime, counted in 100 ns ticks, so 30 seconds
		/// is stored as 300,000,000.
		/// </summary>
		[Column]
        public long ConfirmTimeTicks { get; set; }

        /// <summary>
        /// The editor maximum of 3,932,100,000 ms equals 65,535 minutes, about 45.5 days. The
        /// setter itself accepts any TimeSpan, including negative ones, so that limit holds only
        /// for values entered through the editor.
        /// </summary>
        [IRDisplayName("Confirm Time")]
        [PersistedPropertyAttribute("ConfirmTimeTicks")]
        [IRCategory("Verify")]
        [IRDescription("Program the Confirmed Alarm Time in Hours, Minutes and Seconds.")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 3932100000, EditMask = "dd 'days,' hh 'hours' mm 'mins'")]
        public TimeSpan ConfirmTime
        {
            // Ticks convert both ways without loss, so a value that is set is read back exactly.
            get { return TimeSpan.FromTicks(ConfirmTimeTicks); }
            set { ConfirmTimeTicks = value.Ticks; }
        }
		
		[Column]
        public long HoldConfTimeTicks { get; set; }

        /// <summary>
        /// 65,535,000 ms is 65,535 seconds, about 18.2 hours, which is the "0 -18 hours" the
        /// description gives.
        /// </summary>
        [IRDescription("Time for the hold-up confirm duration ( 0 -18 hours)")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 65535000, EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        [IRCategory("General")]
        [PersistedProperty("HoldConfTimeTicks")]
        [IRDisplayName("Hold-up Confirmation Time")]
        public TimeSpan HoldConfTime
        {
            get { return TimeSpan.FromTicks(HoldConfTimeTicks); }
            set { HoldConfTimeTicks = value.Ticks; }
        }
		
		/// <summary>
		/// This is the persisted tick count behind SoakTime, with the same tick units as
		/// ConfirmTimeTicks.
		/// </summary>
		[Column]
        public long SoakTimeTicks { get; set; }

        /// <summary>
        /// This has the same upper limit as ConfirmTime, but the edit mask stops at minutes, so any
        /// seconds held in the ticks are not shown.
        /// </summary>
        [IRCategory("General")]
        [PersistedProperty("SoakTimeTicks")]
        [IRDescription("Duration to SOAK test inputs for")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 3932100000, EditMask = "dd 'days,' hh 'hours' mm 'mins'")]
        [IRDisplayName("Soak Time")]
        public TimeSpan SoakTime
        {
            get { return TimeSpan.FromTicks(SoakTimeTicks); }
            set { SoakTimeTicks = value.Ticks; }
        }

		[Column]
        [IRDisplayName("(P)revent Confirm After Entry")]
        [IRCategory("Verify")]
        [IRDescription("Once a Primary Zone has triggered Entry Delay, disables all confirmation logic until next arming, even after Entry Delay has expired. Inputs are otherwise processed normally except they can’t generate a confirmation intruder alarm. Applicable only to EN50131 markets.")]
        public bool Prevent { get; set; }
		
		[Column]
        [IRDescription("If an area is locked out due to having generated a confirmed alarm, setting this flag will prevent the area from being armed via the keypad until the lockout is cleared.")]
        [IRCategory("Verify")]
        [IRDisplayName("Lockout This Area Allowed")]
        public bool Lockout { get; set; }
		
		[Column]
        [IRDescription("At the expiry of the Confirm timer, isolate all unsealed inputs in this area. Applicable to EN50131 markets only.")]
        [IRCategory("Verify")]
        [IRDisplayName("Isolate at End of Confirm Time")]
        public bool Isolate { get; set; }
		
		[Column]
        [IRDisplayName("Extended Entry")]
        [IRDescription("If the Entry Delay timer expires, start the Warning Tone and extend Entry Delay a further 30 seconds.")]
        [IRCategory("Verify")]
        public bool ExtendedEntry { get; set; }

        /// <summary>
        /// The relation is stored through the AnnunciateAux_ID column. The property is typed as
        /// Entity, and TypeFilter names Auxiliary and AuxiliaryList as the allowed types, but the
        /// setter itself accepts any Entity.
        /// </summary>
        [IRDescription("An Auxiliary or Auxiliary List that will turn on when there are indications in the system waiting to be inspected by a user")]
        [IRDisplayName("Pending Indication Aux")]
        [IRCategory("Verify")]
        [ManyToOne(ColumnName = "AnnunciateAux_ID")]
        [TypeFilter(typeof(Auxiliary), typeof(AuxiliaryList))]
        public Entity AnnunciateAux { get; set; }
	}
}
