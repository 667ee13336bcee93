/*
 * Manages server-sent event streams for web sessions. A client opens a stream with Connect,
 * passing its own SSE ID. When the response stream becomes writable, the callback attaches it to
 * the caller's web session under that ID, or writes one error event and closes it if there is no
 * session. Register and unregister calls then tell the session which entity types that SSE ID
 * follows.
 */
namespace IXLAVO.Integriti.WebInterface.Controllers
{
    using System.IO;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using ActionCommands;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.WebInterface.Models;
    using IXLAVO.Logging;
    using IXLAVO.Util;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// Server Sent Events Controller.
    /// </summary>
    [RoutePrefix("api/SSE")]
    [ActionLoggingFilter]
    public class WISSEController : WebInterfaceControllerBase
    {

        #region helper classes

        /// <summary>
        /// Holds data to register for an event. 
        /// </summary>
        public class RegisterEventParam
        {
            /// <summary>
            /// Event type we want to listen for.
            /// </summary>
            public string EventType;

            /// <summary>
            /// SSE Sent To listen for these events.
            /// </summary>
            public long SSEID;

            /// <summary>
            /// Flag to see if we want to clear previously registered events.
            /// </summary>
            public bool ClearRegisteredEvents;
        }
        #endregion



        /// <summary>
        /// Carries the SSE ID from Connect to OnStreamAvailabe. Web API builds a controller per
        /// request, so the callback reads the value set on this same instance.
        /// </summary>
        long m_sseId;

        /// <summary>
        /// Connects to SSE
        /// </summary>
        /// <param name="sseId">SSE ID.</param>
        /// <returns>An IResult</returns>
        [Route("connect/{sseId}")]
        [HttpGet]
        public IHttpActionResult Connect(long sseId)
        {
            // Connect has no authorization filter; the session check happens later, in the stream
            // callback.
            m_sseId = sseId; 
            var response = Request.CreateResponse(HttpStatusCode.OK);
            // PushStreamContent defers writing: OnStreamAvailabe runs once the response stream is
            // open, under the text/event-stream content type used for server-sent events.
            response.Content = new PushStreamContent(OnStreamAvailabe, "text/event-stream");
            return ResponseMessage(response);
        }

        /// <summary>
        /// Event when a steam is available to write.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="content">The content.</param>
        /// <param name="context">The context.</param>
        [NonAction]
        private void OnStreamAvailabe(Stream stream, HttpContent content, TransportContext context)
        {
            // Try to get the session and attach the stream to it.
            WebSession identity = GetSession();

            if (identity == null)
            {
                // Disposing the writer also closes the stream, so an unauthenticated client gets
                // one error event and then the connection ends.
                using (var writer = new StreamWriter(stream))
                {
                    // In-case of no identity, immediately send back error.
                    writer.WriteLine("event: error" + ReportStreamWriter.HeaderLine);

                    var error = LoginResult.CreateUnauthenticated();
                    writer.WriteLine("data: " + JsonConvert.SerializeObject(error));
                    // A blank line ends the event in the server-sent events format.
                    writer.WriteLine();

                    writer.Flush();
                }  
            }
            else
            {
                // With a session, the stream stays open and is handed over under the SSE ID that
                // Connect captured.
                identity.AttachConnection(stream, m_sseId);
            }
        }

        /// <summary>
        /// Registers for event.
        /// </summary>
        /// <param name="param">Register parameters.</param>
        /// <returns>An IResult</returns>
        [Route("register")]
        [HttpPost]
        [ControllerAuthorizationFilter]
        public IHttpActionResult RegisterForEvent(
            [FromBody]RegisterEventParam param)
        {
            // An unknown event type name gives 404 before the session is read.
            DBObjectTypeInfo eventType = 
                DBObjectTypeInfo.Get(param.EventType);

            if (eventType == null)
                return NotFound();
            
            var identity = GetSession();
            if (identity == null)
                return NotFound();

            // NotifyDisconnected runs for this SSE ID before the new type is passed on, so
            // clearing always precedes registering.
            if (param.ClearRegisteredEvents)
            {
                identity.NotifyDisconnected(param.SSEID);
            }

            identity.NotifyObjectChanged(eventType, param.SSEID);
            return Ok(param.EventType);
        }

        /// <summary>
        /// Unregisters for event.
        /// </summary>
        /// <param name="param">Holds all param.</param>
        /// <returns>An IResult</returns>
        [Route("unregister")]
        [HttpPost]
        [ControllerAuthorizationFilter]
        public IHttpActionResult UnRegister(
            [FromBody]RegisterEventParam param)
        {
            WebSession identity = GetSession();
            if (identity == null)
                return NotFound();

            // The call itself uses only SSEID; EventType is merely echoed back.
            identity.NotifyDisconnected(param.SSEID);
            return Ok(param.EventType);
        }

        /// <summary>
        /// API for pinging the SSE in order to keep it alive.
        /// </summary>
        /// <returns>An IResult</returns>
        [Route("keepalive")]
        [HttpGet]
        [ControllerAuthorizationFilter]
        public IHttpActionResult KeepAlive()
        {
            // No state is read or changed, and every call gets the same ExpiryValue wrapping
            // false.
            return Ok(new ExpiryValue<bool>(false));
        }
    }
}
