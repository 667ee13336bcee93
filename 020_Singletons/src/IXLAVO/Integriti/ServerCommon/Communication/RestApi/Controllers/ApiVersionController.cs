/*
 * Serves GET ApiVersion outside the versioned route prefix. It answers with a short XML message
 * built from the scheme, host and port of the request URI.
 */
using IXLAVO.Integriti.Common;
using System;
using System.Net.Http;
using System.Web.Http;
using System.Xml.Linq;
using Microsoft.Web.Http;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers
{
    [ApiVersion("2.0")]
    [ApiVersionNeutral]
    [RoutePrefix("")]
    public class ApiVersionController : EntityController
    {
        public const string CURRENT_API_VERSION = "2";

        [ApiKeyAuthorizationFilter]
        [NamedDoc("API Version", "Get the latest Api Version embedded in URL's")]
        [HttpGet(), Route("ApiVersion")]
        [VersionAttribute(1)]
        public IHttpActionResult ApiVersion()
        {
            var requestUri = Request.RequestUri;
            // When the URI is a UriWithFallback, its Fallback is used instead, so the text
            // reflects that address.
            if (requestUri is UriWithFallback uriWithFallback)
                requestUri = uriWithFallback.Fallback;

            var apiVersionText = string.Format("ApiVersion.v{0}.{1}.{2}.html", requestUri.Scheme, requestUri.Host, requestUri.Port, requestUri.AbsolutePath, "UNREADABLE");
            XElement bodyContents = new XElement(XName.Get("UNREADABLE"), apiVersionText);
            return HttpControllerExtensions.Ok(this, BuildMessageResponse(bodyContents.ToString()));
        }
    }
}
