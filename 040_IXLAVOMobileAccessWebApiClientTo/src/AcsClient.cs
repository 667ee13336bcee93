using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using IXLAVO.MobileAccess.ServerAndClientCommon;
using IXLAVO.MobileAccess.ServerAndClientCommon.DTOs;

namespace IXLAVO.MobileAccess.WebApiClientToolkits
{
    /// <summary>
    /// Client for the ACS endpoints. Each call needs a prior successful Login on this instance. The
    /// base class keeps the token, which is replaced whenever a response carries a new one.
    /// </summary>
    public class AcsClient : WebApiClientWithToken
    {
        private readonly string _GetAuthenStatusUrl = "ACS/GetAuthenStatus";
        /// <summary>
        /// Supplies the authentication status route for the base class, which builds the request
        /// itself.
        /// </summary>
        protected override string c_GetAuthenStatusUrl
        {
            get { return _GetAuthenStatusUrl; }
        }

        private readonly string _loginUrl = "ACS/Login";
        /// <summary>
        /// Supplies the login route used by the base class Login and named in the "must be called
        /// first" errors below.
        /// </summary>
        protected override string c_loginUrl
        {
            get { return _loginUrl; }
        }

        public AcsClient(string strWebApiBaseAddress)
        {
            WebApiBaseAddress = strWebApiBaseAddress;
        }


        /// <summary>
        /// Authenticate the provided ACS Id and password with CredentialAuthenticationServer. If the authentication succeded, the
        ///  authentication token (which is issued by CredentialAuthenticationServer) will be stored in the client for further use.
        /// </summary>
        /// <param name="acsId">The ACS ID. Please recall that the ACS Id should be in the format of GUID; for example, 0ae77b2981c9420fab4533c1a41fb07d </param>
        /// <param name="secondaryAcsId">ACS Id could also be any string up to 64 characters (the string cannot contain character: "|" or ":". </param>
        /// <param name="password">The password.</param>
        /// <returns>IXLAVO.MobileAccess.ServerAndClientCommon.AuthenticationStatus</returns>
        public async Task<AuthenticationStatus> Login(Guid acsId, string secondaryAcsId, string password)
        {
            try
            {
                // The Contains(char) here is the LINQ extension over the string's characters. A
                // null secondaryAcsId or password throws here, before any request is sent.
                if((secondaryAcsId.Contains('|') || secondaryAcsId.Contains(':')))
                {
                    throw new ArgumentException("Parameter \"secondaryAcsId\" cannot contain character \"|\" or \":\".");
                }

                // Both separators are rejected in the password as well as the secondary ID, so
                // neither value can contain "|" or ":" when it is combined and sent.
                if ((password.Contains('|') || password.Contains(':')))
                {
                    throw new ArgumentException("Parameter \"password\" cannot contain character \"|\" or \":\".");
                }

                // Guid.ToString() uses the default hyphenated format. For example, acsId
                // 0ae77b29-81c9-420f-ab45-33c1a41fb07d with secondary "gate1" becomes
                // "0ae77b29-81c9-420f-ab45-33c1a41fb07d|gate1". Because "|" is barred from the
                // secondary ID, the first "|" always ends the GUID.
                string combinedAuthenticationInformation = acsId.ToString() + "|" + secondaryAcsId;
                return await Login(combinedAuthenticationInformation, password);
            }
            catch (Exception exc)
            {
                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
        }

        /// <summary>
        /// System admin needs to call this method first to link a specific ACS ID to the system. More specifically, call this method to let the ACS ID know the Primary IAM Server ID 
        /// and corresponding  IAM Server IIS URL Address.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public async Task<DtoLinkAcsToCustomerSystemResponse> LinkAcsToCustomerSystem(DtoLinkAcsToCustomerSystemRequest request)
        {
            try
            {
                var responseMessage = await CreateClient().PostAsJsonAsync("ACS/LinkAcsToCustomerSystem", CreateWebApiInvocation(request));

                // A non-success HTTP status throws HttpRequestException here, so the body is read
                // only for 2xx responses.
                responseMessage.EnsureSuccessStatusCode();

                var dtoResponse = await responseMessage.Content.ReadAsAsync<DtoLinkAcsToCustomerSystemResponse>();

                // A response with status 200 can still report failure. An error message, or a
                // severity of Error or Warning, counts as failure, so warnings also stop the
                // caller.
                if (dtoResponse.ErrorMessage != null || dtoResponse.EventSeverity == EventSeverity.Error || dtoResponse.EventSeverity == EventSeverity.Warning)
                {
                    // Falls back to the general Message when no ErrorMessage was sent, for example
                    // when severity alone marked the failure.
                    var message = dtoResponse.ErrorMessage != null ? dtoResponse.ErrorMessage : dtoResponse.Message;
                    throw new InteractionBetweenSystemsException(dtoResponse.ErrorType.Value, message, dtoResponse.EventSeverity);
                }

                return dtoResponse;
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        /// <summary>
        /// Send the invitations to Secondary IAM Servers and query the acceptance status.
        /// </summary>
        /// <param name="dtoSendInvitations"></param>
        /// <returns></returns>
        public async Task<DtoSendInvitationsResponse> AcsRequestsSendingInvitations(DtoSendInvitationsRequest dtoSendInvitations)
        {
            try
            {

                // This check runs before any network call, so calling without a login fails
                // locally. It only tests that a token exists, not that the token is still valid.
                if(m_authenticationToken == null)
                {
                    throw new System.Exception("API \"" + c_loginUrl + "\" must be called before this API is called.");
                }

                var responseMessage = await CreateClient().PostAsJsonAsync("ACS/AcsRequestsSendingInvitations", CreateWebApiInvocation(dtoSendInvitations));

                responseMessage.EnsureSuccessStatusCode();

                var dtoResponse = await responseMessage.Content.ReadAsAsync<DtoSendInvitationsResponse>();

                // Same failure rule as LinkAcsToCustomerSystem. A Warning throws and discards the
                // rest of the response.
                if (dtoResponse.ErrorMessage != null || dtoResponse.EventSeverity == EventSeverity.Error || dtoResponse.EventSeverity == EventSeverity.Warning)
                {
                    var message = dtoResponse.ErrorMessage != null ? dtoResponse.ErrorMessage : dtoResponse.Message;
                    throw new InteractionBetweenSystemsException(dtoResponse.ErrorType.Value, message, dtoResponse.EventSeverity);
                }

                // The server may renew the token on any call. A null token in the response leaves
                // the current one in place rather than clearing it.
                if (dtoResponse.AuthenticationToken != null)
                {
                    // Later calls on this instance send the renewed token through
                    // CreateWebApiInvocation.
                    m_authenticationToken = dtoResponse.AuthenticationToken;
                }

                return dtoResponse;
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        /// <summary>
        /// ACS sends the changed credentials to a secondary IAM Server.
        /// </summary>
        /// <param name="dtoChangedCredentials"></param>
        /// <returns></returns>
        public async Task<DtoMessage> AcsSendsChangedCredentials(DtoAcsSendsChangedCredentials dtoChangedCredentials)
        {
            try
            {

                // Requires a prior Login, as AcsRequestsSendingInvitations does.
                if (m_authenticationToken == null)
                {
                    throw new System.Exception("API \"" + c_loginUrl + "\" must be called before this API is called.");
                }

                var responseMessage = await CreateClient().PostAsJsonAsync("ACS/AcsSendsChangedCredentials", CreateWebApiInvocation(dtoChangedCredentials));

                responseMessage.EnsureSuccessStatusCode();

                var dtoResponse = await responseMessage.Content.ReadAsAsync<DtoMessage>();

                if (dtoResponse.ErrorMessage != null || dtoResponse.EventSeverity == EventSeverity.Error || dtoResponse.EventSeverity == EventSeverity.Warning)
                {
                    var message = dtoResponse.ErrorMessage != null ? dtoResponse.ErrorMessage : dtoResponse.Message;
                    throw new InteractionBetweenSystemsException(dtoResponse.ErrorType.Value, message, dtoResponse.EventSeverity);
                }

                // Keeps a renewed token, if one was returned, for the next call.
                if (dtoResponse.AuthenticationToken != null)
                {
                    m_authenticationToken = dtoResponse.AuthenticationToken;
                }

                return dtoResponse;
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        /// <summary>
        /// ACS requests all credentials in all partitions in the customer system.
        /// </summary>
        /// <returns></returns>
        public async Task<DtoAllCredentialsInCustomerSystem> AcsRequestsAllCredentialsInCustomerSystem(DtoAcsRequestsAllCredentialsInCustomerSystem dto)
        {
            try
            {

                // Requires a prior Login, as the other credential calls do.
                if (m_authenticationToken == null)
                {
                    throw new System.Exception("API \"" + c_loginUrl + "\" must be called before this API is called.");
                }

                var responseMessage = await CreateClient().PostAsJsonAsync("ACS/AcsRequestsAllCredentialsInCustomerSystem", CreateWebApiInvocation(dto));

                responseMessage.EnsureSuccessStatusCode();

                var dtoResponse = await responseMessage.Content.ReadAsAsync<DtoAllCredentialsInCustomerSystem>();

                if (dtoResponse.ErrorMessage != null || dtoResponse.EventSeverity == EventSeverity.Error || dtoResponse.EventSeverity == EventSeverity.Warning)
                {
                    var message = dtoResponse.ErrorMessage != null ? dtoResponse.ErrorMessage : dtoResponse.Message;
                    throw new InteractionBetweenSystemsException(dtoResponse.ErrorType.Value, message, dtoResponse.EventSeverity);
                }

                // Keeps a renewed token, if one was returned, for the next call.
                if (dtoResponse.AuthenticationToken != null)
                {
                    m_authenticationToken = dtoResponse.AuthenticationToken;
                }

                return dtoResponse;
            }
            catch (Exception exc)
            {
                throw;
            }
        }

    }
}
