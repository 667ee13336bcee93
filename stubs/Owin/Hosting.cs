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

            var owinResponse = (OwinResponse)context.Response;
            var body = new ResponseBodyStream(owinResponse, response);
            owinResponse.Body = body;

            try
            {
                try
                {
                    await _app.Invoke(context).ConfigureAwait(false);
                }
                catch (Exception) when (!body.Started)
                {
                    owinResponse.StatusCode = 500;
                    owinResponse.Headers.Clear();
                }
                if (!body.Started)
                {
                    if (owinResponse.Headers.Get("Content-Length") == null)
                        owinResponse.Headers.Set("Content-Length", "0");
                    body.Start();
                }
            }
            catch (Exception)
            {
                // The client went away, or the answer had begun when the pipeline failed.
            }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }

        /// <summary>
        /// The response body: the first write or flush sends the status line and headers (after the
        /// OnSendingHeaders callbacks), and later writes go straight to the client.
        /// </summary>
        sealed class ResponseBodyStream : Stream
        {
            readonly OwinResponse _owinResponse;
            readonly HttpListenerResponse _response;

            public ResponseBodyStream(OwinResponse owinResponse, HttpListenerResponse response)
            {
                _owinResponse = owinResponse;
                _response = response;
            }

            public bool Started { get; private set; }

            public void Start()
            {
                if (Started)
                    return;
                Started = true;
                _owinResponse.FireOnSendingHeaders();
                _response.StatusCode = _owinResponse.StatusCode;
                if (_owinResponse.ReasonPhrase != null)
                    _response.StatusDescription = _owinResponse.ReasonPhrase;
                foreach (var header in _owinResponse.Headers)
                {
                    switch (header.Key.ToLowerInvariant())
                    {
                        case "content-length":
                            _response.ContentLength64 = long.Parse(header.Value[0]);
                            break;
                        case "transfer-encoding":
                        case "connection":
                        case "keep-alive":
                            break;
                        case "content-type":
                            _response.ContentType = string.Join(",", header.Value);
                            break;
                        default:
                            foreach (var value in header.Value)
                                _response.Headers.Add(header.Key, value);
                            break;
                    }
                }
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                Start();
                _response.OutputStream.Write(buffer, offset, count);
            }

            public override Task WriteAsync(byte[] buffer, int offset, int count, System.Threading.CancellationToken cancellationToken)
            {
                Start();
                return _response.OutputStream.WriteAsync(buffer, offset, count, cancellationToken);
            }

            public override void Flush()
            {
                Start();
                _response.OutputStream.Flush();
            }

            public override bool CanRead => false;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
        }

        public void Dispose()
        {
            if (_listener.IsListening)
                _listener.Stop();
            _listener.Close();
        }
    }
}
