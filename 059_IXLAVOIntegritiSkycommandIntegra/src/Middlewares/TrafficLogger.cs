/*
 * Middleware that traces each HTTP request and response to the log, linking the two entries with a
 * shared request ID. Invoke logs the request first. LogResponse then wraps the rest of the
 * pipeline: it swaps the response body for a buffer, times the downstream call, copies the buffer
 * back to the real stream, and logs status, headers, elapsed time and body. Both bodies are read
 * fully into memory and decoded as UTF-8. The Authorization header value is masked.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Utils;
using IXLAVO.Logging;
using Microsoft.Owin;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Middlewares
{
    public class TrafficLogger : OwinMiddleware
    {
        /// <summary>
        /// Both flags start true, and nothing shown changes them. _logBody controls body capture in
        /// both directions, while _logHeaders only controls the request ID header added to the
        /// response.
        /// </summary>
        private bool _logBody = true;
        private bool _logHeaders = true;

        public TrafficLogger(OwinMiddleware next)
            : base(next)
        {
        }

        public override async Task Invoke(IOwinContext context)
        {
            // The order matters: the request body must be buffered and rewound before LogResponse
            // calls Next, so that downstream code can still read it.
            await LogRequest(context);
            await LogResponse(context);
        }

        private async Task LogRequest(IOwinContext context)
        {
            var reqId = context.GetRequestId();

            var request = context.Request;

            var sb = new StringBuilder($"{StringTable.GetString(2226) + reqId + StringTable.GetString(2261)}");

            sb.AppendLine(
                string.Format(StringTable.GetString(2264), request.RemoteIpAddress, request.RemotePort));
            sb.AppendLine(request.Method + StringTable.GetString(2261) + request.Uri.PathAndQuery +
                          StringTable.GetString(2261)
                          + request.Protocol);
            // The keys are copied to a list before the loop. The Authorization value is replaced
            // with asterisks, so request credentials never reach the log.
            foreach (var key in request.Headers.Keys.ToList())
                sb.AppendLine(key + StringTable.GetString(2289) +
                              (string.Equals(key, "Authorization", StringComparison.OrdinalIgnoreCase)
                                  ? "***"
                                  : request.Headers[key]));

            if (_logBody)
            {
                sb.AppendLine();
                var reqStream = new MemoryStream();
                await request.Body.CopyToAsync(reqStream);
                var bodyString = ReadBody(reqStream); // read stream to string using appropriate encoding
                reqStream.Position = 0; // reset the stream position so that the request body can be read later
                request.Body =
                    reqStream; // apply modified stream so that the logging doesnt break the request.
                sb.AppendLine(bodyString);
            }

            Log.WriteNamed(LogLevel.TRACE, Misc.LoggingCategory, sb.ToString());
        }

        private async Task LogResponse(IOwinContext context)
        {
            var reqId = context.GetRequestId();
            if (_logHeaders)
                context.Response.OnSendingHeaders(obj =>
                {
                    ((IOwinContext) obj).Response.Headers.Add(StringTable.GetString(2205), new[] {reqId});
                }, context);
            var responseBuffer = new MemoryStream();
            var rsStream = context.Response.Body;

            if (_logBody)
                context.Response.Body = responseBuffer;

            var stopwatch = Stopwatch.StartNew();
            try
            {
                await Next.Invoke(context);
            }
            catch
            {
                // On failure, whatever output was buffered so far is copied back to the original
                // stream before rethrowing, so that partial output isn't lost. No response entry
                // is logged in this case.
                if (_logBody)
                {
                    context.Response.Body = rsStream;
                    responseBuffer.Position = 0;
                    await responseBuffer.CopyToAsync(rsStream);
                }
                throw;
            }
            stopwatch.Stop();

            var response = context.Response;
            var status = response.StatusCode;
            var statusReason = response.ReasonPhrase;
            var sb = new StringBuilder(string.Format(StringTable.GetString(2294),
                reqId,
                stopwatch.Elapsed.TotalMilliseconds));
            sb.AppendLine(string.Format(StringTable.GetString(2387), status));

            foreach (var key in response.Headers.Keys.ToList())
                sb.AppendLine(key + StringTable.GetString(2289) +
                              response.Headers[key]);

            // The original stream is restored and the buffer is copied into it before the body is
            // read. ToArray reads the whole buffer whatever its Position, so the rewind matters
            // only for the copy.
            if (_logBody)
            {
                sb.AppendLine();
                context.Response.Body = rsStream;
                responseBuffer.Position = 0;
                await responseBuffer.CopyToAsync(rsStream);
                var body = ReadBody(responseBuffer);
                sb.AppendLine(body);
            }

            Log.WriteNamed(LogLevel.TRACE, Misc.LoggingCategory, sb.ToString());
        }

        private static string ReadBody(MemoryStream stream)
        {
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }
}
