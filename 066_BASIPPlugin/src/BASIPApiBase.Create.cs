using System.Net.Http;
using IXLAVO.Integration.Util;
using Newtonsoft.Json;

namespace BASIPPlugin
{
    /// <summary>
    /// The members of the panel's REST client that its callers name and the source lacks.
    /// </summary>
    public partial class BASIPApiBase
    {
        public static BASIPApiBase Create(IntercomConnectionDetails connectionDetails, LoggingOracle loggingOracle)
        {
            return new BASIPApiBase(connectionDetails, loggingOracle);
        }

        public void CancelAllPendingRequests()
        {
            _httpService.CancelPendingRequests();
        }

        /// <summary>
        /// The login name and password the login request hashes.
        /// </summary>
        private static string Credentials(IntercomConnectionDetails connectionDetails)
        {
            return connectionDetails.Name + ":" + connectionDetails.Password;
        }

        /// <summary>
        /// The bearer token from the panel's login, asked for when a request is refused (401). The
        /// login is sent without that retry, so a refused login gives no token rather than asking again.
        /// </summary>
        private static string GetAuthorizationKey(BASIPApiBase api, IntercomConnectionDetails connectionDetails)
        {
            using (HttpResponseMessage response = api._httpService.RetrieveGetRequestResponse("/api/auth/login", api.LoginProperties(connectionDetails)))
            {
                if (!response.IsSuccessStatusCode)
                {
                    return null;
                }

                return JsonConvert.DeserializeObject<BASIPAuthenticationResult>(response.Content.ReadAsStringAsync().Result)?.token;
            }
        }
    }
}
