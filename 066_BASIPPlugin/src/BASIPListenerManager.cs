using PluginSupport;
using IXLAVO.Integration.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;

namespace BASIPPlugin
{
    public class BASIPListenerManager : HttpListenerManager
    {
        public BASIPListenerManager(string[] prefixes, string password, LoggingOracle loggingOracle, SecurityTypes securityType) 
            : base(prefixes, securityType, string.Empty, password, loggingOracle, DataFormat.Json) { }

        private Dictionary<string, IClientInfo> m_clientInfos = new Dictionary<string, IClientInfo>();
        private object m_clientLock = new object();

        public void AddClient(IClientInfo clientInfo)
        {
            if (string.IsNullOrWhiteSpace(clientInfo.NotificationUrl)) return;
            lock (m_clientLock)
            {
                m_clientInfos[clientInfo.NotificationUrl] = clientInfo;
            }
        }
        public void RemoveClient(IClientInfo clientInfo)
        {
            lock (m_clientLock)
            {
                m_clientInfos.Remove(clientInfo.NotificationUrl);
            }
        }
        public bool HasClientsConnected => m_clientInfos.Any();
        #region Events
        public event EventHandler<HttpListenerEventArgs<BASIPErrorEventArgs>> OnErrorEvent;
        protected void RaiseOnErrorEvent(HttpListenerEventArgs<BASIPErrorEventArgs> args) => OnErrorEvent?.Invoke(this, args);
        public event EventHandler<HttpListenerEventArgs<BASIPEvents>> OnReceivedEvent;
        protected void RaiseOnReceivedEvent(HttpListenerEventArgs<BASIPEvents> args) => OnReceivedEvent?.Invoke(this, args);
        #endregion
        protected override bool CheckSecurity(HttpListenerContext context, ListenerRequestContainer requestContainer)
        {
            lock (m_clientLock)
            {
                if (!m_clientInfos.TryGetValue(RequestContext(requestContainer).RemoteEndPoint.Address.ToString(), out var clientInfo))
                {
                    var errorMessage = new BASIPErrorMessage
                    {
                        ErrorDescription = "Client has disconnected."
                    };
                    SendMessage(requestContainer, JsonConvert.SerializeObject(errorMessage), HttpStatusCode.NotFound);
                    return false;
                }
                if (!clientInfo.IsAuthenticated)
                {
                    if (RequestContext(requestContainer).HttpMethod.ToUpper() == "POST" && RequestEndpoint(RequestContext(requestContainer)) == "LOGIN") return true;
                    SendFailResponse(requestContainer, "Unauthorized Client", HttpStatusCode.Unauthorized);
                    return false;
                }
                if (RequestContext(requestContainer).HttpMethod.ToUpper() == "POST" && RequestEndpoint(RequestContext(requestContainer)) == "LOGIN") return true;
                if (!clientInfo.IsRefreshed)
                {
                    SendFailResponse(requestContainer, "Unauthorized Client", HttpStatusCode.Unauthorized);
                    return false;
                }
            }
            if (RequestContext(requestContainer).HttpMethod.ToUpper() == "POST" && RequestEndpoint(RequestContext(requestContainer)) == "REFRESH")
                return true;
            return base.CheckSecurity(context, requestContainer);
        }

        protected override void ProcessRequest(ListenerRequestContainer requestContainer)
        {
            var payloadString = GetRequestString(this, requestContainer);
            if (string.IsNullOrWhiteSpace(payloadString))
            {
                SendFailResponse(requestContainer, "No Payload Data", HttpStatusCode.BadRequest);
                return;
            }
            try
            {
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
                SendFailResponse(requestContainer, $"Process BASIP message failed, exception:{ex.Message}", HttpStatusCode.InternalServerError);
            }
        }

        private void SendFailResponse(ListenerRequestContainer requestContainer, string message, HttpStatusCode code)
        {
            var errorMessage = new BASIPErrorMessage();
            errorMessage.SetError(message);
            var errorEvent = new BASIPErrorEventArgs();
            errorEvent.SetError($"{message} for client address {RequestContext(requestContainer)?.RemoteEndPoint?.Address?.ToString()} status code {code}");
            errorEvent.SetClientIp(RequestContext(requestContainer)?.RemoteEndPoint?.Address?.ToString());
            SendMessage(requestContainer, JsonConvert.SerializeObject(errorMessage), code);
            RaiseOnErrorEvent(new HttpListenerEventArgs<BASIPErrorEventArgs>(errorEvent));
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
            var data = JsonConvert.DeserializeObject<BASIPLoginData>(payloadString);
            if (string.IsNullOrWhiteSpace(data?.Username))
            {
                SendFailResponse(requestContainer, "Process login message no login data", HttpStatusCode.BadRequest);
                return;
            }
            lock (m_clientLock)
            {
                if (!m_clientInfos.TryGetValue(RequestContext(requestContainer).RemoteEndPoint.Address.ToString(), out var clientInfo))
                {
                    var errorMessage = new BASIPErrorMessage
                    {
                        ErrorDescription = "Client has disconnected."
                    };
                    SendMessage(requestContainer, JsonConvert.SerializeObject(errorMessage), HttpStatusCode.NotFound);
                    return;
                }
                if (data.Username != clientInfo.UserName)
                {
                    var errorEvent = new BASIPErrorEventArgs();
                    errorEvent.SetError("Process Login Invalid UserName");
                    errorEvent.SetClientIp(RequestContext(requestContainer).RemoteEndPoint.Address.ToString());
                    var errorMessage = new BASIPErrorMessage();
                    errorMessage.SetError("Process Login Invalid UserName");
                    SendMessage(requestContainer, JsonConvert.SerializeObject(errorMessage), HttpStatusCode.Unauthorized);
                    RaiseOnErrorEvent(new HttpListenerEventArgs<BASIPErrorEventArgs>(errorEvent));
                    return;
                }
                clientInfo.SetAuthenticated(true);
            }
            m_bearerAuthenticationData.Token = Guid.NewGuid().ToString();
            m_bearerAuthenticationData.TokenExpiry =
                DateTimeOffset.Now.Add(AuthenticationDuration);
            m_bearerAuthenticationData.RefreshToken = Guid.NewGuid().ToString();
            m_bearerAuthenticationData.RefreshTokenExpiry = DateTimeOffset.Now.Add(AuthenticationDuration);
            var resultMessage = new BASIPPluginAuthenticationResponse();
            resultMessage.SetToken(m_bearerAuthenticationData.Token);
            resultMessage.SetRefreshToken(m_bearerAuthenticationData.RefreshToken);
            SendMessage(requestContainer, JsonConvert.SerializeObject(resultMessage), HttpStatusCode.OK);
        }

        private void ProcessRefreshRequest(string payloadString, ListenerRequestContainer requestContainer)
        {
            var data = JsonConvert.DeserializeObject<BASIPBearerRefreshRequestData>(payloadString);
            if (string.IsNullOrWhiteSpace(data?.RefreshToken))
            {
                SendFailResponse(requestContainer, "Process refresh message no refresh data", HttpStatusCode.BadRequest);
                return;
            }
            //expired refresh token
            if (DateTimeOffset.Now > m_bearerAuthenticationData.RefreshTokenExpiry)
            {
                SendFailResponse(requestContainer, "Process refresh token expired", HttpStatusCode.Unauthorized);
                return;
            }
            //invalid refresh token
            if (m_bearerAuthenticationData.RefreshToken != data.RefreshToken)
            {
                SendFailResponse(requestContainer, "Process refresh token invalid", HttpStatusCode.Unauthorized);
                return;
            }
            m_bearerAuthenticationData.Token = Guid.NewGuid().ToString();
            m_bearerAuthenticationData.TokenExpiry =
                DateTimeOffset.Now.Add(AuthenticationDuration);

            var resultMessage = new BASIPPluginAuthenticationResponse();
            resultMessage.SetToken(m_bearerAuthenticationData.Token);
            resultMessage.SetRefreshToken(m_bearerAuthenticationData.RefreshToken);
            SendMessage(requestContainer, JsonConvert.SerializeObject(resultMessage), HttpStatusCode.OK);

        }

        private void ProcessEventRequest(string payloadString, ListenerRequestContainer requestContainer)
        {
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
            if (events == null)
            {
                SendFailResponse(requestContainer, "Process BASIP message no event data", HttpStatusCode.BadRequest);
                return;
            }
            SendMessage(requestContainer, string.Empty, HttpStatusCode.OK);
            if (events?.GetLogs().Any() != true) return;
            events.SetClientIp(RequestContext(requestContainer)?.RemoteEndPoint?.Address?.ToString());
            RaiseOnReceivedEvent(new HttpListenerEventArgs<BASIPEvents>(events));
        }

    }
}
