/*
 * Receives HTTP requests through the base listener, turns each JSON body into a typed Sine request
 * and hands it on through the RequestReceived event. ProcessRequest reads the body, picks the
 * request type from the last URL path segment, deserializes the body into the matching request
 * class and attaches the listener container to it. A failure at any of these steps ends with a 400
 * JSON error and no event. Handlers answer later through SendSineResponse, which writes back over
 * the container carried on the request, while SendFallbackResponse sends a generic 400 error.
 */
using DelegateBinding;
using IXLAVO.Integration.Util;
using IXLAVO.Util;
using Newtonsoft.Json;
using System;
using System.Net;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace SinePlugin
{
    public class SineRequestListener : HttpListenerManager
    {
        /// <summary>
        /// Raised only for requests that passed every check in ProcessRequest; the payload already
        /// holds its RequestContainer, so a handler can reply with SendSineResponse.
        /// </summary>
        public event EventHandler<EventArgs<SineRequestBase>> RequestReceived;

        public SineRequestListener(string[] prefixes, SecurityTypes security, string username, string password, LoggingOracle loggingOracle) : base(prefixes, security, username, password, loggingOracle)
        { }

        /// <summary>
        /// Checks run in the order body, URL, JSON, and the first failure logs, sends a 400
        /// response and returns, so a bad request never reaches RequestReceived.
        /// </summary>
        protected override void ProcessRequest(ListenerRequestContainer requestContainer)
        {
            //Get the request body content.
            var content = RetrieveRequestContentString(requestContainer);

            // A body that is null, empty or only whitespace is rejected before the URL is looked
            // at.
            if (string.IsNullOrWhiteSpace(content))
            {
                m_loggingOracle.WriteToLog(LogLevel.Error, "Failed to get request body.");

                var error = new SineResponseError();
                error.Message = "The request could not be processed.";
                error.Reason = "Failed to get request body.";

                SendResponse(requestContainer, JsonConvert.SerializeObject(error), HttpStatusCode.BadRequest, "application/json; charset=utf-8");

                return;
            }

            //Determine the request type based on the url.
            SineRequestType requestType;

            // Matches the final path segment against SineRequestType names, case-sensitively: for
            // .../api/Verify the segment is "Verify". A trailing slash stays part of the segment,
            // so .../Verify/ fails this parse.
            if (!Enum.TryParse(requestContainer.Request.Url.Segments[requestContainer.Request.Url.Segments.Length - 1], out requestType))
            {
                m_loggingOracle.WriteToLog(LogLevel.Error, "Request URL " + requestContainer.Request.Url.Segments[requestContainer.Request.Url.Segments.Length - 1] + " unknown.");

                var error = new SineResponseError();
                error.Message = "The request could not be processed.";
                error.Reason = "Failed to determine request type, invalid URL.";

                SendResponse(requestContainer, JsonConvert.SerializeObject(error), HttpStatusCode.BadRequest, "application/json; charset=utf-8");

                return;
            }

            //Deserialize the request body into a typed request.
            SineRequestBase typedRequest;

            try
            {
                // Each supported type maps to its own request class, and the result is held as
                // SineRequestBase so the event can carry any of them.
                switch (requestType)
                {
                    case SineRequestType.Verify:
                        typedRequest = JsonConvert.DeserializeObject<SineVerifyRequest>(content);
                        break;

                    case SineRequestType.Provision:
                        typedRequest = JsonConvert.DeserializeObject<SineProvisionVisitRequest>(content);
                        break;

                    case SineRequestType.Activate:
                        typedRequest = JsonConvert.DeserializeObject<SineActivateVisitRequest>(content);
                        break;

                    case SineRequestType.Deprovision:
                        typedRequest = JsonConvert.DeserializeObject<SineDeprovisionVisitRequest>(content);
                        break;

                    case SineRequestType.Modify:
                        typedRequest = JsonConvert.DeserializeObject<SineModifyVisitRequest>(content);
                        break;

                    // Reached when the segment parsed but matches no case above, such as a numeric
                    // segment, which Enum.TryParse accepts even when no member has that value.
                    default:
                        m_loggingOracle.WriteToLog(LogLevel.Error, "Failed to deserialize request body based on URL " + (requestContainer.Request.Url.Segments[requestContainer.Request.Url.Segments.Length - 1]) + ". Invalid URL.");

                        var invalidUrlError = new SineResponseError();
                        invalidUrlError.Message = "The request could not be processed.";
                        invalidUrlError.Reason = "Failed to deserialize request body based on URL " + (requestContainer.Request.Url.Segments[requestContainer.Request.Url.Segments.Length - 1]) + ". Invalid URL.";

                        SendResponse(requestContainer, JsonConvert.SerializeObject(invalidUrlError), HttpStatusCode.BadRequest, "application/json; charset=utf-8");

                        return;
                }
            }
            catch (Exception ex)
            {
                // Malformed JSON, or values that do not fit the chosen request class, end here
                // with a 400.
                m_loggingOracle.WriteExceptionToLog("Failed to deserialize request body.", ex);

                var deserializationError = new SineResponseError();
                deserializationError.Message = "The request could not be processed.";
                deserializationError.Reason = "Failed to deserialize request body.";

                SendResponse(requestContainer, JsonConvert.SerializeObject(deserializationError), HttpStatusCode.BadRequest, "application/json; charset=utf-8");

                return;
            }

            //Set the request container. Thi smust be done after the request body content has been exhausted.
            typedRequest.RequestContainer = requestContainer;

            //Send typed request off to core to be processed.
            RequestReceived?.Invoke(this, new EventArgs<SineRequestBase>(typedRequest));
        }

        /// <summary>
        /// Sends a fall back response if a processed response has not been sent from the request handler.
        /// </summary>
        protected override void SendFallbackResponse(ListenerRequestContainer requestContainer)
        {
            var error = new SineResponseError();
            error.Message = "The request could not be processed.";
            error.Reason = "Failed to handle the request.";

            var content = JsonConvert.SerializeObject(error);

            // Unlike the other responses, no content type is passed here, so the header is
            // whatever SendResponse uses when none is given.
            SendResponse(requestContainer, content, HttpStatusCode.BadRequest);
        }

        /// <summary>
        /// Sends a supplied sine response to the sine request.
        /// </summary>
        public void SendSineResponse(SineRequestBase request, SineResponse response, HttpStatusCode responseStatusCode)
        {
            // Replies over the container that ProcessRequest attached to the request, so the
            // request must be one delivered through RequestReceived.
            var body = JsonConvert.SerializeObject(response);
            SendResponse(request.RequestContainer, body, responseStatusCode, "application/json; charset=utf-8");
        }
    }
}
