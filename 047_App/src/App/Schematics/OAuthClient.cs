using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Net.Http;
using Authentication;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;

namespace App.Schematics
{
    /// <summary>
    /// The operator's interactive OAuth sign-in (OAuthEnrolmentForm): the provider's sign-in page is
    /// opened in the browser with a PKCE challenge, the authorisation code is caught on a loopback
    /// redirect, exchanged at the provider's token endpoint, and the checked identity token names the
    /// user. Dispose breaks off a pending wait for the browser.
    /// </summary>
    public sealed class OAuthClient : OpenIdConnectClient, IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public OAuthClient(string issuer, string clientId, string clientSecret) : base(issuer, clientId, clientSecret)
        {
        }

        public override ILoginResponse Authenticate(ValidationContext context)
        {
            return Authenticate(context as AuthorizationRequest);
        }

        public LoginResponse Authenticate(AuthorizationRequest request)
        {
            if (request == null)
                return new LoginResponse(LoginStatus.InvalidToken, null);
            if (request.RedirectUri == null)
                request.RedirectUri = "http://" + IPAddress.Loopback + ":" + FreePort() + "/";

            string code, state, error;
            try
            {
                listener.Prefixes.Add(request.RedirectUri);
                listener.Start();
                Process.Start(Configuration.AuthorizationEndpoint
                    + "?response_type=code&client_id=" + Uri.EscapeDataString(ClientId)
                    + "&redirect_uri=" + Uri.EscapeDataString(request.RedirectUri)
                    + "&scope=openid%20profile%20email&state=" + Uri.EscapeDataString(request.State)
                    + "&code_challenge=" + Uri.EscapeDataString(request.Challenge) + "&code_challenge_method=S256"
                    + (request.ForceFreshLogin ? "&prompt=login" : ""));
                HttpListenerContext context = listener.GetContext();
                code = context.Request.QueryString["code"];
                state = context.Request.QueryString["state"];
                error = context.Request.QueryString["error"];
                using (var writer = new System.IO.StreamWriter(context.Response.OutputStream))
                    writer.Write(IXLAVO.Util.TS.Translate("You may close this window and return to the application."));
            }
            catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException)
            {
                // Dispose (the dialog was cancelled) or a listener that could not start.
                return new LoginResponse(LoginStatus.UnknownError, ex.Message);
            }

            if (state != request.State)
                return new LoginResponse(LoginStatus.InvalidToken, error);
            if (string.IsNullOrEmpty(code))
                return new LoginResponse(LoginStatus.AccessDenied, error);
            request.AuthToken = code;

            var form = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("grant_type", "authorization_code"),
                new KeyValuePair<string, string>("code", request.AuthToken),
                new KeyValuePair<string, string>("redirect_uri", request.RedirectUri),
                new KeyValuePair<string, string>("code_verifier", request.Verifier),
                new KeyValuePair<string, string>("client_id", ClientId),
                new KeyValuePair<string, string>("client_secret", CryptoHelper.DecryptIfEncrypted(ClientSecret)),
            });
            HttpResponseMessage response;
            lock (SyncRoot)
            {
                response = HttpClient.PostAsync(Configuration.TokenEndpoint, form).Result;
            }
            string body = response.Content.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode)
                return new LoginResponse(response.StatusCode == HttpStatusCode.BadRequest ? LoginStatus.InvalidCredentials : LoginStatus.ServiceUnavailable, body);

            JwtSecurityToken token;
            try
            {
                CryptoHelper.TokenResponse tokens = JsonConvert.DeserializeObject<CryptoHelper.TokenResponse>(body);
                new JwtSecurityTokenHandler().ValidateToken(tokens?.IdToken, new TokenValidationParameters
                {
                    ValidIssuers = new[] { Authority, Authority + "/" },
                    ValidAudience = ClientId,
                    IssuerSigningKeys = Configuration.SigningKeys
                }, out SecurityToken validated);
                token = (JwtSecurityToken)validated;
            }
            catch (Exception ex)
            {
                return new LoginResponse(LoginStatus.InvalidToken, ex.Message);
            }
            string Claim(string type) => token.Claims.FirstOrDefault(c => c.Type == type)?.Value;
            return new LoginResponse(new UserInfo(token.Subject, token.Issuer, token.Audiences.ToList(), token.IssuedAt, token.ValidTo)
            {
                Name = Claim("name"),
                Email = Claim("email"),
                FirstName = Claim("given_name"),
                LastName = Claim("family_name"),
                Username = Claim("preferred_username")
            });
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
            listener.Close();
        }
    }
}
