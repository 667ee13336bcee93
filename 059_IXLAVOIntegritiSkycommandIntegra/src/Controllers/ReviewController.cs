/*
 * Serves an authorized POST at api/Reviews/Write. It turns a WriteReviewRequest into a Review and
 * saves it through the IReviewManager injected by the container, which Startup takes from the root
 * provider. The review has no actor and no controller and uses the SkycommandIntegration
 * transition. Its level is converted from the DTO, and its message is the request text with a
 * string-table prefix.
 */
using System;
using System.Web.Http;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Utils;
using IXLAVO.Logging;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Controllers
{
    [RoutePrefix("api/Reviews")]
    public class ReviewController : ApiController
    {
        private IReviewManager reviewManager;

        public ReviewController(IReviewManager reviewManager)
        {
            this.reviewManager = reviewManager;
        }

        [Authorize]
        [Route("Write")]
        [AcceptVerbs("POST")]
        public WriteReviewResponse WriteReview(WriteReviewRequest request)
        {
            try
            {
                var review = new Review(request.TimeGenerated,
                                        (Actor)null,
                                        ReviewBase.Transitions.SkycommandIntegration,
                                        DtoEnumExtensions.FromDto(request.Level),
                                        StringTable.GetString(1996) + request.Message,
                                        (ControllerBase)null);
                // An absent entity id becomes the default value of its type instead of staying
                // null.
                review.Entity_1_ID = request.Entity_1_ID.GetValueOrDefault();
                review.Entity_2_ID = request.Entity_2_ID.GetValueOrDefault();
                review.Entity_3_ID = request.Entity_3_ID.GetValueOrDefault();
                review.Entity_4_ID = request.Entity_4_ID.GetValueOrDefault();
                review.Entity_5_ID = request.Entity_5_ID.GetValueOrDefault();
                reviewManager.SaveReview(review);
                return new WriteReviewResponse();
            }
            catch (Exception ex)
            {
                // Any failure, including a null request that fails at the first property read, is
                // logged here and then rethrown with its original stack trace.
                Log.WriteException(LogLevel.Error, ex, StringTable.GetString(2023));
                throw;
            }
        }
    }
}
