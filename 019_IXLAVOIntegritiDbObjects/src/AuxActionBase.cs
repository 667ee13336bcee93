using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// Base action used for turning on/off an auxiliary or group of auxiliaries.
	/// </summary>
	[EntityDisplayName("Auxiliary Action", "Auxiliary Actions")]
	[PostSharp.Patterns.Model.NotifyPropertyChanged]
	public abstract partial class AuxActionBase : EntityAction
	{
		protected AuxActionBase() : base() { }

		/// <summary>
		/// The type of control required for this Aux.
		/// </summary>
		[IRCategory("Configuration")]
		[IRDisplayName("Control Type")]
		[IRDescription("Select the type of control required for this Auxiliary/Aux List." + "\r\n" + "\n"
		+ "Normal - Auxiliary will be controlled as specified in the Action." + "\r\n"
		+ "Timed Only - If a timer is currently running on the Auxiliary, the timer will be restarted with the new timer value." + "\r\n"
		+ "Leave Timer - If a timer is currently running on the Auxiliary, it will not be refreshed.")]
		[ORM.Mapping.Column]
		public AuxActionRefreshTypes AuxRefreshType { get; set; }
		/// <summary>
		/// Timer value in ticks when the Aux is going to be turned on for X time to Y time
		/// </summary>
		[ORM.Mapping.Column]
		public long OnTimeTicks { get; set; }
		/// <summary>
		/// OnTime is stored through OnTimeTicks; 65535000 ms is 65535 seconds, just over 18 hours.
		/// </summary>
		[Visibility(VisLevel.Default_WithAutoExpand)]
		[ORM.Mapping.PersistedProperty(nameof(OnTimeTicks))]
		[IRDisplayName("On Time")]
		[IRCategory("Time")]
		[IRDescription("If the Auxiliary action requires an On timer, program the timer value in Hours, Minutes and Seconds.")]
		[TimeEditor(MinimumValueMS = 0, MaximumValueMS = 65535000, EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
		public TimeSpan OnTime { get { return TimeSpan.FromTicks(OnTimeTicks); } set { OnTimeTicks = value.Ticks; } }

		/// <summary>
		/// Timer value in ticks when the Aux is going to be turned off for X time to Y time
		/// </summary>
		[ORM.Mapping.Column]
		public long OffTimeTicks { get; set; }
		/// <summary>
		/// Timer value in ticks when the Aux is going to be turned off for X time to Y time
		/// </summary>
		[IRDescription("If the Auxiliary action requires an Off timer, program the timer value in Hours, Minutes and Seconds.")]
		[TimeEditor(MinimumValueMS = 0, MaximumValueMS = 65535000, EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
		[IRCategory("Time")]
		[IRDisplayName("Off Time")]
		[ORM.Mapping.PersistedProperty(nameof(OffTimeTicks))]
		public TimeSpan OffTime { get { return TimeSpan.FromTicks(OffTimeTicks); } set { OffTimeTicks = value.Ticks; } }

		/// <summary>
		/// Delay on instead of timed on.
		/// </summary>
		[ORM.Mapping.Column]
		[IRDescription("Delay On instead of Timed On")]
		[IRCategory("Time")]
		[IRDisplayName("Delay On")]
		public bool DelayOn { get; set; }
		/// <summary>
		/// Delay off instead of timed off.
		/// </summary>
		[IRDescription("Delay Off instead of Timed Off")]
		[ORM.Mapping.Column]
		[IRDisplayName("Delay Off")]
		[IRCategory("Time")]
		public bool DelayOff { get; set; }

		/// <inheritdoc/>
		public override string GetActionDescription(ActionEdgeType edgeType)
		{
			// The state name depends on the edge, so an Assert and a DeAssert of the same action
			// can read differently.
			string description = $"Turn {Entity} {ActionInfo.GetStateName(ActionType, GetActionToTake(edgeType))}";
			var timerValue = 0L;
			// Only Assert uses OnTime and only DeAssert uses OffTime; any other edge shows no
			// timer.
			if (edgeType == ActionEdgeType.Assert)
			{
				// The cast drops fractions of a second, so 1.9 seconds shows as 1 and anything
				// under one second shows no timer.
				timerValue = (long)OnTime.TotalSeconds;
			}
			else if (edgeType == ActionEdgeType.DeAssert)
			{
				timerValue = (long)OffTime.TotalSeconds;
			}
			// A zero timer adds nothing, so an untimed action reads as a plain turn on or off.
			if (timerValue > 0)
			{
				// The number is whole seconds with no unit, e.g. 90 seconds reads "for 90".
				description = $"{description} for {timerValue}";
			}

			var delayText = new System.Text.StringBuilder();
			if (DelayOn)
				delayText.Append(IXLAVO.Util.TS.Translate("Delay On"));
			if (DelayOff)
			{
				// The separator is added only when Delay On is already present, giving "(Delay On,
				// Delay Off)" when both are set.
				if (delayText.Length > 0)
					delayText.Append(", ");
				delayText.Append(IXLAVO.Util.TS.Translate("Delay Off"));
			}
			if (delayText.Length > 0)
			{
				return $"{description} ({delayText})";
			}
			return description;
		}

		/// <inheritdoc/>
		public override void SetPrimaryTimeParameter(TimeSpan timeSpan)
		{
			// The primary time always sets OnTime; OffTime is left unchanged.
			OnTime = timeSpan;
		}
	}
}
