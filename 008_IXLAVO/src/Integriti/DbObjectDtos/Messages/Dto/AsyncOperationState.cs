/*
 * Stages of an asynchronous operation; None, value 0, is the default.
 */
namespace IXLAVO.Integriti.DbObjectDtos.Messages.Dto
{
	public enum AsyncOperationState
	{
		None,
		Running,
		DoneOK,
		DoneCancelled,
		Warning,
		DoneFail,
		UnavailableAllDevices,
	}
}
