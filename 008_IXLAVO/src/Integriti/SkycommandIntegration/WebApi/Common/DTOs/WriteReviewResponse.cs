/*
 * Adds no members to ResponseBase; WriteReviewRequest names it as its response type.
 */
namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs
{
    public class WriteReviewResponse : ResponseBase
    {
    }
}
