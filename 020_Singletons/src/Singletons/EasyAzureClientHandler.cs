using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net.Http;
using Authentication;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;

namespace Singletons
{
    /// <summary>
    /// The OAuth/OpenID Connect provider client of the external sign-in (ExternalLoginService): the
    /// authorisation code the client got in the browser (014's AuthorizationRequest with its PKCE
    /// verifier and redirect address) is exchanged at the provider's token endpoint, and the returned
    /// identity token, checked against the provider's signing keys, names the user.
    /// </summary>
    internal sealed class EasyAzureClientHandler : OpenIdConnectClient
    {
        public EasyAzureClientHandler(string clientId, string issuer, string clientSecret) : base(issuer, clientId, clientSecret)
        {
        }

        public override ILoginResponse Authenticate(ValidationContext context)
        {
            if (!(context is AuthorizationRequest request) || string.IsNullOrEmpty(request.AuthToken))
            {
                return new LoginResponse(LoginStatus.InvalidToken, null);
            }
            var form = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("grant_type", "authorization_code"),
                new KeyValuePair<string, string>("code", request.AuthToken),
                new KeyValuePair<string, string>("redirect_uri", request.RedirectUri ?? string.Empty),
                new KeyValuePair<string, string>("code_verifier", request.Verifier ?? string.Empty),
                new KeyValuePair<string, string>("client_id", ClientId),
                new KeyValuePair<string, string>("client_secret", CryptoHelper.DecryptIfEncrypted(ClientSecret) ?? string.Empty),
            });
            HttpResponseMessage response;
            lock (SyncRoot)
            {
                response = HttpClient.PostAsync(Configuration.TokenEndpoint, form).Result;
            }
            string body = response.Content.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode)
            {
                ConfigurationManager.RequestRefresh();
                return new LoginResponse(response.StatusCode == System.Net.HttpStatusCode.BadRequest ? LoginStatus.InvalidCredentials : LoginStatus.ServiceUnavailable, body);
            }
            CryptoHelper.TokenResponse tokens = JsonConvert.DeserializeObject<CryptoHelper.TokenResponse>(body);
            JwtSecurityToken token;
            try
            {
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
            List<string> groups = token.Claims.Where(c => c.Type == "groups").Select(c => c.Value).ToList();
            return new LoginResponse(new UserInfo(token.Subject, token.Issuer, token.Audiences.ToList(), token.IssuedAt, token.ValidTo)
            {
                Name = Claim("name"),
                Email = Claim("email"),
                FirstName = Claim("given_name"),
                LastName = Claim("family_name"),
                Username = Claim("preferred_username"),
                Groups = groups.Count == 0 ? null : groups
            });
        }
    }
}
