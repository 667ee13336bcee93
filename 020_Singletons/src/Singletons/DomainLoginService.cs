/*
 * Authenticates a login against one or more Active Directory domains, then maps the user to an
 * Operator whose type comes from AD group membership. AuthenticateAcrossDomains builds the domain
 * list and checks the license. It then calls AuthenticateWithExplicitAd once per domain. That
 * method opens a PrincipalContext, checks the credentials and calls GetOrCreateOperator.
 * GetOrCreateOperator uses GetOperatorTypeMapping to choose a type and saves a new or updated
 * operator through the session. ResolveDomainName is also public and tries three sources in turn,
 * returning an empty string when all of them fail.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Security.Principal;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.ORM.Criteria;
using Domain = System.DirectoryServices.ActiveDirectory.Domain;
using OperatorType = IXLAVO.Integriti.DbObjects.Permissions.OperatorType;

namespace Singletons
{
    public static class DomainLoginService
    {
        /// <summary>
        /// Returns null, not a LoginResult, when there is no domain to try. Success or Revoked from
        /// any domain ends the loop at once. For example, if domain A gives InvalidLoginCredentials
        /// and domain B throws, the result is InvalidLoginCredentials, because the catch branch
        /// leaves finalResult unchanged.
        /// </summary>
        internal static LoginResult AuthenticateAcrossDomains(ISession session, LoginParameters loginParameters, ServerInformation serverInformation, DatabaseManager databaseManager, Guid deviceID, Operator op)
        {
            var providers = GetListOfUsableProviders(session);
            if (!providers.Any())
                return null;

            // The license check runs after the provider check, so a server with no usable domain
            // returns null even without the feature.
            if (!LicenseManager2.Instance.HasFeature(FeatureType.ActiveDirectoryOperators))
            {
                return Pf.GetLoginResult(LoginResult.AuthenticationResult.NotLicensed, null);
            }

            // This seed value survives only when every provider throws, since any returned result
            // moves it to InvalidLoginCredentials.
            var finalResult = LoginResult.AuthenticationResult.AdLoginDisabledAccount;
            foreach (var provider in providers)
            {
                try
                {
                    var result = AuthenticateWithExplicitAd(session, loginParameters, deviceID, databaseManager, serverInformation, provider.Item1, provider.Item2, op);
                    if (result.Result == LoginResult.AuthenticationResult.Revoked ||
                        result.Result == LoginResult.AuthenticationResult.Success)
                        return result;

                    finalResult = LoginResult.AuthenticationResult.InvalidLoginCredentials;
                }
                catch (Exception ex)
                {
                    // A failing domain is logged and skipped, so the remaining domains are still
                    // tried.
                    Log.WriteException(LogLevel.Error, ex, Pf.L().U(266885).E("Failed to login to '{0}' AD."), provider);
                }
            }
            return Pf.GetLoginResult(finalResult, op);

        }

        /// <summary>
        /// Item1 is the domain host. Item2 says whether to bind with the logging-in user's own
        /// credentials. The locally resolved domain always gets false, and it comes first when it
        /// is non-empty.
        /// </summary>
        private static List<Tuple<string, bool>> GetListOfUsableProviders(ISession session)
        {
            var providers = new List<Tuple<string, bool>>();
            #region Get the providers...
            var domainName = ResolveDomainName();
            if (!string.IsNullOrEmpty(domainName))
                providers.Add(new Tuple<string, bool>(domainName, false));

            var settings = DatabaseManager.GetSystemSettings(session);

            // All providers are loaded and then filtered in memory. Only enabled
            // ActiveDirectoryDomain entries with a non-empty domain are kept.
            var providerslist =
                session.CreateQuery<ExternalAuthenticationProvider>().List()
                .Where(c => c.Enabled && c.ActiveDirectoryDomain != null && c.Type == ExternalAuthenticationProviderType.ActiveDirectoryDomain)
                .Select(c => c.ActiveDirectoryDomain)
                .Where(c => !string.IsNullOrEmpty(c));
            // Enabled LDAP providers whose host differs from the resolved domain name, already
            // added above, follow, each carrying the system-wide credentials setting.
            providers.AddRange(providerslist.Where(c => !string.Equals(c, domainName)).Select(c => new Tuple<string, bool>(c, settings.UseUserCredentialsToConnectToExtraDomains)));

            #endregion
            return providers;

        }

        /// <summary>
        /// Rejected credentials return InvalidLoginCredentials, and an unmappable user returns
        /// Revoked with no operator. Otherwise the result carries the saved or updated operator.
        /// </summary>
        private static LoginResult AuthenticateWithExplicitAd(ISession session, LoginParameters loginParameters, Guid deviceID, DatabaseManager databaseManager, ServerInformation serverInformation, string providerHost, bool useProvider, Operator op)
        {
            var passcrypto = new EasyCrypto(deviceID);
            // Both the context and the found principal are disposed when the method returns, on
            // every return path.
            using (var principalContext = GetUserContext(loginParameters, providerHost, useProvider, passcrypto))
            using (var user = UserPrincipal.FindByIdentity(principalContext, loginParameters.UserName))
            {
                #region Validate with AD
                // A missing or locked-out account is rejected before any credential check is made.
                if (user is null || user.IsAccountLockedOut())
                {
                    return Pf.GetLoginResult(LoginResult.AuthenticationResult.InvalidLoginCredentials, op);
                }

                // In current-Windows-user mode no password is checked. Instead, the decrypted
                // payload must equal the SID string of the account found by name.
                if (loginParameters.UseCurrentWindowsUser)
                {
                    if (!string.Equals(user.Sid.ToString(), passcrypto.Decrypt(loginParameters.EncryptedPassword, ResourceStrings.FromMilliseconds(29831), null)))
                        return Pf.GetLoginResult(LoginResult.AuthenticationResult.InvalidLoginCredentials, op);
                }
                else
                {
                    // verify the user credentials...
                    if (!principalContext.ValidateCredentials(loginParameters.UserName, passcrypto.Decrypt(loginParameters.EncryptedPassword, ResourceStrings.FromMilliseconds(29831), null)))
                    {
                        return Pf.GetLoginResult(LoginResult.AuthenticationResult.InvalidLoginCredentials, op);
                    }
                }

                // The operator must be saved before the result is built, because GetLoginResult
                // receives that operator.
                var @operator = GetOrCreateOperator(session, databaseManager, loginParameters, principalContext, user, op);
                if (@operator == null)
                    return Pf.GetLoginResult(LoginResult.AuthenticationResult.Revoked, null);

                return Pf.GetLoginResult(@operator);
                #endregion
            }
        }

        /// <summary>
        /// With true, the context binds using the user's name and decrypted password, so the lookup
        /// runs as that user. With false, it binds with the identity the server process runs under.
        /// </summary>
        private static PrincipalContext GetUserContext(LoginParameters loginParameters, string providerHost, bool useProvider, EasyCrypto passcrypto) =>
            useProvider switch
            {
                true => new PrincipalContext(ContextType.Domain, providerHost, loginParameters.UserName, passcrypto.Decrypt(loginParameters.EncryptedPassword, ResourceStrings.FromMilliseconds(29831), null)),
                false => new PrincipalContext(ContextType.Domain, providerHost)
            };

        public static string ResolveDomainName()
        {
            try
            {
                // Tried first: the domain of the current user context. An empty name or an
                // exception falls through to the computer's domain.
                using var currentDomain = Domain.GetCurrentDomain();
                var domain = currentDomain.Name;
                if (!string.IsNullOrEmpty(domain))
                    return domain;
            }
            catch (Exception ex) { Log.WriteException(LogLevel.Error, ex, Pf.L().U(267017).E("Could not retrieve the current domain name for this integriti server.")); }
            try
            {
                using var forCurrentComputer = Domain.GetComputerDomain();
                var domain = forCurrentComputer.Name;
                if (!string.IsNullOrEmpty(domain))
                    return domain;
            }
            catch (Exception ex) { Log.WriteException(LogLevel.Error, ex, Pf.L().U(267151).E("Could not retrieve the AD domain name for this integriti server.")); }

            try
            {
                using var identity = WindowsIdentity.GetCurrent();
                string name = identity.Name;
                // For "CORP\\jsmith" this returns "CORP". A name with no backslash is returned
                // whole.
                if (name.IndexOf('\\') >= 0)
                    name = identity.Name.Split(new[] { '\\' })[0];
                return name;
            }
            catch (Exception ex) { Log.WriteException(LogLevel.Error, ex, Pf.L().U(267287).E("Could not retrieve the host domain name from the identity.")); }
            // An empty result makes GetListOfUsableProviders leave out the local domain entry.
            return "";
        }

        private static Operator GetOrCreateOperator(ISession session, DatabaseManager databaseManager, LoginParameters loginParameters, PrincipalContext principalContext, UserPrincipal user, Operator op)
        {
            // op is null for a first-time login. In that case an operator is created below, but
            // only if a group mapping is found.
            var originalOp = op;
            var operatorType = originalOp?.OperatorType;

            var types = session.CreateQuery<OperatorType>().Where(Filter.Or(Filter.IsNotNull("USY_Name"), Filter.Equal("USY_Name", ""))).List();
            // With no operator types loaded, no mapping is possible, so the caller's operator
            // (possibly null) is returned unchanged.
            if (types.Any() == false)
                return originalOp; // Use the original operator info...

            // An existing operator with no type is kept as is and is never remapped.
            if (originalOp != null && operatorType == null)
                return originalOp; // Use the original operator info...

            var newOperatorType = GetOperatorTypeMapping(types, principalContext, user);
            if (newOperatorType == null)
            {
                // An existing operator whose type has no ADGroup keeps that type even when no
                // group matches. In every other unmapped case null is returned, which the caller
                // reports as Revoked.
                if (operatorType != null && string.IsNullOrEmpty(operatorType.ADGroup))
                    return originalOp;

                Log.Write(LogLevel.Warning, Pf.L().U(267388).E("Filed to only an Groups mapped"),
                    loginParameters.UserName, originalOp == null ? Pf.L().U(267601).E("No existing Record") : Pf.L().U(267582).E("Updating Golden Record"));
                return null;
            }

            // New AD operators store the user's email in Notes and are saved before the review
            // entry is written.
            if (originalOp == null)
            {
                var newOp = new Operator();
                newOp.OperatorType = newOperatorType;
                newOp.Notes = user.EmailAddress;
                newOp.Name = loginParameters.UserName;
                newOp.AuthenticationMode = AuthenticationMode.ActiveDirectory;
                originalOp = newOp;
                session.Save(originalOp);
                if (databaseManager != null)
                    databaseManager.CreateReviewWithLevel(ReviewBase.Transitions.ClientLoginActiveDirectory, ReviewBase.Levels.Information, string.Format(Pf.L().U(267614).E("ad.login.success.mapped '{0}' to an existing integriti operator '{1}' based on ACLs Mappings"), newOp.Name, newOp.OperatorType.Name));
                return originalOp;
            }

            // Comparing by ID avoids a save and a review entry when the mapped type is unchanged.
            if (originalOp.OperatorType != null && originalOp.OperatorType.ID == newOperatorType.ID)
            {
                return originalOp;
            }

            // The previous type name is captured before reassignment so the review message can
            // show the old type.
            string origType = originalOp.OperatorType == null ? Pf.L().U(266749).E("never set") : originalOp.OperatorType.Name;
            originalOp.OperatorType = newOperatorType;
            session.Save(originalOp);
            if (databaseManager != null)
                databaseManager.CreateReviewWithLevel(ReviewBase.Transitions.ClientLoginActiveDirectory, ReviewBase.Levels.Information, string.Format(Pf.L().U(267744).E("ad.login.success.mapped '{0}' to an existing integriti operator '{1}' changed the previous type: {2}."), originalOp.Name, origType, originalOp.OperatorType.Name));

            return originalOp;
        }

        /// <summary>
        /// Types are tried in name order, and the first group the user belongs to wins. For
        /// example, if the user belongs to both "Admin" and "Guard", the result is "Admin".
        /// </summary>
        private static OperatorType GetOperatorTypeMapping(List<OperatorType> operatorTypes, PrincipalContext principalContext, UserPrincipal user)
        {
            var operatorTypesOrdered = operatorTypes.OrderBy(c => c.Name);
            foreach (var type in operatorTypesOrdered)
            {
                // A type whose ADGroup cannot be found in the context is skipped. Each group
                // principal is disposed at the end of its iteration.
                using var ad = GroupPrincipal.FindByIdentity(principalContext, type.ADGroup);
                if (ad is not null)
                    if (user.IsMemberOf(ad))
                        return type;
            }
            return null;
        }
    }
}
