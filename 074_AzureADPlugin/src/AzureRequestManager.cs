using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Microsoft.Graph;
using Microsoft.Identity.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace AzureADPlugin
{
    public partial class AzureRequestManager
    {
        public const string GRAPH_API_ENDPOINT = "https://graph.microsoft.com/v1.0/";

        private DeviceInfo deviceInfoThis;
        private AzureDeviceData deviceData;
        private LoggingOracle loggingOracleThis; // "this" prefix has been to prevent overlapping with static reference LoggingOracle.myLogger of the parent project)

        private IConfidentialClientApplication confidentialClientApplication = null; // confidential client app used for authentication
        private IPublicClientApplication publicClientApplication = null; // public client app used for authentication
        private GraphServiceClient graphClient = null; // graph API client
        private AuthenticationResult authResult = null; // result of the authentication process

        private bool m_connected = false;
        public bool Connected
        {
            get { return m_connected; }
            private set { m_connected = value; }
        }

        private HashSet<Guid> idsOfInterest = new HashSet<Guid>();

        // parameters used for getting only changed data
        private IUserDeltaCollectionPage userDeltaCollectionPage;
        private object deltaLinkUsers;

        private string lastPropertyList; // required to re-send queries for retrieving changed users

        public AzureRequestManager(AzureDeviceData azureDeviceData, DeviceInfo deviceInfo, LoggingOracle loggingOracle)
        {
            deviceInfoThis = deviceInfo;
            deviceData = azureDeviceData;
            loggingOracleThis = loggingOracle;
        }

        public void Connect()
        {
            ConnectToMicrosoftGraph();

            // Set only after the clients are built; if building throws, Connected stays false.
            Connected = true;
        }
        public void Disconnect()
        {
            Connected = false;

            // Clearing the result means the next request cannot reuse the session's token.
            authResult = null; // authentication result of the session (must be nulled, so that new connection can be established)
        }

        private void ConnectToMicrosoftGraph()
        {
            // create authority from parameters
            string authority = GetAuthorityString();

            // configure authentication parameters and create instance of the authentication application for immediate (interactive) authentication
            publicClientApplication = PublicClientApplicationBuilder.Create(deviceData.ClientID)
                .WithAuthority($"{GRAPH_API_ENDPOINT}{authority}", true)
                .Build();

            // Each request gets its Bearer header from AuthenticateRequestAsyncStub, so a token is
            // fetched per request rather than once at connect time.
            graphClient = new GraphServiceClient(GRAPH_API_ENDPOINT, new DelegateAuthenticationProvider(AuthenticateRequestAsyncStub), null);
        }

        private string GetAuthorityString()
        {
            switch (deviceData.AuthorityType)
            {
                case AzureAuthorityType.Common:
                    return "common";
                case AzureAuthorityType.Organisations:
                    return "organizations"; // "organisation" authority allows only work and/or school accounts
                case AzureAuthorityType.Consumers:
                    return "consumers"; // "consumers" authority requires personal account
                case AzureAuthorityType.SpecificTenant:
                    return deviceData.TenantID;
                default:
                    // An unknown authority type stops the connection before any client is built.
                    throw new Exception($"AzureAuthorityType {deviceData.AuthorityType} is not supported or was not recognized");
            }
        }


        public List<User> RetrieveAllADUsers(List<Guid> groupIDs, string propertyList)
        {
            // Stored before the request, so a later delta query uses this list even if this
            // request fails.
            lastPropertyList = propertyList; // set parameter so that it can be used by retrieving changed users when required

            // request full list of users and keep only the ones that are of interest
            // information about group properties can be split queries, as suggested at https://docs.microsoft.com/en-us/graph/api/group-list-members
            var usersPage = graphClient.Users.Request().Select(propertyList).Expand("memberOf($select=id)").GetAsync().Result;
            var allUsers = usersPage.ToList();
            while (usersPage.NextPageRequest != null)
            {
                usersPage = usersPage.NextPageRequest.GetAsync().Result;
                allUsers.AddRange(usersPage);
            }
            var usersOfInterest = new Dictionary<Guid, User>(); // guid can be created from user.Id

            foreach (var user in allUsers)
            {
                // process groups to see if any are of interest
                var memberGroups = user.MemberOf.Select(m => new Guid(m.Id)).ToHashSet();

                // if any, convert ID guid and add it to list
                if (groupIDs.Intersect(memberGroups).Any())
                {
                    // Users whose ID is not a valid Guid come back as Guid.Empty and are skipped,
                    // so each user is kept at most once, keyed by its Guid.
                    Guid idAsGuid = ConvertUserID(user);
                    if (idAsGuid != Guid.Empty)
                        usersOfInterest[idAsGuid] = user;
                }
            }

            // cache ids of interest for further nethod calls (accelerates processing) by using "delta()"
            idsOfInterest = usersOfInterest.Keys.ToHashSet();
            // The delta link is taken after the full list, so later calls to RetrieveChangedUsers
            // return changes made from this point on.
            RetrieveAndCacheDeltaLinkForUsers();

            return usersOfInterest.Values.ToList();
        }
        public List<User> RetrieveChangedUsers()
        {
            if (userDeltaCollectionPage == null || deltaLinkUsers == null)
                RetrieveAndCacheDeltaLinkForUsers();

            // Once this runs, userDeltaCollectionPage and deltaLinkUsers are filled: the delta
            // request is stored first, so the next page request starts from the position saved by
            // the previous query.
            userDeltaCollectionPage.InitializeNextPageRequest(graphClient, deltaLinkUsers.ToString());
            // create a request to retrieve all pages of the data
            var updatedUsers = userDeltaCollectionPage.NextPageRequest.GetAsync().Result;
            // Each delta result replaces the stored page and link, so the next call returns only
            // changes made after this one and the same change is not reported twice.
            UpdateDeltaCollectionPage(updatedUsers);

            // keep only the ones of interest
            var changedUsers = new List<User>();
            foreach (var updatedUser in updatedUsers)
            {
                Guid idAsGuid = ConvertUserID(updatedUser);
                if (idAsGuid != Guid.Empty)
                {
                    // Only users found in the last full retrieval are reported; users who joined a
                    // chosen group afterwards are not in idsOfInterest and stay out until
                    // RetrieveAllADUsers runs again.
                    if (idsOfInterest.Contains(idAsGuid))
                        changedUsers.Add(updatedUser);
                }
            }

            return changedUsers;
        }
        /// <summary>
        /// convert user ID to Guid an catch possible exception 
        /// </summary>
        private Guid ConvertUserID(User addedUser)
        {
            Guid idAsGuid;
            try
            {
                idAsGuid = new Guid(addedUser.Id);
            }
            catch (Exception e)
            {
                string displayName = addedUser.DisplayName ?? "<unknown>";
                loggingOracleThis.WriteExceptionToLog("Unable to convert Azure ID to Guid, user " + displayName + " cannot not be added: ", e);
                return Guid.Empty;
            }
            return idAsGuid;
        }

        public List<Microsoft.Graph.Group> RetrieveGroups()
        {
            // .Result blocks the caller until the request completes; every page of groups is read.
            var groupsPage = graphClient.Groups.Request().GetAsync().Result;
            var allGroups = groupsPage.ToList();
            while (groupsPage.NextPageRequest != null)
            {
                groupsPage = groupsPage.NextPageRequest.GetAsync().Result;
                allGroups.AddRange(groupsPage);
            }
            return allGroups;
        }



        // methods with logic for Graph library, HTTP and authorization
        private void RetrieveAndCacheDeltaLinkForUsers()
        {
            // create a request to retrieve all pages of the data
            var queryOptions = new List<QueryOption>()
            {
                new QueryOption("$deltaToken", "latest") // sufficient to have the API only IDs and additional info about possible deletion
            };

            // Reuses the property list of the last full retrieval, so changed users come back with
            // the same fields as the full list.
            var delta = graphClient.Users.Delta().Request(queryOptions).Select(lastPropertyList).GetAsync().Result;
            UpdateDeltaCollectionPage(delta);
        }
        private void UpdateDeltaCollectionPage(IUserDeltaCollectionPage page)
        {
            userDeltaCollectionPage = page;

            // Reading AdditionalData with the indexer throws if the response carries no
            // "@odata.deltaLink" key, and then the old page and link stay partly replaced: the
            // page is already set.
            deltaLinkUsers = page.AdditionalData["@odata.deltaLink"];
        }
        private async Task AuthenticateRequestAsyncStub(HttpRequestMessage requestMessage)
        {
            requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", GetAccessTokenForUser());
        }


        private bool HasUserHavingTargetUserName(IAccount account)
        {
            return account.Username == deviceData.UserName;
        }
    }
}
