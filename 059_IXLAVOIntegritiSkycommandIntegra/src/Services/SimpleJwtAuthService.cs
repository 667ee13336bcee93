/*
 * Issues HMAC-SHA256 signed access and refresh tokens for a user and feeds the shared blacklist
 * service with rules that revoke tokens. A password or permission change for a user, received from
 * the messaging services, adds a rule that blocks that user's tokens carrying an older row
 * version. A refresh token renewed near its expiry has its old jti blacklisted until that old
 * expiry. A NonReEntrantTimer drives cleanup of expired rules, and Dispose disposes that timer.
 */
using System;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Utils;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Models;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services
{
    public class SimpleJwtAuthService : IJwtAuthService, IDisposable
    {
        private SimpleJwtServiceConfig _config;
        private ISessionProvider _dbMgr;
        private IJwtBlacklistService _blacklistService;
        private NonReEntrantTimer _cleanupExpRulesTimer;

        public SimpleJwtAuthService(IOptions<SimpleJwtServiceConfig> config, ISessionProvider dbMgr, IJwtBlacklistService blacklistService)
        {
            _config = config.Value;
            _dbMgr = dbMgr;

            // Every message from the session provider's messaging services reaches the handler
            // below; only user-change messages lead to a rule.
            _dbMgr.MessagingServices.MessageReceived += MessagingServices_MessageReceived;
            
            _blacklistService = blacklistService;

            // cleanup rules as needed
            _cleanupExpRulesTimer = new NonReEntrantTimer(CleanupRulesTimerCallback, nameof(CleanupRulesTimerCallback), null, 30 * 1000);
        }

        private void MessagingServices_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            var msg = e.Message;
            var msgAsUserChange = msg as SkycommandUserChangedMessage;
            if (msgAsUserChange != null)
            {
                switch (msgAsUserChange.ChangeType)
                {
                    case ChangeType.PasswordChanged:
                    case ChangeType.PermissionsChanged:
                        // DateTime.MaxValue means cleanup never removes this rule and its expiry
                        // check never fails. Example: user 42 saved at row version 7 blocks a
                        // token whose Version claim parses as user 42, version 5, but passes
                        // version 7 and every other user. Each change adds another rule.
                        _blacklistService.AddBlacklistRule((JwtSecurityToken token) =>
                        {
                            // if any claim matches user's Id & Version
                            return token.Claims.Any(claim => claim.Type == ClaimTypes.Version && JwtTokenUtils.TryParseUniqueNameAsUserIdAndRowversion(claim.Value, out var parsedUserId, out var parsedRowVersion) && parsedUserId == msgAsUserChange.User.EntityId && parsedRowVersion < msgAsUserChange.User.RowVersion);
                        }, DateTime.MaxValue);
                        break;
                    // update_type and delete_type add no rule, so those changes leave existing
                    // tokens usable.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Goes through the service rather than the list so the pruning takes the service's lock.
        /// </summary>
        private void CleanupRulesTimerCallback(object state)
        {
            _blacklistService.CleanupExpiredRules();
        }

        /// <summary>
        /// The Version claim packs the user id and row version that the change-message rule parses
        /// back; nbf is now and exp is now plus AccessTokenLifetimeMinutes.
        /// </summary>
        public string GenerateAuthToken(UserModelSlim user)
        {
            var userId = user.UserIdStr;
            var email = user.EmailLowered;
            var uniqueName = JwtTokenUtils.UserIdAndRowVersionAsUniqueName(user.EntityId, user.RowVersion);
            var credentials = new SigningCredentials(new SymmetricSecurityKey(_config.SigningKey), SecurityAlgorithms.HmacSha256Signature);

            var dtNow = DateTime.UtcNow;
            // The iat claim carries DateTime ticks as text, not the Unix-seconds form.
            var utilNowTime = dtNow.Ticks.ToString();

            Claim[] claims = new[]
            {
                    new Claim(JwtRegisteredClaimNames.Iat, utilNowTime),
                    new Claim(JwtRegisteredClaimNames.NameId, userId),
                    new Claim(JwtRegisteredClaimNames.Email, email),
                    new Claim(ClaimTypes.Version, uniqueName),
                    new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString()), // unique token id
            };

            var token = new JwtSecurityToken(
                issuer: _config.TokenIssuer,
                audience: _config.TokenAudience,
                claims: claims,
                notBefore: dtNow,
                expires: dtNow.AddMinutes(_config.AccessTokenLifetimeMinutes),
                signingCredentials: credentials);

            var h = new CustomJwtTokenHandler();
            return h.WriteToken(token);
        }

        /// <summary>
        /// Same claims as the access token plus sub set to the client's device hash, with a
        /// lifetime in days instead of minutes.
        /// </summary>
        public string GenerateRefreshToken(UserModelSlim user, ClientInfo client)
        {
            var userId = user.UserIdStr;
            var email = user.EmailLowered;
            var uniqueName = JwtTokenUtils.UserIdAndRowVersionAsUniqueName(user.EntityId, user.RowVersion);
            var credentials = new SigningCredentials(new SymmetricSecurityKey(_config.SigningKey), SecurityAlgorithms.HmacSha256Signature);

            var dtNow = DateTime.UtcNow;
            var utilNowTime = dtNow.Ticks.ToString();

            Claim[] claims = new[]
            {
                    new Claim(JwtRegisteredClaimNames.Iat, utilNowTime),
                    new Claim(JwtRegisteredClaimNames.NameId, userId),
                    new Claim(JwtRegisteredClaimNames.Email, email),
                    new Claim(ClaimTypes.Version, uniqueName),
                    new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString()), // unique token id
                    new Claim(JwtRegisteredClaimNames.Sub, client.DeviceHash), // device hashed from headers
            };

            var token = new JwtSecurityToken(
                issuer: _config.TokenIssuer,
                audience: _config.TokenAudience,
                claims: claims,
                notBefore: dtNow,
                expires: dtNow.AddDays(_config.RefreshTokenLifetimeDays),
                signingCredentials: credentials);

            var h = new CustomJwtTokenHandler();

            return h.WriteToken(token);
        }

        /// <summary>
        /// Returns null when no renewal is due. With 14-day lifetime and 12-day renew setting, the
        /// test is exp minus now over 2 days: expiring in 5 days gives now+14 &lt; now+17, so null;
        /// expiring in 1 day gives now+14 &lt; now+13, false, so a new token is issued.
        /// </summary>
        public string RegenerateRefreshTokenIfNeeded(string tokenId, ClientInfo clientInfo, UserModelSlim userModel, DateTime tokenExp)
        {
            var now = DateTime.UtcNow;
            if (now.AddDays(_config.RefreshTokenLifetimeDays) < tokenExp.AddDays(_config.RenewRefreshTokenEveryXDays))
            {
                return null; // token is not near its expiration day
            }

            // regenerate refresh token w/ new expiry date
            var newToken = GenerateRefreshToken(userModel, clientInfo);

            // old token is invalidated
            AddBlacklistRule(JwtRegisteredClaimNames.Jti, tokenId, now, tokenExp);

            return newToken;
        }

        private void AddBlacklistRule(string claimType, string claimValue, DateTime issuedBefore, DateTime ruleExpiry)
        {
            _blacklistService.AddBlacklistRule(claimType, claimValue, issuedBefore, ruleExpiry);
        }

        /// <summary>
        /// Only the timer is released here; the service and session provider are left to their
        /// owners.
        /// </summary>
        public void Dispose()
        {
            // dispose managed resources
            _cleanupExpRulesTimer.Dispose();
        }
    }
}
