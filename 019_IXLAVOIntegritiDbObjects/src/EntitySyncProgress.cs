/*
 * Maps rows of VSyncProgress to a read-only ORM object that shows, for each entity, its sync state
 * toward a controller along with its name, address, site and last modification. Relations are
 * resolved through foreign-key columns, and the stored type code in TypeID is turned into a
 * runtime Type on demand. The table mapping turns off DDL checking.
 */
using System;
using IXLAVO;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using static IXLAVO.ORM.Filter;
using IXLAVO.ORM.Query;
using IXLAVO.Util.Translation;
using System.ComponentModel.DataAnnotations;
namespace IXLAVO.Integriti.DbObjects
{
	[Serializable]
	[IXLAVO.ORM.Mapping.TableAttribute(NoDDLChecking = true, Name = "VSyncProgress")]
	[EntityDisplayName("Entity Sync Status", "Entity Sync Status")]
    public class EntitySyncProgress: IXLAVO.ORM.DBObject,  IPermissionableObject
	{
		public EntitySyncProgress()
		{
		}
		[IRDisplayName("Database ID")]
		[ReadOnly(true)]
		[PrimaryKey]
		public long ID { get; set; }
		private Entity _Entity;
		/// <summary>
		/// The related entity is joined on the ID column, the same column that carries the primary
		/// key.
		/// </summary>
		[ManyToOne(ColumnName = "ID")]
		[IRDisplayName("Entity")]
		[ReadOnly(true)]
		public Entity Entity { get => this._Entity;  set => this._Entity = value; }
		private string _Address;
		/// <summary>
		/// Address appears to users under the label "ID", which is separate from the database ID
		/// above.
		/// </summary>
		[IRDisplayName("ID")]
		[Column()]
		[ReadOnly(true)]
		public string Address { get => this._Address;  set => this._Address = value; }
		private string _Name;
		[IRDisplayName("Name")]
		[Column()]
		[ReadOnly(true)]
		public string Name { get => this._Name;  set => this._Name = value; }
		private Controller _Controller;
		[IRDisplayName("Controller")]
		[ManyToOne(ColumnName = "Controller_ID")]
		public Controller Controller { get => this._Controller;  set => this._Controller = value; }
		private string _Notes;
		[ReadOnly(true)]
		[IRDisplayName("Notes")]
		[Column(FieldLength = 2147483647)]
		[DataType(DataType.MultilineText)]
		public string Notes { get => this._Notes;  set => this._Notes = value; }
		private long _RowVersion;
		[IRDisplayName("RowVersion")]
		[Column()]
		[RowVersion()]
		[ReadOnly(true)]
		public long RowVersion { get => this._RowVersion;  set => this._RowVersion = value; }
		private long _SyncPending;
		[ReadOnly(true)]
		[IRDisplayName("To Sync")]
		[Column(ColumnName = "syncPending")]
		public long SyncPending { get => this._SyncPending;  set => this._SyncPending = value; }
		private EntityType _EntityType;
		[ReadOnly(true)]
		[Column()]
		public EntityType TypeID { get => this._EntityType;  set => this._EntityType = value; }
		/// <summary>
		/// The Type is derived from TypeID through EntityManager and is null when no entity info is
		/// found for that code. The empty setter discards assignments, so only TypeID determines
		/// the value.
		/// </summary>
		[PersistedProperty("TypeID")]
		[IRDisplayName("Item Type")]
		public Type EntityType { get => EntityManager.GetEntityInfo(TypeID)?.Type;  set { } }
		private SiteKeyword _Site;
		[IRDisplayName("Site")]
		[ManyToOne(ColumnName = "Site_ID")]
		[DelayLoad(false)]
		public SiteKeyword Site { get => this._Site;  set => this._Site = value; }
		private DateTime _ModifiedDate;
		[Column()]
		[Audit(Enabled = false)]
		[IRDisplayName("Last Modified")]
		[IRCategory("Details")]
		[Visibility(VisLevel.InGrid|VisLevel.InPropertyGrid|VisLevel.InWebInterface|VisLevel.ImportExport|VisLevel.Filter)]
		[ReadOnly(true)]
		public DateTime ModifiedDate { get => this._ModifiedDate;  set => this._ModifiedDate = value; }
		private Actor _ModifiedBy;
		[ManyToOne(ColumnName = "Actor_ID")]
		[Audit(Enabled = false)]
		[ReadOnly(true)]
		[IRCategory("Details")]
		[Visibility(VisLevel.InGrid|VisLevel.InPropertyGrid|VisLevel.InWebInterface|VisLevel.ImportExport|VisLevel.Filter)]
		[IRDisplayName("Last Modified By")]
		public Actor ModifiedBy { get => this._ModifiedBy;  set => this._ModifiedBy = value; }
	}
}
