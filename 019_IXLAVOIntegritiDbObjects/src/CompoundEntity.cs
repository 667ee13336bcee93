/*
 * Declares the compound entity as a serializable, table-mapped controller entity with type id
 * CompoundEntity. Its constructors pass straight to the base, it reports the matching entity type,
 * and it returns 65535 as MaxAddressSize.
 */
using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable, Table]
	[TypeId(EntityType.CompoundEntity), EntityDisplayName("Compound Entity", "Compound Entities")]
	public partial class CompoundEntity : ControllerEntity
	{
		public CompoundEntity() : base() { }

		public CompoundEntity(Controller controller, int number)
			: base(controller, number)
		{

		}

		protected override EntityType EntityType
		{
			get { return EntityType.CompoundEntity; }
		}

		public override int MaxAddressSize
		{
			get
			{
				return 65535;
			}
		}
	}
}
