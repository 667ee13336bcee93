/*
 * Serves a JSON HTTP endpoint to clients registered by remote IP address through AddClient and
 * RemoveClient. Each request is screened by CheckSecurity and then routed by ProcessRequest on its
 * HTTP method and last path segment. POST LOGIN checks the client's name and password and writes a
 * new bearer token and refresh token into the base class's m_bearerAuthenticationData. POST
 * REFRESH trades the refresh token for a new bearer token, and PUT EVENTS acknowledges the request
 * and raises OnReceivedEvent. Registration, security checks and login share the client map under
 * m_clientLock.
 */
using PluginSupport;
using IXLAVO.Integration.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using IXLAVO.Util;
using Newtonsoft.Json;

namespace BASIPPlugin
{
    public class BASIPListenerManager : HttpListenerManager
    {
        /// <summary>
        /// Forwards prefixes, security type and password to the base listener, with string.Empty in
        /// the third argument and JSON fixed as the data format.
        /// </summary>
        public BASIPListenerManager(string[] prefixes, string password, LoggingOracle loggingOracle, SecurityTypes securityType) 
            : base(prefixes, securityType, string.Empty, password, loggingOracle, DataFormat.JSON) { }

        private Dictionary<string, IClientInfo> m_clientInfos = new Dictionary<string, IClientInfo>();
        private object m_clientLock = new object();

        public void AddClient(IClientInfo clientInfo)
        {
            // Clients with a blank address are ignored; adding a second client with the same
            // address replaces the first.
            if (string.IsNullOrWhiteSpace(clientInfo.Address)) return;
            lock (m_clientLock)
            {
                m_clientInfos[clientInfo.Address] = clientInfo;
            }
        }
        public void RemoveClient(IClientInfo clientInfo)
        {
            lock (m_clientLock)
            {
                m_clientInfos.Remove(clientInfo.Address);
            }
        }
        /// <summary>
        /// True when at least one address is registered.
        /// </summary>
        public bool HasClientsConnected => m_clientInfos.Any();

        /// <summary>
        /// Yields null for a null container, which the ?. chains in SendFailResponse allow for.
        /// </summary>
        private static HttpListenerRequest RequestContext(ListenerRequestContainer requestContainer) => requestContainer?.Request;

        /// <summary>
        /// The endpoint a request names: the last segment of its path, upper case (LOGIN, REFRESH, EVENTS).
        /// </summary>
        private static string RequestEndpoint(HttpListenerRequest request) => request.Url.Segments.Last().Trim('/').ToUpperInvariant();
        #region Events
        /// <summary>
        /// Raised after every response sent through SendFailResponse and after a rejected login,
        /// but not for the 404 "Client has disconnected." replies.
        /// </summary>
        public event EventHandler<EventArgs<BASIPErrorEventArgs>> OnErrorEvent;
        protected void RaiseOnErrorEvent(EventArgs<BASIPErrorEventArgs> args) => OnErrorEvent?.Invoke(this, args);
        /// <summary>
        /// Raised only for PUT EVENTS with a non-empty event list, and only after the 200 reply has
        /// been sent.
        /// </summary>
        public event EventHandler<EventArgs<BASIPEvents>> OnReceivedEvent;
        protected void RaiseOnReceivedEvent(EventArgs<BASIPEvents> args) => OnReceivedEvent?.Invoke(this, args);
        #endregion
        /// <summary>
        /// Checks run in this order: an unknown address gets 404; a client not logged in may only
        /// POST LOGIN and gets 401 otherwise; a logged-in client may POST LOGIN again or POST
        /// REFRESH; every other request is decided by base.CheckSecurity. Example: a logged-in
        /// client sending PUT /events matches neither LOGIN nor REFRESH, so the base check decides.
        /// </summary>
        protected override bool CheckSecurity(HttpListenerContext context, ListenerRequestContainer requestContainer)
        {
            lock (m_clientLock)
            {
                if (!m_clientInfos.TryGetValue(RequestContext(requestContainer).RemoteEndPoint.Address.ToString(), out var clientInfo))
                {
                    var errorMessage = new BASIPErrorMessage
                    {
                        message = "Client has disconnected."
                    };
                    // Sent directly rather than through SendFailResponse, so no OnErrorEvent is
                    // raised for an unknown address.
                    SendResponse(requestContainer, JsonConvert.SerializeObject(errorMessage), HttpStatusCode.NotFound);
                    return false;
                }
                if (!clientInfo.IsLoggedIn)
                {
                    // The method is upper-cased, so "post" also matches.
                    if (RequestContext(requestContainer).HttpMethod.ToUpper() == "POST" && RequestEndpoint(RequestContext(requestContainer)) == "LOGIN") return true;
                    SendFailResponse(requestContainer, "Unauthorized Client", HttpStatusCode.Unauthorized);
                    return false;
                }
                // A client that is already logged in may log in again, which issues a fresh token
                // pair.
                if (RequestContext(requestContainer).HttpMethod.ToUpper() == "POST" && RequestEndpoint(RequestContext(requestContainer)) == "LOGIN") return true;
                if (!clientInfo.IsLoggedIn)
                {
                    SendFailResponse(requestContainer, "Unauthorized Client", HttpStatusCode.Unauthorized);
                    return false;
                }
            }
            // Runs outside the lock and is reached only by logged-in clients. REFRESH skips the
            // base check, so a client can still reach it after its bearer token has expired.
            if (RequestContext(requestContainer).HttpMethod.ToUpper() == "POST" && RequestEndpoint(RequestContext(requestContainer)) == "REFRESH")
                return true;
            return base.CheckSecurity(context, requestContainer);
        }

        protected override void ProcessRequest(ListenerRequestContainer requestContainer)
        {
            var payloadString = RetrieveRequestContentString(requestContainer);
            // An empty body is rejected with 400 before any routing, so LOGIN, REFRESH and EVENTS
            // all need a payload.
            if (string.IsNullOrWhiteSpace(payloadString))
            {
                SendFailResponse(requestContainer, "No Payload Data", HttpStatusCode.BadRequest);
                return;
            }
            try
            {
                // POST goes to login or refresh, PUT goes to events, and any other method gets
                // 501.
                switch (RequestContext(requestContainer).HttpMethod.ToUpper())
                {
                    case "POST":
                        ProcessPostRequest(payloadString, requestContainer);
                        break;
                    case "PUT":
                        ProcessEventRequest(payloadString, requestContainer);
                        break;
                    default:
                        SendFailResponse(requestContainer, $"Process BASIP {RequestContext(requestContainer).HttpMethod} message not implemented", HttpStatusCode.NotImplemented);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown while handling, such as malformed JSON in DeserializeObject,
                // become a 500 response carrying the exception message.
                SendFailResponse(requestContainer, $"Process BASIP message failed, exception:{ex.Message}", HttpStatusCode.InternalServerError);
            }
        }

        private void SendFailResponse(ListenerRequestContainer requestContainer, string message, HttpStatusCode code)
        {
            var errorMessage = new BASIPErrorMessage();
            errorMessage.message = message;
            var errorEvent = new BASIPErrorEventArgs();
            errorEvent.message = $"{message} for client address {RequestContext(requestContainer)?.RemoteEndPoint?.Address?.ToString()} status code {code}";
            errorEvent.SourceIPAddress = RequestContext(requestContainer)?.RemoteEndPoint?.Address?.ToString();
            SendResponse(requestContainer, JsonConvert.SerializeObject(errorMessage), code);
            RaiseOnErrorEvent(new EventArgs<BASIPErrorEventArgs>(errorEvent));
        }

        private void ProcessPostRequest(string payloadString, ListenerRequestContainer requestContainer)
        {
            switch (RequestEndpoint(RequestContext(requestContainer)))
            {
                case "LOGIN":
                    ProcessLoginRequest(payloadString, requestContainer);
                    break;
                case "REFRESH":
                    ProcessRefreshRequest(payloadString, requestContainer);
                    break;
                default:
                    SendFailResponse(requestContainer, "Process BASIP message invalid endpoint", HttpStatusCode.BadRequest);
                    break;
            }
        }

        private void ProcessLoginRequest(string payloadString, ListenerRequestContainer requestContainer)
        {
            // A body of "null", or one without login, yields no login value and is rejected with
            // 400.
            var data = JsonConvert.DeserializeObject<BASIPLoginData>(payloadString);
            if (string.IsNullOrWhiteSpace(data?.login))
            {
                SendFailResponse(requestContainer, "Process login message no login data", HttpStatusCode.BadRequest);
                return;
            }
            lock (m_clientLock)
            {
                // The client is looked up again under the lock, since it may have been removed
                // after CheckSecurity.
                if (!m_clientInfos.TryGetValue(RequestContext(requestContainer).RemoteEndPoint.Address.ToString(), out var clientInfo))
                {
                    var errorMessage = new BASIPErrorMessage
                    {
                        message = "Client has disconnected."
                    };
                    SendResponse(requestContainer, JsonConvert.SerializeObject(errorMessage), HttpStatusCode.NotFound);
                    return;
                }
                // The name comparison is exact and case-sensitive. A null password on either side
                // counts as empty, so a request with no password matches a client whose
                // ServerPassword is null or "".
                if (data.login != clientInfo.Name || (data.password ?? string.Empty) != (clientInfo.ServerPassword ?? string.Empty))
                {
                    var errorEvent = new BASIPErrorEventArgs();
                    errorEvent.message = "Process Login Invalid UserName or Password";
                    errorEvent.SourceIPAddress = RequestContext(requestContainer).RemoteEndPoint.Address.ToString();
                    var errorMessage = new BASIPErrorMessage();
                    errorMessage.message = "Process Login Invalid UserName or Password";
                    SendResponse(requestContainer, JsonConvert.SerializeObject(errorMessage), HttpStatusCode.Unauthorized);
                    RaiseOnErrorEvent(new EventArgs<BASIPErrorEventArgs>(errorEvent));
                    return;
                }
                // The flag is set inside the lock and the tokens are made after it is released.
                clientInfo.IsLoggedIn = true;
            }
            // m_bearerAuthenticationData is a single shared record, so a login from any client
            // replaces the tokens issued earlier to every other client. Both tokens are new GUID
            // strings, and each expires at the current time plus its lifespan.
            m_bearerAuthenticationData.Token = Guid.NewGuid().ToString();
            m_bearerAuthenticationData.TokenExpiryTime =
                DateTimeOffset.Now.Add(BearerTokenLifeSpan);
            m_bearerAuthenticationData.RefreshToken = Guid.NewGuid().ToString();
            m_bearerAuthenticationData.RefreshTokenExpiryTime = DateTimeOffset.Now.Add(RefreshTokenLifeSpan);
            var resultMessage = new BASIPPluginAuthenticationResponse();
            resultMessage.token = m_bearerAuthenticationData.Token;
            resultMessage.refresh = m_bearerAuthenticationData.RefreshToken;
            SendResponse(requestContainer, JsonConvert.SerializeObject(resultMessage), HttpStatusCode.OK);
        }

        private void ProcessRefreshRequest(string payloadString, ListenerRequestContainer requestContainer)
        {
            // A missing body, or one without token, is rejected with 400.
            var data = JsonConvert.DeserializeObject<BASIPBearerRefreshRequestData>(payloadString);
            if (string.IsNullOrWhiteSpace(data?.token))
            {
                SendFailResponse(requestContainer, "Process refresh message no refresh data", HttpStatusCode.BadRequest);
                return;
            }
            //expired refresh token
            if (DateTimeOffset.Now > m_bearerAuthenticationData.RefreshTokenExpiryTime)
            {
                SendFailResponse(requestContainer, "Process refresh token expired", HttpStatusCode.Unauthorized);
                return;
            }
            //invalid refresh token
            if (m_bearerAuthenticationData.RefreshToken != data.token)
            {
                SendFailResponse(requestContainer, "Process refresh token invalid", HttpStatusCode.Unauthorized);
                return;
            }
            // Only the bearer token and its expiry are renewed. The refresh token and its expiry
            // stay unchanged, so the same refresh value is returned and remains valid until its
            // original expiry.
            m_bearerAuthenticationData.Token = Guid.NewGuid().ToString();
            m_bearerAuthenticationData.TokenExpiryTime =
                DateTimeOffset.Now.Add(BearerTokenLifeSpan);

            var resultMessage = new BASIPPluginAuthenticationResponse();
            resultMessage.token = m_bearerAuthenticationData.Token;
            resultMessage.refresh = m_bearerAuthenticationData.RefreshToken;
            SendResponse(requestContainer, JsonConvert.SerializeObject(resultMessage), HttpStatusCode.OK);

        }

        private void ProcessEventRequest(string payloadString, ListenerRequestContainer requestContainer)
        {
            // PUT to any endpoint other than EVENTS, such as /status, gets 400.
            if (RequestEndpoint(RequestContext(requestContainer)) == "EVENTS")
            {
                ProcessEventPostRequest(payloadString, requestContainer);
                return;
            }
            SendFailResponse(requestContainer, "Process BASIP message invalid endpoint", HttpStatusCode.BadRequest);
        }

        private void ProcessEventPostRequest(string payloadString, ListenerRequestContainer requestContainer)
        {
            var events = JsonConvert.DeserializeObject<BASIPEvents>(payloadString);
            // A body of "null" deserializes to null and gets 400.
            if (events == null)
            {
                SendFailResponse(requestContainer, "Process BASIP message no event data", HttpStatusCode.BadRequest);
                return;
            }
            // The empty 200 acknowledgement is sent before the event is raised.
            SendResponse(requestContainer, string.Empty, HttpStatusCode.OK);
            // An empty or missing list is acknowledged but raises no event.
            if (events?.events?.Any() != true) return;
            // Stamps the sender's address on the events so handlers can tell which client they
            // came from.
            events.SourceIPAddress = RequestContext(requestContainer)?.RemoteEndPoint?.Address?.ToString();
            RaiseOnReceivedEvent(new EventArgs<BASIPEvents>(events));
        }

    }
}
