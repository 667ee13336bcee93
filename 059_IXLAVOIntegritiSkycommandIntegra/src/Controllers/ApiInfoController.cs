using System.Web.Http;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Controllers
{
    /// <summary>
    /// Base of this API's controllers that LongPollController derives from.
    /// </summary>
    public abstract class ApiInfoController : ApiController
    {
    }
}
