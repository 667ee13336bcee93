namespace IXLAVO.Integriti.DbObjects
{
	using IXLAVO.ORM;
	using IXLAVO.ORM.Mapping;
	using System.ComponentModel;

	/// <summary />
	[TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
	public class ControllerFlagsBase
		: DBObject
	{
		/// <summary />
		[PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
		public int ID { get; set; }


		/// <summary />
		public ControllerFlagsBase()
		{
		}
	}
}
