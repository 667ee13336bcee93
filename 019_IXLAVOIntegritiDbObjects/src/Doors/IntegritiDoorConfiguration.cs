/*
 * Describes the stored settings of an Integriti door as an ORM entity derived from
 * DoorConfiguration, with each setting carrying editor category, display name and description
 * attributes. Most durations are kept in long columns holding TimeSpan ticks and exposed through
 * TimeSpan wrapper properties that convert on every get and set. The two anti-passback periods are
 * the exception and are kept as whole minutes in a byte. Links to doors, auxiliaries, interlocks,
 * inputs and actions are many-to-one references, and nested byte enums hold the relock,
 * area-following, physical-type and offline choices. Preconstructor gives new instances aux review
 * suppression turned on.
 */
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects.Doors
{
	[EntityDisplayName("Integriti Door Configuration", "Integriti Door Configurations")]
	[TypeId(DoorConfiguration.DoorConfigType.IntegritiDoor)]
	[Union]
	public partial class IntegritiDoorConfiguration : DoorConfiguration
	{
		/// <summary>
		/// Returns the same IntegritiDoor value that the TypeId attribute on the class names, so
		/// the two should be kept in step.
		/// </summary>
		protected override DoorConfigType Type => DoorConfigType.IntegritiDoor;

		/// <summary>
		/// Optional reference to the other leaf of a double door, held in the LeafDoor_ID
		/// foreign-key column.
		/// </summary>
		[ManyToOne(ColumnName = "LeafDoor_ID")]
		[IRCategory("Door Configuration")]
		[IRDisplayName("Leaf Door")]
		[IRDescription("Use this option if this door is part of a set of double doors, where the other door is independently controlled using the same card reader.")]
		public Door LeafDoor { get; set; }

		[ManyToOne(ColumnName = "Auxiliary_ID")]
		[IRCategory("Advanced Door Configuration")]
		[IRDisplayName("Lock Auxiliary")]
		[IRDescription("Hardware address for Door lock.\r\nProgrammed only when the door does not use the predefined local lock auxiliary of the Reader/Terminal.")]
		public Auxiliary LockAux { get; set; }

		/// <summary>
		/// Raw storage for DOTLTime in TimeSpan ticks of 100 ns, so one second is 10,000,000 ticks.
		/// The 65535000 ms editor maximum, which is 18 h 12 min 15 s, is stored as 655,350,000,000.
		/// </summary>
		[Column]
		public long DOTLTimeTicks { get; set; }

		/// <summary>
		/// This property is not a column of its own. PersistedProperty ties it to DOTLTimeTicks,
		/// and the getter and setter convert straight to and from ticks, so no precision is lost.
		/// </summary>
		[PersistedProperty("DOTLTimeTicks")]
		[TimeEditor(MinimumValueMS = 0, MaximumValueMS = 65535000, EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
		[IRCategory("Advanced Door Configuration")]
		[IRDisplayName("Door Open Too Long Time")]
		[IRDescription("Determine how long a door may remain open until a DOTL warning or alarm is generated.\r\nNote: This can be overridden in the programmed Door Type.\r\n\r\nIf the Door remains open longer than this time, then:\r\n-\tIf a DOTL Warning Time is not programmed, the relevant DOTL (Door Held) System Input on the Module will go into alarm.\r\n-\tIf a DOTL Warning Time is programmed (see below), the relevant local DOTL Warning output on the Module will be turned on for the Warning Time.  If the Door continues to remain open for longer than the warning time, the relevant DOTL (Door Held) System Input on the Module will go into alarm.\r\n\r\nProgrammed in Hours, Minutes and Seconds up to a maximum of 18 Hrs, 12 Mins and 15 Seconds.")]
		public TimeSpan DOTLTime
		{
			get
			{
				return TimeSpan.FromTicks(DOTLTimeTicks);
			}
			set
			{
				DOTLTimeTicks = value.Ticks;
			}
		}

		/// <summary>
		/// Uses the same tick storage and the same 65535000 ms editor ceiling as DOTLTimeTicks.
		/// </summary>
		[Column]
		public long WarnTimeTicks { get; set; }

		[PersistedProperty("WarnTimeTicks")]
		[TimeEditor(MinimumValueMS = 0, MaximumValueMS = 65535000, EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
		[IRCategory("Advanced Door Configuration")]
		[IRDisplayName("Warn Time")]
		[IRDescription("Determines the DOTL Warning timer period.\r\nNote: This can be overridden in the programmed Door Type.")]
		public TimeSpan WarnTime
		{
			get
			{
				return TimeSpan.FromTicks(WarnTimeTicks);
			}
			set
			{
				WarnTimeTicks = value.Ticks;
			}
		}

		/// <summary>
		/// Tick storage for ChallengeTimeout. The editor caps it at 255000 ms, which is 4 min 15 s
		/// or 2,550,000,000 ticks.
		/// </summary>
		[Column]
		public long ChallengeTimeoutTicks { get; set; }

		[PersistedProperty("ChallengeTimeoutTicks")]
		[TimeEditor(MinimumValueMS = 0, MaximumValueMS = 255000, EditMask = "m 'mins' ss 'secs'")]
		[IRCategory("Advanced Door Configuration")]
		[IRDisplayName("Challenge Time")]
		[IRDescription("Determines the Challenge timeout period.\r\nIf set to 0, will use the default of 20 seconds.")]
		public TimeSpan ChallengeTimeout
		{
			get
			{
				return TimeSpan.FromTicks(ChallengeTimeoutTicks);
			}
			set
			{
				ChallengeTimeoutTicks = value.Ticks;
			}
		}

		[ManyToOne]
		[IRCategory("Advanced Door Configuration")]
		[IRDisplayName("Interlock")]
		[IRDescription("Defining an Interlock Group restricts access through this door based on the state of entities in the Interlock Group programming.")]
		public Interlock Interlock { get; set; }

		/// <summary>
		/// Holds the anti-passback period in whole minutes, not ticks. A byte holds 0 to 255, and
		/// the editor maximum of 15300000 ms is exactly 255 minutes (4 h 15 min).
		/// </summary>
		[Column]
		public byte EntryAreaTimedBypass { get; set; } = 0;

		[PersistedProperty("EntryAreaTimedBypass")]
		[TimeEditor(MinimumValueMS = 0, MaximumValueMS = 15300000, EditMask = "h 'hours' mm 'mins'")]
		[RequiredFirmwareVersion("22.2")]
		[IRCategory("Anti-Passback")]
		[IRDisplayName("Entry Area Anti-Passback Period")]
		[IRDescription("Defines the Timed Anti-Passback period for an anti-passback violation on the Entry Area.")]
		public TimeSpan EntryAreaTimedBypassTimeSpan
		{
			get
			{
				return TimeSpan.FromMinutes(EntryAreaTimedBypass);
			}
			set
			{
				// Casting TotalMinutes to byte drops any fraction, so 1 h 30 min 45 s is stored as
				// 90 and reads back as 1 h 30 min. The editor range is what keeps the value inside
				// 0 to 255.
				EntryAreaTimedBypass = (byte)value.TotalMinutes;
			}
		}

		/// <summary>
		/// Stored the same way as EntryAreaTimedBypass, as whole minutes in a byte with the same
		/// 255-minute editor ceiling.
		/// </summary>
		[Column]
		public byte ExitAreaTimedBypass { get; set; } = 0;

		[PersistedProperty("ExitAreaTimedBypass")]
		[TimeEditor(MinimumValueMS = 0, MaximumValueMS = 15300000, EditMask = "h 'hours' mm 'mins'")]
		[RequiredFirmwareVersion("22.2")]
		[IRCategory("Anti-Passback")]
		[IRDisplayName("Exit Area Anti-Passback Period")]
		[IRDescription("Defines the Timed Anti-Passback period for an anti-passback violation on the Exit Area.")]
		public TimeSpan ExitAreaTimedBypassTimeSpan
		{
			get
			{
				return TimeSpan.FromMinutes(ExitAreaTimedBypass);
			}
			set
			{
				// Truncates the same way as the entry period, so 10.9 minutes is stored as 10.
				ExitAreaTimedBypass = (byte)value.TotalMinutes;
			}
		}

		[Column]
		[IRCategory("Options")]
		[IRDisplayName("Tenancy Area Counting")]
		[IRDescription("When a user is granted access through this door, the area counts of the user's tenancy area are incremented or decremented instead of the the inside and outside areas referred to by this door.")]
		public bool TenancyAreaCounting { get; set; } = false;

		[Column]
		[IRCategory("Options")]
		[IRDisplayName("Door Not Opened Review")]
		[IRDescription("When checked, a review message will be generated whenever this door is unlocked, but then not subsequently opened.")]
		public bool GenerateDoorNotOpenedReview { get; set; } = false;

		[Column]
		[IRCategory("Options")]
		[IRDisplayName("Door Opened Review")]
		[IRDescription("When selected, a review message will be generated when this door is opened during a timed unlock (one per timed unlock).")]
		public bool SaveOpenReview { get; set; } = false;

		[Column]
		[IRCategory("Options")]
		[IRDisplayName("Suppress Aux Review")]
		[IRDescription("When selected, no review message will be generated for the lock and DOTL auxiliaries.")]
		public bool SuppressAuxReview { get; set; }

		/// <summary>
		/// Defaults to OnSeal, the 0 member, so a new configuration relocks when the door closes.
		/// </summary>
		[Column]
		[IRCategory("Options")]
		[IRDisplayName("Re Lock Mode")]
		[IRDescription("Determines when a door should be re-locked after a valid access (or timed unlock command).\r\nThe door always re-locks after the time-out, but can also re-lock earlier when the Door opens / closes.")]
		public DoorRelockModes ReLockMode { get; set; } = DoorRelockModes.OnSeal;
		/// <summary>
		/// Members take implicit values 0, 1 and 2 in declaration order, so inserting a member
		/// before OnOpen would renumber the members after it.
		/// </summary>
		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum DoorRelockModes : byte
		{
			[IRDescription("On Door Close")]
			OnSeal = 0,
			[IRDescription("On Timeout")]
			TimeOnly,
			[IRDescription("On Door Open")]
			OnOpen
		}

		[Column]
		[IRCategory("Options")]
		[IRDisplayName("No Passback On Entry")]
		[IRDescription("When selected, a user 'entering' via this door will not have their 'anti-passback' area changed.\r\nThe area counts and the software's user status remain unaffected.")]
		public bool NoPassbackOnEntry { get; set; } = false;

		[Column]
		[IRCategory("Options")]
		[IRDisplayName("No Passback On Exit")]
		[IRDescription("When selected, a user 'exiting' via this door will not have their 'anti-passback' area changed.\r\nThe area counts and the software's user status remain unaffected.")]
		public bool NoPassbackOnExit { get; set; } = false;

		/// <summary>
		/// Tick storage for ForceDebounce. The editor allows up to 6553500 ms (1 h 49 min 13.5 s),
		/// and its edit mask shows tenths of a second, which ticks hold without loss.
		/// </summary>
		[Column]
		public long ForceDebounceTicks { get; set; }

		[PersistedProperty("ForceDebounceTicks")]
		[TimeEditor(MinimumValueMS = 0, MaximumValueMS = 6553500, EditMask = "h 'hours' mm 'mins' ss.f 'secs'")]
		[IRCategory("Debounce")]
		[IRDisplayName("Force Debounce")]
		[IRDescription("Determines the period of time that the Reed Switch and/or Tongue Sense Input is shunted after the Door is closed, to prevent Door “bounce” from triggering a false Forced Door alarm.")]
		public TimeSpan ForceDebounce
		{
			get
			{
				return TimeSpan.FromTicks(ForceDebounceTicks);
			}
			set
			{
				ForceDebounceTicks = value.Ticks;
			}
		}

		[Column]
		[IRCategory("Door Configuration")]
		[IRDisplayName("Door State Follows Area State")]
		[IRDescription("Select if the Door state is to be controlled by the status of the Inside and/or Outside Area.\r\n\r\nNone - Door state is not controlled by Area status.\r\nInside - Door state is controlled by Inside Area status.\r\nOutside - Door state is controlled by Outside Area status.\r\nEither - Door state is unlocked when either the Inside or Outside Area is disarmed.\r\nBoth - Door state is unlocked when the Inside and Outside Areas are both disarmed.\r\nLock Either - lock the door if either inside or outside area arms, don't unlock based on area.")]
		public DoorFollowsAreaState DoorStateFollowsArea { get; set; } = DoorFollowsAreaState.None;
		/// <summary>
		/// Values run from 0 to 5 by declaration order. None is 0, so a zero value means the door
		/// ignores area state.
		/// </summary>
		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum DoorFollowsAreaState : byte
		{
			[IRDescription("(None)")]
			None = 0,		// means don't pay attention to lock state
			[IRDescription("Inside Area")]
			InsideArea,		// lock follows inside area
			[IRDescription("Outside Area")]
			OutsideArea,	// lock follows outside area
			[IRDescription("Either Area")]
			EitherArea,		// lock follows or/union of the 2 areas
			[IRDescription("Both Areas")]  
			BothAreas,  	// lock follows and/intersection of the 2 areas
			[IRDescription("Lock Either")]  
			LockEither // lock follows or/union of the 2 areas for lock, but doesn't use areas for unlocking
		}

		[Column]
		[IRCategory("Door Configuration")]
		[IRDisplayName("Physical Type")]
		[IRDescription("The physical type of the door being programmed.")]
		public PhysicalTypes PhysicalType { get; set; } = PhysicalTypes.Normal;
		/// <summary>
		/// Normal is 0, so a zero value and new configurations both mean an ordinary door. The two
		/// roller members are the door types the InhibitInput description refers to.
		/// </summary>
		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum PhysicalTypes : byte
		{
			[IRDescription("Normal")]
			Normal = 0,
			[IRDescription("Roller (Up - Down)")]
			RollerUpDown,
			[IRDescription("Roller (Toggle)")]
			RollerToggle,
		}

		/// <summary>
		/// Typed as the general Entity and narrowed to Input by TypeFilter. Its column is named
		/// InhibitInput, without the _ID suffix that the other references use.
		/// </summary>
		[IRCategory("Door Configuration")]
		[IRDisplayName("Inhibit Input")]
		[IRDescription("The input that is wired to detect something blocking the physical path of a roller door.")]
		[ManyToOne(ColumnName = "InhibitInput")]
		[TypeFilter(typeof(Input))]
		public Entity InhibitInput { get; set; }

		/// <summary>
		/// This property has no initializer, so new configurations start as Permissive, the 0
		/// member.
		/// </summary>
		[Column]
		[IRCategory("Behaviour")]
		[IRDisplayName("When Offline")]
		[IRDescription("Determines how this door will behave when offline from the controller.")]
		public OfflineInclination WhenOffline { get; set; }
		/// <summary>
		/// Every member has an explicit value, so reordering the members does not change the
		/// numbers they map to.
		/// </summary>
		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum OfflineInclination : byte
		{
			[IRDescription("Permissive")]
			Permissive = 0,
			[IRDescription("Restrictive")]
			Restrictive = 1,
			[IRDescription("No Access")]
			NoAccess = 2,
		}

		/// <summary>
		/// DoorAction, TwoBadgeAction and PrivacyAction each map to their own foreign-key column,
		/// so one configuration can hold three separate actions.
		/// </summary>
		[ManyToOne(ColumnName = "DoorAction_ID")]
		[IRCategory("Behaviour")]
		[IRDisplayName("Access Granted Action")]
		[IRDescription("Action to be performed when a user is granted access to the door.\r\nThe qualifier inside this action is processed differently to other actions.\r\n Valid types are 'User' and 'Permission Group', they indicate which users should have the action performed.\r\n\r\nNote: Only the Assert edge can be triggered.")]
		[Composition]
		public Action DoorAction { get; set; }

		[ManyToOne(ColumnName = "TwoBadgeAction_ID")]
		[IRCategory("Behaviour")]
		[IRDisplayName("Two Badge Action")]
		[IRDescription("Action to be performed when the arm mode (in reader programming) is 'Execute Action on 2 swipes' and a card is presented twice.")]
		[Composition]
		public Action TwoBadgeAction { get; set; }

		/// <summary>
		/// Requires firmware 25.0, which is higher than the 22.2 needed by the anti-passback
		/// periods.
		/// </summary>
		[ManyToOne(ColumnName = "PrivacyAction_ID")]
		[IRCategory("Privacy")]
		[IRDisplayName("Privacy Action")]
		[IRDescription("Action to be performed when the privacy state of the door is changed.")]
		[RequiredFirmwareVersion("25.0")]
		[Composition]
		public Action PrivacyAction { get; set; }

		/// <summary>
		/// Returns true for every Integriti door configuration and does not depend on any stored
		/// field.
		/// </summary>
		public override bool CanHaveDynamicUnlockTime => true;

		/// <summary>
		/// Sets the starting value of SuppressAuxReview. Unlike the other boolean options, that
		/// property has no initializer, so without this line a new configuration would start with
		/// aux reviews generated.
		/// </summary>
		protected override void Preconstructor()
		{
			// The base setup runs first, so the value set below is applied after it.
			base.Preconstructor();
			SuppressAuxReview = true;
		}
	}
}
