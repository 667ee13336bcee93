/*
 * Serves an authorized POST at api/SkycommandStatus/UpdateSkycommandStatus. It passes the
 * request's status and text to the IServiceStatusReflector, which Startup takes from the root
 * provider, and returns an empty response.
 */
using System.Web.Http;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Controllers
{
    [RoutePrefix("api/SkycommandStatus")]
    public class SkycommandStatusController : ApiController
    {
        private IServiceStatusReflector serviceStatusReflector;

        public SkycommandStatusController(IServiceStatusReflector serviceStatusReflector)
        {
            this.serviceStatusReflector = serviceStatusReflector;
        }

        [Authorize]
        [Route("UpdateSkycommandStatus")]
        [AcceptVerbs("POST")]
        public SkycommandStatusUpdateResponse UpdateSkycommandStatus(SkycommandStatusUpdateRequest request)
        {
            serviceStatusReflector.SetStatusText(request.Status, request.StatusText);
            return new SkycommandStatusUpdateResponse();
        }
    }
}
