/*
 * Base for the web API controllers. It exposes the environment and session registry held by the
 * hosting configuration, along with session helpers. The registry resolves the caller's WebSession
 * from the incoming request. The helpers then return it, reject the request as unauthenticated,
 * refresh it, or open an ORM session for it. NonAction keeps these public helpers from being
 * routed as endpoints.
 */
using System.Net.Http;
using System.Web.Http;
using IXLAVO.ORM;

namespace ActionCommands
{
    public class WebInterfaceControllerBase : ApiController
    {
        public WebApiConfiguration InterfaceConfig
        {
            get
            {
                // Precondition: the controller must run under a WebApiConfiguration. With any
                // other configuration this returns null, and WebEnvironment and Sessions then
                // throw NullReferenceException.
                return Configuration as WebApiConfiguration;
            }
        }

        public IWebInterfaceEnvironment WebEnvironment
        {
            get
            {
                return InterfaceConfig.WebInterfaceEnvironment;
            }
        }
        public SessionRegistry Sessions
        {
            get
            {
                return InterfaceConfig.SessionManager;
            }
        }
        /// <summary>
        /// Try to get a session for the user, returns null if not success
        /// </summary>
        [NonAction]
        public WebSession GetSession()
        {
            return Sessions.GetSession(ActionContext.Request);
        }

        /// <summary>
        /// The caller's web session; a request without one is answered as unauthenticated.
        /// </summary>
        [NonAction]
        public WebSession GetAndValidateToken()
        {
            var session = GetSession();
            // Throwing HttpResponseException makes Web API send this prepared unauthenticated
            // response instead of running the rest of the action.
            if (session == null)
                throw new HttpResponseException(Request.CreateResponse(LoginResult.CreateUnauthenticated()));
            return session;
        }

        [NonAction]
        public ISession CreateSession()
        {
            return WebEnvironment.OpenSession(GetSession());
        }

        [NonAction]
        public void KeepSessionAlive()
        {
            var session = GetSession();
            if (session == null)
                return;
            Sessions.TouchSession(session);
        }

        [NonAction]
        public bool UserAuthenticatedOrError()
        {
            if (GetSession() != null)
                return true;

            // The response is already set here, so a caller that receives false must return
            // without writing its own.
            ActionContext.Response = Request.CreateResponse(LoginResult.CreateUnauthenticated());
            return false;
        }
    }
}
