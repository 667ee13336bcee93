// Stand-in for OWIN's Web API bridge (Microsoft.AspNet.WebApi.Owin): hands each request of the OWIN pipeline
// to System.Web.Http.HttpServer and writes its answer back; requests that no route matches go on to the next middleware.
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Hosting;
using System.Web.Http.Routing;
using Microsoft.Owin;

namespace Owin
{
    public static class WebApiAppBuilderExtensions
    {
        public static IAppBuilder UseWebApi(this IAppBuilder app, HttpConfiguration configuration)
        {
            return app.UseWebApi(new HttpServer(configuration));
        }

        public static IAppBuilder UseWebApi(this IAppBuilder app, HttpServer httpServer)
        {
            return app.Use(typeof(WebApiMiddleware), httpServer);
        }

        class WebApiMiddleware : OwinMiddleware
        {
            readonly HttpServer _server;
            readonly HttpMessageInvoker _invoker;

            public WebApiMiddleware(OwinMiddleware next, HttpServer server) : base(next)
            {
                _server = server;
                _invoker = new HttpMessageInvoker(server, false);
            }

            public override async Task Invoke(IOwinContext context)
            {
                var owinRequest = context.Request;
                var request = new HttpRequestMessage(new HttpMethod(owinRequest.Method), owinRequest.Uri)
                {
                    Content = new StreamContent(owinRequest.Body)
                };
                foreach (var header in owinRequest.Headers)
                {
                    if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                        request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                request.Properties[OwinHttpRequestMessageExtensions.OwinContextKey] = context;
                request.SetRequestContext(new HttpRequestContext
                {
                    Configuration = _server.Configuration,
                    Principal = owinRequest.User,
                    IsLocal = System.Net.IPAddress.TryParse(owinRequest.RemoteIpAddress, out var remote) && System.Net.IPAddress.IsLoopback(remote),
                    Url = new UrlHelper(request),
                    VirtualPathRoot = owinRequest.PathBase.HasValue ? owinRequest.PathBase.Value : "/"
                });

                using (request)
                using (var response = await _invoker.SendAsync(request, CancellationToken.None).ConfigureAwait(false))
                {
                    if (response.StatusCode == System.Net.HttpStatusCode.NotFound
                        && request.Properties.TryGetValue(HttpPropertyKeys.NoRouteMatched, out var noRoute) && noRoute is bool b && b)
                    {
                        await Next.Invoke(context).ConfigureAwait(false);
                        return;
                    }

                    var owinResponse = context.Response;
                    owinResponse.StatusCode = (int)response.StatusCode;
                    owinResponse.ReasonPhrase = response.ReasonPhrase;
                    var headers = (IDictionary<string, string[]>)owinResponse.Headers;
                    foreach (var header in response.Headers)
                        headers[header.Key] = header.Value.ToArray();
                    if (response.Content != null)
                    {
                        foreach (var header in response.Content.Headers)
                            headers[header.Key] = header.Value.ToArray();
                        await response.Content.CopyToAsync(owinResponse.Body).ConfigureAwait(false);
                    }
                }
            }
        }
    }
}

namespace System.Net.Http
{
    public static class OwinHttpRequestMessageExtensions
    {
        internal const string OwinContextKey = "MS_OwinContext";

        public static IOwinContext GetOwinContext(this HttpRequestMessage request)
        {
            return request.Properties.TryGetValue(OwinContextKey, out var context) ? context as IOwinContext : null;
        }
    }
}
