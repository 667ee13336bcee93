using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable]
	[EntityDisplayName("Permission Group Permission", "Permission Group Permissions")]
	[Table]
	[Index("IX_PGID", false, "PermissionGroup")]
	public class PermissionGroupPermission : ExpiringPermissionQpair
	{
		public PermissionGroupPermission()
		{
		}


		/// <summary>
		/// Sets only What and When; PermissionGroup and the start and expiry times stay unset until
		/// assigned.
		/// </summary>
		public PermissionGroupPermission(Entity what, Entity when)
		{
			this.What = what;
			this.When = when;
		}


		/// <summary>
		/// Permission Group that this permission belongs to.
		/// </summary>
		[ManyToOne(CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
		public PermissionGroup PermissionGroup { get; set; }

		/// <summary>
		/// Set by the lock plug-in's (056) import on a permission that the lock server lists with no
		/// timezone (-1); no column names it, so it is not stored.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool Greyed { get; set; }
	}
}
