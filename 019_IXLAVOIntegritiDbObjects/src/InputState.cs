/*
 * Holds the stored status of an input and turns it into a status colour and a status text.
 * SummaryDisplayHint and FormatStatus both give DisplayValue first place when it holds non-blank
 * text, then use StateMask, and then fall back to a default.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Entity.Changes;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeId(EntityStateType.Input)]
	[Union]
	public partial class InputState : EntityState
	{
		public InputState(long id) : base(id) { }
		public InputState() { }

		/// <summary>
		/// Returns the same EntityStateType.Input value that the TypeId attribute on the class
		/// uses.
		/// </summary>
		protected override EntityStateType StateType
		{
			get { return EntityStateType.Input; }
		}


		[Column]
		[IRDisplayName("Sticky Isolate")]
		public bool StickyIsolate { get; set; }

		[Column]
		public bool Licensed { get; set; }

		[IRDisplayName("States")]
		[Composition]
		[ManyToOne(ColumnName = "ZoneStates_ID")]
		public ZoneStates StateMask { get; set; }


		[Column]
		[IRDisplayName("Analog Value")]
		public int AnalogValue { get; set; }


		
		[Column]
		[IRDisplayName("Interpreted Value")]
		public string DisplayValue { get; set; }

		[Column]
		[IRDisplayName("Count Value")]
		public uint CountValue { get; set; }

		/// <summary>
		/// The bits are tested in a fixed order, so State1 is checked before State7 and an input
		/// with both set shows Red. A mask that is present but matches none of these falls through
		/// to the base hint.
		/// </summary>
		public override StatusDisplayHint SummaryDisplayHint(Entity obj) // can override this method if required
		{

			if (!String.IsNullOrWhiteSpace(DisplayValue))
				return new StatusDisplayHint() { Intensity = StatusIntensity.Normal };

			if (StateMask != null)
			{
				if (StateMask.State1)
					return new StatusDisplayHint() { Intensity = StatusIntensity.Red }; // alarm

				if (StateMask.State7)
					return new StatusDisplayHint() { Intensity = StatusIntensity.Normal }; //isolated

				if (StateMask.State6)
					return new StatusDisplayHint() { Intensity = StatusIntensity.Yellow }; //Fault

				if (StateMask.State16)
					return new StatusDisplayHint() { Intensity = StatusIntensity.Blue }; //tamper

				if (String.IsNullOrWhiteSpace(StateMask.ToString()))
					return new StatusDisplayHint() { Intensity = StatusIntensity.Green }; //sealed

			}

			return base.SummaryDisplayHint(obj);

		}
		protected override string FormatStatus()
		{
			if (!String.IsNullOrWhiteSpace(DisplayValue))
				return DisplayValue;

			if (StateMask != null)
			{
				string state = StateMask.ToString();
				if (String.IsNullOrWhiteSpace(state))
					state = TS.Translate("Sealed");

				// The suffix is also added to the Sealed text, so a blank mask with StickyIsolate
				// set gives "Sealed (Sticky)" in the current translation.
				if (StickyIsolate)
					state += " " + TS.Translate("(Sticky)");
				return state;
			}

			return TS.Translate("Unknown");

		}

	}
}
