// Stand-in for OWIN self-hosting (Microsoft.Owin.Hosting, Microsoft.Owin.Host.HttpListener):
// WebApp.Start builds the Startup pipeline and serves it on the given URLs through System.Net.HttpListener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Microsoft.Owin.Host.HttpListener;
using Owin;

namespace Microsoft.Owin.Hosting
{
    public class StartOptions
    {
        public IList<string> Urls { get; } = new List<string>();
    }

    public static class WebApp
    {
        public static IDisposable Start(StartOptions options, Action<IAppBuilder> startup)
        {
            var builder = new AppBuilder();
            startup(builder);
            var listener = new OwinHttpListener(builder.Build(), options.Urls);
            listener.Start();
            return listener;
        }
    }
}

namespace Microsoft.Owin.Host.HttpListener
{
    /// <summary>Accepts requests on the URLs' prefixes and runs each through the OWIN pipeline.</summary>
    public sealed class OwinHttpListener : IDisposable
    {
        readonly System.Net.HttpListener _listener = new System.Net.HttpListener();
        readonly OwinMiddleware _app;
        readonly List<string> _basePaths = new List<string>();

        public OwinHttpListener(OwinMiddleware app, IEnumerable<string> urls)
        {
            _app = app;
            foreach (var url in urls)
            {
                var prefix = url.EndsWith("/") ? url : url + "/";
                _listener.Prefixes.Add(prefix);
                // The part after host and port is the path base that the pipeline does not see in Request.Path.
                int hostStart = prefix.IndexOf("://", StringComparison.Ordinal) + 3;
                int pathStart = prefix.IndexOf('/', hostStart);
                _basePaths.Add(Uri.UnescapeDataString(prefix.Substring(pathStart).TrimEnd('/')));
            }
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(AcceptLoop);
        }

        async Task AcceptLoop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext listenerContext;
                try
                {
                    listenerContext = await _listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    continue;
                }
                _ = Task.Run(() => Handle(listenerContext));
            }
        }

        async Task Handle(HttpListenerContext listenerContext)
        {
            var request = listenerContext.Request;
            var response = listenerContext.Response;
            var context = new OwinContext();
            var owinRequest = context.Request;
            var path = Uri.UnescapeDataString(request.Url.AbsolutePath);
            var basePath = _basePaths.Where(b => path.StartsWith(b, StringComparison.OrdinalIgnoreCase) && (path.Length == b.Length || path[b.Length] == '/'))
                                     .OrderByDescending(b => b.Length).FirstOrDefault() ?? string.Empty;

            owinRequest.Method = request.HttpMethod;
            owinRequest.Scheme = request.Url.Scheme;
            owinRequest.Protocol = "HTTP/" + request.ProtocolVersion;
            owinRequest.Host = request.Url.Authority;
            owinRequest.PathBase = new PathString(basePath);
            owinRequest.Path = new PathString(path.Substring(basePath.Length));
            owinRequest.QueryString = request.Url.Query.TrimStart('?');
            foreach (string name in request.Headers.AllKeys)
                owinRequest.Headers[name] = request.Headers[name];
            owinRequest.Body = request.InputStream;
            owinRequest.RemoteIpAddress = request.RemoteEndPoint?.Address.ToString();
            owinRequest.RemotePort = request.RemoteEndPoint?.Port;
            owinRequest.LocalIpAddress = request.LocalEndPoint?.Address.ToString();
            owinRequest.LocalPort = request.LocalEndPoint?.Port;

            var owinResponse = (OwinResponse)context.Response;
            var body = new MemoryStream();
            owinResponse.Body = body;

            try
            {
                await _app.Invoke(context).ConfigureAwait(false);
            }
            catch (Exception)
            {
                owinResponse.StatusCode = 500;
                body.SetLength(0);
            }

            try
            {
                owinResponse.FireOnSendingHeaders();
                response.StatusCode = owinResponse.StatusCode;
                if (owinResponse.ReasonPhrase != null)
                    response.StatusDescription = owinResponse.ReasonPhrase;
                foreach (var header in owinResponse.Headers)
                {
                    switch (header.Key.ToLowerInvariant())
                    {
                        case "content-length":
                        case "transfer-encoding":
                        case "connection":
                        case "keep-alive":
                            break;
                        case "content-type":
                            response.ContentType = string.Join(",", header.Value);
                            break;
                        default:
                            foreach (var value in header.Value)
                                response.Headers.Add(header.Key, value);
                            break;
                    }
                }
                response.ContentLength64 = body.Length;
                if (body.Length > 0)
                    await response.OutputStream.WriteAsync(body.GetBuffer(), 0, (int)body.Length).ConfigureAwait(false);
            }
            catch (HttpListenerException)
            {
                // The client went away before the answer could be sent.
            }
            catch (Exception)
            {
                response.StatusCode = 500;
            }
            finally
            {
                response.Close();
            }
        }

        public void Dispose()
        {
            if (_listener.IsListening)
                _listener.Stop();
            _listener.Close();
        }
    }
}
