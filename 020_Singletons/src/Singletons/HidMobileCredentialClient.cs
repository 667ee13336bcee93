/*
 * Wraps an HTTP JSON API for HID mobile credentials. It logs in with client credentials to get a
 * token, then sends typed requests to customer-scoped URIs and deserializes the replies. Every
 * public call goes through SendRequest, which checks the token, adds authorization and
 * portal-version headers, and retries a gateway timeout or an unauthorized reply until three
 * attempts are used. The token field is shared by all calls on an instance and is replaced when it
 * expires or a 401 clears it. Paged lists go through HidApiListRequest, which keeps calling a
 * page-fetching delegate with a growing start index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.IO;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.ServerCommon.Communication.CloudCredential.HIDMobileCredential;
using Newtonsoft.Json;

namespace Singletons
{
    /// <summary>
    /// Integriti Hid Mobile Credential Cloud API.
    /// </summary>
    public class HidMobileCredentialClient
    {
        private readonly HIDMobileCredentialSettings hidCloudSettings;
        private readonly JsonSerializerSettings jsonSerializerSettings;
        /// <summary>
        /// Ends in a slash so that endpoint names such as "users" can be appended directly; an
        /// endpoint E and customer C give "E/C/".
        /// </summary>
        private readonly string hidRelativeUri;
        /// <summary>
        /// Null until the first login, and set back to null after a 401 so that the next attempt
        /// logs in again.
        /// </summary>
        private HIDAuthenticationDetails hidAuthentication;
        /// <summary>
        /// Counts every attempt, the first included, so a request is sent at most three times.
        /// </summary>
        private const int MaxHIDAPIRetryCount = 3;

        public HidMobileCredentialClient(HIDMobileCredentialSettings hidCloudCredentialSettings)
        {
            hidCloudSettings = hidCloudCredentialSettings;
            this.jsonSerializerSettings = new JsonSerializerSettings();
            // The same resolver shapes request bodies and response parsing in SendRequest; the
            // login body and token reply do not use it.
            jsonSerializerSettings.ContractResolver = new PortalVersionContractResolver(hidCloudSettings.ClientPortalVersion);
            this.hidRelativeUri = hidCloudSettings.RequestEndpoint + "/" + hidCloudSettings.CustomerId + "/";
        }

        public void EnsureAuthenticated()
        {
            // The first check logs in when there is no token or it has expired; the second throws
            // if the login produced no usable token, for example when the reply deserialized to
            // null.
            if (hidAuthentication == null || hidAuthentication.IsTokenExpired) {Login();}
            if (hidAuthentication == null || hidAuthentication.IsTokenExpired) {throw new Exception("Credential Server Login Failed");}
        }

        /// <summary>
        /// Posts details to the HID server to request an API token.
        /// </summary>
        private void Login()
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(hidCloudSettings.AuthenticationEndpoint);
            request.Method = HttpMethod.Post.Method;
            request.ContentType = "application/json;charset=UTF-8";
            request.Accept = "application/json";
            // The grant type and client credentials are sent as a JSON body built by
            // concatenation, not through the serializer settings.
            string postData = "{\"grant_type\":\"" + HIDMobileCredentialSettings.HidAuthGrantType + "\",\"client_id\":\"" + hidCloudSettings.ClientId
                              + "\",\"client_secret\":\"" + hidCloudSettings.ClientSecret + "\"}";
            // The body must be written before GetResponse is called, since that sends the request.
            WriteRequest(request, postData);

            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                // Any status outside 200–299 stops the login with an exception, so
                // hidAuthentication keeps its previous value.
                if (!IsSuccessStatusCode(response.StatusCode)) { throw new Exception(string.Format("Received Status Code {0}, Expected {1}", response.StatusDescription, (int)response.StatusCode)); }

                string jResult = ExtractRespondPayloadAsJsonString(response);
                // The token is parsed without the portal-version resolver; its expiry is checked
                // later through IsTokenExpired.
                hidAuthentication = Newtonsoft.Json.JsonConvert.DeserializeObject<HIDAuthenticationDetails>(jResult);
            }
        }

        public T SendRequest<T>(HttpMethod httpMethod, string uri, object jsonData = null)
        {
            // A new HttpWebRequest is built on each pass because one request object can be sent
            // only once.
            for(int attempt=1; attempt<=MaxHIDAPIRetryCount; attempt++)
            {
                // Runs on every attempt, so a token cleared after a 401 is fetched again before
                // the retry.
                EnsureAuthenticated();

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);

                request.Method = httpMethod.Method;
                // The header value is the token type and the access token joined by one space.
                request.Headers.Add("Authorization", hidAuthentication.token_type + " " + hidAuthentication.access_token);
                // The content type embeds the portal version enum's name, so the server sees which
                // version the body was shaped for.
                request.ContentType = "application/vnd.hid." + hidCloudSettings.ClientPortalVersion.ToString() + "+json;charset=UTF-8";
                request.Accept = "application/json";
                // Organization and application headers are sent for every portal version except
                // SecureIdentityServices.
                if (hidCloudSettings.ClientPortalVersion != HIDPortalVersion.SecureIdentityServices)
                {
                    request.Headers.Add("Organization-ID", hidCloudSettings.CustomerId);
                    request.Headers.Add("Application-ID", hidCloudSettings.ApplicationID);
                }
                // A body is written only when jsonData is given; a POST or DELETE without one sets
                // no length here.
                if (jsonData != null)
                {
                    WriteRequest(request, Newtonsoft.Json.JsonConvert.SerializeObject(jsonData, jsonSerializerSettings));
                }
                else if (httpMethod == HttpMethod.Get) // Null content must still specify a length, set to 0, if a request with no payload is being made.
                {
                    request.ContentLength = 0;
                }

                try
                {
                    using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                    {
                        string jResult = ExtractRespondPayloadAsJsonString(response);
                        // The same serializer settings are used to read the reply as to write the
                        // request.
                        return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(jResult, jsonSerializerSettings);
                    }
                }
                catch (WebException webException)
                {
                    HttpWebResponse failedResponse = webException.Response as HttpWebResponse;

                    // No HTTP response, such as a failed connection, ends the call at once with no
                    // retry.
                    if (failedResponse == null) { throw new Exception(string.Format("HID Host returned an error with no HTTP Status Code: {0} {1}", webException.Status, webException.Message)); }

                    // On attempts one and two a 504 loops again; three 504s in a row reach the
                    // error message below on the third.
                    if (attempt != MaxHIDAPIRetryCount && failedResponse.StatusCode == HttpStatusCode.GatewayTimeout) // Retry in the case of a Gateway Timeout
                    { continue; }

                    // After the cleared token, EnsureAuthenticated on the next pass calls Login
                    // again.
                    if (attempt != MaxHIDAPIRetryCount && failedResponse.StatusCode == HttpStatusCode.Unauthorized) // Clear old authentication details in the case of a Unauthorized response.
                    { hidAuthentication = null; continue; }

                    string errorMessage;
                    try
                    {
                        // The error body is first read as a SCIM error; a status of 0 means it did
                        // not carry one, and a parse failure falls back to the HTTP status line.
                        ScimError scimError = Newtonsoft.Json.JsonConvert.DeserializeObject<ScimError>(ExtractRespondPayloadAsJsonString(failedResponse));
                        if (scimError != null && scimError.status != 0)
                        {
                            errorMessage = string.Format("HID Host responded with: {0}, Code {1}, Error: {2}",
                            scimError.detail, scimError.status, scimError.scimType);
                        }
                        else
                        {
                            errorMessage = string.Format("HID Host responded with: {0}, Code {1}",
                                                         failedResponse.StatusDescription, (int)failedResponse.StatusCode);
                        }
                    }
                    catch (Exception)
                    {
                        errorMessage = string.Format("HID Host responded with: {0}, Code {1}",
                                                     failedResponse.StatusDescription, (int)failedResponse.StatusCode);
                    }

                    // Every error that is not retried surfaces as a plain Exception carrying only
                    // the message text.
                    throw new Exception(errorMessage);
                }
            }
            throw new Exception("HID API-Request Failed: Unknown Reason");
        }

        /// <summary>
        /// The delegate gets the 1-based start index and returns one page; any exception it throws,
        /// including those from SendRequest, ends the listing with nothing returned.
        /// </summary>
        private List<Resource> HidApiListRequest(Func<int, ListResponse> httpListFunction)
        {
            List<Resource> resources = new List<Resource>();

            int totalCnt = 0;
            int totalPossibleCnt = 0;
            int pageCnt;
            // Each call to httpListFunction asks for the page starting at the given (1-based)
            // index, just past the results already read, so the loop ends when the summed
            // ItemsPerPage reaches the server's TotalResults. For example, with TotalResults 60
            // and pages of 25, 25 and 10, it stops after three calls. A page reporting 0 results
            // ends it early.
            do
            {
                ListResponse responseCount = httpListFunction(totalCnt + 1);
                // ItemsPerPage, not the length of Resources, drives termination, so the two must
                // agree for the result list to match the total.
                pageCnt = responseCount.ItemsPerPage;
                totalCnt += pageCnt;
                totalPossibleCnt = responseCount.TotalResults;
                // Resources from every page are kept in the order the pages were read.
                resources.AddRange(responseCount.GetResources());
            }
            while (pageCnt > 0 && totalCnt < totalPossibleCnt);
            return resources;
        }

        /// <summary>
        /// Gets all users.
        /// </summary>
        /// <returns>List of all users.</returns>
        public List<UserResource> ListUsers()
        {
            // OfType keeps only UserResource items from the generic resource list.
            return HidApiListRequest(startIndex => SendRequest<UserListResponse>(HttpMethod.Get, hidRelativeUri + "users?startIndex=" + startIndex)).OfType<UserResource>().ToList();
        }

        /// <summary>
        /// Gets user details
        /// </summary>
        /// <param name="employeeID">The users employee ID.</param>
        /// <param name="emailAddress">Email address.</param>
        /// <param name="attributes">HID attributes to return</param>
        /// <returns>User complete details</returns>
        public UserResource FindUser(string employeeID, string emailAddress, string[] attributes)
        {
            SearchRequest filter = new SearchRequest();
            filter.Attributes = attributes;
            // The two values are placed inside double quotes, and both conditions must match.
            filter.Filter = "employeeId eq \"" + employeeID + "\" and emails.value eq \"" + emailAddress + "\"";
            filter.Count = 1; // we are expecting a single match

            var results = SendRequest<UserListResponse>(HttpMethod.Post, hidRelativeUri + "users", filter).Resources;
            // A null resource list or an empty one both give null.
            if (results == null) { return null; }

            return results.FirstOrDefault();
        }

        /// <summary>
        /// Gets user complete details
        /// </summary>
        /// <param name="accountId">The users ID.</param>
        /// <returns>User complete details</returns>
        public UserDetailsFull GetUserDetails(string accountId)
        {
            // accountId is used as the complete request URI, not appended to the customer path.
            return SendRequest<UserDetailsFull>(HttpMethod.Get, accountId, null);
        }

        /// <summary>
        /// Posts user account details to the HID website.
        /// </summary>
        /// <param name="userDetails">User details.</param>
        public UserDetailsUpdateResponse UpdateUserDetails(UserDetailsBase userDetails)
        {
            // Posts to the users collection under the customer path.
            return SendRequest<UserDetailsUpdateResponse>(HttpMethod.Post, hidRelativeUri + "users", userDetails);
        }

        /// <summary>
        /// Updates user details to the HID website.
        /// </summary>
        /// <param name="accountId">The users ID.</param>
        /// <param name="userDetails">User details.</param>
        public UserDetailsUpdateResponse UpdateUserDetailsById(string accountId, UserDetailsBase userDetails)
        {
            // Sent as PATCH to accountId as a full URI, with the body shaped by the portal-version
            // resolver.
            return SendRequest<UserDetailsUpdateResponse>(new HttpMethod("Patch"), accountId, userDetails);
        }

        /// <summary>
        /// Deletes a users account
        /// </summary>
        /// <param name="accountId">The users ID.</param>
        public void DeleteUser(string accountId)
        {
            // The reply is parsed as object and discarded; only a failure, raised as an exception,
            // matters to the caller.
            object result = SendRequest<object>(HttpMethod.Delete, hidRelativeUri + "users/" + accountId);
        }

        public UserDetailsUpdateResponse PerformUserAction(string accountId, UserAction userAction)
        {
            HttpMethod httpMethod = HttpMethod.Post;
            // accountId must be a full URI, since "/action" is appended to it directly.
            string uri = accountId + "/action";
            UserDetailsBase userDetails = new UserDetailsBase();
            userDetails.UserAction = userAction;
            // The portal version is set on the body before it is serialized.
            userDetails.IntegritiHidPortalVersion = hidCloudSettings.ClientPortalVersion;
            return SendRequest<UserDetailsUpdateResponse>(httpMethod, uri, userDetails);
        }

        public void RequestUserCode(string accountId)
        {
            // The reply is read as a JSON string and then discarded.
            string result = SendRequest<string>(HttpMethod.Post, hidRelativeUri + "users/" + accountId + "/invitation", null);
        }

        public HIDUserInvitation GetUserInvitation(int invitationCodeId)
        {
            // hidRelativeUri already ends in a slash, so the format adds none before
            // "user-invitations".
            return SendRequest<HIDUserInvitation>(HttpMethod.Get, string.Format("{0}user-invitations/{1}", hidRelativeUri, invitationCodeId), null);
        }

        public void DeleteUserInvitation(string accountId)
        {
            object result = SendRequest<object>(HttpMethod.Delete, hidRelativeUri + "user-invitations/" + accountId);
        }

        public CredentialContainer GetCredential(int CredentialContainerId)
        {
            return SendRequest<CredentialContainer>(HttpMethod.Get, string.Format("{0}credential-containers/{1}", hidRelativeUri, CredentialContainerId), null);
        }
        public void DeleteCredential(int CredentialContainerId)
        {
            object result = SendRequest<object>(HttpMethod.Delete, string.Format("{0}credential-containers/{1}", hidRelativeUri, CredentialContainerId));
        }

        public List<Resource> ListResources()
        { 
            // Lists groups; unlike ListUsers, no type filter is applied, so every returned
            // resource is kept.
            return HidApiListRequest(startIndex => SendRequest<GenericListResponse>(HttpMethod.Get, hidRelativeUri + "groups?startIndex=" + startIndex)).ToList();
        }

        public HIDPartNumber GetPartNumber(string partNumberId)
        {
            // partNumberId is the full URI; FindPartNumber builds it from the customer path.
            HIDResponseData responseData = SendRequest<HIDResponseData>(HttpMethod.Get, partNumberId, null);
            if (responseData == null){ return null; }
            List<HIDPartNumber> partNumbers = responseData.CommData;
            // A null reply or a null or empty list gives null; otherwise the first part number is
            // returned.
            if (partNumbers == null) { return null; }
            return partNumbers.FirstOrDefault();
        }

        public HIDPartNumber FindPartNumber(string partNumber)
        {
            return GetPartNumber(hidRelativeUri + "partnumbers/" + partNumber);
        }

        public List<CredentialResource> ListCredentials(string accountID, DateTime latestSignalUtc)
        {
            var filter = new SearchRequest();
            string portalVersion = hidCloudSettings.ClientPortalVersion.ToString();
            // Attribute names embed the portal version name, so they follow the configured
            // version.
            filter.Attributes = new string[] { "credential:" + portalVersion + ":State", "credential:" + portalVersion + ":MobileId", "account.username" };
            // Asks only for credentials changed at or after latestSignalUtc, formatted by
            // FormatDateTime.
            filter.Filter = "changed ge " + FormatDateTime(latestSignalUtc);
            filter.Count = 25;
            // The one filter object is shared across pages; the delegate sets StartIndex on it
            // before each call, with 25 items per page.
            var results = HidApiListRequest(startIndex => { filter.StartIndex = startIndex; return SendRequest<CredentialListResponse>(HttpMethod.Post, hidRelativeUri + "users/" + accountID + "/credentials", filter); }).OfType<CredentialResource>();
            return results.ToList();
        }

        public List<CredentialResource> ListFilteredCredentials(string accountID, List<string> mobileIds)
        {
            var filter = new SearchRequest();
            string portalVersion = hidCloudSettings.ClientPortalVersion.ToString();
            filter.Attributes = new string[] { "credential:" + portalVersion + ":State", "credential:" + portalVersion + ":MobileId", "account.username" };
            // Builds an OR of mobileId equality tests; two ids a and b give "mobileId eq a or
            // mobileId eq b", and an empty list gives an empty filter.
            filter.Filter = string.Join(" or ", mobileIds.Select(x => "mobileId eq " + x));

            filter.Count = 25;
            var results = HidApiListRequest(startIndex => { filter.StartIndex = startIndex; return SendRequest<CredentialListResponse>(HttpMethod.Post, hidRelativeUri + "users/" + accountID + "/credentials", filter); }).OfType<CredentialResource>();
            return results.ToList();
        }

        public HIDCredential GetHidCredential(int credentialID)
        {
            return SendRequest<HIDCredential>(HttpMethod.Get, string.Format("{0}credentials/{1}", hidRelativeUri, credentialID), null);
        }

        public void DeleteCredentialByRef(string credentialID)
        {
            object result = SendRequest<object>(HttpMethod.Delete, hidRelativeUri + "credentials/" + credentialID);
        }

        private string FormatDateTime(DateTime dt)
        {
            string format = "yyyy-MM-ddTHH:mm:ssK";
            // The K specifier writes Z for a UTC DateTime, an offset for a local one and nothing
            // for an unspecified kind.
            string ret = dt.ToString(format);
            if (hidCloudSettings.DebugMessages)
            {
                // With DebugMessages set, the timestamp is wrapped in single quotes inside the
                // filter.
                ret = "'" + ret + "'";
            }
            return ret;
        }

        private void WriteRequest(HttpWebRequest request, string content)
        {
            // The body is written as UTF-8 without a byte order mark, matching the declared content type.
            using (StreamWriter stream = new StreamWriter(request.GetRequestStream(), new UTF8Encoding(false)))
            {
                stream.Write(content);
                stream.Flush();
            }
        }

        private string ExtractRespondPayloadAsJsonString(HttpWebResponse response)
        {
            string jResult = "";
            // A byte order mark in the reply selects its encoding; without one the reader's
            // default of UTF-8 is used.
            using (var reader = new StreamReader(response.GetResponseStream(), true))
            {
                jResult = reader.ReadToEnd();
            }
            return jResult;
        }

        private bool IsSuccessStatusCode(HttpStatusCode httpStatusCode)
        {
            // Only codes 200 to 299 count as success; 204 passes, 301 does not.
            return ((int)httpStatusCode >= 200 && (int)httpStatusCode <= 299);
        }
    }
}
