/*
 * Wraps one JwtBlackListImpl and serialises every operation on it behind a single lock, so
 * concurrent rule additions, cleanup and reads never touch its list at the same time. Readers get
 * a clone, which they can check without holding the lock but which does not see rules added
 * afterwards.
 */
using System;
using System.IdentityModel.Tokens.Jwt;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services
{
    public class JwtBlacklistService : IJwtBlacklistService
    {
        JwtBlackListImpl _jwtBlackList = new JwtBlackListImpl();
        object _lock = new object();

        public JwtBlacklistService()
        {
        }

        public void CleanupExpiredRules()
        {
            lock (_lock)
            {
                _jwtBlackList.CleanupExpiredRules();
            }
        }

        public void AddBlacklistRule(string claimType, string claimValue, DateTime issuedBefore, DateTime ruleExpAt)
        {
            lock (_lock)
            {
                _jwtBlackList.AddBlacklistRule(claimType, claimValue, issuedBefore, ruleExpAt);
            }
        }

        public void AddBlacklistRule(Func<JwtSecurityToken, bool> predicate, DateTime ruleExpiry)
        {
            lock (_lock)
            {
                _jwtBlackList.AddBlacklistRule(predicate, ruleExpiry);
            }
        }

        public IJwtBlackList GetJwtBlackList()
        {
            lock (_lock)
            {
                // Cloning under the lock gives a consistent snapshot, because the clone copies the
                // rule list into a new list while no add or cleanup can swap it.
                return _jwtBlackList.Clone();
            }
        }
    }
}
