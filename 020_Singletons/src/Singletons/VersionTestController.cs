/*
 * Exercises API version routing. Three actions share the route api/v{version}/test/TestVersion,
 * and each returns the API version resolved for the request, so a caller can see which version
 * answered.
 */
using IXLAVO.Integriti.Common;
using System.Net.Http;
using System.Web.Http;
using Microsoft.Web.Http;

namespace Singletons
{
    [ApiVersion("4.0")]
    [ApiVersion("2.0")]
    [ApiVersion("3.0")]
    [RoutePrefix("api/v{version:apiVersion}/test")]
    public class VersionTestController : EntityController
    {
        [Route("TestVersion")]
        [HttpGet]
        public IHttpActionResult GetTestVersion()
        {
            var apiVersion = Request.GetRequestedApiVersion();

            return Ok(apiVersion);
        }

        /// <summary>
        /// Because it is mapped explicitly to 3.0, this action takes v3.0 requests ahead of the
        /// unmapped GetTestVersion.
        /// </summary>
        [MapToApiVersion("3.0")]
        [HttpGet()]
        [Route("TestVersion")]
        public IHttpActionResult GetTestVersionV3()
        {
            var apiVersion = Request.GetRequestedApiVersion();

            return Ok(apiVersion);
        }

        [MapToApiVersion("3.5")]
        [HttpGet()]
        [Route("TestVersion")]
        public IHttpActionResult GetTestVersionV35()
        {
            var apiVersion = Request.GetRequestedApiVersion();

            return Ok(apiVersion);
        }
    }
}
