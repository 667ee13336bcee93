/*
 * Handles sign-in and account actions for the web interface: password login, logout, password
 * change, and the OAuth provider list and token request. Login hands the credential to the
 * environment. On success it stores the result in the session registry and returns the session ID
 * as a cookie under the registry's session ID key. Logout and the OAuth calls pass straight
 * through to the registry and the environment. Password change loads the operator first and
 * reports every failure inside a 200 response body, not through the status code.
 */
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using static IXLAVO.Integriti.SharedTypes.ServerInformation;
using ActionCommands;

namespace IXLAVO.Integriti.WebInterface.Controllers
{

    [RoutePrefix("api/User")]
    public class WIUserController : WebInterfaceControllerBase
    {
        public WIUserController() : base()
        {
        }

        [Route("login")]
        [HttpPost]
        public HttpResponseMessage Login([FromBody] AuthSession loginCredential)
        {
            var oldSession = GetSession();
            if (oldSession != null)
            {
                // When the caller already has a session, its ID travels with the credential to
                // Authenticate. Otherwise the SessionID from the posted body is left as sent.
                loginCredential.SessionID = oldSession.SessionID.ToString();
            }

            // The remote IP from the OWIN request overwrites the credential's endpoint, so any
            // value posted in the body is ignored.
            loginCredential.RemoteEndPoint = Request.GetOwinContext().Request.RemoteIpAddress;
            var result = WebEnvironment.Authenticate(loginCredential);
            var response =  Request.CreateResponse(new LoginResult(result));
            // A failed result is still returned as a LoginResult body. Only success registers the
            // session and sets the cookie.
            if (!result.Authenticated)
            {
                // Pause half a second after a failed login.
                System.Threading.Thread.Sleep(500);
                return response;
            }

            // The authenticated result is stored in the session registry before the cookie
            // carrying its session ID is issued.
            Sessions.UpdateSession(result);
            var cookie = new CookieHeaderValue(SessionRegistry.SessionIdKey, result.SessionID.ToString());
            // The cookie is scoped to the host the request was addressed to and to path "/", so
            // every API route receives it.
            cookie.Domain = Request.RequestUri.Host;
            cookie.Path = "/";
            response.Headers.AddCookies(new CookieHeaderValue[] { cookie });
            return response;
        }

        [Route("logout")]
        [HttpPost]
        public IHttpActionResult Logout()
        {
            // Logging out without a session is not an error; the action answers 200 either way.
            var session = GetSession();
            if (session != null)
            {
                Sessions.LogoutSession(session.SessionID.ToString());
            }

            return Ok();
        }

        [Route("changepassword")]
        [HttpPost]
        public IHttpActionResult ChangePassword([FromBody] ChangePasswordRequest changePwdRequest)
        {
            // Starts as success. Each failure path below overwrites Error and Message before
            // returning.
            ChangePasswordResult result = new ChangePasswordResult { Error = false, Message = TS.Translate("Password changed") };
            Operator op;
            // This ORM session only loads the operator and is closed before ChangePassword runs.
            using (var session = WebEnvironment.CreateSession())
            {
                op = session.GetObject<Operator>(changePwdRequest.OperatorID);
            }
            if (op == null)
            {
                result.Error = true;
                result.Message = TS.Translate("Operator doesn't exit");
                return Ok(result);
            }

            try
            {
                WebEnvironment.ChangePassword(op, changePwdRequest.ExistingPassword, changePwdRequest.NewPassword);
            }
            catch (Exception ex)
            {
                // Any exception from ChangePassword becomes Error true, carrying the exception's
                // message, and is still returned with status 200.
                result.Error = true;
                result.Message = ex.Message;
                return Ok(result);
            }

            return Ok(result);
        }

        [Route("oauthproviders")]
        [HttpGet]
        public ICollection<OAuthProviderInformation> GetOAuthProviders()
        {
            return WebEnvironment.GetOAuthProviders();
        }

        [Route("oauthtokenuri")]
        [HttpPost]
        public GetOAuthTokenResponse GetOAuthTokenURI([FromBody] GetOAuthTokenRequest request)
        {
            // The incoming HttpRequestMessage is passed along with the posted issuer, client ID
            // and force-login flag.
            return WebEnvironment.RequestOAuthToken(request.Issuer, request.ClientId, request.ForceLogin, Request);
        }

        public class ChangePasswordRequest
        {
            public string ExistingPassword { get; set; }
            public string NewPassword { get; set; }
            public long OperatorID { get; set; }
        }
        public class ChangePasswordResult
        {
            public bool Error = false;
            public string Message = "";
        }

        public class GetOAuthTokenRequest
        {
            public string Issuer { get; set; }
            public string ClientId { get; set; }
            public bool ForceLogin { get; set; }
        }
        public class GetOAuthTokenResponse
        {
            /// <summary>
            /// Argument order is uri, verifier, state, redirectUri, which differs from the property
            /// order, so callers must match arguments by position carefully.
            /// </summary>
            public GetOAuthTokenResponse(string uri, string verifier, string state, string redirectUri)
            {
                this.Uri = uri;
                this.State = state;
                this.Verifier = verifier;
                this.RedirectUri = redirectUri;
            }

            public string Uri { get; set; }
            public string State { get; set; }
            public string Verifier { get; set; }
            public string RedirectUri { get; set; }
        }
    }
}
