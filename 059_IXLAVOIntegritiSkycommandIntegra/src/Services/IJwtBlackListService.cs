/*
 * Contract for an owner of one shared blacklist that accepts rule additions and cleanup and hands
 * readers an IJwtBlackList to check tokens against.
 */
using System;
using System.IdentityModel.Tokens.Jwt;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services
{
    public interface IJwtBlacklistService
    {
        void AddBlacklistRule(string claimType, string claimValue, DateTime issuedBefore, DateTime ruleExpAt);
        void AddBlacklistRule(Func<JwtSecurityToken, bool> predicate, DateTime ruleExpiry);
        void CleanupExpiredRules();
        IJwtBlackList GetJwtBlackList();
    }
}
