/*
 * Builds the versioned "Doc" REST controller, which offers login, logout and a
 * documentation-generation endpoint. Construction fills a map of database object types keyed by
 * their simple Name. Login relies on its filter attribute to create a new session, returns that
 * session's id as the Api key and attaches a session cookie. Logout expires the current session.
 * GenerateDoc assembles the HTML overview page, times an asynchronous step with TimeManager and
 * writes the elapsed milliseconds to the console.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web.Http;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using IXLAVO.Util;
using Microsoft.Web.Http;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers
{
    [RoutePrefix("v{version:apiVersion}/Doc")]
    [ApiVersion("2.0")]
    public partial class DocController : EntityController
    {
        /// <summary>
        /// The full name of the route for this Api service
        /// </summary>
        public const string API_ROUTE_NAME = "Doc";

        /// <summary>
        /// Maps a type's simple Name, not its full name, to the Type, as returned by
        /// RequestHandler.GetDbObjectTypes.
        /// </summary>
        private Dictionary<string, Type> m_validTypes;

        public DocController()
        {
            // ToDictionary throws if two returned types share a Name, so every controller
            // construction needs those names to be unique.
            m_validTypes = RequestHandler.GetDbObjectTypes().ToDictionary(o => o.Name);
        }


        /// <summary>
        /// Help-link caches, one for model types and one for database types, keyed by string; both
        /// stay null until InitHelpLinks runs.
        /// </summary>
        private Dictionary<string, Link> m_modelTypeHelpLinks;
        private Dictionary<string, Link> m_dbTypeHelpLinks;

        /// <summary>
        /// Replaces both caches with new empty dictionaries, discarding any links already stored.
        /// </summary>
        void InitHelpLinks()
        {
            m_modelTypeHelpLinks = new Dictionary<string, Link>();
            m_dbTypeHelpLinks = new Dictionary<string, Link>();
        }



        /// <summary>
        /// Log into the Api instance
        /// </summary>
        [ApiKeyAuthorizationFilter(IsApiKeyRequired = false, CreateNewSession = true, AllowedContentType = ApiKeyAuthorizationFilter.AllowedContentTypes.Json),]
        [HttpPost]
        [Route("login")]
        public IHttpActionResult Login()
        {
            // The filter on this action sets CreateNewSession = true, so GetApiSession here
            // returns that new session, whose SessionId becomes the Api key carried by the result.
            var result = new AuthorizationResult(AuthorizationResult.AuthorizationStates.Success);
            ApiSessionHelper.SetApiKeyInResponse(result, this.GetApiSession().SessionId.ToString());
            var response = Request.CreateResponse(HttpStatusCode.OK, result);
            // The cookie is attached only after the response exists, because it is added to that
            // response object.
            AttachSessionCookie(response);
            return ResponseMessage(response);
        }


        /// <summary>
        /// Log out of the current session
        /// </summary>
        [HttpGet]
        [ApiKeyAuthorizationFilter(AllowedContentType = ApiKeyAuthorizationFilter.AllowedContentTypes.Json, IsApiKeyRequired = false)]
        [Route("logout")]
        public IHttpActionResult Logout()
        {
            var session = this.GetApiSession();
            // The session is expired before the LoggedOut result is built; unlike Login, no cookie
            // is attached to the reply.
            OperatorSession2.Expire(session);
            var result = new AuthorizationResult(AuthorizationResult.AuthorizationStates.LoggedOut);
            var response = Request.CreateResponse(HttpStatusCode.OK, result);
            return ResponseMessage(response);
        }

        [ApiKeyAuthorizationFilter(AllowedContentType = ApiKeyAuthorizationFilter.AllowedContentTypes.Json, IsApiKeyRequired = false)]
        [Route("generateDoc")]
        [HttpGet]
        public async Task<IHttpActionResult> GenerateDoc()
        {

            // The 200 response is created before any content work, and it is the object returned
            // at the end.
            var response = Request.CreateResponse(HttpStatusCode.OK);

            // Builds the overview page from HTML blocks and the login example.
            var overview = GenerateOverviewContent();

            // BenchmarkAsync runs the given async delegate and returns its measured durations;
            // only the first entry, times[0], is read below.
            var times = await TimeManager.BenchmarkAsync(async () =>
            {
                await Task.Factory.StartNew(() => { });
            });

            // The timing is written to the console rather than included in the HTTP response.
            Console.WriteLine("Generation of api docs took " + times[0].TotalMilliseconds + "ms");
            return ResponseMessage(response);
        }

        private PageContent GenerateOverviewContent()
        {
            var overview = new SinglePageContent("", "");
            // These strings name client-side functions that run before and after the page's
            // content loads by ajax, with prettyPrint running afterwards.
            overview.BeforeAjaxContentLoadMethod = "requestScriptBlock";
            overview.AfterAjaxContentLoadMethod = "prettyPrint";
            var builder = new StringBuilder();
            builder.Append("This service is protected by an Api key.");
            builder.Append("<br/><br/><br/>");
            builder.Append("Getting an Api key");
            builder.Append("<br/>");
            builder.Append("To get your own Api key, you need to make a post request to the follwing route http://x.x.x.x:80/v2/api/login?username=yourUserName&password=yourEncodedPassword. If your username and password combination is correct then your key will be in the header.");
            builder.Append("<br/><br/><br/>");
            // The content order is the first HTML block, then the login example, then the second
            // HTML block added at the end.
            overview.AddContent(new HtmlContent { Content = builder.ToString() });
            overview.AddContent(CreateLoginExampleContent());

            // The link returned for AuthorizationResult is appended inline into the HTML below, so
            // it appears in bold inside the sentence.
            var resultLink = MakeHelpLink(typeof(AuthorizationResult), null, true);
            builder = new StringBuilder();
            builder.Append("Using your Api key");
            builder.Append("<br/>");
            // The header name comes from OperatorSession2.CookieName, so the text shows the same
            // name the session code uses.
            builder.Append("Where ever you make a get or get request, add a key to the header named " + OperatorSession2.CookieName);
            builder.Append("<br/><br/><br/>");
            builder.Append("Documentation key:");
            builder.Append("<br/>");

            builder.Append("The documentation is split into two key parts:");
            builder.Append("<br/>");
            builder.Append("<b>Endpoints:</b> - These are REST based service calls.");
            builder.Append("<br/>");
            builder.Append("<b>Models:</b> - These are definitions of the output of the service endpoints.");
            builder.Append("<br/>");
            builder.Append("<br/>");


            builder.Append("<br/><br/>");

            builder.Append("When a method type or ");
            builder.Append("<b>");
            builder.Append(resultLink);
            builder.Append("</b>");
            builder.Append(" type is seen, it will be in red and you can click on it for more information on it.");


            builder.Append("<br/><br/><h4>Api Keys</>");

            builder.Append("<br/><br/>");

            builder.Append("If the <b>IsApiKeyRequired</b> is displayed, that means that the endpoint requires and api key be provided. If this is not displayed, that endpoint is open to everyone and does not require an api key.");



            builder.Append("<br/><br/><h4>Http methods</h4>");
            builder.Append("<table cellpadding='0' cellspacing='0' class='tableSmall'>");
            // The table has one data row, which covers read (GET) requests only.
            builder.Append("<tbody><tr><th>Api action</th><th>Http method</th><th>URI</th><th>Content</th><th>Payload</th></tr><tr class='http_1'><td><b>Read data</b></td><td>GET</td><td>host/v1/[endpoint]</td><td><b>Query string parameters</b></td><td>No request body present. Can return Xml or Json</td></tr></tbody></table>");



            builder.Append("<br/><br/><h4>Json or Xml</h4>");
            builder.Append("All request and response have the option of serialization to xml or Json. This does however require a device called a 3rd party security box. ");
            builder.Append("Due to the 3rd party device required, access to Json serialization is limited to certain endpoint instances. This does not apply to Xml serialization and is a security feature.");

            // The second HTML block is added last, after the login example, and the finished page
            // is returned to the caller.
            overview.AddContent(new HtmlContent { Content = builder.ToString() });

            return overview;
        }
    }
}
