/*
 * Returns review grid data for the caller's web session. It passes the client's filter and fetch
 * parameters to the session's review request inside a read session.
 */
namespace IXLAVO.Integriti.WebInterface.Controllers
{
    using System.Web.Http;
    using ActionCommands;
    using IXLAVO.Integriti.SharedTypes.DTO;
    using IXLAVO.ORM;

    [RoutePrefix("api/Review")]
    [ActionLoggingFilter]
    public class WIReviewController : WebInterfaceControllerBase
    {
        /// <summary>
        /// Request body that pairs the review filter with the fetch parameters.
        /// </summary>
        public class ReviewRequestParams
        {
            public ReviewFilter FilterParams;
            public ReviewFetchParms FetchParams;
        }

        /// <summary>
        /// Gets the review grid's data.
        /// </summary>
        [Route("gridData")]
        [HttpPost]
        [ControllerAuthorizationFilter]
        public IHttpActionResult GetGridData([FromBody] ReviewRequestParams requestParams)
        {

            WebSession identity = GetSession();
            ReviewDataResult result = new ReviewDataResult();

            using (ISession session = WebEnvironment.OpenReadSession(identity))
            {
                // The review request comes from GetOrCreateReviewRequest on the web session, and
                // its result replaces the empty ReviewDataResult made above.
                result = identity.GetOrCreateReviewRequest().GetReviewData(session, requestParams.FilterParams, requestParams.FetchParams);
            }
            return Ok(result);
        }
    }
}
