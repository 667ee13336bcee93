// Stand-in for OWIN bearer authentication (Microsoft.Owin.Security, .OAuth, .Jwt): reads the Authorization
// header's bearer token, validates it as a JWT and, if the provider keeps it validated, sets the request's user.
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Owin;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.OAuth;

namespace Microsoft.Owin.Security
{
    public class AuthenticationProperties
    {
        public DateTimeOffset? ExpiresUtc { get; set; }
    }

    public class AuthenticationTicket
    {
        public AuthenticationTicket(ClaimsIdentity identity, AuthenticationProperties properties)
        {
            Identity = identity;
            Properties = properties ?? new AuthenticationProperties();
        }

        public ClaimsIdentity Identity { get; }
        public AuthenticationProperties Properties { get; }
    }

    public interface ISecureDataFormat<TData>
    {
        TData Unprotect(string protectedText);
    }
}

namespace Microsoft.Owin.Security.Jwt
{
    /// <summary>Reads a JWT into a ticket; an invalid or refused token gives null.</summary>
    public class JwtFormat : ISecureDataFormat<AuthenticationTicket>
    {
        readonly TokenValidationParameters _validationParameters;

        public JwtFormat(TokenValidationParameters validationParameters)
        {
            _validationParameters = validationParameters;
        }

        public JwtSecurityTokenHandler TokenHandler { get; set; } = new JwtSecurityTokenHandler();

        public AuthenticationTicket Unprotect(string protectedText)
        {
            ClaimsPrincipal principal;
            SecurityToken token;
            try
            {
                principal = TokenHandler.ValidateToken(protectedText, _validationParameters, out token);
            }
            catch (Exception e) when (e is SecurityTokenException || e is ArgumentException)
            {
                return null;
            }
            if (!(principal?.Identity is ClaimsIdentity identity))
                return null;
            return new AuthenticationTicket(identity, new AuthenticationProperties
            {
                ExpiresUtc = token.ValidTo == DateTime.MinValue ? (DateTimeOffset?)null : token.ValidTo,
            });
        }
    }
}

namespace Microsoft.Owin.Security.OAuth
{
    public class OAuthValidateIdentityContext
    {
        public OAuthValidateIdentityContext(AuthenticationTicket ticket)
        {
            Ticket = ticket;
        }

        public AuthenticationTicket Ticket { get; }
        public bool IsValidated { get; private set; }

        public void Validated() => IsValidated = true;
    }

    public interface IOAuthBearerAuthenticationProvider
    {
        Task ValidateIdentity(OAuthValidateIdentityContext context);
    }

    public class OAuthBearerAuthenticationProvider : IOAuthBearerAuthenticationProvider
    {
        public Func<OAuthValidateIdentityContext, Task> OnValidateIdentity { get; set; } = context => Task.CompletedTask;

        public virtual Task ValidateIdentity(OAuthValidateIdentityContext context) => OnValidateIdentity(context);
    }

    public class OAuthBearerAuthenticationOptions
    {
        public ISecureDataFormat<AuthenticationTicket> AccessTokenFormat { get; set; }
        public IOAuthBearerAuthenticationProvider Provider { get; set; } = new OAuthBearerAuthenticationProvider();
    }

    class OAuthBearerAuthenticationMiddleware : OwinMiddleware
    {
        readonly OAuthBearerAuthenticationOptions _options;

        public OAuthBearerAuthenticationMiddleware(OwinMiddleware next, OAuthBearerAuthenticationOptions options) : base(next)
        {
            _options = options;
        }

        public override async Task Invoke(IOwinContext context)
        {
            var authorization = context.Request.Headers.Get("Authorization");
            if (authorization != null && authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                var ticket = _options.AccessTokenFormat.Unprotect(authorization.Substring(7).Trim());
                if (ticket?.Identity != null && ticket.Identity.IsAuthenticated
                    && (ticket.Properties.ExpiresUtc == null || ticket.Properties.ExpiresUtc > DateTimeOffset.UtcNow))
                {
                    var validation = new OAuthValidateIdentityContext(ticket);
                    validation.Validated();
                    await _options.Provider.ValidateIdentity(validation);
                    if (validation.IsValidated)
                        context.Request.User = new ClaimsPrincipal(validation.Ticket.Identity);
                }
            }
            await Next.Invoke(context);
        }
    }
}

namespace Owin
{
    public static class OAuthBearerAuthenticationExtensions
    {
        public static IAppBuilder UseOAuthBearerAuthentication(this IAppBuilder app, OAuthBearerAuthenticationOptions options)
        {
            return app.Use(typeof(OAuthBearerAuthenticationMiddleware), options);
        }
    }
}
