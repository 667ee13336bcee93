namespace IXLAVO.Integriti.DbObjects.Messages
{
	/// <summary>
	/// Implicit values from 0 with None as the default; keep order when adding types.
	/// </summary>
	public enum NotificationTypes
	{
		None,
		ControllerCRCFailure,
		SyncError,

		// The controller server's warnings (ControllerSync)
		Warning,

		// Alert notices, which the System Designer lists in its notification window
		Alert
	}
}
