/*
 * Models an auxiliary list as a global entity whose members are Auxiliary objects, mapped through
 * a many-to-many link table. It exposes that same collection untyped through Items and ItemType,
 * so callers can treat it like any other list entity.
 */
namespace IXLAVO.Integriti.DbObjects
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using IXLAVO.ORM.Mapping;

	using IXLAVO.Util.Translation;
	using Translation = IXLAVO.Util.Translation;

	[Serializable]
	[Table]
	[Translation.EntityDisplayName("Auxiliary List", "Auxiliary Lists")]
    [TypeId(EntityType.AuxList)]
	public class AuxiliaryList : GlobalEntity, IListEntity
	{
		public AuxiliaryList()
			: base()
		{
		}

		public AuxiliaryList(int number)
			: base()
		{
			this.Number = number;
		}

		#region Entity Type

		protected override EntityType EntityType
		{
			get
			{
				return EntityType.AuxList;
			}
		}

		#endregion  //Entity Type

		#region IList Items

		/// <summary>
		/// Returns the Auxiliaries list object itself, not a copy, so items added through Items
		/// show in Auxiliaries; if Auxiliaries is set to null, this returns null.
		/// </summary>
		public IList Items
		{
			get
			{
				return this.Auxiliaries;
			}
		}

		public Type ItemType
		{
			get
			{
				return typeof(Auxiliary);
			}
		}

		#endregion  //IList items

		#region Constructors

		protected override void Preconstructor()
		{
			base.Preconstructor();
			// Starts Auxiliaries as an empty list, so Items is not null unless Auxiliaries is
			// later replaced.
			this.Auxiliaries = new List<Auxiliary>();
		}

		#endregion

		#region Property Members

		[ManyToMany("RefAuxiliaryList", LocalColumnName = "AuxiliaryList_ID")]
		[IRDisplayName("Auxiliaries")]
		[IRDescription("Assign the required Auxiliaries to the list.   Select from the available Auxiliaries in the “Not In List” field.   Up to 16 Auxiliaries can be assigned to an Auxiliary List.")]
		[Visibility(VisLevel.ImportExportAndFilter)]
		public List<Auxiliary> Auxiliaries { get; set; }

		#endregion

	}
}
