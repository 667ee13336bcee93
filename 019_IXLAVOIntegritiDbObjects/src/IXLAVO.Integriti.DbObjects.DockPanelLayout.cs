using System;
using System.Data;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// A DockPanelLayout contains all the information to describe a docked panel
	/// </summary>
	[Serializable]
	[Table]
	public abstract class DockPanelLayout : DBObject
	{
		protected DockPanelLayout()
		{
		}

		/// <summary>
		/// The database generates the identity value when the row is inserted.
		/// </summary>
		[PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
		public long ID { get; set; }

		/// <summary>
		/// Deleting or orphaning a panel from its parent layout also removes it from the database.
		/// </summary>
		[ManyToOne(ColumnName = "Layout_ID", CascadeDelete = CascadeType.Cascade)]
		public Layout ParentLayout { get; set; }

		//Then some panel properties
		[Column(FieldType = DbType.Xml)] 
		public string PanelLayoutData { get; set; }
	}
}
