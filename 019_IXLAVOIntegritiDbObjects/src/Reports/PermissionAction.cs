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
		Exit
	}
}
