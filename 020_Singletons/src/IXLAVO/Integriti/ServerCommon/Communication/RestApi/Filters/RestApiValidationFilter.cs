using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Filters
{
    /// <summary>
    /// Refuses a REST request whose body did not bind to the action's parameters (EntityController.SearchEntity):
    /// the model state's errors come back as 400 Bad Request before the action runs.
    /// </summary>
    public class RestApiValidationFilterAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            if (!actionContext.ModelState.IsValid)
            {
                actionContext.Response = actionContext.Request.CreateErrorResponse(HttpStatusCode.BadRequest, actionContext.ModelState);
            }
        }
    }
}
