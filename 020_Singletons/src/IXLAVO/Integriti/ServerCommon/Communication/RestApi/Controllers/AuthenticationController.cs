/*
 * Handles session login and logout for the REST API, and supplies the example payloads its
 * documentation attributes display. Login, a POST, runs behind an authorization filter flagged to
 * create a new session. It reports success with the session id and the expiry minutes from the API
 * configuration, and sets the session cookie. Logout, a GET, expires the current session and
 * reports the logged-out state. The two attribute classes override PrepareResponse to fill a
 * sample AuthorizationResult for the documented responses.
 */
using IXLAVO.Integriti.Common;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using IXLAVO.Util.Translation;
using Microsoft.Web.Http;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers
{
    [ApiVersion("2.0")]
    [RoutePrefix("v{version:apiVersion}/Authentication")]
    public class AuthenticationController : EntityController
    {
        public const string DOC_MAIN_PAGE_LINK_TO = "authentication";

        [NamedDoc("Login", @"Login using Basic Authentication protocol by providing a Authorization request header in the following format:<br><div class='quote'> <b>Authorization:</b> Basic {credentials} </div>The credentials are constructed by first combining the username and the password with a colon (aladdin:opensesame), and then by encoding the resulting string in base64 (YWxhZGRpbjpvcGVuc2VzYW1l).<div class='quote'><b>Authorization:</b> Basic YWxhZGRpbjpvcGVuc2VzYW1l </div><br>An additional request header is also required to specify the 'API KEY' <div class='quote'><b>API-KEY:</b> xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx</div>")]
        [LoginResult(typeof(AuthorizationResult), "")]
        [ApiKeyAuthorizationFilter(CreateNewSession = true, AllowedContentType = ApiKeyAuthorizationFilter.AllowedContentTypes.XmlOrJson)]
        [HttpPost(), Route("login")]
        [VersionAttribute(1)]
        public IHttpActionResult Login()
        {
            var authResult = new AuthorizationResult(AuthorizationResult.AuthorizationStates.Success, null);
            // The cast assumes the request configuration is an ApiConfiguration; any other
            // HttpConfiguration type throws InvalidCastException here.
            authResult.SessionTimeout = ((ApiConfiguration)this.Request.GetConfiguration()).Settings.SessionExpiryMins;
            // Converted to text from the session this request runs under.
            authResult.SessionID = RestApiSession.SessionId.ToString();

            var response = Request.CreateResponse(HttpStatusCode.OK, authResult);
            AttachSessionCookie(response);
            return HttpControllerExtensions.Ok(this, response);
        }

        [NamedDoc("Logout", @"Performs Logout")]
        [IRDescriptionHtml("")]
        [LogoutResult(typeof(AuthorizationResult), "")]
        [HttpGet(), Route("logout")]
        [ApiKeyAuthorizationFilter(AllowedContentType = ApiKeyAuthorizationFilter.AllowedContentTypes.XmlOrJson)]
        [VersionAttribute(1)]
        public IHttpActionResult Logout()
        {
            // The session is expired before the response is built. Unlike login, no session cookie
            // is attached.
            OperatorSession2.Expire(RestApiSession);
            var authResult = new AuthorizationResult(AuthorizationResult.AuthorizationStates.LoggedOut, null);
            var response = Request.CreateResponse(HttpStatusCode.OK, authResult);
            return HttpControllerExtensions.Ok(this, response);
        }
    }
}

namespace Singletons
{
    public class LoginResultAttribute : ResponseDocAttribute
    {
        public LoginResultAttribute(Type type, string description = "") : base(type, description)
        {
        }

        protected override void PrepareResponse(object typeInstance)
        {
            // Any instance that is not an AuthorizationResult is left untouched.
            if (!(typeInstance is AuthorizationResult authResult)) return;

            // Fixed sample values are used, not a real token, so the documented login response
            // shows a success with a 30-minute timeout.
            authResult.SetState(AuthorizationResult.AuthorizationStates.Success, null);
            authResult.SessionID = "example-api-token";
            authResult.SessionTimeout = 30;
        }
    }

    public class LogoutResultAttribute : ResponseDocAttribute
    {
        public LogoutResultAttribute(Type type, string description = "") : base(type, description)
        {
        }

        protected override void PrepareResponse(object typeInstance)
        {
            if (!(typeInstance is AuthorizationResult authResult)) return;

            // Only the state is set; SessionID and SessionTimeout keep whatever the new instance
            // already holds.
            authResult.SetState(AuthorizationResult.AuthorizationStates.LoggedOut, null);
        }
    }
}
