using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using IXLAVO.MobileAccess.ServerAndClientCommon;
using Newtonsoft.Json;

namespace IXLAVO.MobileAccess.WebApiClientToolkits
{
    /// <summary>
    /// Client whose calls need a prior Login: it keeps the authentication token that Login gets
    /// and sends it with each invocation.
    /// </summary>
    public abstract class WebApiClientWithToken : WebApiClient
    {
        /// <summary>
        /// Token issued by the last successful Login or renewed by a later reply; null before Login.
        /// </summary>
        protected string? m_authenticationToken;

        protected abstract string c_loginUrl { get; }

        protected abstract string c_GetAuthenStatusUrl { get; }

        /// <summary>
        /// Posts the credentials in the Authorization header ("id:password", Base64) and keeps the
        /// token of the reply.
        /// </summary>
        protected async Task<AuthenticationStatus> Login(string id, string password)
        {
            HttpClient client = CreateClient();
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", SecurityUtilities.ProduceRequestHeadersAuthorizationParameter(id, password));
            HttpResponseMessage response = await client.PostAsync(c_loginUrl, null);
            response.EnsureSuccessStatusCode();
            DtoMessage dtoResponse = await response.Content.ReadAsAsync<DtoMessage>();
            if (dtoResponse.ErrorMessage != null || dtoResponse.EventSeverity == EventSeverity.Error)
            {
                throw new LoginException(AuthenticationStatus.IncorrectCredentials, dtoResponse.ErrorMessage ?? dtoResponse.Message);
            }
            m_authenticationToken = dtoResponse.AuthenticationToken;
            return m_authenticationToken != null ? AuthenticationStatus.Authenticated : AuthenticationStatus.IncorrectCredentials;
        }

        /// <summary>
        /// Asks the server for the status of the token this client holds.
        /// </summary>
        public async Task<AuthenticationStatus> GetAuthenStatus()
        {
            HttpResponseMessage response = await CreateClient().PostAsJsonAsync(c_GetAuthenStatusUrl, CreateWebApiInvocation(null));
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsAsync<AuthenticationStatus>();
        }

        /// <summary>
        /// Wraps a request DTO, as JSON, with this client's token.
        /// </summary>
        protected DtoWebApiInvocation CreateWebApiInvocation(object? dto)
        {
            return new DtoWebApiInvocation
            {
                AuthenticationToken = m_authenticationToken,
                InvocationDtoJson = JsonConvert.SerializeObject(dto)
            };
        }
    }
}
