/*
 * Adds plain boolean auto-properties to the partial ControlModule class. Each is tagged with a
 * Column attribute whose ColumnName is the property name without its depricated_ prefix. The
 * values are only stored and returned, and nothing here reads or checks them.
 */
using IXLAVO.Util.Translation;


using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// The Control module object
	/// </summary>
	public partial class ControlModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
	{
		#region Depricated Legacy Access Control
		/// <summary>
		/// The reed flags cover doors 3 to 8, one property per door.
		/// </summary>
		[Column( ColumnName = "Door3EnableReed" )]
		public bool depricated_Door3EnableReed { get; set; }
		[Column( ColumnName = "Door4EnableReed" )]
		public bool depricated_Door4EnableReed { get; set; }
		[Column( ColumnName = "Door5EnableReed" )]
		public bool depricated_Door5EnableReed { get; set; }
		[Column( ColumnName = "Door6EnableReed" )]
		public bool depricated_Door6EnableReed { get; set; }
		[Column( ColumnName = "Door7EnableReed" )]
		public bool depricated_Door7EnableReed { get; set; }
		[Column( ColumnName = "Door8EnableReed" )]
		public bool depricated_Door8EnableReed { get; set; }
		/// <summary>
		/// The tongue flags cover doors 1 to 7, following the same one-property-per-door pattern.
		/// </summary>
		[Column( ColumnName = "Door1Tongue" )]
		public bool depricated_Door1Tongue { get; set; }
		[Column( ColumnName = "Door2Tongue" )]
		public bool depricated_Door2Tongue { get; set; }
		[Column( ColumnName = "Door3Tongue" )]
		public bool depricated_Door3Tongue { get; set; }
		[Column( ColumnName = "Door4Tongue" )]
		public bool depricated_Door4Tongue { get; set; }
		[Column( ColumnName = "Door5Tongue" )]
		public bool depricated_Door5Tongue { get; set; }
		[Column( ColumnName = "Door6Tongue" )]
		public bool depricated_Door6Tongue { get; set; }
		[Column( ColumnName = "Door7Tongue" )]
		public bool depricated_Door7Tongue { get; set; }
		#endregion
	}
}
