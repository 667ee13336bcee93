/*
 * Holds the settings token generation reads: access and refresh lifetimes, renewal threshold,
 * issuer, audience and HMAC key. Defaults give 60-minute access tokens and 14-day refresh tokens
 * that are renewed once 2 days or less remain.
 */
using System.Security.Cryptography;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services
{
    public class SimpleJwtServiceConfig
    {
        public SimpleJwtServiceConfig()
        {
        }

        /// <summary>
        /// Has no default and stays null until ConfigureDefault or the setter fills it.
        /// </summary>
        byte[] _signingKey;
        int _accessTokenLifetimeMinutes = 1 * 60;
        string _tokenIssuer = "Integriti.Skycommand.Server";
        int _refreshTokenLifetimeDays = 14;
        /// <summary>
        /// A double, so fractional days work; it is compared against RefreshTokenLifetimeDays when
        /// deciding renewal.
        /// </summary>
        double _renewRefreshTokenEveryXDays = 12;
        string _tokenAudience = "Integriti.Skycommand.Clients";

        public int AccessTokenLifetimeMinutes { get => _accessTokenLifetimeMinutes; set => _accessTokenLifetimeMinutes = value; }
        public string TokenIssuer { get => _tokenIssuer; set => _tokenIssuer = value; }
        public int RefreshTokenLifetimeDays { get => _refreshTokenLifetimeDays; set => _refreshTokenLifetimeDays = value; }
        public double RenewRefreshTokenEveryXDays { get => _renewRefreshTokenEveryXDays; set => _renewRefreshTokenEveryXDays = value; }
        public string TokenAudience { get => _tokenAudience; set => _tokenAudience = value; }
        public byte[] SigningKey { get => _signingKey; set => _signingKey = value; }

        /// <summary>
        /// Mutates and returns the same instance; each call makes a different random key.
        /// </summary>
        public static SimpleJwtServiceConfig ConfigureDefault(SimpleJwtServiceConfig conf)
        {
            // create random key to sign JWT tokens
            using (RandomNumberGenerator cryptoProvider = RandomNumberGenerator.Create())
            {
                // 32 bytes is 256 bits, the HMAC-SHA256 hash size.
                byte[] secretKey = new byte[32];
                cryptoProvider.GetBytes(secretKey);
                conf.SigningKey = secretKey;
            }

            return conf;
        }
    }
}
