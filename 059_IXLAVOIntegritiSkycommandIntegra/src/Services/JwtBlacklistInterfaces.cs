/*
 * A blacklist reports whether a parsed JWT is banned. The service adds rules, either by claim
 * value and issue time or by predicate, each with its own expiry; it also hands out the blacklist
 * and removes expired rules.
 */
using System;
using System.IdentityModel.Tokens.Jwt;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services
{
    public interface IJwtBlackList
    {
        bool IsBlackListed(JwtSecurityToken jwtToken);
    }

    public interface IJwtBlacklistService
    {
        void AddBlacklistRule(string claimType, String claimValue, DateTime issuedBefore, DateTime ruleExpAt);
        void AddBlacklistRule(Func<JwtSecurityToken, bool> predicate, DateTime ruleExpiry);
        IJwtBlackList GetJwtBlackList();
        void CleanupExpiredRules();
    }
}
