/*
 * Receives HTTP calls from Traka on top of HttpListenerManager and turns posted events into
 * EventReceived notifications. ProcessRequest sends GET to a key check and POST to a dispatcher;
 * the dispatcher reads the key from URL segment 0 and the request type from segment 1. Module
 * posts are only checked to parse as TrakaModule JSON. Offline and realtime event posts are
 * deserialized, answered with a JSON success body, and then raised as events. Any exception that
 * escapes a handler is logged and answered with 500.
 */
using System;
using System.Net;
using AssemblyMetadata;
using IXLAVO.Integration.Util;
using Newtonsoft.Json;

namespace TrakaPlugin
{
    public class TrakaRESTListener : HttpListenerManager
    {
        /// <summary>
        /// A public delegate field, invoked with each deserialized event after its HTTP response
        /// has been sent; subscribers run synchronously inside ProcessRequest's try block.
        /// </summary>
        public EventHandler<IXLAVO.Util.EventArgs<TrakaEventBase>> EventReceived;

        public TrakaRESTListener(int listenerPort, SecurityTypes securityType, string username, string password, LoggingOracle loggingOracle)
            : base(listenerPort, securityType, username, password, loggingOracle)
        {
        }

        public TrakaRESTListener(string[] prefixes, SecurityTypes securityType, string username, string password, LoggingOracle loggingOracle)
            : base(prefixes, securityType, username, password, loggingOracle)
        {
        }

        protected override void ProcessRequest(ListenerRequestContainer requestContainer)
        {
            try
            {
                HttpListenerRequest request = requestContainer.Request;

                // Upper-cased so that a lowercase method name still matches the GET and POST
                // constants.
                string requestMethod = request.HttpMethod.ToUpper();

                if (requestMethod == WebRequestMethods.Http.Get)
                {
                    ProcessGetRequest(requestContainer);
                }
                else if (requestMethod == WebRequestMethods.Http.Post)
                {
                    ProcessPostRequest(requestContainer);
                }
                else
                {
                    // Any method other than GET or POST is answered with 501 rather than treated
                    // as an error.
                    SendResponse(requestContainer, "Request method not implemented", HttpStatusCode.NotImplemented);
                }
            }
            catch (Exception ex)
            {
                m_loggingOracle.WriteExceptionToLog("Failed to process request", ex);
                SendResponse(requestContainer, "Failed to process request", HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Works as a reachability check: it returns 200 with an empty body when segment 0 equals
        /// the key constant, otherwise 400.
        /// </summary>
        private void ProcessGetRequest(ListenerRequestContainer requestContainer)
        {
            //ensure basic authorization
            string authorization = requestContainer.URLInfo.UrlSegment(0);
            if (string.IsNullOrWhiteSpace(authorization) || !authorization.Equals(Constants.SupportModuleApiKeyHeaderValue))
            {
                SendResponse(requestContainer, "", HttpStatusCode.BadRequest);
                return;
            }

            SendResponse(requestContainer, "", HttpStatusCode.OK);
        }

        private void ProcessPostRequest(ListenerRequestContainer requestContainer)
        {
            //ensure basic authorization
            string authorization = requestContainer.URLInfo.UrlSegment(0);
            // A missing or mismatched key returns 400 before the request type is even read.
            if (string.IsNullOrWhiteSpace(authorization) || !authorization.Equals(Constants.SupportModuleApiKeyHeaderValue))
            {
                SendResponse(requestContainer, Constants.MessageBadOAuthKey, HttpStatusCode.BadRequest);
                return;
            }

            // Segment 1 selects the handler; a missing or unknown value gets 400 with
            // MessageBadModuleName.
            string requestType = requestContainer.URLInfo.UrlSegment(1);

            if (requestType == Constants.RequestTypeModule)
            {
                ProcessModuleRequest(requestContainer);
            }
            else if (requestType == Constants.RequestTypeOfflineEvent)
            {
                ProcessOfflineEventRequest(requestContainer);
            }
            else if (requestType == Constants.RequestTypeRealtimeEvent)
            {
                ProcessRealtimeEventRequest(requestContainer);
            }
            else
            {
                SendResponse(requestContainer, Constants.MessageBadModuleName, HttpStatusCode.BadRequest);
            }
        }

        private void ProcessModuleRequest(ListenerRequestContainer requestContainer)
        {
            // A module post must stop at the request type; any further path segment is rejected.
            if (!string.IsNullOrWhiteSpace(requestContainer.URLInfo.UrlSegment(2)))
            {
                SendResponse(requestContainer, Constants.MessageUnexpectedRequestPath, HttpStatusCode.BadRequest);
                return;
            }

            string content = RetrieveRequestContentString(requestContainer);

            //content cannot be empty
            if (string.IsNullOrWhiteSpace(content))
            {
                SendResponse(requestContainer, Constants.MessageNoRequestContent, HttpStatusCode.BadRequest);
                return;
            }

            //Ensure we can deserialize it.  Raise error if we can't
            try
            {
                // The result is discarded: this only checks that the body parses as a TrakaModule,
                // and answers 400 when Json.NET throws.
                JsonConvert.DeserializeObject<TrakaModule>(content);
            }
            catch (Exception ex)
            {
                m_loggingOracle.WriteExceptionToLog("Failed to deserialize module", ex);
                SendResponse(requestContainer, Constants.MessageInvalidRequestContent, HttpStatusCode.BadRequest);
                return;
            }

            //finish returning back to traka
            SendResponse(requestContainer, "", HttpStatusCode.OK);
        }

        private void ProcessOfflineEventRequest(ListenerRequestContainer requestContainer)
        {
            string content = RetrieveRequestContentString(requestContainer);

            //content cannot be empty
            if (string.IsNullOrWhiteSpace(content))
            {
                SendResponse(requestContainer, Constants.MessageNoRequestContent, HttpStatusCode.BadRequest);
                return;
            }

            // No local try surrounds this, so a body that fails to parse throws up to
            // ProcessRequest, and the caller gets 500 rather than 400.
            TrakaOfflineEvent trakaEvent = JsonConvert.DeserializeObject<TrakaOfflineEvent>(content);

            //finish returning back to traka
            TrakaResponse response = new TrakaResponse { Message = Constants.RequestCompletedSuccessfully };
            string successResponseAsString = JsonConvert.SerializeObject(response);
            SendResponse(requestContainer, successResponseAsString, HttpStatusCode.OK, "application/json");

            // Raised after the success response, so the caller has already received 200 whatever
            // the subscribers then do.
            OnEventReceived(trakaEvent);
        }

        public void ProcessRealtimeEventRequest(ListenerRequestContainer requestContainer)
        {
            string content = RetrieveRequestContentString(requestContainer);

            //content cannot be empty
            if (string.IsNullOrWhiteSpace(content))
            {
                SendResponse(requestContainer, Constants.MessageNoRequestContent, HttpStatusCode.BadRequest);
                return;
            }

            // Deserialized as TrakaRealtimeEvent but held as the base type, which is the type
            // EventReceived carries.
            TrakaEventBase trakaEvent = JsonConvert.DeserializeObject<TrakaRealtimeEvent>(content);

            //finish returning back to traka
            TrakaResponse response = new TrakaResponse { Message = Constants.RequestCompletedSuccessfully };
            string successResponseAsString = JsonConvert.SerializeObject(response);
            SendResponse(requestContainer, successResponseAsString, HttpStatusCode.OK, "application/json");

            OnEventReceived(trakaEvent);
        }

        #region Socket Events

        private void OnEventReceived(TrakaEventBase trakaEventBase)
        {
            // Copying the delegate into a local means that a subscriber removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            EventHandler<IXLAVO.Util.EventArgs<TrakaEventBase>> handler = EventReceived;

            handler?.Invoke(this, new IXLAVO.Util.EventArgs<TrakaEventBase>(trakaEventBase));
        }

        #endregion Socket Events
    }
}
