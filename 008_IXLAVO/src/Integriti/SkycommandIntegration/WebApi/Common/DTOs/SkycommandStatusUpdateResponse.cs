/*
 * Adds no members to ResponseBase; SkycommandStatusUpdateRequest names it as its response type.
 */
namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs
{
	public class SkycommandStatusUpdateResponse : ResponseBase
	{
	}
}
