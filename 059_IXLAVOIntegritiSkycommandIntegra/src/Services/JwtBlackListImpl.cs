using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Models;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Utils;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services
{
    /// <summary>
    /// n.b. in memory implementation
    /// could be extended to share jwt blacklist state across servers
    /// </summary>
    public class JwtBlackListImpl : IJwtBlackList
    {
        /// <summary>
        /// Rules live only in memory. Cleanup replaces this list instead of changing it, and
        /// JwtBlacklistService serializes every write under its lock.
        /// </summary>
        private List<BlacklistRule> _blacklist = new List<BlacklistRule>();

        public JwtBlackListImpl()
        {
        }

        public void AddBlacklistRule(string claimType, string filterClaimValue, DateTime issuedBefore, DateTime ruleExpiry)
        {
            // The captured issuedBefore limits the rule to older tokens. A token is skipped only
            // when both IssuedAt and ValidFrom are later than issuedBefore.
            _blacklist.Add(new BlacklistRule()
            {
                RuleExpireAt = ruleExpiry,
                BlockCriteria = (JwtSecurityToken jwtToken) =>
                {
                    // check whether token was issued after issuedBefore, in such case we wouldn't want to block it
                    if (jwtToken.IssuedAt > issuedBefore && jwtToken.ValidFrom > issuedBefore) return false;

                    // Only the first claim of claimType is compared. A token without that claim
                    // gives null, which matches only a null filterClaimValue.
                    var targetClaim = jwtToken.Claims.FirstOrDefault(x => x.Type == claimType);

                    return targetClaim?.Value == filterClaimValue;
                }
            });

        }

        public void AddBlacklistRule(Func<JwtSecurityToken, bool> func, DateTime ruleExpiry)
        {
            _blacklist.Add(new BlacklistRule()
            {
                RuleExpireAt = ruleExpiry,
                BlockCriteria = func
            });
        }

        /// <summary>
        /// Remove expired rules
        /// </summary>
        public void CleanupExpiredRules()
        {
            // Drops rules whose RuleExpireAt is at or before now. Matches already ignores those
            // rules, so this only stops the list from growing.
            _blacklist = _blacklist.Where(x => x.IsActive()).ToList();
        }

        private bool BlacklistRuleFired(BlacklistRule b, JwtSecurityToken jwtToken)
        {
            return b.Matches(jwtToken);
        }

        /// <summary>
        /// Determine if token is blacklisted
        /// </summary>
        /// <param name="jwtToken"></param>
        /// <returns></returns>
        public bool IsBlackListed(JwtSecurityToken jwtToken)
        {
            // Any single matching rule blacklists the token, and an empty list blocks nothing. An
            // exception thrown by a predicate propagates to the caller.
            var fired = _blacklist.Any(b => BlacklistRuleFired(b, jwtToken));

            return fired;
        }

        public IJwtBlackList Clone()
        {
            // Copies the list so the clone can be read outside the service lock while new rules
            // are added. The rule objects themselves are shared, not copied.
            return new JwtBlackListImpl()
            {
                _blacklist = _blacklist.ToList()
            };
        }

        /// <summary>
        /// rule, view as simple dictionary of criterion / value pairs but with extend to allow expressing more complex conditions
        /// </summary>
        internal class BlacklistRule
        {
            private Func<JwtSecurityToken, bool> _blockCriteria;
            private DateTime _ruleExpireAt;

            public Func<JwtSecurityToken, bool> BlockCriteria { get => _blockCriteria; set => _blockCriteria = value; }
            public DateTime RuleExpireAt { get => _ruleExpireAt; set => _ruleExpireAt = value; }

            public virtual bool Matches(JwtSecurityToken jwtToken)
            {
                // An expired rule never matches, even before cleanup removes it.
                if (RuleExpireAt < DateTime.UtcNow) return false;

                var predicate = this.BlockCriteria;
                // A rule without criteria never blocks anything.
                if (predicate == null) return false;

                return predicate(jwtToken);
            }

            public virtual bool IsActive()
            {
                // Strict comparison, so a rule expiring exactly now already counts as inactive.
                return RuleExpireAt > DateTime.UtcNow;
            }
        }
    }

}
