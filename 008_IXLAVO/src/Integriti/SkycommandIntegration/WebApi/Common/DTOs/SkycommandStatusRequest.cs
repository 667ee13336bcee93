/*
 * Request sent by POST to api/SkycommandStatus/UpdateSkycommandStatus with a status code and text;
 * the RequestBase type argument names the reply type.
 */
namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs
{
	[HttpRequestInfo("POST", "api/SkycommandStatus/UpdateSkycommandStatus")]
	public class SkycommandStatusUpdateRequest : RequestBase<SkycommandStatusUpdateResponse>
	{
		public EServiceStatus Status { get; set; }
		public string StatusText { get; set; }
	}

	public enum EServiceStatus
	{
		/// <summary>
		/// None is 0, the Status of a request where it was never set.
		/// </summary>
		None,
		Running,
		Warning_SelfRecovering,
		Initialising,
		Operational,
		PollingFailure,
		HandlingFailure,
	}
}
