/*
 * Defines the RF remote template entity: a controller-scoped record mapped to its own table,
 * holding four action slots, two area slots, two input slots and three option flags. Each slot is
 * a many-to-one reference stored in a named column, and the flags are plain columns. Identity for
 * equality and hashing comes from ID alone.
 */
using System;
using IXLAVO.ORM.Mapping;
using PostSharp.Patterns.Model;
using PostSharp.Patterns.Collections;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Entity.Changes;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable]
	[Table]
	[TypeId(EntityType.FobTemplate)]
    [EntityDisplayName("RF Remote Template", "RF Remote Templates")]
	public class FobTemplate : ControllerEntity
	{
		#region Contructors
		/// <summary>
		/// Leaves every slot and flag at its default; the other constructor hands the owning
		/// controller and number to ControllerEntity.
		/// </summary>
		public FobTemplate()
		{

		}
		public FobTemplate(Controller controller, int number) : base(controller, number) { }

		#endregion


		/// <summary>
		/// Must stay in step with the TypeId attribute above, which names the same EntityType.
		/// </summary>
		protected override EntityType EntityType { get { return EntityType.FobTemplate; } }

		/// <summary>
		/// A fixed bound that overrides the base value and does not vary with the controller.
		/// </summary>
		public override int MaxAddressSize
		{
			get
			{
				return 65535;
			}
		}

		/// <summary>
		/// Null and any object that is not a FobTemplate give false; otherwise only the two IDs are
		/// compared.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj as FobTemplate == null)
			{
				return false;
			}

			FobTemplate other = (FobTemplate)obj;
			return this.ID.Equals(other.ID);
		}

		/// <summary>
		/// Built from ID like Equals, so equal templates hash alike; changing ID while the object
		/// sits in a hash set would strand it.
		/// </summary>
		public override int GetHashCode()
		{
			return this.ID.GetHashCode();
		}
		#region Button Definition

		/// <summary>
		/// The four action slots are composition references, each kept as a foreign key in its own
		/// column.
		/// </summary>
		[Composition]
		[IRCategory("Button Definitions")]
		[IRDisplayName("Action 1")]
		[IRDescription("1st action to take")]
		[ManyToOne(ColumnName = "Action1")]
		public Action Action1 { get; set; }

		[Composition]
		[IRCategory("Button Definitions")]
		[IRDisplayName("Action 2")]
		[IRDescription("2nd action to take")]
		[ManyToOne(ColumnName = "Action2")]
		public Action Action2 { get; set; }

		[Composition]
		[IRCategory("Button Definitions")]
		[IRDisplayName("Action 3")]
		[IRDescription("3rd action to take")]
		[ManyToOne(ColumnName = "Action3")]
		public Action Action3 { get; set; }

		[Composition]
		[IRCategory("Button Definitions")]
		[IRDisplayName("Action 4")]
		[IRDescription("4th action to take")]
		[ManyToOne(ColumnName = "Action4")]
		public Action Action4 { get; set; }

		/// <summary>
		/// Typed as Entity because the filter allows either an Area or an AreaList here.
		/// </summary>
		[TypeFilter(typeof(Area), typeof(AreaList))]
		[IRCategory("Button Definitions")]
		[IRDisplayName("Area 1")]
		[IRDescription("1st area or area list to control")]
		[ManyToOne(ColumnName = "Area1")]
		public Entity ControlArea1 { get; set; }

		[TypeFilter(typeof(Area), typeof(AreaList))]
		[IRCategory("Button Definitions")]
		[IRDisplayName("Area 2")]
		[IRDescription("2nd area or area list to control")]
		[ManyToOne(ColumnName = "Area2")]
		public Entity ControlArea2 { get; set; }

		/// <summary>
		/// The filter narrows the input slots to Input entities only.
		/// </summary>
		[TypeFilter(typeof(Input))]
		[IRCategory("Button Definitions")]
		[IRDisplayName("Input 1")]
		[IRDescription("1st Input to trigger")]
		[ManyToOne(ColumnName = "Input1")]
		public Entity Input1 { get; set; }

		[TypeFilter(typeof(Input))]
		[IRCategory("Button Definitions")]
		[IRDisplayName("Input 2")]
		[IRDescription("2nd Input to trigger")]
		[ManyToOne(ColumnName = "Input2")]
		public Entity Input2 { get; set; }

		#endregion

		#region Button Options

		/// <summary>
		/// The option flags map straight to boolean columns with no checks.
		/// </summary>
		[Column]
		[IRCategory("Options")]
		[IRDisplayName("Needs 6 Digits")]
		[IRDescription("If PIN Code operation is selected, this option forces a requirement for PIN Codes to be 6 digits long.")]
		public bool NeedsSixDigits { get; set; }

		[Column]
		[IRCategory("Options")]
		[IRDisplayName("Needs PIN for Actions")]
		[IRDescription("PIN Code is required to control actions.  Only relevant to Paradox REM3.")]
		public bool NeedsPinForProgramming { get; set; }

		[Column]
		[IRCategory("Options")]
		[IRDisplayName("Needs PIN for Area On/Off")]
		[IRDescription("PIN Code is required for Area On/Off operations.  Only relevant to Paradox REM3.")]
		public bool NeedsPinForOnOff { get; set; }
		#endregion
	}
}
