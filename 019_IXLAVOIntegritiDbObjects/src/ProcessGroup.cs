using IXLAVO.ORM;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// Represents a Process Group.
	/// ProcessGroup's functions are:
	///  * Set input to generate transitions for events
	///  * Chooses to process logic for 24h, entry or exit logic for an input
	///  * Assigns a siren tone a Process Group
	///  * Assign report codes to Input State transitions
	///  
	/// **Related Classes**
	/// [InputSetting](Integriti-Concepts-Input-List)
	/// [SirenDriver](Integriti-Concepts-Siren-Driver-List)
	/// [SirenSpeaker](Integriti-Concepts-Siren-Speaker-List)
	/// [MessageReport](Integriti-Concepts-Message-Report-List)
	/// [MessageCommsTask](Integriti-Concepts-Message-Comms-List)
	/// [DoorOutput](Integriti-Concepts-Door-Output-List)
	/// </summary>
	[Serializable]
	[EntityDisplayName("Process Group", "Process Groups")]
	[TypeId(EntityType.ProcessGroup)]
	[Table()]
	public partial class ProcessGroup : GlobalEntity
	{
		/// <summary>
		/// Private copy of SIT description.
		/// </summary>
		private const string AreaInputsXmlQuery = @"Stuff (( Select ', ' + IsNull(ea.Name, '[BLANK]') + ' (' + IsNull(ei.Name, '[BLANK]') + ')' From RefInputArea ria left join entity ea on ea.id = ria.Area_ID left join entity ei on ei.id = ria.Input_ID Where ria.ProcessGroup_ID = entity.id For XML Path('') ,TYPE).value('(./text())[1]','NVARCHAR(MAX)' ), 1, 2, '')";

		/// <summary>
		/// Lists the same area and input pairs as AreaInputsXmlQuery, in the form "Area (Input)"
		/// joined by ", ". For example, two rows give "Front (Door), Rear (PIR)". A missing area or
		/// input name shows as '[BLANK]'. It is written with string_agg, || and coalesce, while the
		/// XML form uses For XML Path and Stuff, whose arguments 1, 2 drop the leading ", ". Both
		/// queries must return the same text. Because of the group by, a group with no RefInputArea
		/// rows yields no row, so the subquery gives null rather than an empty string. Both queries
		/// depend on the outer query aliasing the entity table as "entity".
		/// </summary>
		private const string AreaInputsAggregateQuery = @"(Select string_agg(( coalesce(ea.Name, '[BLANK]') || ' (' || coalesce(ei.Name, '[BLANK]') || ')' ), ', ') From dbo.RefInputArea ria left join dbo.entity ea on ea.id = ria.Area_ID left join dbo.entity ei on ei.id = ria.Input_ID Where ria.ProcessGroup_ID = entity.id group by ria.ProcessGroup_ID)";		
		
		/// <summary>
		/// EntityType identifier
		/// </summary>	
		protected override EntityType EntityType
		{
			get
			{
				// This must match the TypeId attribute on the class, or the type code stored with
				// the row will not agree with the mapped type.
				return EntityType.ProcessGroup;
			}
		}

		/// <summary>
		/// This constructor is required for seralisation purposes
		/// </summary>
		public ProcessGroup()
		{
		}

		/// <summary>
		/// Create a new Process Group with a specified number.
		/// </summary>
		/// <param name="number">User entered number used as a secondary ID reference.</param>
		public ProcessGroup(int number) : this()
		{
			// The number is only assigned here; uniqueness and range are not checked by this
			// constructor. Chaining to this() keeps any setup in the parameterless constructor,
			// which serialisation also uses.
			this.Number = number;
		}

		private ZoneStates enableStatesValue;
		/// <summary>
		/// States to process 
		///
		/// The states selected here will be processed by this Process Group. 
		///
		/// Most devices only support one or more of the physical states; Alarm, 
		/// Tamper Low, Tamper High and Tamper.  Do not select other states for
		/// monitoring unless you understand how the relevant EOL scheme operates
		/// for those states.
		/// </summary>
		[IRCategory("States to Process")]
		[IRDisplayName("States for this PG")]
		[IRDescription("Select input states that will be processed by this Process Group.  \nMost devices only support one or more of the physical states; Alarm, Tamper Low, Tamper High and Tamper.  Do not select other states for monitoring unless you understand how the relevant EOL scheme operates for those states.")]
		[Composition]
		[ManyToOne(ColumnName="ProcessEnableStates")]
		public ZoneStates ProcessEnableStates
		{
			// Only states set here are handled by the group. The other flags act on these states,
			// so an empty set leaves them with nothing to do.
			get;set;
		}
		private bool entryZoneValue;
		/// <summary>
		/// Entry Zone
		///
		/// Inputs assigned this process group will have entry delay on selected states.
		///
		/// Tick to permit the process group to use entry delay.
		/// </summary>
		[IRDisplayName("Entry Zone")]
		[IRCategory("Processing")]
		[IRDescription("Inputs assigned this process group will have entry delay on selected states.")]
		[Column]
		public bool EntryZone
		{
			// Entry delay applies only to states selected in ProcessEnableStates.
			get;set;
		}
		private bool exitZoneValue;
	
		/// <summary>
		/// Exit Zone
		///
		/// Inputs assigned this process group will have exit delay on selected states.
		///
		/// Tick to permit the process group to use exit delay.
		/// </summary>
		[IRDisplayName("Exit Zone")]
		[IRCategory("Processing")]
		[IRDescription("Inputs assigned this process group will have exit delay on selected states.")]
		[Column]
		public bool ExitZone
		{
			// Exit delay applies only to states selected in ProcessEnableStates.
			get;set;
		}		
		private bool isProcessFlagThree;
		/// <summary>
		/// Primary Zone
		///
		/// Inputs assigned this process group can start an entry timer.
		///
		/// Tick to permit the process group to start entry timers.
		/// </summary>
		[IRDisplayName("Primary Zone")]
		[IRCategory("Processing")]
		[IRDescription("Inputs assigned this process group can start an entry timer.")]
		[Column]
		public bool PrimaryZone
		{
			// This allows an input to start an entry timer. The delay itself is governed by
			// EntryZone.
			get;set;
		}
		private bool isProcessFlagFour;
		/// <summary>
		/// Pulse Zone
		///
		/// Inputs assigned this process group will use the pulse count logic.
		///
		/// Tick to permit the process group to calculate pulse counts.
		/// </summary>
		[IRDisplayName("Pulse Zone")]
		[IRCategory("Processing")]
		[IRDescription("Inputs assigned this process group will use the pulse count logic.")]
		[Column]
		public bool PulseZone
		{
			// OnePulse only limits counting when pulse counting is enabled here.
			get;set;
		}
		private bool isProcessFlagFive;
		/// <summary>
		/// One Pulse
		///
		/// Inputs assigned this process group will only accumulate one pulse per input.
		///
		/// Tick to permit the process group to limit alarms to one pulse per period.
		/// </summary>
		[IRDisplayName("One Pulse")]
		[IRCategory("Processing")]
		[IRDescription("Inputs assigned this process group will only accumulate one pulse per input.")]
		[Column]
		public bool OnePulse
		{
			// This caps accumulation at one pulse per input. It has meaning only together with
			// PulseZone.
			get;set;
		}
		private bool isProcessFlagSix;
		/// <summary>
		/// No 24 Hour if Armed
		///
		/// Inputs assigned this process group will not process 24hr states if area is armed.
		///
		/// Tick to NOT process 24 hour states while this area is armed.
		/// </summary>
		[IRDisplayName("No 24 Hour if Armed")]
		[IRCategory("Processing")]
		[IRDescription("Inputs assigned this process group will not process 24hr states if area is armed.")]
		[Column]
		public bool No24HourIfOn
		{
			// This suppresses 24 hour processing while the area is armed, so it qualifies
			// Process24Hour.
			get;set;
		}
		private bool isProcessFlagSeven;
		/// <summary>
		/// Process 24-Hour
		///
		/// Inputs assigned this process group will process 'alarm' states as 24hr states.
		/// Inputs are processed the same, regardless of the On/Off state of the Area.
		///
		/// Tick to process 24 hour states.
		/// </summary>
		[IRDisplayName("Process 24 Hour")]
		[IRCategory("Processing")]
		[IRDescription("Inputs assigned this process group will process 'alarm' states as 24hr states.   Inputs are processed the same, regardless of the On/Off state of the Area.")]
		[Column]
		public bool Process24Hour
		{
			// When set, alarm states are processed the same way whether the area is on or off,
			// unless No24HourIfOn suppresses them while armed.
			get;set;
		}
		private bool arm2ndStageValue;
		/// <summary>
		/// Arm2ndStage
		///
		/// Refer EN50131
		///
		/// When selected, this option forces the area to arm for the second level of entry. 
		/// This option requires a 12 hour alarm latch.
		/// </summary>
		[IRDisplayName("2nd Stage Arm on restore")]
		[IRCategory("Processing")]
		[IRDescription("Refer EN50131")]
		[Column]
		public bool Arm2ndStage
		{
			get;set;
		}

		private bool enableStatesFlagOne;
		private bool enableStatesFlagTwo;
		private bool enableStatesFlagThree;
		private bool enableStatesFlagFour;
		private Entity linkedEntity;
		private bool inheritedFlagOne;
		private ProcessGroup parentProcessGroup;
		private ZoneStates messageEnableStates;
		private MessageCategory messageCategories;
		private ZoneStates reportingStates;
		private CommsTaskGroup commsTaskGroup;
		private bool inheritedFlagTwo;
		private bool inheritedFlagThree;
		private bool inheritedFlagFour;
		private bool inheritedFlagFive;
		private byte settingCode;
		private ushort delayShortValue;
		private SIAReportType siaReportType;
		private GenericReportType genericReportType;
		private Entity pinOwnerEntity;
		private ZoneStates inputStates;
		private ProcessGroup.EnPinType pinType;
		private byte pinIndex;
		private ProcessGroup.SirenTones sirenTone;
		private ZoneStates areaActionStatesOne;
		private ZoneStates areaActionStatesTwo;
		private ZoneStates areaActionStatesThree;
		private ZoneStates areaActionStatesFour;
		private bool inheritedFlagSix;
		private bool inheritedFlagSeven;
		private bool inheritedFlagEight;
		private ZoneStates zoneStateSlot01;
		private ZoneStates zoneStateSlot02;
		private ZoneStates zoneStateSlot03;
		private ZoneStates zoneStateSlot04;
		private ZoneStates zoneStateSlot05;
		private ZoneStates zoneStateSlot06;
		private ZoneStates zoneStateSlot07;
		private ZoneStates zoneStateSlot08;
		private ZoneStates zoneStateSlot09;
		private ZoneStates zoneStateSlot10;
		private ZoneStates zoneStateSlot11;
		private ZoneStates zoneStateSlot12;
		private ZoneStates zoneStateSlot13;
		private ZoneStates zoneStateSlot14;
		private ZoneStates zoneStateSlot15;
		private ZoneStates zoneStateSlot16;
		private string displayText;
	}
}
