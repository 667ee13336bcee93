// This part of the partial AzureRequestManager: the sync queries the user manager runs, the group list
// for the device refresh, clean-up, and the access token of the signed-in account.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Graph;

namespace AzureADPlugin
{
    public partial class AzureRequestManager : IDisposable
    {
        private static readonly string[] GraphScopes = { GRAPH_API_ENDPOINT + ".default" };

        /// <summary>The scheduled full sync: every user of the chosen groups (and a fresh delta link).</summary>
        public static List<User> ProcessDeltaQuery(AzureRequestManager requestManager, List<Guid> groupIDs, string propertyList)
            => requestManager.RetrieveAllADUsers(groupIDs, propertyList);

        /// <summary>The partial sync: the users of interest changed since the last query.</summary>
        public static List<User> ProcessDirectoryQuery(AzureRequestManager requestManager)
            => requestManager.RetrieveChangedUsers();

        /// <summary>The directory's groups, connecting first when not yet connected.</summary>
        public List<Group> GetAzureGroups()
        {
            if (!Connected) Connect();
            return RetrieveGroups();
        }

        public void Cleanup() => Disconnect();

        public void Dispose() => Cleanup();

        /// <summary>
        /// The session's token, or a new one for the account named in the settings, taken silently
        /// from the public client application's accounts.
        /// </summary>
        private string GetAccessTokenForUser()
        {
            if (authResult == null)
            {
                var account = publicClientApplication.GetAccountsAsync().Result.FirstOrDefault(HasUserHavingTargetUserName);
                authResult = publicClientApplication.AcquireTokenSilent(GraphScopes, account).ExecuteAsync().Result;
            }
            return authResult.AccessToken;
        }
    }
}
