namespace IXLAVO.Integriti.Common.Communication.RestApiKeys
{
    /// <summary>
    /// The REST API's key authentication: a request presents its API key and secret as
    /// "Authorization: SCHEME base64(key:secret)" (ApiKeyAuthorizationFilter reads it).
    /// </summary>
    public static class RestApiKeyAuthenticationHandler
    {
        public const string SCHEME = "ApiKey";
    }
}
