/*
 * Discovers an OpenID Connect provider's configuration when constructed and keeps it in protected
 * fields shared with derived classes, which implement Authenticate. Authenticate takes either
 * EncryptedCredentials or an AuthorizationRequest and returns an ILoginResponse. ValidateIdToken
 * checks a signed ID token's issuer, audience and signature against the discovered keys and maps
 * its claims onto a UserInfo. When no matching key is found, it refreshes the configuration and
 * retries once. The constructor must finish the discovery fetch before any validation, because
 * ValidateIdToken relies on ConfigurationManager and Authority set there.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Text;
using System.Text.Json;
using System.Threading;
using Authentication;
using IXLAVO.Util;
using Microsoft.IdentityModel.Protocols;
using Microsoft.IdentityModel.Protocols.OpenIdConnect;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json.Linq;

namespace Authentication
{
	public abstract partial class OpenIdConnectClient
	{
		public Uri IconUri
		{
			get
			{
				return this.iconUri;
			}
			private set
			{
				this.iconUri = value;
			}
		}

		public OpenIdConnectClient(string issuer, string clientId, string clientSecret)
		{
			if (string.IsNullOrEmpty(issuer))
			{
				throw new ArgumentException("The issuer/autority people at this location the user should sign-in. Typically an url.", "issuer");
			}
			// Removes every trailing '/' from the issuer, so an issuer ending in "//" still yields
			// exactly one slash before "/.well-known/openid-configuration" and a slash-free
			// Authority.
			issuer = issuer.TrimEnd(new char[] { '/' });
			this.HttpClient = new HttpClient();
			// Clears the defaults, then accepts JSON, JWK-set, XRD and XML responses for the
			// discovery and key documents fetched through this client.
			this.HttpClient.DefaultRequestHeaders.Clear();
			this.HttpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
			this.HttpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/jwk-set+json"));
			this.HttpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xrd+xml"));
			this.HttpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));
			HttpDocumentRetriever httpDocumentRetriever = new HttpDocumentRetriever(this.HttpClient)
			{
				RequireHttps = !issuer.StartsWith("http://")
			};
			this.ConfigurationManager = new ConfigurationManager<OpenIdConnectConfiguration>(issuer + "/.well-known/openid-configuration", new OpenIdConnectConfigurationRetriever(), httpDocumentRetriever);
			// Blocks on the discovery fetch, so construction throws or hangs if the provider is
			// unreachable; the keys in Configuration are loaded here and are refreshed through
			// ConfigurationManager when ID tokens are validated.
			this.Configuration = this.ConfigurationManager.GetConfigurationAsync(CancellationToken.None).Result;
			// Authority is stored without a trailing slash; ValidateIdToken adds one back when the
			// token's issuer ends with '/'.
			this.Authority = issuer;
			this.ClientId = clientId;
			this.ClientSecret = clientSecret;
		}

		public abstract OpenIdConnectClient.ILoginResponse Authenticate(OpenIdConnectClient.ValidationContext context);

		/// <summary>
		/// Enum.TryParse accepts member names (case-sensitive) or numeric strings. "Code" parses to
		/// Code, while "code", null, empty or an unknown name all fall back to Fragment.
		/// </summary>
		public OpenIdConnectClient.ResponseFormat ParseResponseFormat(string value)
		{
			OpenIdConnectClient.ResponseFormat result;
			if (!Enum.TryParse<OpenIdConnectClient.ResponseFormat>(value, out result))
			{
				result = OpenIdConnectClient.ResponseFormat.Fragment;
			}
			return result;
		}

		/// <summary>
		/// Reads the token once without validation only to see whether its iss ends with '/', then
		/// validates it fully. Returns a UserInfo or throws; any validation failure other than a
		/// missing signing key propagates unchanged.
		/// </summary>
		internal UserInfo ValidateIdToken(string idToken)
		{
			JwtSecurityTokenHandler jwtSecurityTokenHandler = new JwtSecurityTokenHandler();
			JwtSecurityToken jwtSecurityToken = jwtSecurityTokenHandler.ReadJwtToken(idToken);
			TokenValidationParameters tokenValidationParameters = new TokenValidationParameters();
			// Makes the expected issuer match the token's trailing-slash form. If iss ends with
			// '/', Authority + "/" is expected; otherwise the slash-free Authority is. Other
			// differences still fail validation.
			tokenValidationParameters.ValidIssuer = ((jwtSecurityToken.Issuer.Last<char>() != '/') ? this.Authority : (this.Authority + "/"));
			tokenValidationParameters.ValidAudience = this.ClientId;
			// Replaces the shared Configuration on each call with whatever the manager currently
			// holds, so keys refreshed elsewhere are picked up.
			this.Configuration = this.ConfigurationManager.GetConfigurationAsync(CancellationToken.None).Result;
			tokenValidationParameters.IssuerSigningKeys = this.Configuration.SigningKeys;
			TokenValidationParameters tokenValidationParameters2 = tokenValidationParameters;
			SecurityToken securityToken;
			ClaimsPrincipal claimsPrincipal;
			try
			{
				claimsPrincipal = jwtSecurityTokenHandler.ValidateToken(idToken, tokenValidationParameters2, out securityToken);
			}
			catch (SecurityTokenSignatureKeyNotFoundException)
			{
				// A missing key usually means the provider rotated its keys. The code forces a
				// refresh, reloads the keys and validates exactly once more; a second failure
				// throws to the caller.
				this.ConfigurationManager.RequestRefresh();
				this.Configuration = this.ConfigurationManager.GetConfigurationAsync(CancellationToken.None).Result;
				tokenValidationParameters2.IssuerSigningKeys = this.Configuration.SigningKeys;
				claimsPrincipal = jwtSecurityTokenHandler.ValidateToken(idToken, tokenValidationParameters2, out securityToken);
			}
			JwtSecurityToken jwtSecurityToken2 = securityToken as JwtSecurityToken;
			// Guards the cast so that the claim reads below always run on a JwtSecurityToken.
			if (jwtSecurityToken2 == null)
			{
				throw new ArgumentException("The jwt token");
			}
			// Reused as the out slot for every TryGetValue in the initializer below; each read
			// overwrites it before use.
			object obj;
			// String claims use "as string", so a claim with a non-string value, such as a numeric
			// or an object-valued address, becomes null. AuthTime and UpdatedAt are Unix seconds
			// added to 1970-01-01 UTC, so 86400 gives 1970-01-02. UpdatedAt is set only when the
			// boxed value is an int. EmailVerified is true only for a boxed bool true. A groups
			// array becomes a list with null strings mapped to "", a single string becomes a
			// one-item list, and any other shape gives null.
			return new UserInfo(jwtSecurityToken2.Subject, jwtSecurityToken2.Issuer, jwtSecurityToken2.Audiences.ToList<string>(), jwtSecurityToken2.IssuedAt, jwtSecurityToken2.ValidTo)
			{
				Name = ((!jwtSecurityToken2.Payload.TryGetValue("name", out obj)) ? null : (obj as string)),
				Email = ((!jwtSecurityToken2.Payload.TryGetValue("email", out obj)) ? null : (obj as string)),
				FirstName = ((!jwtSecurityToken2.Payload.TryGetValue("given_name", out obj)) ? null : (obj as string)),
				MiddleName = ((!jwtSecurityToken2.Payload.TryGetValue("middle_name", out obj)) ? null : (obj as string)),
				LastName = ((!jwtSecurityToken2.Payload.TryGetValue("family_name", out obj)) ? null : (obj as string)),
				Username = ((!jwtSecurityToken2.Payload.TryGetValue("preferred_username", out obj)) ? null : (obj as string)),
				Ver = ((!jwtSecurityToken2.Payload.TryGetValue("ver", out obj)) ? null : (obj as string)),
				Jti = ((!jwtSecurityToken2.Payload.TryGetValue("jti", out obj)) ? null : (obj as string)),
				AuthTime = ((jwtSecurityToken2.Payload.AuthTime != null) ? new DateTime?(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(jwtSecurityToken2.Payload.AuthTime.GetValueOrDefault())) : null),
				AuthenticationMethodReferences = jwtSecurityToken2.Payload.Amr,
				Idp = ((!jwtSecurityToken2.Payload.TryGetValue("idp", out obj)) ? null : (obj as string)),
				Nonce = jwtSecurityToken2.Payload.Nonce,
				Nickname = ((!jwtSecurityToken2.Payload.TryGetValue("nickname", out obj)) ? null : (obj as string)),
				EmailVerified = (jwtSecurityToken2.Payload.TryGetValue("email_verified", out obj) && obj is bool && (bool)obj),
				Profile = ((!jwtSecurityToken2.Payload.TryGetValue("profile", out obj)) ? null : (obj as string)),
				ZoneInfo = ((!jwtSecurityToken2.Payload.TryGetValue("zoneinfo", out obj)) ? null : (obj as string)),
				Locale = ((!jwtSecurityToken2.Payload.TryGetValue("locale", out obj)) ? null : (obj as string)),
				Address = ((!jwtSecurityToken2.Payload.TryGetValue("address", out obj)) ? null : (obj as string)),
				PhoneNumber = ((!jwtSecurityToken2.Payload.TryGetValue("phone_number", out obj)) ? null : (obj as string)),
				Picture = ((!jwtSecurityToken2.Payload.TryGetValue("picture", out obj)) ? null : (obj as string)),
				Website = ((!jwtSecurityToken2.Payload.TryGetValue("website", out obj)) ? null : (obj as string)),
				Gender = ((!jwtSecurityToken2.Payload.TryGetValue("gender", out obj)) ? null : (obj as string)),
				Birthdate = ((!jwtSecurityToken2.Payload.TryGetValue("birthdate", out obj)) ? null : (obj as string)),
				UpdatedAt = ((jwtSecurityToken2.Payload.TryGetValue("updated_at", out obj) && obj is int) ? new DateTime?(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((int)obj)) : null),
				AtHash = ((!jwtSecurityToken2.Payload.TryGetValue("at_hash", out obj)) ? null : (obj as string)),
				CHash = ((!jwtSecurityToken2.Payload.TryGetValue("c_hash", out obj)) ? null : (obj as string)),
				Groups = ((jwtSecurityToken2.Payload.TryGetValue("groups", out obj) && obj is JsonElement) ? (((JsonElement)obj).ValueKind switch
				{
					JsonValueKind.Array => ((JsonElement)obj).EnumerateArray().Select(element => element.GetString() ?? "").ToList(),
					JsonValueKind.String => new List<string>(1)
					{
						((JsonElement)obj).GetString()
					},
					_ => null
				}) : null)
			};
		}

		/// <summary>
		/// Login context for username and password flows. The three values are stored exactly as
		/// given, with no checks.
		/// </summary>
		public sealed class EncryptedCredentials : OpenIdConnectClient.ValidationContext
		{
			private string userName;

			private string encryptedPassword;

			private Guid encryptionKey;

			public string UserName
			{
				get
				{
					return this.userName;
				}
				set
				{
					this.userName = value;
				}
			}

			public string EncryptedPassword
			{
				get
				{
					return this.encryptedPassword;
				}
				set
				{
					this.encryptedPassword = value;
				}
			}

			public Guid EncryptionKey
			{
				get
				{
					return this.encryptionKey;
				}
				set
				{
					this.encryptionKey = value;
				}
			}

			public EncryptedCredentials(string userName, string encryptedPassword, Guid encryptionKey)
			{
				this.userName = userName;
				this.encryptedPassword = encryptedPassword;
				this.encryptionKey = encryptionKey;
			}
		}

		/// <summary>
		/// Login context for an authorization-code flow, carrying state, PKCE verifier and
		/// challenge, a fresh-login flag and the redirect target.
		/// </summary>
		public sealed class AuthorizationRequest : OpenIdConnectClient.ValidationContext
		{
			private OpenIdConnectClient.UseCase useCase;

			private string state;

			private string verifier;

			private string challenge;

			private bool forceFreshLogin;

			public OpenIdConnectClient.UseCase UseCase
			{
				get
				{
					return this.useCase;
				}
				set
				{
					this.useCase = value;
				}
			}

			public string AuthToken { get; set; }

			public string State
			{
				get
				{
					return this.state;
				}
				set
				{
					this.state = value;
				}
			}

			public string Verifier
			{
				get
				{
					return this.verifier;
				}
				set
				{
					this.verifier = value;
				}
			}

			public string Challenge
			{
				get
				{
					return this.challenge;
				}
				set
				{
					this.challenge = value;
				}
			}

			public bool ForceFreshLogin
			{
				get
				{
					return this.forceFreshLogin;
				}
				set
				{
					this.forceFreshLogin = value;
				}
			}

			public string RedirectUri { get; set; }

			/// <summary>
			/// Restores every value verbatim, for example when rebuilding a request that was
			/// started earlier.
			/// </summary>
			public AuthorizationRequest(OpenIdConnectClient.UseCase useCase, string authToken, string state, string verifier, string challenge, bool forceFreshLogin, string redirectUri)
			{
				this.UseCase = useCase;
				this.AuthToken = authToken;
				this.State = state;
				this.Verifier = verifier;
				this.Challenge = challenge;
				this.ForceFreshLogin = forceFreshLogin;
				this.RedirectUri = redirectUri;
			}

			/// <summary>
			/// Sets State and Challenge to empty strings and ForceFreshLogin to false; RedirectUri
			/// is left null.
			/// </summary>
			public AuthorizationRequest(OpenIdConnectClient.UseCase useCase, string authToken, string verifier)
			{
				this.UseCase = useCase;
				this.AuthToken = authToken;
				this.State = "";
				this.Verifier = verifier;
				this.Challenge = "";
				this.ForceFreshLogin = false;
			}

			public AuthorizationRequest(OpenIdConnectClient.UseCase useCase, bool forceFreshLogin) : this(useCase, forceFreshLogin, null)
			{
			}

			/// <summary>
			/// Creates new random State and Verifier values. Challenge is the base64url form of
			/// Verifier's SHA-256 hash, so the caller must keep this Verifier to present alongside
			/// the challenge it was derived from. AuthToken stays null.
			/// </summary>
			public AuthorizationRequest(OpenIdConnectClient.UseCase useCase, bool forceFreshLogin, string redirectUri)
			{
				this.UseCase = useCase;
				this.ForceFreshLogin = forceFreshLogin;
				this.State = CryptoHelper.GenerateRandomToken(32U);
				this.Verifier = CryptoHelper.GenerateRandomToken(32U);
				this.Challenge = CryptoHelper.ToBase64Url(CryptoHelper.ComputeSha256(this.Verifier));
				this.RedirectUri = redirectUri;
			}
		}

		/// <summary>
		/// LoginResult starts at its default, Success (value 0), so a new instance reports
		/// IsSuccess true until LoginResult is assigned.
		/// </summary>
		public sealed class UsernameLoginResponse : OpenIdConnectClient.ILoginResponse
		{
			private string username;

			private OpenIdConnectClient.LoginStatus loginResult;

			public string Username
			{
				get
				{
					return this.username;
				}
				set
				{
					this.username = value;
				}
			}

			public bool IsSuccess
			{
				get
				{
					return this.LoginResult == OpenIdConnectClient.LoginStatus.Success;
				}
			}

			public OpenIdConnectClient.LoginStatus LoginResult
			{
				get
				{
					return this.loginResult;
				}
				set
				{
					this.loginResult = value;
				}
			}

			public UsernameLoginResponse()
			{
			}
		}

		public sealed class LoginResponse : OpenIdConnectClient.ILoginResponse
		{
			private OpenIdConnectClient.LoginStatus loginResult;

			private string errorMessage;

			private readonly UserInfo userData;

			/// <summary>
			/// Derived from UserData; returns null when there is no UserData, and the setter always
			/// throws NotSupportedException.
			/// </summary>
			string OpenIdConnectClient.ILoginResponse.Username
			{
				get
				{
					UserInfo userData = this.UserData;
					if (userData == null)
					{
						return null;
					}
					return userData.Username;
				}
				set
				{
					throw new NotSupportedException();
				}
			}

			public bool IsSuccess
			{
				get
				{
					return this.LoginResult == OpenIdConnectClient.LoginStatus.Success;
				}
			}

			public OpenIdConnectClient.LoginStatus LoginResult
			{
				get
				{
					return this.loginResult;
				}
				set
				{
					this.loginResult = value;
				}
			}

			public string ErrorMessage
			{
				get
				{
					return this.errorMessage;
				}
				set
				{
					this.errorMessage = value;
				}
			}

			public UserInfo UserData
			{
				get
				{
					return this.userData;
				}
			}

			/// <summary>
			/// LoginResult is not set here, so it keeps Success (0) and IsSuccess is true.
			/// </summary>
			public LoginResponse(UserInfo userData)
			{
				this.userData = userData;
			}

			/// <summary>
			/// UserData stays null on this path, so the interface Username returns null.
			/// </summary>
			public LoginResponse(OpenIdConnectClient.LoginStatus loginResult, string errorMessage)
			{
				this.LoginResult = loginResult;
				this.ErrorMessage = errorMessage;
			}
		}

		/// <summary>
		/// Fragment is the fallback that ParseResponseFormat returns for unparseable input.
		/// </summary>
		public enum ResponseFormat
		{
			Default,
			Code,
			Token,
			IdToken,
			CodeToken,
			CodeIdToken,
			IdTokenToken,
			Form,
			Query,
			Fragment,
			Json,
			Xml,
			Text,
			Binary,
			Custom
		}

		/// <summary>
		/// Success is the zero value, so any response whose LoginResult was never assigned counts
		/// as successful.
		/// </summary>
		public enum LoginStatus
		{
			Success,
			InvalidCredentials,
			AccountLocked,
			AccountDisabled,
			PasswordExpired,
			MfaRequired,
			TokenExpired,
			InvalidToken,
			ServiceUnavailable,
			RateLimited,
			ConsentRequired,
			InteractionRequired,
			AccessDenied,
			UnknownError
		}

		public enum UseCase
		{
			Login,
			Logout,
			Register
		}

		/// <summary>What a login flow starts from: credentials or an authorization request.</summary>
		public abstract class ValidationContext
		{
		}

		/// <summary>
		/// Username is settable here, but LoginResponse rejects writes to it.
		/// </summary>
		public interface ILoginResponse
		{
			string Username { get; set; }

			bool IsSuccess { get; }

			OpenIdConnectClient.LoginStatus LoginResult { get; set; }
		}

		protected object SyncRoot = new object();

		private Uri iconUri;

		protected HttpClient HttpClient;

		protected string ClientSecret;

		/// <summary>
		/// Used by ValidateIdToken as the only accepted audience.
		/// </summary>
		protected string ClientId;

		protected string Authority;

		/// <summary>
		/// Caches the discovery document and its signing keys; ValidateIdToken asks it for a
		/// refresh when a key is missing.
		/// </summary>
		protected IConfigurationManager<OpenIdConnectConfiguration> ConfigurationManager;

		/// <summary>
		/// Set first by the constructor and overwritten by every ValidateIdToken call.
		/// </summary>
		protected OpenIdConnectConfiguration Configuration;
	}
}
