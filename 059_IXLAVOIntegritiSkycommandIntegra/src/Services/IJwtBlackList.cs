/*
 * Contract for a set of expiring rules that decide whether a JWT is rejected: rules are added by
 * claim match or predicate, checked, pruned, and copied.
 */
using System;
using System.IdentityModel.Tokens.Jwt;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services
{
    /// <summary>
    /// JWT BlackList
    /// </summary>
    public interface IJwtBlackList
    {
        void AddBlacklistRule(string claimType, string filterClaimValue, DateTime issuedBefore, DateTime ruleExpiry);

        void AddBlacklistRule(Func<JwtSecurityToken, bool> func, DateTime ruleExpiry);

        void CleanupExpiredRules();

        bool IsBlackListed(JwtSecurityToken jwtToken);

        IJwtBlackList Clone();
    }

}
