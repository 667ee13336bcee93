using System;
using System.Collections.Generic;
using System.Linq;
using Authentication;

namespace App.Reporting
{
    /// <summary>
    /// Starts a web client's OAuth sign-in (authorisation code flow with PKCE): the address of the
    /// provider's authorisation endpoint, from its discovery document, for one authorisation
    /// request. The code the browser brings back is exchanged by the external sign-in
    /// (ExternalLoginService), not here.
    /// </summary>
    internal sealed class OAuthRequestBuilder : OpenIdConnectClient
    {
        public OAuthRequestBuilder(string issuer, string clientId, string clientSecret) : base(issuer, clientId, clientSecret)
        {
        }

        public string BuildAuthorizationUri(AuthorizationRequest request)
        {
            var query = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("response_type", "code"),
                new KeyValuePair<string, string>("client_id", ClientId),
                new KeyValuePair<string, string>("redirect_uri", request.RedirectUri ?? string.Empty),
                new KeyValuePair<string, string>("scope", "openid profile email"),
                new KeyValuePair<string, string>("state", request.State),
                new KeyValuePair<string, string>("code_challenge", request.Challenge),
                new KeyValuePair<string, string>("code_challenge_method", "S256"),
            };
            if (request.ForceFreshLogin)
            {
                query.Add(new KeyValuePair<string, string>("prompt", "login"));
            }
            var builder = new UriBuilder(Configuration.AuthorizationEndpoint);
            string existing = builder.Query.TrimStart('?');
            builder.Query = string.Join("&", (string.IsNullOrEmpty(existing) ? new string[0] : new[] { existing })
                .Concat(query.Select(pair => Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value ?? string.Empty))));
            return builder.Uri.ToString();
        }

        public override ILoginResponse Authenticate(ValidationContext context)
        {
            throw new NotSupportedException("The authorisation code is exchanged by the external sign-in service.");
        }
    }
}
