using System;
using System.Diagnostics;
using System.Net;
using System.Linq;

namespace Singletons
{
    /// <summary>
    /// OAuth authorisation-code requests of the client's single sign-on.
    /// </summary>
    public static class OAuthClient
    {
        // The provider information carries no scope; OpenID Connect's own is asked for.
        public const string OpenIdScope = "openid";

        public enum GrantType { AuthorizationCode }

        public class TokenRequest
        {
            public TokenRequest(GrantType grantType, string scope)
            {
                Grant = grantType;
                Scope = scope;
                State = Guid.NewGuid().ToString("N");
            }

            public TokenRequest(GrantType grantType, string code, string state)
            {
                Grant = grantType;
                Code = code;
                State = state;
            }

            public GrantType Grant { get; }
            public string Scope { get; }
            public string Code { get; set; }
            public string State { get; }
        }
    }

    /// <summary>
    /// Asks the provider for an authorisation code in the browser and waits for it on a loopback
    /// redirect. Dispose breaks off a pending wait.
    /// </summary>
    public sealed class KeepAliveHandle : IDisposable
    {
        private readonly string _authority;
        private readonly string _clientId;
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _redirectUri;

        public KeepAliveHandle(string authority, string clientId, string redirectUri)
        {
            _authority = authority.TrimEnd('/');
            _clientId = clientId;
            _redirectUri = redirectUri ?? "http://127.0.0.1:" + FreePort() + "/";
        }

        public string Authorize(OAuthClient.TokenRequest request)
        {
            _listener.Prefixes.Add(_redirectUri);
            _listener.Start();
            Process.Start(_authority + "/authorize?response_type=code&client_id=" + Uri.EscapeDataString(_clientId)
                + "&redirect_uri=" + Uri.EscapeDataString(_redirectUri) + "&scope=" + Uri.EscapeDataString(request.Scope)
                + "&state=" + request.State);
            HttpListenerContext context = _listener.GetContext();
            var query = context.Request.Url.Query.TrimStart('?').Split('&').Select(pair => pair.Split(new[] { '=' }, 2))
                .Where(pair => pair.Length == 2).ToDictionary(pair => pair[0], pair => Uri.UnescapeDataString(pair[1]));
            context.Response.Close();
            if (!query.TryGetValue("code", out string code) || !query.TryGetValue("state", out string state) || state != request.State)
                throw new InvalidOperationException(query.TryGetValue("error", out string error) ? error : context.Request.Url.Query);
            return code;
        }

        private static int FreePort()
        {
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
