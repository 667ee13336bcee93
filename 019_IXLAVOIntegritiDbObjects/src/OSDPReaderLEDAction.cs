/*
 * Defines a stored action that sets an OSDP reader LED on a chosen module, reader and LED index,
 * with on/off colours, flash periods, an overall duration and a permanent flag. Each time value is
 * stored as a long tick column, and a TimeSpan property that the editor attributes point at
 * converts to and from it. The human-readable description combines the action's state for an edge
 * with the entity name through translation.
 */
using System;   
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using PostSharp.Aspects;

using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable]
	[IXLAVO.ORM.Mapping.Union]
	[TypeId(ActionType.OSDPReaderLEDAction)]
	[EntityDisplayName("OSDP Reader LED Action", "OSDP Reader LED Actions")]
	[RequiredFirmwareVersion("25.2")]
	public partial class OSDPReaderLEDAction : EntityAction
	{
		/// <summary>
		/// Returns a fixed value that matches the TypeId attribute on the class.
		/// </summary>
		public override ActionType ActionType
		{
			get { return ActionType.OSDPReaderLEDAction; }
		}

		[Visibility(VisLevel.Default_WithAutoExpand)]
		[IRCategory("Configuration")]
		[TypeFilter(typeof(LANModuleBase))]
		[IRDisplayName("Module")]
		[IRDescription("Select the module to modify the OSDP Reader LED Action for.")]
		public new Entity Entity
		{
			get { return base.Entity; }
			set { base.Entity = value; }
		}

		[Column]
		[IRCategory("Configuration")]
		[IRDisplayName("Reader Number")]
		[IRDescription("Reader on Module to apply LED action to.")]
		[TypeFilter(typeof(LANModuleBase))]
		public byte ReaderNumber { get; set; }


		[Column]
		[IRCategory("Configuration")]
		[IRDisplayName("LED On Colour")]
		[IRDescription("Set the OSDP Reader LED On Colour.")]
		[Visibility(VisLevel.Default_WithAutoExpand)]
		[TypeFilter(typeof(LANModuleBase))]
		public IROSDPColour OnColour {get; set; } = IROSDPColour.RED;

		[Column]
		[IRCategory("Configuration")]
		[IRDisplayName("LED Off Colour")]
		[IRDescription("Set the OSDP Reader LED Off Colour.")]
		[Visibility(VisLevel.Default_WithAutoExpand)]
		[TypeFilter(typeof(LANModuleBase))]
		public IROSDPColour OffColour {get; set; }

		/// <summary>
		/// Raw storage behind Duration. One tick is 100 ns, so 2 seconds is stored as 20,000,000.
		/// </summary>
		[Column]
		public long TimeTicks { get; set; }

		[PersistedProperty("TimeTicks")]
		[IRCategory("Configuration")]
		[IRDisplayName("Duration")]
		[IRDescription("Total Temporary flash period before reverting to permanent settings (ignored for Permanent Actions)")]
		[TimeEditor(MaximumValueMS = 6553500L, MinimumValueMS = 0L, EditMask = "h 'hours' mm 'mins' ss 'secs'")]
		public TimeSpan Duration
		{
			// FromTicks and Ticks round-trip exactly, so no precision is lost between the column
			// and the editor.
			get { return TimeSpan.FromTicks(TimeTicks); }
			set { TimeTicks = value.Ticks; }
		}

		[Column]
		public long OnTimeTicks { get; set; }

		[PersistedProperty("OnTimeTicks")]
		[IRDisplayName("Flash On Period")]
		[IRCategory("Configuration")]
		[IRDescription("Temporary or Permanent flash On period (0 means no duration)")]
		[TimeEditor(MaximumValueMS = 25500L, MinimumValueMS = 0L, EditMask = "ss.f 'secs'")]
		[Visibility(VisLevel.Default_WithAutoExpand)]
		public TimeSpan OnTime
		{
			// For example, an OnTime of 0.5 s is stored as 5,000,000 ticks.
			get { return TimeSpan.FromTicks(OnTimeTicks); }
			set { OnTimeTicks = value.Ticks; }
		}
		
		[Column]
		public long OffTimeTicks { get; set; }

		[PersistedProperty("OffTimeTicks")]
		[IRDisplayName("Flash Off Period")]
		[IRCategory("Configuration")]
		[IRDescription("Temporary or Permanent flash Off period (0 means no duration)")]
		[TimeEditor(MaximumValueMS = 25500L, MinimumValueMS = 0L, EditMask = "ss.f 'secs'")]
		public TimeSpan OffTime
		{
			get { return TimeSpan.FromTicks(OffTimeTicks); }
			set { OffTimeTicks = value.Ticks; }
		}

		[Column]
		[IRCategory("Configuration")]
		[IRDisplayName("Permanent")]
		[IRDescription("Set for permanent and cleared for temporary LED operation")]
		[TypeFilter(typeof(LANModuleBase))]
		public bool Permanent { get; set; }

		[Column]
		[IRCategory("Configuration")]
		[IRDisplayName("LED Index")]
		[IRDescription("0 = first LED of the reader, 1 = Second LED of the reader, etc.")]
		[TypeFilter(typeof(LANModuleBase))]
		public byte LEDIndex { get; set; }


		public override string GetActionDescription(ActionEdgeType edgeType)
		{
			// GetActionToTake picks the state for the given edge, and GetStateName turns it into
			// {0}; the entity name fills {1}.
			return TS.TranslateFS("{0} OSDP Reader LED Action on {1}", ActionInfo.GetStateName(this.ActionType, GetActionToTake(edgeType)), GetEntityName());
		}
	}
}
