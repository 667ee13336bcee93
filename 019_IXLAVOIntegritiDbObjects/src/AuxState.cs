/*
 * Holds the mapped columns of an Aux entity's state and turns them into what is displayed: being
 * on raises a warning hint, and the status text prefers the stored display string over on/off.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeId(EntityStateType.Aux)]
	[Union]
	public class AuxState : EntityState
	{
		[Column]
		[IRDisplayName("Is On")]
		public bool IsOn { get; set; }

		[IRDisplayName("Analog Value")]
		[Column]
		public int AnalogValue { get; set; }

		[IRDisplayName("Interpreted Value")]
		[Column()]
		public string DisplayValue { get; set; }

		[IRDisplayName("Count Value")]
		[Column()]
		public uint CountValue { get; set; }

		public AuxState(long id) : base(id) {}
		public AuxState() {}

		protected override EntityStateType StateType { get { return EntityStateType.Aux; } }

		public override StatusDisplayHint SummaryDisplayHint(Entity obj)
		{
			// Only IsOn drives the hint; AnalogValue and CountValue never change it.
			return new StatusDisplayHint{Intensity = IsOn ? StatusIntensity.Warning : StatusIntensity.None};
		}

		protected override string FormatStatus()
		{
			// A blank or whitespace-only DisplayValue counts as absent, so "  " falls through to
			// the translated On/Off text.
			if (!string.IsNullOrWhiteSpace(DisplayValue)) return DisplayValue;

			if (!IsOn) return TS.Translate("Off");

			return TS.Translate("On");
		}
	}
}
