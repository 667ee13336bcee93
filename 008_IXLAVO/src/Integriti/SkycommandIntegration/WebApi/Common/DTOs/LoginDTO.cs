/*
 * Defines two ways to log in, by e-mail and password or by refresh token, and both return a
 * LoginResponse with an auth token and a refresh token.
 */
using IXLAVO.Util;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs
{
    public class LoginResponse : ResponseBase
    {
        public string AuthToken { get; set; }
        public string RefreshToken { get; set; }
    }

    public abstract class LoginRequest : RequestBase<LoginResponse>
    {
        protected LoginRequest() { }
    }

    [HttpRequestInfo("POST", "api/Auth/LoginByPassword")]
    public class LoginByPasswordRequest : LoginRequest
    {
        public string Email { get; set; }

        public string PasswordEncrypted { get; set; }

        /// <summary>
        /// JsonIgnore keeps the plain text out of the serialized body, so only PasswordEncrypted is
        /// sent. Setting Password encrypts into that property and reading it decrypts, both with
        /// the same fixed key. Null passes through as null in both directions.
        /// </summary>
        [JsonIgnore]
        public string Password
        {
            get => PasswordEncrypted == null ? null : new EasyCrypto().Decrypt(PasswordEncrypted, "4o08@Swgc&KOay0P", null);
            set => PasswordEncrypted = value == null ? null : new EasyCrypto().Encrypt(value, "4o08@Swgc&KOay0P", null);
        }

        public string DeviceId { get; set; }
    }

    [HttpRequestInfo("POST", "api/Auth/LoginByRefreshToken")]
    public class LoginByRefreshToken : LoginRequest
    {
        public string DeviceId { get; set; }
    }
}
