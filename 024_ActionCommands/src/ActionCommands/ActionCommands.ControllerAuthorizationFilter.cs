/*
 * Authorization filter that admits a request only when its controller derives from
 * WebInterfaceControllerBase and that controller reports an authenticated user. Otherwise it ends
 * the request with an unauthenticated LoginResult.
 */
using System.Net.Http;
using System.Web;
using IXLAVO.Logging;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace ActionCommands
{
    public class ControllerAuthorizationFilter : AuthorizationFilterAttribute
    {
        public ControllerAuthorizationFilter() : base() { }

        public override void OnAuthorization(HttpActionContext actionContext)
        {
            var controller = actionContext.ControllerContext.Controller as WebInterfaceControllerBase;
            if (controller != null)
            {
                // The session is refreshed before the check, so this also runs for requests that
                // then fail authentication.
                controller.KeepSessionAlive();
                if (controller.UserAuthenticatedOrError())
                    base.OnAuthorization(actionContext);
                else if (actionContext.Response == null)
                    actionContext.Response = actionContext.Request.CreateResponse(LoginResult.CreateUnauthenticated());
            }
            else actionContext.Response = actionContext.Request.CreateResponse(LoginResult.CreateUnauthenticated());
        }
    }
}
