/*
 * A permission setting stored in one byte. Its default value, 0, is Inherit.
 */
namespace IXLAVO.Integriti.DbObjects.Permissions
{
	public enum PermissionType : byte
	{
		Inherit = 0,
		Grant,
		Deny,
	}
}
