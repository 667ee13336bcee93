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
	}
}
