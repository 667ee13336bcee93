/*
 * Adapts the database manager to the web interface: it opens ORM sessions wrapped with an
 * operator's permissions, authenticates web logins, and turns database messages into debounced
 * events. Authenticate adds each accepted session ID to a process-wide static set whose size is
 * checked against the web connection limit, and Logout removes it. OnMessageReceived sends each
 * message one of three ways: review inserts lower a shared earliest time and are batched into
 * StatusChanged; data changes are gathered into a type set and flushed into MessageReceived;
 * client control messages go to OperatorChanged on the thread pool. The other members hand work to
 * the license manager, permission queries and the review provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using DevExpress.XtraReports.UI;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.Reports;
using IXLAVO.Integriti.Scheduler;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.Exceptions;
using IXLAVO.Integriti.WebInterface;
using IXLAVO.Integriti.WebInterface.Controllers;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IR.Properties;
using IXLAVO.RPC;
using IXLAVO.Util;
using Singletons;
using ClientConnection = IXLAVO.Integriti.DbObjects.ClientConnection;
using Operator = IXLAVO.Integriti.DbObjects.Operator;
using SystemSettings = IXLAVO.Integriti.DbObjects.SystemSettings;
using User = IXLAVO.Integriti.DbObjects.User;
using System.Net.Http;
using DevExpress.XtraPrinting;
using System.Collections.Concurrent;
using System.Data;
using System.IO.Compression;
using System.ServiceProcess;
using System.IO;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Web;
using DevExpress.XtraReports.Native.Services;
using System.Xml.Linq;
using ActionCommands;


namespace App.Reporting
{ 
    using System;
    using Resources = IR.Properties.Resources;
    
    
    /// <summary>
    /// Each instance subscribes to the database manager's messaging in its constructor, so message
    /// handlers may run on other threads; that is why the shared fields below are only touched
    /// under their locks.
    /// </summary>
    public sealed class SessionManager : IWebInterfaceEnvironment
    {
        
        /// <summary>
        /// Supplies sessions, messaging, the server instance, the connection limit and the provider
        /// that stores reviews.
        /// </summary>
        private readonly DatabaseManager databaseManager;
        
        /// <summary>
        /// Groups bursts of review-inserted messages on a three-second interval so subscribers are
        /// not raised once per message.
        /// </summary>
        private IXLAVO.Util.ThrottledAction timestampThrottle = new IXLAVO.Util.ThrottledAction(System.TimeSpan.FromSeconds(3));
        
        /// <summary>
        /// Groups data-changed messages on a one-second interval before FlushChangedTypes hands
        /// them to subscribers.
        /// </summary>
        private IXLAVO.Util.ThrottledAction typesFlushThrottle = new IXLAVO.Util.ThrottledAction(System.TimeSpan.FromSeconds(1));
        
        /// <summary>
        /// Entity types changed since the last flush; being a set, repeated changes to one type are
        /// reported once. Guarded by changedTypesLock.
        /// </summary>
        private System.Collections.Generic.HashSet<System.Type> changedTypes = new System.Collections.Generic.HashSet<System.Type>();
        
        private object changedTypesLock = new object();
        
        /// <summary>
        /// Earliest review time not yet reported through StatusChanged. It starts at construction
        /// time, only moves back in OnMessageReceived, and is reset to now each time the event is
        /// raised. Guarded by timestampLock.
        /// </summary>
        private System.DateTime earliestReviewTime = System.DateTime.UtcNow;
        
        private object timestampLock = new object();
        
        public SessionManager(DatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
            // Subscribing here means messages begin flowing as soon as the constructor returns.
            this.databaseManager.MessagingServices.MessageReceived += this.OnMessageReceived;
        }
        
        /// <summary>
        /// Static, so the session set and its lock are shared by every SessionManager in the
        /// process.
        /// </summary>
        private static object webSessionsLock = new object();

        /// <summary>
        /// IDs of web sessions that passed Authenticate; the count is what the connection limit is
        /// tested against.
        /// </summary>
        private static System.Collections.Generic.HashSet<System.Guid> webSessionIds = new System.Collections.Generic.HashSet<System.Guid>();
        
        public IXLAVO.ORM.ISession OpenReadSession(WebSession context)
        {
            // Reads come from the provider's review source, filtered by the operator's
            // permissions; the cast requires the permissions object to be an AclFilterBuilder,
            // otherwise it throws InvalidCastException.
            return new OperatorSession((IXLAVO.ORM.ISession)this.databaseManager.CurrentProvider.GetReviewSource(), context.Operator, ((AclFilterBuilder)(context.OperatorPermissions)));
        }
        
        public IXLAVO.ORM.ISession OpenSession(WebSession context)
        {
            return new OperatorSession(this.databaseManager.GetSession(), context.Operator, ((AclFilterBuilder)(context.OperatorPermissions)));
        }
        
        public IXLAVO.ORM.ISession OpenWriteSession(WebSession context)
        {
            // Relies on the OperatorSession from OpenSession also being a SessionFactory; the
            // write session is then made from it.
            return ((SessionFactory)(this.OpenSession(context))).CreatePermissionSession();
        }
        
        public IXLAVO.ORM.ISession CreateSession()
        {
            // Unlike the Open methods, this session carries no operator or permission filtering;
            // the caller owns and disposes it.
            return this.databaseManager.GetSession();
        }
        
        public event System.EventHandler<TypesChangedEventArgs> MessageReceived;
        
        private void FlushChangedTypes()
        {
            // Snapshotting and clearing under the lock means types arriving while handlers run go
            // into the next batch instead of being lost or double-reported. Example: A, B, A
            // arriving within one interval reach handlers once as [A, B].
            System.Collections.Generic.List<System.Type> x;
            lock (this.changedTypesLock)
            {
                x = System.Linq.Enumerable.ToList(this.changedTypes);
                this.changedTypes.Clear();
            }
            // Copying the delegate first avoids a null call if the last handler unsubscribes
            // between the check and the call.
            var onSchemaChange = this.MessageReceived;
            if (onSchemaChange != null) onSchemaChange(this, new TypesChangedEventArgs(x));
        }
        
        public event System.EventHandler<ControlMessageEventArgs> OperatorChanged;
        
        private void NotifyControlMessageReceived(IXLAVO.Integriti.DbObjects.Messages.ClientControlMessage message)
        {
            // This runs inside Task.Run, so exceptions from handlers are logged here instead of
            // being left on an unobserved task.
            try
            {
                var onClientControlMessageReceipt = this.OperatorChanged;
                if ((onClientControlMessageReceipt != null))
                {
                    onClientControlMessageReceipt(this, new ControlMessageEventArgs(message));
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, Resources.ClientApi_NotifyClientControlMessageReceived_EventError);
            }
        }
        
        public event System.EventHandler<GeneratedTimeEventArgs> StatusChanged;
        
        private void RaiseTimestampChanged()
        {
            System.DateTime x;
            // The swap hands out the earliest time of the finished window and opens a new one at
            // the current time. Example: stored 10:00:05, lowered by a message to 09:59:50;
            // handlers receive 09:59:50 and the field becomes now.
            lock (this.timestampLock)
            {
                x = this.earliestReviewTime;
                this.earliestReviewTime = System.DateTime.UtcNow;
            }
            var onSchemaChange = StatusChanged;
            if (onSchemaChange != null) onSchemaChange(this, new GeneratedTimeEventArgs(x));
        }
        
        private void OnMessageReceived(object sender, IXLAVO.ORM.MessageReceivedEventArgs e)
        {
            if (e.Message is IXLAVO.Integriti.DbObjects.Messages.ReviewInsertedMessage reviewInsertedMessage)
            {
                lock (timestampLock)
                {
                    // Only ever moves the time earlier, so within one burst the oldest review time
                    // is the one kept.
                    if (reviewInsertedMessage.OldestReviewTime.UtcDateTime < earliestReviewTime)
                        earliestReviewTime = reviewInsertedMessage.OldestReviewTime.UtcDateTime;
                }

                // The lock is released before debouncing so the timestamp handler can take the
                // same lock when it fires.
                timestampThrottle.Debounce(() => OnReviewsInserted(), true);
            }
            else if (e.Message is IXLAVO.ORM.DataChangedMessage dataChanged)
            {
                lock (changedTypesLock)
                    changedTypes.Add(dataChanged.EntityType);
                // Adding to the set before debouncing means the eventual flush includes this type.
                typesFlushThrottle.Debounce(() => FlushChangedTypes(), true);
            }
            else if (e.Message is IXLAVO.Integriti.DbObjects.Messages.ClientControlMessage clientControlMessage)
            {
                // Handlers run on the thread pool so they do not hold up message delivery;
                // separate messages may therefore be handled concurrently and out of order.
                Task.Run(() => NotifyControlMessageReceived(clientControlMessage));
            }
        }
        
        public void PostMessage(IXLAVO.ORM.Message message)
        {
            // Broadcasts through the same messaging services this class listens to, so this
            // instance may receive its own message too.
            this.databaseManager.MessagingServices.BroadcastMessage(message);
        }
        
        public IXLAVO.ORM.IMessagingServices GetMessagingServices()
        {
            return this.databaseManager.MessagingServices;
        }
        
        public AuthSessionState Authenticate(AuthSession request)
        {
            try
            {
                using (IXLAVO.ORM.ISession session = this.databaseManager.GetSession())
                {
                    var result = new AuthSessionState();
                    // Guid.Parse throws FormatException for malformed text; the outer catch turns
                    // that into a failed result carrying the exception message.
                    if (!string.IsNullOrWhiteSpace(request.SessionID))
                    {
                        result.SessionID = System.Guid.Parse(request.SessionID);
                    } else {
                        Log.Write(LogLevel.Debug, Resources.ClientApi_LoginWeb_NewWIConnection);
                    }
                    var loginParameters = new IXLAVO.Integriti.SharedTypes.LoginParameters(request.UserName, request.Password, new Guid())
                    {
                        TwoFactorAuthCode = request.TwoFactorAuthCode,
                        TwoFactorBackupCode = request.TwoFactorAuthBackupCode,
                        OAuthProviderId = request.AuthProviderId,
                        OAuthPkcsVerifier = request.AuthVerifier,
                        OAuthRedirectUri = request.AuthRedirectUri
                    };
                    
                    // Authenticates the credentials; the steps below build the result and only the
                    // success path registers a session.
                    var loginResult = AclFilterBuilder.Login(session, loginParameters, this.databaseManager);
                    if (loginResult.Result != IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.Success)
                    {
                        // A missing two-factor code is not recorded as a denial; every other
                        // failure submits a ClientLoginDenied review. Both cases return the
                        // result's enum description as the message.
                        if (loginResult.Result == IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.TwoFactorAuthCodeRequired)
                        {
                            result.TwoFactorAuthRequired = true;
                        } else {
                            this.SubmitReview(ReviewBase.Transitions.ClientLoginDenied, IXLAVO.Util.TS.TranslateFS(Resources.Login_LogFailure, request.UserName, request.RemoteEndPoint), Review.Levels.Low);
                        }
                        
                        result.Message = loginResult.Result.GetEnumDescription();
                        return result;
                    }

                    // Expiry only blocks built-in accounts. The operator is returned with Expired
                    // set so the caller can lead to a password change, and no session ID is
                    // registered.
                    if (loginResult.MatchingOperator.PasswordExpired && loginResult.MatchingOperator.AuthenticationMode == AuthenticationMode.BuiltIn)
                    {
                        result.Message = IXLAVO.Util.TS.Translate(Resources.Login_PasswordExpired_BadCredentials);
                        result.Operator = loginResult.MatchingOperator;
                        result.Authenticated = false;
                        result.Expired = true;
                        return result;
                    }
                    
                    // The connection record is keyed by the session ID, which also fills
                    // MachineHash; it is handed to the seat check below.
                    ClientConnection clientConnection = new ClientConnection(result.SessionID)
                    {
                            HostName = request.RemoteEndPoint,
                            Site = this.databaseManager.ServerInstance.Site,
                            ApplicationType = ClientApplicationType.IntegritiWebInterface,
                            MachineHash = result.SessionID.ToByteArray(),
                            IPAddress = request.RemoteEndPoint,
                            Server = this.databaseManager.ServerInstance,
                            LoggedInOperator = loginResult.MatchingOperator,
                            StartTime = DateTimeOffset.Now,
                            LastActivity = DateTime.UtcNow
                    };

                    AclFilterBuilder operatorPermissions = new AclFilterBuilder((IXLAVO.ORM.ISessionProvider)this.databaseManager);
                    // Permissions are loaded for the matched operator before the web-interface
                    // feature check, which must pass for the login to go on.
                    operatorPermissions.LoadForOperator(session, loginResult.MatchingOperator);
                                        
                    if (!operatorPermissions.CheckFeaturePermissions(featurePermission => featurePermission.CanUseWebInterface))
                    {
                        result.Message = IXLAVO.Util.TS.Translate(Resources.Login_AccountRestricted);
                        return result;
                    }

                    lock (webSessionsLock)
                    {
                        // Rejects once the set has reached the limit. Example: with a limit of 10
                        // and 10 IDs held, the eleventh login is refused.
                        if (webSessionIds.Count >= this.databaseManager.WebClientConnectionLimit)
                        {
                            Log.Write(LogLevel.Warning, $"Connection for {request.UserName} rejected. Maximum connections {webSessionIds.Count} has reached the limit of {this.databaseManager.ServerInstance.MaximumWebClientConnections}");
                            result.Message = IXLAVO.Util.TS.Translate(Resources.Login_MaximumWebClientConnectionsExceeded);
                            return result;
                        }
                    }

                    // The reserved-seat behaviour asks for an attendant licensing exception; any
                    // exception reaching this method ends in the catch as a failed result.
                    LicenseManager2.Instance.ScheduleSeatCheck(clientConnection, false, IXLAVO.Integriti.SharedTypes.LoginParameters.ReservedSeatBehaviours.ThrowAttendantLicensingException);
                                        
                    string x = IXLAVO.Util.TS.TranslateFS(Resources.Login_SuccessfulLogin, request.UserName, ClientApplicationType.IntegritiWebInterface.GetEnumDescription(), ServerApplication.Current?.DbManager?.ServerInstance?.ToString() ?? "unknown", request.RemoteEndPoint);
                    // Login statistics are saved before the session ID is registered and the
                    // success review is written.
                    loginResult.MatchingOperator.LastSuccessfulLogin = x;
                    loginResult.MatchingOperator.LastSuccessfulLoginDate = DateTime.Now;
                    loginResult.MatchingOperator.LoginCount++;

                    session.Save(loginResult.MatchingOperator);

                    result.Operator = loginResult.MatchingOperator;
                    result.OperatorPermission = operatorPermissions;
                    result.Authenticated = true;
                    result.Message = "Success";

                    lock (webSessionsLock)
                        webSessionIds.Add(result.SessionID);
                        
                    this.SubmitReview(ReviewBase.Transitions.ClientLoginAllowed, IXLAVO.Util.TS.TranslateFS(Resources.Login_LogSuccess, request.UserName, request.RemoteEndPoint), Review.Levels.Low);

                    return result;
                }
            }
            catch (Exception ex)
            {
                // Any failure yields Authenticated false with the exception text and no operator
                // attached.
                Log.WriteException(LogLevel.Warning, ex, "Login");
                return new AuthSessionState() {Message = ex.Message, Authenticated = false};
            }
        }
        
        public void Logout(WebSession context)
        {
            using (IXLAVO.ORM.ISession session = this.databaseManager.GetSession())
            {
                // Deleting the connection row is what makes a later EndSession call for this ID
                // throw; removing an ID not in the set is harmless.
                session.Delete<ClientConnection>(context.SessionID);
                lock (webSessionsLock)
                    webSessionIds.Remove(context.SessionID);
            }
        }
        
        public void EndSession(WebSession context)
        {
            
            // A null context is ignored instead of failing.
            if ((context == null))
            {
                return;
            }

            using (IXLAVO.ORM.ISession session = this.databaseManager.GetSession())
            {
                ClientConnection clientConnection = session.GetObject<ClientConnection>(context.SessionID);
                // A missing connection row, for example after Logout deleted it, is reported as a
                // licensing exception to the caller.
                if (clientConnection == null)
                {
                    throw new IXLAVO.Integriti.SharedTypes.Exceptions.LicensingException(IXLAVO.Util.TS.Translate(Resources.App_LicensingException_ThisApplicationIsNoLongerLicensedToUseTheServer));
                }

                // Keeps the connection's last activity current each time this is called.
                clientConnection.LastActivity = DateTimeOffset.UtcNow;
                session.Save(clientConnection);
            }
        }
        
        public void ChangePassword(IXLAVO.Integriti.DbObjects.Operator operatorToChange, string currentPassword, string newPassword)
        {
            // Validate the old password
            byte[] newLoginPasswordHash = IXLAVO.Integriti.SharedTypes.LoginParameters.ComputePasswordHash(operatorToChange.PasswordSalt, currentPassword);

            // The supplied current password is hashed with the stored salt and compared with the
            // stored hash; a mismatch throws before any session is opened.
            if (!IXLAVO.Integriti.SharedTypes.LoginParameters.IsHashMatch(operatorToChange.PasswordHash, newLoginPasswordHash))
            {
                throw new System.Security.SecurityException(IXLAVO.Util.TS.Translate(Resources.ChangeOperatorPassword_InvalidSecurityCode));
            }

            // Compares the plain texts, so only an exact repeat of the current password is refused
            // here.
            if (currentPassword == newPassword)
            {
                throw new System.Security.SecurityException(IXLAVO.Util.TS.Translate(Resources.ChangeOperatorPassword_NewPasswordCannotBeSameasCurrent));
            }

            using (IXLAVO.ORM.ISession session = this.databaseManager.GetSession())
            {
                Operator operatorDetails = session.GetObject<Operator>(operatorToChange.ID);
                // The policy is picked from the first SystemSettings row and the operator type;
                // when none applies, the history step is skipped.
                SecurityPolicy policy = IXLAVO.Integriti.SharedTypes.LoginParameters.DetermineRelevantSecurityPolicy(session.CreateQuery<SystemSettings>().FirstResult(), operatorDetails.OperatorType);

                // Update the password history
                if (policy != null)
                {
                    // The old salt and hash are pushed into the history before being replaced,
                    // with its length bounded by the policy's history size.
                    operatorDetails.PasswordHistory = IXLAVO.Integriti.SharedTypes.LoginParameters.UpdatePasswordHistory(operatorDetails.PasswordHistory, operatorDetails.PasswordSalt,
                        operatorDetails.PasswordHash, policy.PasswordHistorySize);
                }

                // Runs before any field holding the new password is written; if it throws, Save is
                // never reached and nothing is stored.
                IXLAVO.Integriti.SharedTypes.LoginParameters.ValidatePasswordSecurity(operatorToChange, newPassword, policy);

                // Each change gets a fresh salt, so the new hash never reuses the old salt; the
                // expired flag is cleared in the same save.
                operatorDetails.PasswordSalt = IXLAVO.Integriti.SharedTypes.LoginParameters.Make32ByteSalt();
                operatorDetails.PasswordHash = IXLAVO.Integriti.SharedTypes.LoginParameters.ComputePasswordHash(operatorDetails.PasswordSalt, newPassword);
                operatorDetails.PasswordExpired = false;
                operatorDetails.DateTimePasswordLastSet = DateTimeOffset.Now;

                session.Save(operatorDetails);
            }
        }
        
        public System.Collections.Generic.ICollection<IXLAVO.Integriti.SharedTypes.ServerInformation.OAuthProviderInformation> GetOAuthProviders()
        {
            using (IXLAVO.ORM.ISession session = this.databaseManager.GetSession())
            {
                SystemSettings systemSettings = DatabaseManager.GetSystemSettings(session);

                // Only enabled providers of the authorization-code-with-PKCE type are listed.
                var list = session.CreateQuery<ExternalAuthenticationProvider>()
                    .Where(Filter.And(
                        Filter.Equal(nameof(ExternalAuthenticationProvider.Enabled), true),
                        Filter.Equal(nameof(ExternalAuthenticationProvider.Type), ExternalAuthenticationProviderType.OAuth_Authorization_Code_flow_with_Proof_Key_for_Code_Exchange))).List();

                var result = list.Select(provider => new IXLAVO.Integriti.SharedTypes.ServerInformation.OAuthProviderInformation(provider) {IconUri = OAuthIconResolver.GetIconUri(provider)}).ToList();

                // Returns null only when OAuth is disabled and no providers matched. Example:
                // disabled but one provider enabled gives a one-item list; enabled with none gives
                // an empty list.
                return systemSettings.EnableOAuthAuthentication || result.Any() ? result : null;
            }
        }
        
        public IXLAVO.Integriti.WebInterface.Controllers.WIUserController.GetOAuthTokenResponse RequestOAuthToken(string providerId, string clientId, bool isWebClient, System.Net.Http.HttpRequestMessage request)
        {
            // Keeps scheme, host, port and only the first path segment. Example: for a request to
            // /app/api/token, Segments is ["/", "app/", "api/", "token"], so the redirect path
            // becomes app/. A request to bare / has no second segment and throws
            // IndexOutOfRangeException.
            UriBuilder redirectBuilder = new UriBuilder(request.RequestUri) {Path = request.RequestUri.Segments[1]};  // First element is "/"
            var requestBuilder = new OAuthRequestBuilder(providerId, clientId, null);
            // The generated verifier, state and redirect URI are returned with the authorization
            // URI so the later token exchange can present them.
            var pkceState = new Authentication.OpenIdConnectClient.AuthorizationRequest(Authentication.OpenIdConnectClient.UseCase.Login, isWebClient, redirectBuilder.ToString());
            return new IXLAVO.Integriti.WebInterface.Controllers.WIUserController.GetOAuthTokenResponse(requestBuilder.BuildAuthorizationUri(pkceState), pkceState.Verifier, pkceState.State, pkceState.RedirectUri);
        }
        
        public void SubmitReview(IXLAVO.Integriti.DbObjects.Review review)
        {
            this.databaseManager.CurrentProvider.TrackReview(review);
        }
        
        public void SubmitReview(IXLAVO.Integriti.DbObjects.ReviewBase.Transitions transition, string message, IXLAVO.Integriti.DbObjects.ReviewBase.Levels level)
        {
            // Stamped with the local time and attributed to this server's actor.
            var review = new Review(timeGenerated: DateTimeOffset.Now, actor: databaseManager.ServerInstance.Actor, transition: transition, level: level, reviewMessage: message);
            databaseManager.CurrentProvider.TrackReview(review);
        }
        
        public IReportGenerator CreateReportGenerator(IXLAVO.Integriti.WebInterface.Controllers.WIReportController.GenerateReportRequest request)
        {
            // A new job is made for every request; nothing is cached here.
            return new ReportExportJob(request);
        }
        
        public bool HasFeature(IXLAVO.Integriti.Common.Licensing.FeatureType feature)
        {
            return LicenseManager2.Instance.HasFeature(feature);
        }
        
        public void EnableFeature(IXLAVO.Integriti.Common.Licensing.FeatureType feature)
        {
            // Enabling is done by requiring the feature from the license manager.
            LicenseManager2.Instance.RequireFeature(feature);
        }
        
        public object LoadEntity(IXLAVO.ORM.ISession session, int id, System.Type type)
        {
            // The id is narrowed to ushort; in an unchecked context values outside 0 to 65535
            // wrap, so 65536 loads id 0.
            return ObjectLoader.LoadById(session, ((ushort)(id)), type);
        }
        
        public IXLAVO.Integriti.DbObjects.Card FindCard(IXLAVO.ORM.ISession session, IXLAVO.Integriti.DbObjects.Card card, int cardNumber)
        {
            return PermissionQuery.RetrieveMatchingCard(session, card, cardNumber);
        }
        
        public IXLAVO.Integriti.DbObjects.SiteKeyword FindSiteKeyword(IXLAVO.ORM.ISession session, OperatorPermissionSet permissions, System.Type type, long id, object value)
        {
            return PermissionQuery.GetHighestSiteWithCreatePermissions(session, ((AclFilterBuilder)(permissions)), type, id, value);
        }
        
        public string GetSiteKeywordPath(IXLAVO.Integriti.DbObjects.SiteKeyword keyword, bool includeDetails)
        {
            // The session is disposed in the finally block even when the query throws.
            IXLAVO.ORM.ISession session = this.databaseManager.GetSession();
            try
            {
                return PermissionQuery.GetGeneratedPinForSite(session, keyword, includeDetails);
            }
            finally
            {
                session?.Dispose();
            }
        }
        
        public ProductType GetServerStatus()
        {
            return LicenseManager2.Instance.ProductType;
        }
        
        public long GetUtcTicks()
        {
            // Same open-and-dispose pattern as above, around a call made through the session's
            // dialect.
            IXLAVO.ORM.ISession session = this.databaseManager.GetSession();
            try
            {
                return Singletons.ProviderExtensions.ToDialect(session).GetLicenseCount(session, "");
            }
            finally
            {
                session?.Dispose();
            }
        }
        
        private void OnReviewsInserted()
        {
            // Target of the three-second debounce set up in OnMessageReceived.
            RaiseTimestampChanged();
        }
    }
}
