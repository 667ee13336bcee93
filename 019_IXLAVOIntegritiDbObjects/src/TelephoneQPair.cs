/*
 * Adapts the base pair to telephone numbers. It relabels What and Invert for display while
 * forwarding both to the base values, and overrides When with its own field. ToString turns the
 * three into a readable label.
 */
using System;
using System.ComponentModel;

using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
	[EntityDisplayName("Qualified Telephone Number", "Qualified Telephone Numbers")]
	[Serializable]
	[Table]
	public class TelephoneQPair : QPair
	{
		/// <summary>
		/// Backing store for the When override; the base auto-property's storage is not used by
		/// this class, and IsEquivilentTo reads this field through the virtual call.
		/// </summary>
		private Entity when;

		public TelephoneQPair()
		{
		}

		[IRDescription("Select a Telephone Number or Telephone Number List to use.")]
		[IRDisplayName("Telephone Number")]
		[TypeFilter(new Type[]
		{
			typeof(TelephoneNumber),
			typeof(TelephoneNumberList)
		})]
		public new Entity What
		{
			get
			{
				return base.What;
			}
			set
			{
				base.What = value;
			}
		}

		[IRDisplayName("Qualifier")]
		[IRDescription("If required, select a Qualifier to define when this Telephone Number will be valid.")]
		public override Entity When
		{
			get
			{
				return this.when;
			}
			set
			{
				this.when = value;
			}
		}

		[IRDisplayName("Invert Qualifier")]
		[IRDescription("Select Invert Qualifier to enable the Telephone Number when the Qualifier is invalid.")]
		public new bool Invert
		{
			get
			{
				return base.Invert;
			}
			set
			{
				base.Invert = value;
			}
		}

		/// <summary>
		/// Example: What "Main Line", When "Office Hours", Invert false gives "Main Line when
		/// Office Hours is Valid"; with no What the result is empty even if a qualifier is set, and
		/// with no When it is just the target text.
		/// </summary>
		public override string ToString()
		{
			var what = What?.ToString();
			var when = When?.ToString();

			if (what == null)
			{
				return string.Empty;
			}
			else if (what != null && when != null)
			{
				return $"{what} when {when} is {(Invert ? "Invalid" : "Valid")}";
			}
			else
			{
				return what;
			}
		}
	}
}
