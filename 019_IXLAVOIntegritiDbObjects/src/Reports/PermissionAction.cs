namespace IXLAVO.Integriti.DbObjects.Reports
{
	/// <summary>
	/// UseEntity is pinned to 0 and the others follow in order.
	/// </summary>
	public enum PermissionAction
	{
		UseEntity = 0,
		Arm,
		DisArm,
		Entry,
		Exit,

		// The rule PermissionResolver records for an entity that is neither door nor area (020).
		Read = UseEntity
	}
}
