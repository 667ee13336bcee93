/*
 * Extends JWT validation with an optional blacklist check and copies the unique_name claim into
 * the created identity. It also packs a user id and row version into that claim and parses it
 * back. A token passes only if base validation succeeds and, when a blacklist service is supplied,
 * the token is not listed.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Claims;
using System.Web;
using IXLAVO.ORM;
using IXLAVO.Util;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Owin;
using Microsoft.Owin.Security;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Utils
{
    public class CustomJwtTokenHandler : JwtSecurityTokenHandler
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, and the blacklist check is then
        /// skipped.
        /// </summary>
        IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services.IJwtBlacklistService _blacklistProvider;

        public CustomJwtTokenHandler()
        {
            
        }


        public CustomJwtTokenHandler(IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services.IJwtBlacklistService blacklistProvider)
        {
            _blacklistProvider = blacklistProvider;
        }

        /// <summary>
        /// Signature, lifetime and other checks run in the base handler first. A blacklisted token
        /// makes this return null, while validatedToken still holds the parsed token.
        /// </summary>
        public override ClaimsPrincipal ValidateToken(string token,
            TokenValidationParameters validationParameters, out SecurityToken validatedToken)
        {
            ClaimsPrincipal validationResult = base.ValidateToken(token, validationParameters, out validatedToken);
            if (validationResult == null) return validationResult;
            if (this._blacklistProvider == null) return validationResult;
            var jwtToken = validatedToken as JwtSecurityToken;
            if (jwtToken == null) return validationResult;
            if (this._blacklistProvider.GetJwtBlackList().IsBlackListed(jwtToken))
                return null;
            return validationResult;
        }

        protected override ClaimsIdentity CreateClaimsIdentity(JwtSecurityToken jwtToken, string issuer, TokenValidationParameters validationParameters)
        {
            var front = base.CreateClaimsIdentity(jwtToken, issuer, validationParameters);
            // The raw token's first unique_name claim is added again under the literal type
            // "unique_name", whatever name-claim mapping the base applied.
            var obtainedUniqueNameToInject = jwtToken?.Claims.FirstOrDefault(c => c.Type == "unique_name")?.Value;
            if (obtainedUniqueNameToInject != null)
                front.AddClaim(new Claim("unique_name", obtainedUniqueNameToInject));
                
            return front;
        }

        public override string WriteToken(SecurityToken token)
        {
            return base.WriteToken(token);
        }
        



    }
    


    public class MyJwtValidationException : Exception
    {
        public MyJwtValidationException()
        {
        }

        public MyJwtValidationException(string message) : base(message)
        {
        }

        public MyJwtValidationException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected MyJwtValidationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }


    public static class JwtTokenUtils
    {
        /// <summary>
        /// For example, entity 42 and row version 7 give "42/7".
        /// </summary>
        public static string UserIdAndRowVersionAsUniqueName(long entityId, long rowVersion)
        {
            return $@"{entityId}/{rowVersion}";
        }
        /// <summary>
        /// This is the inverse of UserIdAndRowVersionAsUniqueName. "42/7" yields 42 and 7 and
        /// returns true. "42/7/1" or "42/x" returns false with both outputs left at 0. A null
        /// string throws on Split.
        /// </summary>
        public static bool TryParseUniqueNameAsUserIdAndRowversion(string claimUniqueName, out long entityId, out long rowVersion)
        {
            entityId = 0;
            rowVersion = 0;

            var claimParts = claimUniqueName.Split("/".ToCharArray());
            if (claimParts.Length != 2)
                return false;


            long parsedRowVersion;
            var uidLowConf = long.TryParse(claimParts[1], out parsedRowVersion);
            if (!uidLowConf)
                return false;

            long parsedEntityId;
            uidLowConf = long.TryParse(claimParts[0], out parsedEntityId);
            if (!uidLowConf)
                return false;

            // Outputs are assigned only after both parts parse, so a failure never leaves one of
            // them half set.
            entityId = parsedEntityId;
            rowVersion = parsedRowVersion;
            return true;
        }


    }
}
