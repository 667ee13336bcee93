using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using static IXLAVO.Integriti.DbObjects.ReviewBase;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace Singletons
{
    public static class ExternalLoginService
    {
        #region Vars

        private static readonly Dictionary<string, (ExternalAuthenticationProvider, EasyAzureClientHandler)> clients = new Dictionary<string, (ExternalAuthenticationProvider, EasyAzureClientHandler)>();

        private static readonly Dictionary<string, Uri> clientEndpoints = new Dictionary<string, Uri>();

        private static readonly Dictionary<string, (long, DateTime)> azureUsernameCache = new Dictionary<string, (long, DateTime)>();

        private static readonly HttpClient httpClient = new HttpClient();

        #endregion

        #region Functions

        internal static LoginResult AuthenticateOperator(ISession session, LoginParameters loginParameters, ServerInformation serverInformation, DatabaseManager databaseManager, Guid providerGuid)
        {
            if (!serverInformation.ExternalAuthenticationEnabled)
            {
                return new LoginResult(LoginResult.AuthenticationResult.LoginFailed, null);
            }

            if (!LicenseManager2.Instance.HasFeature(FeatureType.CloudLogin))
            {
                return new LoginResult(LoginResult.AuthenticationResult.FeatureNotLicensed, null);
            }

            EasyCrypto ec = ContentBoxManager.GetAzureADEasyCrypto(providerGuid);
            string content = loginParameters.Username;
            string decryptKey = ResourceStrings.FromMilliseconds(29831);

            string unencrypted = ec.DecryptFromAsciiString(content, decryptKey, null);

            string cacheKey = unencrypted;
            Operator operatorRecord = null; // Our operator we use for the resultant

            // Only a request that carries a two-factor code or token may resume from the cache; a
            // first request always authenticates at the provider again, even if an entry exists.
            bool isCachedAsExternalUsername = !string.IsNullOrWhiteSpace(loginParameters.TwoFactorCode) || !string.IsNullOrWhiteSpace(loginParameters.TwoFactorToken);
            (long, DateTime) cached;
            if (isCachedAsExternalUsername && azureUsernameCache.TryGetValue(cacheKey, out cached))
            {
                // The cache entry is single use
                azureUsernameCache.Remove(cacheKey);
                // Entries expire ten seconds after the provider login that created them; a later
                // second step throws and the whole login must start over.
                DateTime minTime = DateTime.Now;
                if (minTime > cached.Item2)
                {
                    string txt = Translate.TranslatePhrase(ResourceStrings.FromMilliseconds(266010));
                    Exception e = new Exception(txt);
                    throw e;
                }

                // Also return the operator
                operatorRecord = session.GetObject<Operator>(cached.Item1);
                if (operatorRecord == null)
                {
                    string txt = Translate.TranslatePhrase(ResourceStrings.FromMilliseconds(266010));
                    Exception e = new Exception(txt);
                    throw e;
                }
            }

            // Authenticate at the external provider
            if (operatorRecord == null)
            {
                (ExternalAuthenticationProvider provider, EasyAzureClientHandler easyAzureClientHandler) = GetOrCachedProvider(session, loginParameters.ExternalAuthenticationProviderGuid);
                // Returning LoginFailed rather than throwing lets the next authentication mode try
                // the same request.
                if (provider == null || easyAzureClientHandler == null)
                {
                    // Let the next auth mode do its job
                    return new LoginResult(LoginResult.AuthenticationResult.LoginFailed, null);
                }

                EasyAzureADAuthenticationData.LoginFull_Parameters fullParameters =
                    new EasyAzureADAuthenticationData.LoginFull_Parameters(
                        EasyAzureADAuthenticationData.LoginFull_Mode.Standard,
                        unencrypted,
                        "",
                        loginParameters.ClientAddress,
                        "",
                        false,
                        loginParameters.ClientName);

                EasyAzureADAuthenticationData.LoginFull_Result externalLoginRtn = (EasyAzureADAuthenticationData.LoginFull_Result)easyAzureClientHandler.LoginFULL(fullParameters);

                if (!externalLoginRtn.IsSuccessful)
                {
                    return new LoginResult(externalLoginRtn.Status, null);
                }

                if (externalLoginRtn.User == null)
                {
                    return new LoginResult(LoginResult.AuthenticationResult.UserNotFound, null);
                }

                // The fallback order matters because this name is matched against unlinked local
                // operators and stored as the username of new operators.
                string username = externalLoginRtn.User.UserPrincipalName ?? externalLoginRtn.User.GivenName ?? externalLoginRtn.User.Id;

                // Find the linked operator, then bring its type in line with the provider's groups
                operatorRecord = FindExistingDirectMappedLocalOperator(session, provider, externalLoginRtn, username);
                // Runs even when no operator was found, because it may create one; a null result
                // means no operator may log in for this user.
                operatorRecord = SyncLocalOperator(session, databaseManager, externalLoginRtn, operatorRecord, provider);
                if (operatorRecord == null)
                {
                    return new LoginResult(LoginResult.AuthenticationResult.OperatorNotFound, null);
                }
            }

            // Check our two factor auth
            if (AclFilterBuilder.IsTwoFactorRequired(serverInformation, operatorRecord))
            {
                TwoFactorAuthData twoFactorAuthData = operatorRecord.TwoFactorAuthData;
                TwoFactorAuthMode twoFactorAuthenticationMode = twoFactorAuthData.TwoFactorAuthenticationMode;
                LoginResult result = LoginFlow.Login(session, operatorRecord, loginParameters, twoFactorAuthenticationMode);
                if (result.AuthenticationResult != LoginResult.AuthenticationResult.Successful)
                {
                    if (result.AuthenticationResult == LoginResult.AuthenticationResult.AwaitingUi)
                    {
                        // Cache the operator so we can reference it later. It is single use, and will be used in a completely separate request.
                        azureUsernameCache[cacheKey] = (operatorRecord.GetIDField(), DateTime.Now.AddSeconds(10));
                    }
                    return result;
                }
            }

            // Reached when two-factor is not required or has succeeded.
            return new LoginResult(operatorRecord);
        }

        /// <summary>
        /// Looks first for an operator already linked by the provider's immutable user ID, then for
        /// an unlinked operator of the same provider whose name matches, and links that one by
        /// saving the ID. Returns null for an unknown user.
        /// </summary>
        private static Operator FindExistingDirectMappedLocalOperator(ISession session, ExternalAuthenticationProvider provider, EasyAzureADAuthenticationData.LoginFull_Result userInfo, string username)
        {
            if (userInfo.User == null)
            {
                return null;
            }

            string externalId = userInfo.User.Id;

            // Operator already linked to this external user
            Operator rtnType =
                session.CreateQuery<Operator>()
                    .WhereTrue(Criteria.And(new FilterExpression[]
                    {
                        Criteria.PropertyEquals("AuthenticationMode", AuthenticationMode.Azure_AD),
                        Criteria.PropertyEquals("ExternalAuthenticationProvider", provider.ID),
                        Criteria.PropertyEquals("ExternalAuthenticationUsername", externalId)
                    })).GetFirst<Operator>();

            if (rtnType != null)
            {
                return rtnType;
            }

            // Operator of this provider with the same username that is not linked yet
            rtnType =
                session.CreateQuery<Operator>()
                    .WhereTrue(Criteria.And(new FilterExpression[]
                    {
                        Criteria.PropertyEquals("AuthenticationMode", AuthenticationMode.Azure_AD),
                        Criteria.PropertyEquals("ExternalAuthenticationProvider", provider.ID),
                        Criteria.PropertyEquals(ResourceStrings.FromMilliseconds(29814), username),
                        Criteria.PropertyIsNull("ExternalAuthenticationUsername")
                    })).GetFirst<Operator>();

            if (rtnType == null)
            {
                return null;
            }

            rtnType.ExternalAuthenticationProvider = provider;
            rtnType.ExternalAuthenticationUsername = externalId;
            session.Save(rtnType);
            return rtnType;
        }

        /// <summary>
        /// Brings the operator's type in line with the highest-priority provider group the user
        /// belongs to, and creates the operator when allowed. Returns null when login must be
        /// refused; each refusal is logged or reviewed.
        /// </summary>
        private static Operator SyncLocalOperator(ISession session, DatabaseManager databaseManager, EasyAzureADAuthenticationData.LoginFull_Result userInfo, Operator operatorRecord, ExternalAuthenticationProvider provider)
        {
            AzureADUser user = userInfo.User;
            if (user == null)
            {
                return null;
            }

            string username = user.UserPrincipalName ?? user.GivenName ?? user.Id;
            OperatorType currentType = operatorRecord != null ? operatorRecord.OperatorType : null;

            // Gather our best type. Get the highest priority group the user is a member of
            OperatorType topExtValue = user.GroupIds != null
                ? provider.ExternalAuthenticationGroups
                    .Where(azureGroup => user.GroupIds.Contains(azureGroup.GroupId))
                    .OrderByDescending(azureGroup => azureGroup.Priority)
                    .Select(azureGroup => azureGroup.OperatorType)
                    .FirstOrDefault()
                : null;

            // An operator without a type is returned unchanged, even if the user has no matching
            // group.
            if (operatorRecord != null && currentType == null)
            {
                return operatorRecord;
            }

            if (topExtValue == null)
            {
                // Operator types the provider doesn't manage are left alone
                if (currentType != null)
                {
                    // Compares by reference, so this relies on the session returning the same
                    // OperatorType instance for the operator and the group mapping.
                    if (!provider.ExternalAuthenticationGroups.Any(azureGroup => ReferenceEquals(azureGroup.OperatorType, currentType)))
                    {
                        return operatorRecord;
                    }
                }

                string msg1 = user.GroupIds == null ? Translate.TranslatePhrase(ResourceStrings.FromMilliseconds(266151)) : string.Join(ResourceStrings.FromMilliseconds(2954), user.GroupIds);
                // An existing operator is only warned about in the log, while an unknown user
                // leaves an audit review.
                if (operatorRecord != null)
                {
                    Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(266214), new object[] { operatorRecord.Name, msg1 });
                }
                else
                {
                    databaseManager?.CreateReviewWithLevel(Transitions.OperatorLoginFailed, Levels.Information, string.Format(ResourceStrings.FromMilliseconds(266462), new object[] { user.UserPrincipalName, msg1 }));
                }
                return null;
            }

            if (operatorRecord == null)
            {
                if (!provider.AutoCreateOperators)
                {
                    databaseManager?.CreateReviewWithLevel(Transitions.OperatorLoginFailed, Levels.Information, string.Format(ResourceStrings.FromMilliseconds(266462), new object[] { user.UserPrincipalName, user.GroupIds == null ? Translate.TranslatePhrase(ResourceStrings.FromMilliseconds(266151)) : string.Join(ResourceStrings.FromMilliseconds(2954), user.GroupIds) }));
                    return null;
                }

                string displayName = user.DisplayName;
                if (displayName == null)
                {
                    if (user.GivenName == null)
                    {
                        displayName = user.UserPrincipalName ?? user.Id;
                    }
                    else if (user.Surname == null)
                    {
                        displayName = user.GivenName;
                    }
                    else
                    {
                        displayName = string.Concat(user.GivenName, ResourceStrings.FromMilliseconds(13032), user.Surname);
                    }
                }

                Operator newOperator = new Operator();
                newOperator.OperatorType = topExtValue;
                newOperator.Name = displayName;
                newOperator.Username = username;
                newOperator.ExternalAuthenticationProvider = provider;
                newOperator.ExternalAuthenticationUsername = user.Id;
                newOperator.AuthenticationMode = AuthenticationMode.Azure_AD;
                operatorRecord = newOperator;
                session.Save(operatorRecord);
                databaseManager?.CreateReviewWithLevel(Transitions.ExternalOperatorUpdated, Levels.Information, string.Format(ResourceStrings.FromMilliseconds(266624), new object[] { username, topExtValue.Name }));
                return operatorRecord;
            }

            // Compared by ID, not by reference, so an equal type loaded as a different instance
            // causes no save or review.
            if (currentType != null)
            {
                if (currentType.ID == topExtValue.ID)
                {
                    return operatorRecord;
                }
            }

            // This branch is reached for an existing operator whose type differs from the mapped
            // type; it saves the new type and records the change.
            string previousTypeName = currentType == null ? ResourceStrings.FromMilliseconds(266749) : currentType.Name;
            operatorRecord.OperatorType = topExtValue;
            session.Save(operatorRecord);
            databaseManager?.CreateReviewWithLevel(Transitions.ExternalOperatorUpdated, Levels.Information, string.Format(ResourceStrings.FromMilliseconds(266758), new object[] { operatorRecord.Name, previousTypeName, topExtValue.Name }));
            return operatorRecord;
        }

        #endregion

        #region Caching Functions

        /// <summary>
        /// Returns the provider freshly loaded from the session, with a client handler shared
        /// across logins. The handler is rebuilt when the tenant or secret changes, so edited
        /// credentials apply on the next login without a restart.
        /// </summary>
        private static (ExternalAuthenticationProvider, EasyAzureClientHandler) GetOrCachedProvider(ISession session, Guid providerGuid)
        {
            ExternalAuthenticationProvider o_Provider = session.GetObject<ExternalAuthenticationProvider>(providerGuid);
            if (o_Provider == null)
            {
                return (null, null);
            }

            string clientId = o_Provider.AzureClientId;
            (ExternalAuthenticationProvider, EasyAzureClientHandler) cacheEntry;
            // Keyed by client ID, so two providers with the same client ID share one entry and
            // each rebuilds it whenever their tenant or secret differs.
            if (!clients.TryGetValue(clientId, out cacheEntry)
                || cacheEntry.Item1.AzureTenantId != o_Provider.AzureTenantId
                || cacheEntry.Item1.AzureClientSecret != o_Provider.AzureClientSecret)
            {
                // The result of the callback lookup is not used here; the call only starts
                // resolving the endpoint early.
                cacheEntry = (o_Provider, new EasyAzureClientHandler(clientId, o_Provider.AzureTenantId, o_Provider.AzureClientSecret));

                // Starts resolving the callback endpoint if it is not known yet
                Uri callbackUri = GetClientCallbackUri(session, providerGuid);

                // Cache
                clients[clientId] = cacheEntry;
            }

            return (o_Provider, cacheEntry.Item2);
        }

        public static Uri GetClientCallbackUri(ISession session, Guid providerGuid)
        {
            ExternalAuthenticationProvider o_Provider = session.GetObject<ExternalAuthenticationProvider>(providerGuid);
            if (o_Provider == null)
            {
                return null;
            }

            return GetClientCallbackUri(o_Provider);
        }

        /// <summary>
        /// An explicitly configured callback URI always wins. Otherwise the address is probed in
        /// the background and null is returned until a probe succeeds.
        /// </summary>
        public static Uri GetClientCallbackUri(ExternalAuthenticationProvider o_Provider)
        {
            Uri provider = o_Provider.ClientCallbackUri;
            if (provider != null)
            {
                return provider;
            }
            if (o_Provider.Address == null)
            {
                return null;
            }

            Uri uri2;
            if (clientEndpoints.TryGetValue(o_Provider.Address, out uri2))
            {
                return uri2;
            }
            // The null placeholder marks the probe as started, so later calls return null without
            // probing again. A failed probe leaves the null in place, so that address is never
            // probed again for the life of the process.
            clientEndpoints[o_Provider.Address] = null;

            // Not awaited: the caller never waits for the network, and the result arrives only
            // through clientEndpoints.
            Task task = ReadClientCallbackUri(o_Provider.Address);

            return null;
        }

        // Probes the address and remembers the endpoint once it answers
        private static async Task ReadClientCallbackUri(string address)
        {
            try
            {
                // Unescaping before escaping keeps an already encoded address from being encoded
                // twice.
                UriBuilder uriBuilder = new UriBuilder(ResourceStrings.FromMilliseconds(156157), Uri.EscapeDataString(Uri.UnescapeDataString(address)));
                uriBuilder.Query = ResourceStrings.FromMilliseconds(297811);
                Uri requestUri = uriBuilder.Uri;
                HttpResponseMessage result = await httpClient.SendAsync(new HttpRequestMessage(HttpMethod.Get, requestUri));
                if (result.IsSuccessStatusCode)
                {
                    // Only a successful status stores the URI; failures and exceptions leave the
                    // placeholder.
                    clientEndpoints[address] = requestUri;
                }
            }
            catch
            {
            }
        }

        #endregion
    }
}
