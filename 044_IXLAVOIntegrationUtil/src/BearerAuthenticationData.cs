/*
 * Holds a bearer access token and a refresh token with their expiry times, as plain get/set
 * properties with no checks or logic of their own.
 */
using System;

namespace IXLAVO.Integration.Util
{
    public class BearerAuthenticationData
    {
        public BearerAuthenticationData() { }
         
        string m_token;
        public string Token
        {
            get { return m_token; }
            set { m_token = value; }
        }
        
        /// <summary>
        /// Starts at DateTimeOffset.MinValue rather than null, so an expiry that was never set
        /// compares as earlier than any real time.
        /// </summary>
        DateTimeOffset m_expiresTime = DateTimeOffset.MinValue;
        public DateTimeOffset TokenExpiryTime
        {
            get { return m_expiresTime; }
            set { m_expiresTime = value; }
        }

        string m_refreshToken;
        public string RefreshToken
        {
            get { return m_refreshToken; }
            set { m_refreshToken = value; }
        }

        DateTimeOffset m_refreshTokenExpiryTime = DateTimeOffset.MinValue;
        public DateTimeOffset RefreshTokenExpiryTime
        {
            get { return m_refreshTokenExpiryTime; }
            set { m_refreshTokenExpiryTime = value; }
        }
    }
}
