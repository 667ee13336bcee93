/*
 * Signs operators in through an external OpenID Connect provider and ties each external user to a
 * local operator record. AuthenticateOperator first checks the server setting and the license,
 * then decrypts the login value. A follow-up request carrying a two-factor code can reuse a
 * short-lived entry from an earlier request; otherwise the provider authenticates the user,
 * FindExistingDirectMappedLocalOperator finds or links an operator, and SyncLocalOperator aligns
 * its operator type with the user's groups or creates a new operator. Provider handlers, probed
 * callback endpoints and pending two-factor logins are held in static dictionaries shared by every
 * call.
 */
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
using Authentication;
using OperatorType = IXLAVO.Integriti.DbObjects.Permissions.OperatorType;

namespace Singletons
{
    public static class ExternalLoginService
    {
        #region Vars

        /// <summary>
        /// Handlers keyed by client ID, each paired with the provider record it was built from, so
        /// GetOrCachedProvider can compare that record's issuer and encrypted secret and rebuild
        /// the handler when either changes.
        /// </summary>
        private static readonly Dictionary<string, (ExternalAuthenticationProvider, EasyAzureClientHandler)> clients = new Dictionary<string, (ExternalAuthenticationProvider, EasyAzureClientHandler)>();

        /// <summary>
        /// Callback endpoints keyed by issuer URL. A null value means a probe has started but has
        /// not yet succeeded, which stops GetClientCallbackUri from starting another probe.
        /// </summary>
        private static readonly Dictionary<string, Uri> clientEndpoints = new Dictionary<string, Uri>();

        /// <summary>
        /// Maps a decrypted login value to an operator ID and an expiry time. An entry is written
        /// when two-factor is still outstanding, so the follow-up request can skip the external
        /// provider.
        /// </summary>
        private static readonly Dictionary<string, (long, DateTime)> azureUsernameCache = new Dictionary<string, (long, DateTime)>();

        /// <summary>
        /// One HttpClient instance is shared by all callback probes.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();

        #endregion

        #region Functions

        /// <summary>
        /// Returns LoginFailed or FeatureNotLicensed before anything is decrypted. Throws an
        /// exception with translated text when a cached entry has expired or its operator no longer
        /// exists. Otherwise it returns the provider's failure mapped through ExternalLoginStatus,
        /// a not-found result, LoginFlow's result when two-factor is incomplete, or a successful
        /// result holding the operator.
        /// </summary>
        internal static LoginResult AuthenticateOperator(ISession session, LoginParameters loginParameters, ServerInformation serverInformation, DatabaseManager databaseManager, Guid providerGuid)
        {
            // The server setting is checked before the license, so a server with OAuth disabled
            // reports LoginFailed even when it is unlicensed.
            if (!serverInformation.AllowOAuthAuthentication)
            {
                return new LoginResult(LoginResult.AuthenticationResult.LoginFailed, null);
            }

            if (!LicenseManager2.Instance.HasFeature(FeatureType.OAuthAuthentication))
            {
                return new LoginResult(LoginResult.AuthenticationResult.FeatureNotLicensed, null);
            }

            EasyCrypto ec = new EasyCrypto(providerGuid);
            string content = loginParameters.UserName;
            string decryptKey = ResourceStrings.FromMilliseconds(29831);

            // The decrypted text serves as the cache key and is also passed to the authorization
            // request, so both paths depend on this one value.
            string unencrypted = ec.Decrypt(content, decryptKey, null);

            string cacheKey = unencrypted;
            Operator operatorRecord = null; // Our operator we use for the resultant

            // Only a request that carries a TOTP or backup code looks in the cache; a first
            // request without a code always goes to the external provider.
            bool isCachedAsExternalUsername = !string.IsNullOrWhiteSpace(loginParameters.TwoFactorAuthCode) || !string.IsNullOrWhiteSpace(loginParameters.TwoFactorBackupCode);
            (long, DateTime) cached;
            if (isCachedAsExternalUsername && azureUsernameCache.TryGetValue(cacheKey, out cached))
            {
                // The cache entry is single use
                azureUsernameCache.Remove(cacheKey);
                // The entry is removed before its expiry is checked, so an expired entry is gone
                // and the user must start over. Example: an entry written at time T expires at T
                // plus 10 s, and a code that arrives 11 s after T throws.
                DateTime minTime = DateTime.Now;
                if (minTime > cached.Item2)
                {
                    string txt = TS.Translate(ResourceStrings.FromMilliseconds(266010));
                    Exception e = new Exception(txt);
                    throw e;
                }

                // Also return the operator
                operatorRecord = session.GetObject<Operator>(cached.Item1);
                // The operator is reloaded by ID in this session rather than carried over from the
                // earlier request, so a deleted operator throws here.
                if (operatorRecord == null)
                {
                    string txt = TS.Translate(ResourceStrings.FromMilliseconds(266010));
                    Exception e = new Exception(txt);
                    throw e;
                }
            }

            // Authenticate at the external provider
            if (operatorRecord == null)
            {
                (ExternalAuthenticationProvider provider, EasyAzureClientHandler easyAzureClientHandler) = GetOrCachedProvider(session, loginParameters.OAuthProviderId);
                if (provider == null || easyAzureClientHandler == null)
                {
                    // Let the next auth mode do its job
                    return new LoginResult(LoginResult.AuthenticationResult.LoginFailed, null);
                }

                // The use case is Login. The PKCE verifier and the redirect URI come from the
                // client's login parameters, and the empty strings and false are passed as they
                // stand.
                OpenIdConnectClient.AuthorizationRequest fullParameters =
                    new OpenIdConnectClient.AuthorizationRequest(
                        OpenIdConnectClient.UseCase.Login,
                        unencrypted,
                        "",
                        loginParameters.OAuthPkcsVerifier,
                        "",
                        false,
                        loginParameters.OAuthRedirectUri);

                // The handler's result is cast to LoginResponse. A response that is not successful
                // has its provider status mapped to a local result.
                OpenIdConnectClient.LoginResponse externalLoginRtn = (OpenIdConnectClient.LoginResponse)easyAzureClientHandler.Authenticate(fullParameters);

                if (!externalLoginRtn.IsSuccess)
                {
                    return new LoginResult(ExternalLoginStatus.ToAuthenticationResult(externalLoginRtn.LoginResult), null);
                }

                if (externalLoginRtn.UserData == null)
                {
                    return new LoginResult(LoginResult.AuthenticationResult.UserNotFound, null);
                }

                // Falls back from username to first name to subject. Example: a user with no
                // username but the first name Ann is matched as Ann.
                string username = externalLoginRtn.UserData.Username ?? externalLoginRtn.UserData.FirstName ?? externalLoginRtn.UserData.Subject;

                // Find the linked operator, then bring its type in line with the provider's groups
                operatorRecord = FindExistingDirectMappedLocalOperator(session, provider, externalLoginRtn, username);
                // Receives null when no operator was found and may then create one. A null result
                // means the user could not be matched, was not allowed in, or could not be
                // created.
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
                TwoFactorAuthMode twoFactorAuthenticationMode = twoFactorAuthData.Mode;
                LoginResult result = LoginFlow.Login(session, operatorRecord, loginParameters, twoFactorAuthenticationMode);
                if (result.Result != LoginResult.AuthenticationResult.Successful)
                {
                    if (result.Result == LoginResult.AuthenticationResult.TotpNeeded)
                    {
                        // Cache the operator so we can reference it later. It is single use, and will be used in a completely separate request.
                        azureUsernameCache[cacheKey] = (operatorRecord.ID, DateTime.Now.AddSeconds(10));
                    }
                    return result;
                }
            }

            return new LoginResult(operatorRecord);
        }

        /// <summary>
        /// Matches first by the provider's subject, then by username among this provider's OAuth
        /// operators that have no identifier yet. A username match is linked by saving the subject
        /// onto it, so later logins succeed in the first query. Returns null when neither query
        /// matches.
        /// </summary>
        private static Operator FindExistingDirectMappedLocalOperator(ISession session, ExternalAuthenticationProvider provider, OpenIdConnectClient.LoginResponse userInfo, string username)
        {
            if (userInfo.UserData == null)
            {
                return null;
            }

            string externalId = userInfo.UserData.Subject;

            // Operator already linked to this external user
            Operator rtnType =
                session.CreateQuery<Operator>()
                    .Where(Filter.And(new FilterExpression[]
                    {
                        Filter.Equal("AuthenticationMode", AuthenticationMode.OAuth),
                        Filter.Equal("OAuthProvider", provider.ID),
                        Filter.Equal("OpenIdIdentifier", externalId)
                    })).FirstResult();

            if (rtnType != null)
            {
                return rtnType;
            }

            // Operator of this provider with the same username that is not linked yet
            rtnType =
                session.CreateQuery<Operator>()
                    .Where(Filter.And(new FilterExpression[]
                    {
                        Filter.Equal("AuthenticationMode", AuthenticationMode.OAuth),
                        Filter.Equal("OAuthProvider", provider.ID),
                        Filter.Equal(ResourceStrings.FromMilliseconds(29814), username),
                        Filter.IsNull("OpenIdIdentifier")
                    })).FirstResult();

            if (rtnType == null)
            {
                return null;
            }

            rtnType.OAuthProvider = provider;
            rtnType.OpenIdIdentifier = externalId;
            session.Save(rtnType);
            return rtnType;
        }

        /// <summary>
        /// An operator with no type is returned unchanged. With no matching group, the operator is
        /// kept when its type is not one the provider maps; otherwise the result is null. With no
        /// operator, one is created if the provider allows it. A differing type is replaced and
        /// saved.
        /// </summary>
        private static Operator SyncLocalOperator(ISession session, DatabaseManager databaseManager, OpenIdConnectClient.LoginResponse userInfo, Operator operatorRecord, ExternalAuthenticationProvider provider)
        {
            UserInfo user = userInfo.UserData;
            if (user == null)
            {
                return null;
            }

            string username = user.Username ?? user.FirstName ?? user.Subject;
            OperatorType currentType = operatorRecord != null ? operatorRecord.OperatorType : null;

            // Gather our best type. Get the highest priority group the user is a member of
            OperatorType topExtValue = user.Groups != null
                ? provider.Groups
                    .Where(azureGroup => user.Groups.Contains(azureGroup.GroupId))
                    .OrderByDescending(azureGroup => azureGroup.Priority)
                    .Select(azureGroup => azureGroup.OperatorType)
                    .FirstOrDefault()
                : null;

            // Returning before any group check means group membership never assigns a type to an
            // existing operator that has none.
            if (operatorRecord != null && currentType == null)
            {
                return operatorRecord;
            }

            if (topExtValue == null)
            {
                // Operator types the provider doesn't manage are left alone
                if (currentType != null)
                {
                    // Only an operator whose current type is one the provider's groups map to is
                    // refused when it no longer matches any group.
                    if (!provider.Groups.Any(azureGroup => ReferenceEquals(azureGroup.OperatorType, currentType)))
                    {
                        return operatorRecord;
                    }
                }

                // The message lists the user's groups joined by a separator from a resource
                // string, or uses translated text when the provider sent no groups.
                string msg1 = user.Groups == null ? TS.Translate(ResourceStrings.FromMilliseconds(266151)) : string.Join(ResourceStrings.FromMilliseconds(2954), user.Groups);
                // An existing operator gets a warning in the log, while an unknown user gets a
                // review entry, and that entry is written only when databaseManager is not null.
                if (operatorRecord != null)
                {
                    Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(266214), new object[] { operatorRecord.Name, msg1 });
                }
                else
                {
                    databaseManager?.CreateReviewWithLevel(Transitions.OperatorLoginFailed, Levels.Information, string.Format(ResourceStrings.FromMilliseconds(266462), new object[] { user.Username, msg1 }));
                }
                return null;
            }

            if (operatorRecord == null)
            {
                // Automatic creation is off, so the failed attempt is recorded with the user's
                // groups, the same way as the no-group case.
                if (!provider.EnableAutomaticOperatorCreation)
                {
                    databaseManager?.CreateReviewWithLevel(Transitions.OperatorLoginFailed, Levels.Information, string.Format(ResourceStrings.FromMilliseconds(266462), new object[] { user.Username, user.Groups == null ? TS.Translate(ResourceStrings.FromMilliseconds(266151)) : string.Join(ResourceStrings.FromMilliseconds(2954), user.Groups) }));
                    return null;
                }

                // The display name is Name, then first and last name joined by a separator, then
                // first name alone, then username or subject. Example: FirstName Ann with no
                // LastName gives Ann.
                string displayName = user.Name;
                if (displayName == null)
                {
                    if (user.FirstName == null)
                    {
                        displayName = user.Username ?? user.Subject;
                    }
                    else if (user.LastName == null)
                    {
                        displayName = user.FirstName;
                    }
                    else
                    {
                        displayName = string.Concat(user.FirstName, ResourceStrings.FromMilliseconds(13032), user.LastName);
                    }
                }

                // The new operator is linked to the provider and subject, so the next login finds
                // it in the first lookup by identifier.
                Operator newOperator = new Operator();
                newOperator.OperatorType = topExtValue;
                newOperator.Name = displayName;
                newOperator.UserName = username;
                newOperator.OAuthProvider = provider;
                newOperator.OpenIdIdentifier = user.Subject;
                newOperator.AuthenticationMode = AuthenticationMode.OAuth;
                operatorRecord = newOperator;
                session.Save(operatorRecord);
                databaseManager?.CreateReviewWithLevel(Transitions.ClientLoginActiveDirectory, Levels.Information, string.Format(ResourceStrings.FromMilliseconds(266624), new object[] { username, topExtValue.Name }));
                return operatorRecord;
            }

            if (currentType != null)
            {
                // Types are compared by ID, and an equal ID returns without saving or writing a
                // review.
                if (currentType.ID == topExtValue.ID)
                {
                    return operatorRecord;
                }
            }

            string previousTypeName = currentType == null ? ResourceStrings.FromMilliseconds(266749) : currentType.Name;
            // The type is replaced and saved, and a review records the operator name with the old
            // and new type names.
            operatorRecord.OperatorType = topExtValue;
            session.Save(operatorRecord);
            databaseManager?.CreateReviewWithLevel(Transitions.ClientLoginActiveDirectory, Levels.Information, string.Format(ResourceStrings.FromMilliseconds(266758), new object[] { operatorRecord.Name, previousTypeName, topExtValue.Name }));
            return operatorRecord;
        }

        #endregion

        #region Caching Functions

        /// <summary>
        /// Always reloads the provider record and returns that fresh record. The handler is reused
        /// while client ID, issuer URL and encrypted secret are unchanged. Example: changing only
        /// the secret rebuilds the handler under the same client ID key.
        /// </summary>
        private static (ExternalAuthenticationProvider, EasyAzureClientHandler) GetOrCachedProvider(ISession session, Guid providerGuid)
        {
            ExternalAuthenticationProvider o_Provider = session.GetObject<ExternalAuthenticationProvider>(providerGuid);
            if (o_Provider == null)
            {
                return (null, null);
            }

            string clientId = o_Provider.ClientID;
            (ExternalAuthenticationProvider, EasyAzureClientHandler) cacheEntry;
            if (!clients.TryGetValue(clientId, out cacheEntry)
                || cacheEntry.Item1.GetIssuerUrl() != o_Provider.GetIssuerUrl()
                || cacheEntry.Item1.ClientSecretEncrypted != o_Provider.ClientSecretEncrypted)
            {
                cacheEntry = (o_Provider, new EasyAzureClientHandler(clientId, o_Provider.GetIssuerUrl(), o_Provider.ClientSecretEncrypted));

                // Starts resolving the callback endpoint if it is not known yet
                GetClientCallbackUri(session, providerGuid);

                // Cache
                clients[clientId] = cacheEntry;
            }

            return (o_Provider, cacheEntry.Item2);
        }

        /// <summary>
        /// Returns null when no provider exists for the GUID.
        /// </summary>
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
        /// Returns the stored endpoint for the issuer, or null while no probe has succeeded. The
        /// first call for an issuer starts the probe without awaiting it, so the URI becomes
        /// available only on a later call.
        /// </summary>
        public static Uri GetClientCallbackUri(ExternalAuthenticationProvider o_Provider)
        {
            // The provider table (019) stores no callback URI of its own, so the address is always probed.
            Uri provider = null;
            if (provider != null)
            {
                return provider;
            }
            if (o_Provider.IssuerURL == null)
            {
                return null;
            }

            Uri uri2;
            if (clientEndpoints.TryGetValue(o_Provider.IssuerURL, out uri2))
            {
                return uri2;
            }
            // The placeholder is written before the probe starts, so later calls return null until
            // the probe stores a URI.
            clientEndpoints[o_Provider.IssuerURL] = null;

            ReadClientCallbackUri(o_Provider.IssuerURL);

            return null;
        }

        // Probes the address and remembers the endpoint once it answers
        private static async Task ReadClientCallbackUri(string address)
        {
            try
            {
                // The address is unescaped and then escaped again to form the host. The scheme and
                // query come from resource strings.
                UriBuilder uriBuilder = new UriBuilder(ResourceStrings.FromMilliseconds(156157), Uri.EscapeDataString(Uri.UnescapeDataString(address)));
                uriBuilder.Query = ResourceStrings.FromMilliseconds(297811);
                Uri requestUri = uriBuilder.Uri;
                HttpResponseMessage result = await httpClient.SendAsync(new HttpRequestMessage(HttpMethod.Get, requestUri));
                // Only a success status stores the URI. Any exception is swallowed, which leaves
                // the null placeholder in place.
                if (result.IsSuccessStatusCode)
                {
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
