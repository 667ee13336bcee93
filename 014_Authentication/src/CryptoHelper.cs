/*
 * Supports an OpenID Connect login. CryptoHelper supplies random tokens, SHA-256 digests, a Base64
 * string transform and symmetric encryption under one fixed key. CallbackListener accepts a single
 * browser redirect on a loopback port and returns its query string. ResourceOwnerValidator posts a
 * username and decrypted password to the provider's token endpoint, reads the reply into
 * CryptoHelper.TokenResponse and validates its ID token. The validator's configuration, HTTP
 * client and lock come from its OpenIdConnectClient base.
 */
using IXLAVO.Util;
using Microsoft.IdentityModel.Protocols;
using Microsoft.IdentityModel.Protocols.OpenIdConnect;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Authentication
{
	public static class CryptoHelper
	{
		/// <summary>
		/// Token endpoint reply shape; the JsonProperty names map the snake_case JSON fields onto
		/// these properties.
		/// </summary>
		public sealed class TokenResponse
		{
			private string tokenType;

			private int expiresIn;

			private string accessToken;

			private string scope;

			private string idToken;

			/// <summary>
			/// Json.NET calls this constructor when deserializing; fields missing from the JSON
			/// arrive as null or 0.
			/// </summary>
			[JsonConstructor]
			public TokenResponse(string tokenType, int expiresIn, string accessToken, string scope, string idToken)
			{
				this.tokenType = tokenType;
				this.expiresIn = expiresIn;
				this.accessToken = accessToken;
				this.scope = scope;
				this.idToken = idToken;
			}

			[JsonProperty(PropertyName = "token_type")]
			public string TokenType
			{
				get
				{
					return tokenType;
				}
				set
				{
					tokenType = value;
				}
			}

			[JsonProperty(PropertyName = "expires_in")]
			public int ExpiresIn
			{
				get
				{
					return expiresIn;
				}
				set
				{
					expiresIn = value;
				}
			}

			[JsonProperty(PropertyName = "access_token")]
			public string AccessToken
			{
				get
				{
					return accessToken;
				}
				set
				{
					accessToken = value;
				}
			}

			[JsonProperty(PropertyName = "scope")]
			public string Scope
			{
				get
				{
					return scope;
				}
				set
				{
					scope = value;
				}
			}

			[JsonProperty(PropertyName = "id_token")]
			public string IdToken
			{
				get
				{
					return idToken;
				}
				set
				{
					idToken = value;
				}
			}
		}

		/// <summary>
		/// Read once at type initialization; Encrypt and DecryptIfEncrypted both build EasyCrypto
		/// from this key, so each can read what the other produces.
		/// </summary>
		private static readonly Guid CryptoKey = new Guid(StringResources.ca7f3216086fd53adf449d2210b6e94f5(1791));
		/// <summary>
		/// The length counts random bytes, not output characters; for example, 32 bytes give 44
		/// standard Base64 characters before ToBase64Url's replacements.
		/// </summary>
		public static string GenerateRandomToken(uint length)
		{
			RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
			byte[] bytes = new byte[length];
			rng.GetBytes(bytes);
			return ToBase64Url(bytes);
		}

		/// <summary>
		/// Encoding.ASCII turns characters outside ASCII into '?', so two strings differing only
		/// there hash alike; the digest is always 32 bytes.
		/// </summary>
		public static byte[] ComputeSha256(string text)
		{
			byte[] bytes = Encoding.ASCII.GetBytes(text);
			using (SHA256Managed sha = new SHA256Managed())
			{
				return sha.ComputeHash(bytes);
			}
		}

		/// <summary>
		/// Encodes as standard Base64, then applies three replacements looked up in
		/// StringResources, the last of which deletes its match.
		/// </summary>
		public static string ToBase64Url(byte[] data)
		{
			return global::System.Convert.ToBase64String(data).Replace(StringResources.ca7f3216086fd53adf449d2210b6e94f5(1779), StringResources.ca7f3216086fd53adf449d2210b6e94f5(1782)).Replace(StringResources.ca7f3216086fd53adf449d2210b6e94f5(1), StringResources.ca7f3216086fd53adf449d2210b6e94f5(1785)).Replace(StringResources.ca7f3216086fd53adf449d2210b6e94f5(1788), "");
		}

		/// <summary>
		/// Null, empty and whitespace-only input all come back as an empty string, so whitespace is
		/// not preserved through a round trip.
		/// </summary>
		public static string Encrypt(string plainText)
		{
			if (string.IsNullOrWhiteSpace(plainText))
			{
				return string.Empty;
			}

			EasyCrypto crypto = new EasyCrypto(CryptoKey);
			return crypto.Encrypt(plainText, StringResources.ca7f3216086fd53adf449d2210b6e94f5(988));
		}

		/// <summary>
		/// Empty-looking input is normalized to an empty string, as in Encrypt.
		/// </summary>
		public static string DecryptIfEncrypted(string value)
		{
			if (string.IsNullOrWhiteSpace(value))
			{
				return string.Empty;
			}

			EasyCrypto crypto = new EasyCrypto(CryptoKey);
			// Uses the same StringResources entry as Encrypt; when TryDecrypt fails, the input is
			// returned unchanged, so unencrypted values pass through.
			return crypto.TryDecrypt(value, out string result, StringResources.ca7f3216086fd53adf449d2210b6e94f5(988)) ? result : value;
		}
	}

    /// <summary>
    /// Holds at most one callback query at a time; WaitForCallbackAsync fills it and ClearQuery or
    /// StopListening empties it.
    /// </summary>
    internal sealed class CallbackListener : IDisposable
    {
		private readonly HttpListener listener;

		private NameValueCollection? query;

		/// <summary>
		/// Field initializers run before the constructor body, so this prefix is already set when
		/// it is added to the listener.
		/// </summary>
		public string ListenerPrefix = string.Format(StringResources.ca7f3216086fd53adf449d2210b6e94f5(1868), IPAddress.Loopback, 60047);
		/// <summary>
		/// Starting here means the port is bound as soon as the object exists.
		/// </summary>
		public CallbackListener()
        {
            listener = new HttpListener();
            listener.Prefixes.Add(ListenerPrefix);
            listener.Start();
        }

		// Wait until IdP redirect callback arrives, then return query collection.
		public async Task<NameValueCollection> WaitForCallbackAsync()
        {
			// A cached query is returned at once, so repeated calls don't wait again until
			// ClearQuery resets it.
			if (query == null)
			{
				HttpListenerContext hlctx = await listener.GetContextAsync();
				query = hlctx.Request.QueryString;

                //Send respond to browser
                hlctx.Response.ContentType = StringResources.ca7f3216086fd53adf449d2210b6e94f5(1944);
                // Disposing the writer also closes the response output stream, which ends the
                // reply to the browser.
                using (System.IO.StreamWriter _ = new System.IO.StreamWriter(hlctx.Response.OutputStream))
                    _.Write(IXLAVO.Util.TS.Translate(StringResources.ca7f3216086fd53adf449d2210b6e94f5(1965)));
			}

			return query;
		}

		public void ClearQuery()
        {
            query = null;
        }

		/// <summary>
		/// Clearing after Stop makes a later wait start fresh instead of returning the old query.
		/// </summary>
		public void StopListening()
        {
            listener.Stop();
            ClearQuery();
        }

        /// <summary>
        /// Close releases the listener; StopListening is not called here, so any cached query stays
        /// until the object is dropped.
        /// </summary>
        public void Dispose()
        {
            listener.Close();
        }
    }

	public sealed class ResourceOwnerValidator : OpenIdConnectClient
	{
		public ResourceOwnerValidator(string authority, string clientId, string clientSecret) : base(authority, clientId, clientSecret)
		{
		}

		/// <summary>
		/// Runs entirely under SyncRoot and blocks on the HTTP calls, so concurrent logins on one
		/// instance are handled one at a time.
		/// </summary>
		public override OpenIdConnectClient.ILoginResponse Authenticate(OpenIdConnectClient.ValidationContext context)
		{
			lock (SyncRoot)
			{
				// The grant is refused up front when the discovered configuration doesn't list it
				// among GrantTypesSupported.
				if (!Configuration.GrantTypesSupported.Contains(StringResources.ca7f3216086fd53adf449d2210b6e94f5(971)))
                {
					return new OpenIdConnectClient.LoginResponse(OpenIdConnectClient.LoginStatus.InvalidCredentials, null);
                }

				if (!(context is OpenIdConnectClient.EncryptedCredentials))
				{
					return new OpenIdConnectClient.UsernameLoginResponse
					{
						LoginResult = OpenIdConnectClient.LoginStatus.InvalidToken
					};
				}

				OpenIdConnectClient.EncryptedCredentials credentials = (OpenIdConnectClient.EncryptedCredentials)context;
				if (HttpClient == null)
				{
					return new OpenIdConnectClient.UsernameLoginResponse
					{
						LoginResult = OpenIdConnectClient.LoginStatus.AccountLocked,
						Username = credentials.UserName
					};
				}

				// The password is decrypted with the key carried by the credentials, not with
				// CryptoHelper's fixed key.
				EasyCrypto noteasy = new EasyCrypto(credentials.EncryptionKey);
				Uri tokenendpoint = new Uri(Configuration.TokenEndpoint);
				// The client secret goes through DecryptIfEncrypted, so the configured secret may
				// be stored either encrypted or in plain form.
				FormUrlEncodedContent ccgt_req = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>(6)
				{
					new KeyValuePair<string, string>(StringResources.ca7f3216086fd53adf449d2210b6e94f5(1465), StringResources.ca7f3216086fd53adf449d2210b6e94f5(971)),
					new KeyValuePair<string, string>(StringResources.ca7f3216086fd53adf449d2210b6e94f5(954), credentials.UserName),
					new KeyValuePair<string, string>(StringResources.ca7f3216086fd53adf449d2210b6e94f5(971), noteasy.Decrypt(credentials.EncryptedPassword, StringResources.ca7f3216086fd53adf449d2210b6e94f5(988))),
					new KeyValuePair<string, string>(StringResources.ca7f3216086fd53adf449d2210b6e94f5(1321), StringResources.ca7f3216086fd53adf449d2210b6e94f5(1931)),
					new KeyValuePair<string, string>(StringResources.ca7f3216086fd53adf449d2210b6e94f5(1413), ClientId),
					new KeyValuePair<string, string>(StringResources.ca7f3216086fd53adf449d2210b6e94f5(1513), CryptoHelper.DecryptIfEncrypted(ClientSecret))
				});

				HttpResponseMessage ccgt_rep = HttpClient.PostAsync(tokenendpoint, ccgt_req).Result;
				// Any non-2xx reply is mapped by GetFailureStatus and never reaches token
				// validation.
				if (!ccgt_rep.IsSuccessStatusCode)
				{
					return new OpenIdConnectClient.UsernameLoginResponse
					{
						LoginResult = GetFailureStatus(ccgt_rep),
						Username = credentials.UserName
					};
				}

				// Success requires both a 2xx reply and an ID token that passes
				// IsValidTokenResponse.
				OpenIdConnectClient.LoginStatus loginStatus = !IsValidTokenResponse(JsonConvert.DeserializeObject<CryptoHelper.TokenResponse>(ccgt_rep.Content.ReadAsStringAsync().Result)) ? OpenIdConnectClient.LoginStatus.PasswordExpired : OpenIdConnectClient.LoginStatus.Success;
				return new OpenIdConnectClient.UsernameLoginResponse
				{
					LoginResult = loginStatus,
					Username = credentials.UserName
				};
			}
		}

        private bool IsValidTokenResponse(CryptoHelper.TokenResponse tokenResponse)
        {
			// JsonConvert returns null for a body such as "null", which lands here.
			if (tokenResponse == null)
			{
				return false;
			}

			JwtSecurityTokenHandler jst = new JwtSecurityTokenHandler();
			try
			{
				// Configuration is fetched again before each validation, so the signing keys come
				// from the manager's current copy.
				Configuration = ConfigurationManager.GetConfigurationAsync(System.Threading.CancellationToken.None).Result;
				TokenValidationParameters t = new TokenValidationParameters
				{
					ValidIssuer = Authority,
					ValidAudience = ClientId,
					IssuerSigningKeys = Configuration.SigningKeys
				};

				// Issuer, audience and signature are checked against the discovered signing keys;
				// any failure, including a null or malformed token, throws and is turned into
				// false below. An unknown key means the provider rotated its keys, so they are
				// fetched again once.
				try
				{
					_ = jst.ValidateToken(tokenResponse.IdToken, t, out _);
				}
				catch (SecurityTokenSignatureKeyNotFoundException)
				{
					ConfigurationManager.RequestRefresh();
					Configuration = ConfigurationManager.GetConfigurationAsync(System.Threading.CancellationToken.None).Result;
					t.IssuerSigningKeys = Configuration.SigningKeys;
					_ = jst.ValidateToken(tokenResponse.IdToken, t, out _);
				}
			}
			catch (Exception)
            {
				return false;
            }

			return true;
		}

		/// <summary>
		/// Every failed token request also asks the configuration manager to refresh, so the next
		/// fetch may reload discovery data.
		/// </summary>
		private OpenIdConnectClient.LoginStatus GetFailureStatus(HttpResponseMessage response)
		{
			ConfigurationManager.RequestRefresh();
			// For example, 400 yields PasswordExpired, 404 yields UnknownError, and any other
			// failure status, such as 401, yields InvalidToken.
			switch (response.StatusCode)
			{
				case HttpStatusCode.BadRequest:
					return OpenIdConnectClient.LoginStatus.PasswordExpired;
				case HttpStatusCode.NotFound:
					return OpenIdConnectClient.LoginStatus.UnknownError;
				default:
					return OpenIdConnectClient.LoginStatus.InvalidToken;
			}
		}
	}
}
