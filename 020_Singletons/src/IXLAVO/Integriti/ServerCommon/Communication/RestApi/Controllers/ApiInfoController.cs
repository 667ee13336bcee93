/*
 * Publishes API protocol version information for the REST API. A static table maps each protocol
 * version number to the minimum server version that supports it, a change note and a list of
 * capability notes. Two static helpers, hidden from routing, let other code list the known
 * versions or look up one entry. The single routed action, GET v{version}/SystemInfo, builds a
 * SystemInfo model, returns it as XML or JSON, and attaches the session cookie to the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web;
using System.Web.Http;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using Microsoft.Web.Http;
using Microsoft.Web.Http.Routing;
using Newtonsoft.Json;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers
{
    [RoutePrefix("v{version:apiVersion}")]
    [ApiVersion("2.0")]
    public class ApiInfoController : EntityController
    {
        public const string DOC_MAIN_PAGE_LINK_TO = "systeminfo";
        /// <summary>
        /// Currently equal to the highest key in the version table below, which is 5.
        /// </summary>
        public static readonly int API_PROTOCOL_VERSION = 5;

        /// <summary>
        /// Keyed by protocol version. Each tuple holds the minimum server version string, a change
        /// note and capability notes. The shown code only reads it after static initialisation.
        /// </summary>
        static readonly Dictionary<int, (string minIntegritiServerVersion, string apiVersionComments, string[] integritiReferenceDocs)> m_apiVersionToIntegritiVersionMap
            = new Dictionary<int, (string minIntegritiServerVersion, string apiVersionComments, string[] integritiReferenceDocs)>()
            {
                { 1, ("26.0.0.5195",  "Initially introduced.", new [] {
                                                                    "Supports loading Database Definition Language files when validating configurations.",
                                                                    "Supports loading Integriti configurations when validating configurations.", 
                                                                    "Supports Disaster Recovery 1.4." }
                       ) },
                { 2, ("26.0.0.5224",   "Added support for WebSockets and interactive documentation via the Swagger Api",
                                       new [] {
                                                                    "Supports loading Database Definition Language files when validating configurations.",
                                                                    "Supports loading Integriti configurations when validating configurations.", } 
                       ) },
                { 3, ("26.0.0.5565", "No API changes, just an opportunity to increase the minimum version.", 
                                       new [] {
                                                                    "Supports loading Database Definition Language files when validating configurations.",
                                                                    "Supports loading Integriti configurations when validating configurations.", }
                       )},
                { 4, ("26.0.0.5695", "No API changes, just an opportunity to increase the minimum version.",
                                       new [] {
                                                                    "Supports loading Database Definition Language files when validating configurations.",
                                                                    "Supports loading Integriti configurations when validating configurations.", }
                       )},
                { 5, ("26.0.0.12590", "Made Response and Action Controllers Async and exposed the Integriti WebSockets.",
                                       new [] {
                                                                    "Supports loading Database Definition Language files when validating configurations.",
                                                                    "Supports loading Integriti configurations when validating configurations.", }
                       )},
            };

        /// <summary>
        /// [NonAction] keeps Web API from exposing this public method as an endpoint. Callers get
        /// the keys newest first, for example [5, 4, 3, 2, 1] with the current table, as a new list
        /// of their own.
        /// </summary>
        [NonAction]
        public static List<int> GetApiVersions()
        {
            return m_apiVersionToIntegritiVersionMap.Keys.OrderByDescending(v => v).ToList();
        }

        [NonAction]
        public static bool GetApiInfo(int apiVersion, out (string minIntegritiServerVersion, string apiVersionComments, string[] integritiReferenceDocs) apiInfo)
        {
            // TryGetValue assigns the out tuple in both cases. For an unknown version such as 6,
            // the tuple is the default one with all three fields null, and the method returns
            // false.
            if (!m_apiVersionToIntegritiVersionMap.TryGetValue(apiVersion, out apiInfo))
                return false;
            return true;
        }


        [NamedDoc("System Information", "Get System Info including the latest API Protocol Version.")]
        [ResponseDoc(typeof(Models.SystemInfo), null)]
        [ApiKeyAuthorizationFilter(AllowedContentType = ApiKeyAuthorizationFilter.AllowedContentTypes.XmlOrJson)]
        [HttpGet(), Route("SystemInfo")]
        [VersionAttribute(1)]
        public IHttpActionResult SystemInfo()
        {
            // The model is built with its parameterless constructor; this action sets none of its
            // values.
            var sysInfo = new Models.SystemInfo();
            // CreateResponse negotiates XML or JSON from the request, which matches the content
            // types the authorization filter allows.
            var response = Request.CreateResponse(HttpStatusCode.OK, sysInfo);
            // The session cookie goes onto this response before it is returned, as the login
            // action also does.
            AttachSessionCookie(response);

            // Returned through the HttpControllerExtensions helper, which takes the response
            // message already built here.
            return HttpControllerExtensions.Ok(this, response);
        }
    }
}
