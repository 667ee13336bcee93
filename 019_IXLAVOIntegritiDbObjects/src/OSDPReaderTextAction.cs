namespace IXLAVO.Integriti.DbObjects
{
	using System;
	using IXLAVO.ORM.Mapping;
	using IXLAVO.Util;
	using IXLAVO.Util.Translation;
	using System.Reflection;

	/// <summary>
	/// Table for storing OSDP Reader Text action.
	/// </summary>
	[TypeId(ActionType.OSDPReaderTextAction)]
	[Union]
	[RequiredFirmwareVersion("26.0")]
	[EntityDisplayName("OSDP Reader Text Action", "OSDP Reader Text Actions")]
	[Serializable]
	public partial class OSDPReaderTextAction : EntityAction
	{
		/// <inheritdoc/>
		public override ActionType ActionType
		{
			get
			{
				return ActionType.OSDPReaderTextAction;
			}
		}

		/// <summary>
		/// The module this OSDP Reader Text action applies to.
		/// </summary>
		[IRDescription("Select the module to modify the OSDP Reader Text Action for.")]
		[IRDisplayName("Module")]
		[IRCategory("Configuration")]
		[TypeFilter(typeof(LANModuleBase))]
		[Visibility(VisLevel.Default_WithAutoExpand)]
		public new Entity Entity
		{
			get
			{
				// Hidden with new only to attach the module filter and display attributes; storage
				// stays in the base Entity.
				return base.Entity;
			}

			set
			{
				base.Entity = value;
			}
		}

		/// <summary>
		/// The reader number on the OSDP Module.
		/// </summary>
		[IRDescription("Reader on Module to apply Text action to.")]
		[IRDisplayName("Reader Number")]
		[IRCategory("Configuration")]
		[TypeFilter(typeof(LANModuleBase))]
		[Column]
		public byte ReaderNumber { get; set; }

		/// <summary>
		/// Text mode to select. Either Permanent, Temporary or Default.
		/// </summary>
		[IRDescription("Permanent: Display selected LCD Message permanently. \r\nTemporary: Display selected LCD Message temporarily for the duration set in Temporary Display Time. " +
		"\r\nDefault: Display the Idle Text configured for this OSDP Reader.")]
		[IRDisplayName("Text Mode")]
		[IRCategory("Configuration")]
		[Column]
		public OSDPTextModes TextMode { get; set; }

		/// <summary>
		/// When to update the text. Applicable only for Permanent and Default TextModes.
		/// </summary>
		[IRDescription("Select when to update the text. Applicable only for Text Mode Permanent and Default. " +
		"\r\nUpdate Immediately: Display the selected Text immediately. \r\nWait before Updating: Wait for Temporary Text to time out before displaying Permanent text.")]
		[IRCategory("Configuration")]
		[IRDisplayName("Text Update Option")]
		[Column]
		public OSDPTextUpdateOptions TextUpdateOption { get; set; }

		/// <summary>
		/// The LCD Message to display. Applicable only for Permanent and Temporary TextModes.
		/// </summary>
		[IRDescription("Select the LCD Message to display.")]
		[IRDisplayName("LCD Message")]
		[IRCategory("Configuration")]
		[ManyToOne(ColumnName = "LCDMessage_ID")]
		[Visibility(VisLevel.Default_WithAutoExpand)]
		public LCDMessage LCDMessage { get; set; }

		/// <summary>
		/// The Temporary Display Time in ticks. Applicable only for Temporary TextModes.
		/// </summary>
		[Column]
		public long TemporaryTextModeDisplayTicks { get; set; }

		/// <summary>
		/// The Temporary Display Time. Applicable only for Temporary TextModes.
		/// </summary>
		[IRDescription("The Temporary text display time in Minutes and Seconds. Max up to 255 seconds or 4 minutes 15 seconds. Valid only when selected Text Mode is Temporary.")]
		[TimeEditor(MinimumValueMS = 0, MaximumValueMS = 255000, EditMask = "m 'mins' ss 'secs'")]
		[IRDisplayName("Temporary Display Time")]
		[IRCategory("Configuration")]
		public TimeSpan TemporaryTextModeDisplayTime
		{
			get
			{
				// The persisted ticks column is the only storage; this property is a TimeSpan view
				// over it for the time editor, so it carries no Column attribute.
				return TimeSpan.FromTicks(TemporaryTextModeDisplayTicks);
			}

			set
			{
				// Whole ticks are stored, so a value such as 4 min 15 s round-trips exactly as
				// 2,550,000,000 ticks.
				TemporaryTextModeDisplayTicks = value.Ticks;
			}
		}

		/// <inheritdoc/>
		public override string GetActionDescription(ActionEdgeType edgeType)
		{
			// The state name depends on the edge type, so rising and falling edges can describe
			// different actions.
			return TS.TranslateFS("{0} OSDP Reader Text Action on {1}", ActionInfo.GetStateName(this.ActionType, this.GetActionToTake(edgeType)), this.GetEntityName());
		}

		/// <inheritdoc/>
		public override bool IsPropertyVisible(string propertyName)
		{
			switch (propertyName)
			{
				// Only Temporary mode uses the display time; the editor allows 0 to 255000 ms, so
				// the stored ticks are at most 2,550,000,000 (255 s at 10,000 ticks per ms).
				case nameof(TemporaryTextModeDisplayTime):
					return TextMode == OSDPTextModes.Temporary;

				// The message is shown for Permanent and Temporary; Default shows the reader's
				// configured Idle Text, so no message is needed there.
				case nameof(LCDMessage):
					return TextMode != OSDPTextModes.Default;

				// The update option applies to Permanent and Default only; a Temporary message has
				// no pending temporary text to wait for.
				case nameof(TextUpdateOption):
					return TextMode != OSDPTextModes.Temporary;

				// Every other property keeps the visibility rules of the base action.
				default:
					return base.IsPropertyVisible(propertyName);
			}
		}
	}
}
