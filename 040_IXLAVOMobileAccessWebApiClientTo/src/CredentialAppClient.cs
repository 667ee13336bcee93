#pragma warning disable CA1303 // Do not pass literals as localized parameters

using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using IXLAVO.MobileAccess.ServerAndClientCommon;
using Newtonsoft.Json;

namespace IXLAVO.MobileAccess.WebApiClientToolkits
{

    /// <summary>
    /// Credential App Web API Client is client for the "CredentialApp/AcceptInvitationCode", "CredentialApp/GetValidCredentials" and "CredentialApp/GetCredentialGraphicalBadge" endpoints.
    /// </summary>
    public class CredentialAppClient : WebApiClient
    {
        /// <summary>
        /// CredentialAppClient Constructor.
        /// </summary>
        /// <param name="strWebApiBaseAddress">Client App Api Base Address.</param>
        public CredentialAppClient(string strWebApiBaseAddress)
        {
            // The address is only stored here. It is parsed into a Uri each time a request builds
            // its client.
            WebApiBaseAddress = strWebApiBaseAddress;
        }

        /// <summary>
        /// AcceptInvitationCode is accepting an invitation request.
        /// </summary>
        /// <param name="dto">Register CredentialApp Invitation Code Conversion Dto.</param>
        /// <returns>Task to perform the task asynchronously.</returns>
        /// <exception cref="InteractionBetweenSystemsException">Gets error type, severity and details from Web API Response Body details.</exception>
        public async Task<DtoAcsRespToInvitationCodeAccepted> AcceptInvitationCode(DtoCredentialAppAcceptsInvitationCode dto)
        {
            // Each call builds a new HttpClient from the current base address and the shared
            // handler. Changes to either take effect on the next call.
            HttpResponseMessage response = await CreateClient().PostAsJsonAsync("CredentialApp/AcceptInvitationCode", dto);
            // A non-success HTTP status throws HttpRequestException here, before the body is read.
            // The typed exception below covers only 2xx replies whose body reports an error.
            response.EnsureSuccessStatusCode();
            string readTask = await response.Content.ReadAsStringAsync();
            DtoAcsRespToInvitationCodeAccepted dtoMessage = JsonConvert.DeserializeObject<DtoAcsRespToInvitationCodeAccepted>(readTask);

            // A reply counts as failed, even with a success status, if it carries an error message
            // or its severity is Error or Critical. Lower severities with no error message pass
            // through.
            if (dtoMessage == null || dtoMessage.ErrorMessage != null || dtoMessage.EventSeverity == EventSeverity.Error || dtoMessage.EventSeverity == EventSeverity.Critical)
            {
                // ErrorMessage is preferred. For example, a Critical reply with no ErrorMessage
                // reports its general Message instead.
                string message = dtoMessage.ErrorMessage != null ? dtoMessage.ErrorMessage : dtoMessage.Message;
                
                throw new InteractionBetweenSystemsException(
                    errorType: dtoMessage.ErrorType.Value,
                    errorMessage: message,
                    severity: dtoMessage.EventSeverity,
                    ex: null
                );
            }
            return dtoMessage;
        }

        /// <summary>
        /// GetCredentials gets client credentials.
        /// </summary>
        /// <param name="dtoProofOfIdentity">The proof of identity of the credential app.</param>
        /// <returns>Task to perform the task asynchronously.</returns>
        /// <exception cref="InteractionBetweenSystemsException">Gets error type, severity and details from Web API Response Body details.</exception>
        public async Task<List<DtoCredential>?> GetCredentials(DtoCredentialAppProofOfIdentity dtoProofOfIdentity)
        {
            // This uses the same error rules as AcceptInvitationCode. Only the endpoint and the
            // reply type differ.
            HttpResponseMessage response = await CreateClient().PostAsJsonAsync("CredentialApp/GetValidCredentials", dtoProofOfIdentity);
            response.EnsureSuccessStatusCode();
            string readTask = await response.Content.ReadAsStringAsync();
            DtoValidCredentials? dtoMessage = JsonConvert.DeserializeObject<DtoValidCredentials>(readTask);

            if (dtoMessage == null || dtoMessage.ErrorMessage != null || dtoMessage.EventSeverity == EventSeverity.Error || dtoMessage.EventSeverity == EventSeverity.Critical)
            {
                string message = dtoMessage.ErrorMessage != null ? dtoMessage.ErrorMessage : dtoMessage.Message;
                
                throw new InteractionBetweenSystemsException(
                    errorType: dtoMessage.ErrorType.Value,
                    errorMessage: message,
                    severity: dtoMessage.EventSeverity,
                    ex: null
                );
            }
            // The list can still be null when the service reply omits it, so callers must handle a
            // null result as well as an empty list.
            return dtoMessage?.Credentials;
        }

        /// <summary>
        /// GetCredentialGraphicalBadge gets client graphical badge.
        /// </summary>
        /// <param name="dtoProofOfId">The proof of identity of the credential app.</param>
        /// <returns>Task to perform the task asynchronously.</returns>
        /// <exception cref="InteractionBetweenSystemsException">Gets error type, severity and details from Web API Response Body details.</exception>
        public async Task<DtoCredentialGraphicalBadge> GetCredentialGraphicalBadge(DtoCredentialAppProofOfIdentity dtoProofOfId)
        {
            // The request body is the same proof-of-identity DTO that GetCredentials sends.
            HttpResponseMessage response = await CreateClient().PostAsJsonAsync("CredentialApp/GetCredentialGraphicalBadge", dtoProofOfId);
            response.EnsureSuccessStatusCode();
            string readTask = await response.Content.ReadAsStringAsync();
            DtoCredentialGraphicalBadge dtoMessage = JsonConvert.DeserializeObject<DtoCredentialGraphicalBadge>(readTask);

            // This uses the same error rules as the other calls. A badge reply with severity Error
            // is rejected even without an error message.
            if (dtoMessage == null || dtoMessage.ErrorMessage != null ||  dtoMessage.EventSeverity == EventSeverity.Error || dtoMessage.EventSeverity == EventSeverity.Critical)
            {
                string message = dtoMessage.ErrorMessage != null ? dtoMessage.ErrorMessage : dtoMessage.Message;

                throw new InteractionBetweenSystemsException(
                    errorType: dtoMessage.ErrorType.Value,
                    errorMessage: message,
                    severity: dtoMessage.EventSeverity,
                    ex: null
                );
            }
            return dtoMessage;
        }
    }
}
