using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Results;

namespace Singletons
{
    /// <summary>Answers a REST controller's request with a response message it has built (ApiInfo, ApiVersion, Authentication).</summary>
    internal static class HttpControllerExtensions
    {
        internal static IHttpActionResult Ok(ApiController controller, HttpResponseMessage response) => new ResponseMessageResult(response);
    }
}
