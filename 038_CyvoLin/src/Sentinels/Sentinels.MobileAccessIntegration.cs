/*
 * Connects an integration to a mobile access server and keeps the two in step. It logs in and
 * links a customer system through an AcsClient, sends invitations and credential holder changes,
 * and manages device and global encryption keys stored through an IApiSession. A
 * SkyTunnelConnection per device carries server requests back in, and OnSkytunnelMessage
 * dispatches them by DTO type, answering invitation acceptances and configuration requests and
 * raising host events. Client must first be set by Authenticate, Connect or CreateLink, because
 * every later server call uses it. The invite code map of a PersistedConnection ties invitations
 * sent by CreateMobileCredential to the credentials that are resolved later, when their codes are
 * sent or accepted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrivaRia.GeneralTools;
using CyvoLin;
using IXLAVO.CommonCloudUtilities;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using DeviceState = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState;
using IXLAVO.Logging;
using IXLAVO.MobileAccess.ServerAndClientCommon;
using IXLAVO.MobileAccess.WebApiClientToolkits;
using IXLAVO.Skytunnel.Common;
using IXLAVO.Skytunnel.Common.Messages;
using IXLAVO.Util;
using DataObject = IXLAVO.Integriti.Integration.Interface.EventData;
using LoggingOracle = IXLAVO.Integration.Util.LoggingOracle;
using LogVerbosity = CyvoLin.PluginDescription.LogVerbosity;
using SkytunnelConnection = CyvoLin.PluginDescription.SkytunnelConnection;

namespace Sentinels
{
    /// <summary>
    /// Holds one AcsClient and at most one SkyTunnelConnection at a time. Every server call reads
    /// Client, and all SkyTunnel replacement and stopping happens under skytunnelLock.
    /// </summary>
    internal class MobileAccessIntegration
    {
        /// <summary>
        /// Authenticate replaces this on every call. CreateLink creates it only when it is still
        /// null. Every server call goes through whatever client is stored here.
        /// </summary>
        private AcsClient client;
        private SkytunnelConnection skyTunnelConnection;
        /// <summary>
        /// StartSkytunnel and StopSkytunnel both lock this object, so their teardown, rebuild and
        /// stop steps do not interleave.
        /// </summary>
        private readonly object skytunnelLock = new object();

        /// <summary>
        /// The initializer always runs before the constructor body, so this default logger is built
        /// and then replaced at once. A null logger passed to the constructor leaves the field
        /// null.
        /// </summary>
        private LoggingOracle integrationLogger =
            new LoggingOracle("DorteVio", MobileCredentialPlugin.HostInterface, (IXLAVO.Integration.Util.LogVerbosity)LogVerbosity.Debug);


        public MobileAccessIntegration(LoggingOracle logger)
        {
            integrationLogger = logger;
        }

        /// <summary>
        /// The public setter lets callers inject or clear the client. IsAuthenticated treats a null
        /// client as not authenticated.
        /// </summary>
        public AcsClient Client
        {
            get => client;
            set => client = value;
        }

        /// <summary>
        /// StartSkytunnel and StopSkytunnel read and replace this inside skytunnelLock.
        /// </summary>
        public SkytunnelConnection SkyTunnelConnection
        {
            get => skyTunnelConnection;
            set => skyTunnelConnection = value;
        }


        /// <summary>
        /// The customer system id stored in the details must be in GUID form. Anything else,
        /// including an empty value, throws before the server is contacted. BuildUsername derives
        /// the username from integrationId, so one integration always logs in under the same name.
        /// </summary>
        public void Connect(CredentialConnectionDetails connectionDetails,
            Guid integrationId)
        {
            if (!Guid.TryParse(
                    CustomerSystemIdAccessor.Invoke(
                        connectionDetails),
                    out Guid customerSystemId))
            {
                throw new Exception(Token43.Call(
                    "Not Linked to DorteVio Mobile Access"));
            }

            Authenticate(
                Sentinel86.Invoke(
                    connectionDetails), customerSystemId, BuildUsername(integrationId),
                ConnectionPasswordAccessor.Invoke(
                    connectionDetails));
        }

        /// <summary>
        /// A fresh AcsClient is always built from serverUrl first, so a failed login still leaves
        /// Client replaced. A login that throws goes to HandleConnectionError, which throws on
        /// every path. The status check below therefore only runs when the login returned a status.
        /// </summary>
        public void Authenticate(string serverUrl, Guid customerSystemId,
            string username, string password)
        {
            Client = Token49.Call(serverUrl);
            AuthenticationStatus status = AuthenticationStatus.Initial;

            try
            {
                status = AcsLogin.Invoke(
                        Client,
                        customerSystemId, username, password)
                    .Result;
            }
            catch (Exception ex)
            {
                HandleConnectionError(ex, "Connecting");
            }

            // Any status other than Authenticated fails here, including Initial. The exception
            // message is just the status name, for example IncorrectCredentials.
            if (status != AuthenticationStatus.Authenticated)
            {
                var statusException = new Exception(status.ToString());
                Sentinel11.Invoke(integrationLogger,
                    statusException, status.ToString(), LogLevel.warn);

                throw statusException;
            }
        }

        /// <summary>
        /// An existing Client is reused, so after Connect the link request goes over the logged-in
        /// session. Without a client, one is built from the server URL held in the details.
        /// </summary>
        public MobileAccessLink CreateLink(Guid integrationId,
            CredentialConnectionDetails connectionDetails)
        {
            if (Client == null)
            {
                Client = Token49.Call(
                    Sentinel86.Invoke(connectionDetails));
            }

            DtoLinkAcsToCustomerSystemRequest linkRequest = LinkRequestFactory.Call();
            Sentinel75.Invoke(linkRequest, ACSDeviceType.IntegritiIntegration);
            Sentinel111.Invoke(linkRequest, Sentinel14.Invoke(connectionDetails));
            Sentinel48.Invoke(linkRequest, BuildUsername(integrationId));
            DtoLinkAcsToCustomerSystemRequest request = linkRequest;

            // A non-empty byte array already held in the details is kept, so relinking keeps the
            // same key. Only an empty array makes GenerateEncryptionKey produce a new one.
            byte[] encryptionKey =
                Sentinel87.Invoke(connectionDetails).Length != 0
                    ? Sentinel87.Invoke(connectionDetails)
                    : GenerateEncryptionKey();

            DtoLinkAcsToCustomerSystemResponse response = null;

            // HandleConnectionError throws on every path, so the link below is only filled from a
            // response that actually arrived.
            try
            {
                response = Token45.Invoke(
                    Client, request).Result;
                Guid linkedSystemId = LinkResponseIdAccessor.Invoke(response);
            }
            catch (Exception ex)
            {
                HandleConnectionError(ex, "Linking");
            }

            // Everything except the key comes from the response: the linked id, a Sentinel141
            // value and two values read from its Sentinel99 part.
            MobileAccessLink link = Sentinel32.Call();
            Token46.Invoke(link, LinkResponseIdAccessor.Invoke(response));
            Sentinel35.Invoke(link, Sentinel141.Invoke(response));
            Sentinel119.Invoke(link, EndpointAddressAccessor.Invoke(Sentinel99.Invoke(response)));
            LinkEncryptionKeyAccessor.Invoke(link, encryptionKey);
            Sentinel59.Invoke(link, Sentinel5.Invoke(Sentinel99.Invoke(response)));
            return link;
        }

        /// <summary>
        /// Calls made through .Result wrap failures in an AggregateException, so the useful error
        /// usually sits one or two levels down. Two levels down wins outright. For an
        /// AggregateException around an HttpRequestException around a SocketException, the
        /// SocketException is logged by its message and rethrown. A LoginException is only turned
        /// into a fixed message when there is exactly one inner level.
        /// </summary>
        private void HandleConnectionError(Exception exception, string action)
        {
            Exception rethrown = exception;
            string detail;

            if (exception?.InnerException?.InnerException != null)
            {
                rethrown = exception.InnerException.InnerException;
                detail = rethrown.Message;
            }
            else if (exception?.InnerException != null)
            {
                if (exception.InnerException is LoginException loginException)
                {
                    // Wrong credentials mean the stored link can no longer log in. The caller is
                    // therefore told a relink is needed rather than given the raw login error.
                    if (Sentinel24.Invoke(loginException) == AuthenticationStatus.IncorrectCredentials)
                    {
                        Sentinel11.Invoke(integrationLogger, loginException,
                            "Error Logging into DorteVio Mobile Access Server. Please relink Mobile Access System.", LogLevel.warn);

                        throw new Exception("Requires Link to DorteVio Mobile Access");
                    }

                    Sentinel11.Invoke(integrationLogger, loginException,
                        "Error Logging into DorteVio Mobile Access Server.", LogLevel.warn);

                    throw new Exception("Error Logging into DorteVio Mobile Access Server.");
                }

                // Any other single-level wrap rethrows its inner exception. With no inner
                // exception at all, the original exception is rethrown unchanged.
                rethrown = exception.InnerException;
                detail = rethrown.Message;
            }
            else
            {
                detail = exception.Message;
            }

            Sentinel11.Invoke(integrationLogger, exception,
                "Error " + action + " to DorteVio Mobile Access: " + detail, LogLevel.warn);

            // Every path ends in a throw, and callers rely on that to skip their success-only
            // code.
            throw rethrown;
        }

        public void Logout()
        {
            AcsLogout.Invoke(Client);
        }

        /// <summary>
        /// Asks the server for the current status on Client and turns it into readable text for the
        /// log. Only Initial and Authenticated count as success. The default label sits among the
        /// cases, but C# matches it only when no listed value fits. An unlisted status is formatted
        /// by name through Sentinel84 and still counts as a failure.
        /// </summary>
        public void ReportAuthenticationStatus(DeviceInfo deviceInfo)
        {
            AuthenticationStatus status = Token26
                .Invoke(Client).Result;

            bool isFailure = true;
            string statusText;

            switch (status)
            {
                case AuthenticationStatus.InvalidAuthenToken:
                    statusText = Token43.Call("Invalid Authentication Token");
                    break;
                case AuthenticationStatus.IncorrectCredentials:
                    statusText = Token43.Call("Invalid Credentials");
                    break;
                case AuthenticationStatus.SessionExpired:
                    statusText = Token43.Call("Session Expired");
                    break;
                case AuthenticationStatus.UserInactive:
                    statusText = Token43.Call("User Inactive");
                    break;
                case AuthenticationStatus.UserAccountLocked:
                    statusText = Token43.Call("User Account Locked");
                    break;
                case AuthenticationStatus.PasswordIncorrect:
                    statusText = Token43.Call("Password Incorrect");
                    break;
                case AuthenticationStatus.MfaNotSetup:
                    statusText = Token43.Call("Multi Factor Authentication not setup");
                    break;
                case AuthenticationStatus.TotpRequired:
                    statusText = Token43.Call("Time based one time password required");
                    break;
                case AuthenticationStatus.PushAuthenRequired:
                    statusText = Token43.Call("Push Authentication Required");
                    break;
                case AuthenticationStatus.MfaCheckFailed:
                    statusText = Token43.Call("Multi Factor Check Failed");
                    break;
                case AuthenticationStatus.UnknownError:
                    statusText = Token43.Call("Unknown Error");
                    break;
                case AuthenticationStatus.IpAddressNotWhiteListed:
                    statusText = Token43.Call("IP Address not white listed");
                    break;
                case AuthenticationStatus.EmailDoesNotExist:
                    statusText = Token43.Call("Email does not exist");
                    break;
                case AuthenticationStatus.WrongApiCalled:
                    statusText = Token43.Call("Wrong Api Called");
                    break;
                case AuthenticationStatus.PasswordFailedPolicyCheck:
                    statusText = Token43.Call("Password Failed Policy Check");
                    break;
                default:
                    statusText = Sentinel84.Call(string.Format("{0}", status), Array.Empty<object>());
                    break;
                case AuthenticationStatus.Initial:
                    statusText = Token43.Call("Initial");
                    isFailure = false;
                    break;
                case AuthenticationStatus.Authenticated:
                    statusText = Token43.Call("Authenticated");
                    isFailure = false;
                    break;
            }

            // The same text is logged at debug level and, on failure, becomes the exception
            // message, so callers see which device and status were involved.
            string report = Token43.Call(
                "DorteVio Mobile Access Connection Authentication Status of " + statusText + " for " +
                DeviceDisplayName.Invoke(deviceInfo));

            Sentinel27.Invoke(integrationLogger, report, LogLevel.debug);

            if (isFailure)
            {
                throw new Exception(report);
            }
        }

        /// <summary>
        /// Client is copied into a local once, so the null check and the status call use the same
        /// client even if the property is replaced meanwhile. A null task gives a null status, and
        /// GetValueOrDefault then yields the enum's default value instead of throwing.
        /// </summary>
        public bool IsAuthenticated()
        {
            AcsClient acsClient = Client;

            if (acsClient == null)
            {
                return false;
            }

            Task<AuthenticationStatus> statusTask = Token26.Invoke(acsClient);
            AuthenticationStatus? status = statusTask?.Result;

            AuthenticationStatus? result = status;
            return result.GetValueOrDefault() == AuthenticationStatus.Authenticated;
        }

        /// <summary>
        /// These three public calls differ only in the action type they pass on.
        /// SendCredentialHolderAction decides what is sent.
        /// </summary>
        public void ValidateCredentialHolders(string holderId, LoggingOracle logger)
        {
            SendCredentialHolderAction(holderId, CredentialHoldersActionType.Validate, logger);
        }

        public void DeleteCredentialHolders(string holderId, LoggingOracle logger)
        {
            SendCredentialHolderAction(holderId, CredentialHoldersActionType.DeleteHolders, logger);
        }

        public void RevokeCredentials(string holderId, LoggingOracle logger)
        {
            SendCredentialHolderAction(holderId, CredentialHoldersActionType.RevokeCredentials, logger);
        }

        /// <summary>
        /// Reads the user's value for emailField through Sentinel114. A value that is not a string
        /// becomes null through as and then fails the blank check. A blank value and a value
        /// rejected by Sentinel140 both throw with the field's name in the message; the second also
        /// includes the value.
        /// </summary>
        private string GetUserEmail(User user, CustomFieldDefinition emailField)
        {
            string
                email = Sentinel114.Invoke(
                    Sentinel3.Invoke(user),
                    Sentinel22.Invoke(emailField)) as
                    string;

            if (string.IsNullOrWhiteSpace(email))
            {
                throw new Exception(
                    Token43.Call("User has no '" +
                                 Sentinel58.Invoke(emailField) +
                                 "' email address saved in Integriti"));
            }

            if (!Sentinel140.Call(email))
            {
                throw new Exception(
                    Token43.Call("Invalid '" +
                                 Sentinel58.Invoke(emailField) +
                                 "' email address saved in Integriti of Value '" + email + "'"));
            }

            return email;
        }

        /// <summary>
        /// Collects, from every card of the user, only the entries that pass all of these filters:
        /// card state Active, data of type MobileCredentialData, holder id equal to holderId by
        /// ordinal string comparison, plugin id equal to MobileCredentialPlugin.PluginIdentifier,
        /// and Token48 false. Cards moved to ActiveIssued by OnInvitationCodeAccepted fail the
        /// state test, so their credentials are left out. No match gives an empty list, not null.
        /// </summary>
        public List<MobileCredentialData> GetMobileCredentialsForUser(string holderId,
            User user)
        {
            var credentials = new List<MobileCredentialData>();

            foreach (Card card in Token12.Invoke(user))
            {
                if (CardStateAccessor.Invoke(card) == CredentialState.Active)
                {
                    foreach (ExternalCredentialData credentialData in Sentinel133.Invoke(card))
                    {
                        if (credentialData is MobileCredentialData mobileCredential)
                        {
                            if (Token24.Invoke(mobileCredential) == holderId)
                            {
                                if (CredentialPluginIdAccessor.Invoke(credentialData) == MobileCredentialPlugin.PluginIdentifier)
                                {
                                    if (!Token48.Invoke(mobileCredential))
                                    {
                                        credentials.Add(mobileCredential);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return credentials;
        }

        /// <summary>
        /// Returns quietly, without an error, when the client is not authenticated or holderId is
        /// not a GUID. Validate and RevokeCredentials each add one changed-credential entry, with
        /// status Valid or Revoked. DeleteHolders adds the GUID to the deleted list instead.
        /// </summary>
        private void SendCredentialHolderAction(string holderId,
            CredentialHoldersActionType actionType, LoggingOracle logger)
        {
            if (!IsAuthenticated())
            {
                return;
            }

            if (!Guid.TryParse(holderId, out Guid holderGuid))
            {
                return;
            }

            var changedCredentials = new List<DtoChangedCredential>();
            var deletedHolders = new List<Guid>();

            switch (actionType)
            {
                case CredentialHoldersActionType.Validate:
                    DtoChangedCredential validated = ChangedCredentialFactory.Call();
                    ChangedCredentialHolderIdAccessor.Invoke(validated, holderGuid);
                    Sentinel44.Invoke(validated, CredentialStatus.Valid);
                    changedCredentials.Add(validated);
                    break;

                case CredentialHoldersActionType.RevokeCredentials:
                    DtoChangedCredential revoked = ChangedCredentialFactory.Call();
                    ChangedCredentialHolderIdAccessor.Invoke(revoked, holderGuid);
                    Sentinel44.Invoke(revoked, CredentialStatus.Revoked);
                    changedCredentials.Add(revoked);
                    break;

                case CredentialHoldersActionType.DeleteHolders:
                    deletedHolders.Add(holderGuid);
                    break;
            }


            // Only non-empty lists are set on the message, so each action fills exactly one of the
            // two parts and leaves the other unset.
            DtoAcsSendsChangedCredentials changes = Sentinel42.Call();

            if (changedCredentials.Any())
            {
                Sentinel135.Invoke(changes, changedCredentials);
            }

            if (deletedHolders.Any())
            {
                Sentinel77.Invoke(changes, deletedHolders);
            }

            // Failures are logged on the logger the caller passed, not on integrationLogger, and
            // are then rethrown.
            try
            {
                DtoMessage acsResponse = AcsSendChangedCredentials
                    .Invoke(Client, changes).Result;
            }
            catch (Exception ex)
            {
                Sentinel11.Invoke(logger, ex,
                    "Error Sending Changes to DorteVio Mobile Access: " + ex.Message, LogLevel.warn);

                throw ex;
            }
        }

        /// <summary>
        /// Makes the device's key the integration-wide key. It checks that the two keys differ,
        /// writes the device key into the EncryptionKey setting, passes it to EncryptionKeyStore,
        /// and saves the setting and then the device data. Every guard failure throws inside the
        /// try, so it is logged with the device id before it reaches the caller.
        /// </summary>
        public void UpdateGlobalEncryptionKey(IApi api, DorteVioCredentialData credentialData,
            DeviceInfo deviceInfo, EasyCrypto crypto, LoggingOracle logger)
        {
            using (IApiSession session = Sentinel102.Invoke(api))
            {
                try
                {
                    GlobalIntegrationSettings setting = session.Query<GlobalIntegrationSettings>()
                        .Where(settingEntry =>
                            settingEntry.PluginID == MobileCredentialPlugin.PluginIdentifier &&
                            settingEntry.PropertyName == "EncryptionKey").FirstOrDefault();

                    // Byte arrays compare by reference, so both keys are turned into Base64
                    // strings to compare their contents.
                    if (Convert.ToBase64String(Sentinel87.Invoke(Sentinel117.Invoke(credentialData)))
                        .Equals(Convert.ToBase64String(GlobalEncryptionKeyAccessor.Call())))
                    {
                        throw new Exception(
                            Token43.Call("This Command is disabled since there is no Encryption Key mismatch between the device and the integration."));
                    }

                    // When Sentinel18 is true, the update also needs Sentinel122 to be true. With
                    // both true the run continues, and WriteDeviceCredentialData later returns
                    // early, so only the global setting changes.
                    if (Sentinel18.Invoke(Sentinel117.Invoke(credentialData)))
                    {
                        if (!Sentinel122.Invoke(Sentinel117.Invoke(credentialData)))
                        {
                            throw new Exception(
                                Token43.Call(
                                    "This device cannot update the Global Encyrption Key as it is already set to use it. To update the key, you will need to enable 'Allow Legacy Device to Update Global Key' in the device's configuration."));
                        }
                    }

                    Sentinel27.Invoke(logger,
                        Sentinel84.Call(
                            string.Format("Updating Global Encryption Key of Integration to Device ({0}) Encryption Key.",
                                DeviceIdProvider.Invoke(deviceInfo)), Array.Empty<object>()),
                        LogLevel.debug);

                    // The setting's own flag chooses the stored form. When
                    // SettingStoreEncryptedAccessor is true the key is encrypted through crypto;
                    // otherwise it is stored as plain Base64 text.
                    Sentinel13.Invoke(setting, SettingStoreEncryptedAccessor.Invoke(setting)
                        ? Sentinel89.Invoke(
                            crypto,
                            Convert.ToBase64String(Sentinel87.Invoke(Sentinel117.Invoke(credentialData))),
                            Sentinel139.Call(), null)
                        : Convert.ToBase64String(Sentinel87.Invoke(Sentinel117.Invoke(credentialData))));

                    EncryptionKeyStore.Call(Sentinel87.Invoke(Sentinel117.Invoke(credentialData)));
                    Token31.Invoke(session, setting);
                    WriteDeviceCredentialData(session, credentialData, deviceInfo);
                }
                catch (Exception ex)
                {
                    Sentinel11.Invoke(logger, ex,
                        string.Format("Error Updating Global Key to Device ({0})'s Encryption Key in {1} Mobile Access: {2}",
                            DeviceIdProvider.Invoke(deviceInfo), "DorteVio", ex.Message), LogLevel.warn);

                    throw ex;
                }
            }
        }

        /// <summary>
        /// Uses the same mismatch guard as UpdateGlobalEncryptionKey, but refuses when Sentinel18
        /// is already true and changes no global setting. Its only write is
        /// WriteDeviceCredentialData on the device record.
        /// </summary>
        public void SetDeviceToGlobalKey(IApi api, DorteVioCredentialData credentialData,
            DeviceInfo deviceInfo, LoggingOracle logger)
        {
            using (IApiSession session = Sentinel102.Invoke(api))
            {
                try
                {
                    if (Convert.ToBase64String(Sentinel87.Invoke(Sentinel117.Invoke(credentialData)))
                        .Equals(Convert.ToBase64String(GlobalEncryptionKeyAccessor.Call())))
                    {
                        throw new Exception(
                            Token43.Call(
                                "This Command is disabled since there is no Encryption Key mismatch between the device and the integration."));
                    }

                    if (Sentinel18.Invoke(Sentinel117.Invoke(credentialData)))
                    {
                        throw new Exception(
                            Token43.Call("The device is already set to use the Global Encryption Key."));
                    }

                    Sentinel27.Invoke(logger,
                        Sentinel84.Call(string.Format("Updating Device ({0}) to use Global Encryption Key.",
                            DeviceIdProvider.Invoke(deviceInfo)), Array.Empty<object>()), LogLevel.debug);

                    WriteDeviceCredentialData(session, credentialData, deviceInfo);
                }
                catch (Exception ex)
                {
                    Sentinel11.Invoke(logger, ex,
                        string.Format("Error Setting Device ({0}) to use Global Key in {1} Mobile Access: {2}",
                            DeviceIdProvider.Invoke(deviceInfo), "DorteVio", ex.Message), LogLevel.warn);

                    throw ex;
                }
            }
        }

        /// <summary>
        /// Does nothing when Sentinel18 is true for the details. Otherwise it first sets Sentinel62
        /// to true on them, so the serialized copy stored on the IntegratedDevice carries that
        /// flag. The device is then saved in the caller's session.
        /// </summary>
        public void WriteDeviceCredentialData(IApiSession session, DorteVioCredentialData credentialData, DeviceInfo deviceInfo)
        {
            if (Sentinel18.Invoke(Sentinel117.Invoke(credentialData)))
            {
                return;
            }

            Sentinel62.Invoke(Sentinel117.Invoke(credentialData), true);

            var device = session.GetObject<IntegratedDevice>(DeviceIdProvider.Invoke(deviceInfo));

            Sentinel88.Invoke(device,
                SerializeHelper.SerializeItem(credentialData));

            Token31.Invoke(session, device);
        }

        /// <summary>
        /// Resends invitations that the connection still tracks but that no device has received
        /// yet. Nothing happens when there is no active connection for integrationId or when its
        /// invite code map is empty.
        /// </summary>
        public void SendUnsentInvitations(IApi api, CustomFieldDefinition emailField,
            Guid integrationId, LoggingOracle logger)
        {
            if (!PersistedConnectionManager.ActiveConnections.TryGetValue(integrationId, out PersistedConnectionManager.PersistedConnection connection) ||
                !InviteCodesAccessor.Invoke(connection).Any())
            {
                return;
            }

            using (IApiSession session = Sentinel102.Invoke(api))
            {
                // Only credentials not yet issued, whose ID appears among the invite map's values,
                // are read. The map's keys are not used here.
                IQueryable<MobileCredentialData> unsentCredentials = session.Query<MobileCredentialData>()
                    .Where(z => !z.IssuedToDevice && connection.InviteCodeMobileCredentialData.Select(x => x.Value).Contains(z.ID));

                foreach (var credential in unsentCredentials)
                {
                    // The age window is more than 300 seconds and less than 72 hours. For a
                    // credential whose Sentinel54 time is 10 minutes old, 600 seconds passes the
                    // first test and 0.17 hours passes the second, so it is resent. One that is 2
                    // minutes old or 4 days old is skipped.
                    if ((DateTime.Now - Sentinel54.Invoke(Sentinel76.Invoke(credential)))
                        .TotalSeconds > 300)
                    {
                        if ((DateTime.Now - Sentinel54.Invoke(Sentinel76.Invoke(credential)))
                            .TotalHours < 72)
                        {
                            Card card = credential != null ? Sentinel76.Call(credential) : null;
                            User user = card != null ? CardUserAccessor.Call(card) : null;

                            if (user != null)
                            {
                                // A holder id that cannot be parsed becomes Guid.Empty, which
                                // SendInvitations then leaves out of the request.
                                if (!Guid.TryParse(Token24.Invoke(credential), out Guid holderId))
                                {
                                    holderId = Guid.Empty;
                                }

                                // CreateMobileCredential sends a new invitation and registers its
                                // code in the invite map. Token39 of the connection is passed as
                                // the force flag, and Sentinel16 of the old credential is passed
                                // as the message.
                                MobileCredentialData resentCredential = CreateMobileCredential(holderId, Sentinel64.Invoke(credential),
                                    user, emailField, integrationId, logger,
                                    Token39.Invoke(connection), Sentinel16.Invoke(credential));

                                Sentinel27.Invoke(logger, "Sending unsent Invitation to " + Sentinel58.Invoke(user), LogLevel.debug);

                                // The replacement takes the old credential's id, so it is saved
                                // under the same id as the credential it replaces.
                                Sentinel40.Invoke(resentCredential, CredentialIdAccessor.Invoke(credential));

                                Token31.Invoke(session, resentCredential);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps one invitation for one holder in a batch request. A holderId of Guid.Empty and a
        /// blank message are left unset rather than sent empty. force is copied onto the request as
        /// it is.
        /// </summary>
        public async Task<DtoSendInvitationsResponse> SendInvitations(Guid holderId,
            string firstName, string lastName, string email,
            LoggingOracle logger, bool force, string message = "")
        {
            var invitation = new DtoSendInvitationRequest();
            Sentinel8.Invoke(invitation, email);
            Sentinel37.Invoke(invitation, lastName);
            Token14.Invoke(invitation, firstName);

            if (holderId != Guid.Empty)
            {
                InvitationHolderIdAssigner.Invoke(invitation, holderId);
            }

            if (!string.IsNullOrWhiteSpace(message))
            {
                InvitationMessageAssigner.Invoke(invitation, message);
            }

            var request = new DtoSendInvitationsRequest();
            Token02.Invoke(request, force);

            Token17.Invoke(request, new List<DtoSendInvitationRequest>
            {
                invitation,
            });

            // The await unwraps a failed task to its own exception. That exception is logged with
            // the caller's logger and rethrown.
            try
            {
                return await Sentinel6.Invoke(Client, request);
            }
            catch (Exception ex)
            {
                Sentinel11.Invoke(logger, ex,
                    "Error Sending Invitations to DorteVio Mobile Access: " + ex.Message, LogLevel.warn);

                throw ex;
            }
        }

        /// <summary>
        /// The email is resolved first, so a missing or invalid address throws before any
        /// invitation is sent. The server call is awaited by blocking on .Result, and only the
        /// first invitation response is used.
        /// </summary>
        public MobileCredentialData CreateMobileCredential(Guid holderId, string firstName,
            User user, CustomFieldDefinition emailField, Guid integrationId, LoggingOracle logger,
            bool force, string message = "")
        {
            string
                email = GetUserEmail(user, emailField);

            DtoSendInvitationResponse invitationResponse = InvitationResponsesAccessor.Invoke(
                    SendInvitations(holderId, firstName,
                        Sentinel58.Invoke(user), email, logger,
                        force, message).Result)
                .FirstOrDefault();

            var newCredential = new MobileCredentialData();
            CredentialReferenceAccessor.Invoke(newCredential, Sentinel43.Invoke(invitationResponse));
            // Sentinel68 of the response is stored on the credential and is also the key under
            // which the credential id enters the invite map. OnInvitationCodeAccepted uses that
            // key to find the credential once the code is accepted.
            Sentinel113.Invoke(newCredential, Sentinel68.Invoke(invitationResponse));

            // The server's numeric card number is kept as its decimal string, so 123456 becomes
            // "123456".
            long cardNumber = Token30.Invoke(invitationResponse);
            CardNumberAssigner.Invoke(newCredential, cardNumber.ToString());
            Token05.Invoke(newCredential, InvitationHolderIdAccessor.Invoke(invitationResponse).ToString());
            Sentinel118.Invoke(newCredential, false);
            CredentialPluginAssigner.Invoke(newCredential, MobileCredentialPlugin.PluginIdentifier);
            Sentinel2.Invoke(newCredential, integrationId);
            CredentialDetailAssigner.Invoke(newCredential, Sentinel142.Invoke(invitationResponse));

            MobileCredentialData credential = newCredential;

            // The map entry is added only when the integration is tracked and also has an active
            // connection. Otherwise the credential is returned without a map entry.
            if (PersistedConnectionManager.IsTracked(integrationId))
            {
                if (PersistedConnectionManager.ActiveConnections.TryGetValue(integrationId,
                        out PersistedConnectionManager.PersistedConnection connection))
                {
                    InviteCodesAccessor.Invoke(connection)[Sentinel68.Invoke(invitationResponse)] =
                        CredentialIdAccessor.Invoke(credential);
                }
            }

            return credential;
        }

        public static string BuildUsername(Guid integrationId)
        {
            return $"{Sentinel139.Call()}@{integrationId}";
        }

        /// <summary>
        /// A non-blank host is required in the connection details; without one this throws before
        /// touching any existing connection. Under skytunnelLock, any existing connection is
        /// detached, stopped and dropped. A new connection with a single endpoint is then created,
        /// wired to the connected, disconnected and message handlers, and started.
        /// </summary>
        public void StartSkytunnel(PersistedConnectionManager.PersistedConnection connection)
        {
            if (string.IsNullOrWhiteSpace(
                    SkytunnelHostAccessor.Invoke(
                        Sentinel9.Invoke(connection))))
            {
                throw new Exception("SkyTunnel URL not provided");
            }

            lock (skytunnelLock)
            {
                if (SkyTunnelConnection != null)
                {
                    Token36
                        .Invoke(SkyTunnelConnection,
                            (sender, args) => OnSkytunnelConnected(Token29.Invoke(connection),
                                Sentinel79.Invoke(connection), LoggerProvider.Invoke(connection)));

                    Sentinel108
                        .Invoke(SkyTunnelConnection,
                            (sender, args) => OnSkytunnelDisconnected(Token29.Invoke(connection),
                                Sentinel79.Invoke(connection), LoggerProvider.Invoke(connection)));

                    MessageReceivedUnsubscriber.Invoke(SkyTunnelConnection,
                        (sender, message) => OnSkytunnelMessage(sender, message, connection));

                    SkytunnelStopper.Invoke(SkyTunnelConnection);

                    SkyTunnelConnection = null;
                }


                SkyTunnelConnection = Token41.Call(new SkytunnelEndpoint[]
                {
                    SkytunnelEndpointFactory.Call(SkytunnelHostAccessor.Invoke(
                        Sentinel9.Invoke(connection)), Sentinel100.Invoke(
                        Sentinel9.Invoke(connection)), null)
                }, true, BuildUsername(
                    DeviceIdProvider.Invoke(Sentinel79.Invoke(connection))));

                SessionConnectedSubscriber
                    .Invoke(SkyTunnelConnection,
                        (sender, args) => OnSkytunnelConnected(Token29.Invoke(connection),
                            Sentinel79.Invoke(connection), LoggerProvider.Invoke(connection)));

                Sentinel131
                    .Invoke(SkyTunnelConnection,
                        (sender, args) => OnSkytunnelDisconnected(Token29.Invoke(connection),
                            Sentinel79.Invoke(connection), LoggerProvider.Invoke(connection)));

                Sentinel74.Invoke(SkyTunnelConnection,
                    (sender, message) => OnSkytunnelMessage(sender, message, connection));

                SkytunnelStarter.Invoke(SkyTunnelConnection);
            }

            // The started check runs after the lock is released and reads the property again, so
            // it tests whichever connection is current at that moment.
            if (!Sentinel17.Invoke(SkyTunnelConnection))
            {
                throw new Exception("Failure to Start SkyTunnel Connection");
            }
        }

        /// <summary>
        /// Stops the current connection under the same lock but keeps the reference, so a later
        /// StartSkytunnel still goes through its teardown branch for it. With no connection there
        /// is nothing to do.
        /// </summary>
        public void StopSkytunnel()
        {
            lock (skytunnelLock)
            {
                SkytunnelConnection connection = SkyTunnelConnection;

                if (connection == null)
                {
                    return;
                }

                SkytunnelStopper.Call(connection);
            }
        }

        /// <summary>
        /// Every message gets a reply. Before anything can fail, the response is pre-filled with OK
        /// and with the message's id, Token37 value and session. A failure while handling sets
        /// UnknownError and drops any payload; a failure while sending is only logged.
        /// </summary>
        private void OnSkytunnelMessage(object sender, MAMessage message, PersistedConnectionManager.PersistedConnection connection)
        {
            MAMessageResponse initialResponse = MessageResponseFactory.Call();
            Sentinel7.Invoke(initialResponse, MAMessageResponseStatus.OK);
            Sentinel110.Invoke(initialResponse, MessageIdAccessor.Invoke(message));
            Sentinel130.Invoke(initialResponse, Token37.Invoke(message));
            Sentinel53.Invoke(initialResponse, MessageSessionAccessor.Invoke(message));

            MAMessageResponse response = initialResponse;

            try
            {
                object dto = Sentinel120.Call(MessagePayloadAccessor.Invoke(message));

                // Uses the same key choice as OnInvitationCodeAccepted: the connection's own key,
                // or the global key when Sentinel18 is true for the connection.
                byte[] encryptionKey = !Sentinel18.Invoke(Sentinel9.Invoke(connection))
                    ? Sentinel87.Invoke(Sentinel9.Invoke(connection))
                    : GlobalEncryptionKeyAccessor.Call();

                object result = null;

                Sentinel27.Invoke(integrationLogger, "Processing SkytunnelMessage of DTO type:  " + dto?.GetType().Name, LogLevel.trace);

                // Acceptances and config requests produce a reply payload. An invitation-sent
                // notice produces none, so result stays null and no payload is serialized.
                switch (dto)
                {
                    case DtoCredentialAppAcceptsInvitationCode acceptNotification:
                        result = OnInvitationCodeAccepted(acceptNotification, ConnectionApiAccessor.Invoke(connection),
                            Token29.Invoke(connection), Sentinel79.Invoke(connection),
                            Sentinel9.Invoke(connection));

                        break;
                    case DtoConfigDataRequest configRequest:

                        result = BuildConfig(Sentinel78.Invoke(configRequest), encryptionKey, ConfigPermissionsAccessor.Invoke(configRequest), SiteIdAccessor.Invoke(
                            Sentinel9.Invoke(connection)));

                        IHostInterface configHost = Token29.Invoke(connection);
                        DataObject configEvent = EventDataFactory.Call(Sentinel84.Call(
                                "DorteVio Mobile Access Skytunnel Event: Configuring Sifer Reader", Array.Empty<object>()), Sentinel79.Invoke(connection),
                            null, Transitions.MobileCredentialEvent, Levels.Installer, DateTimeOffset.Now, null);

                        Token38.Invoke(configEvent, DeviceIdProvider.Invoke(Sentinel79.Invoke(connection)));

                        Sentinel19.Invoke(configHost, configEvent);

                        break;
                    case DtoInitialConfigDataRequest initialConfigRequest:

                        result = BuildInitialConfig(Sentinel78.Invoke(initialConfigRequest), encryptionKey, SiteIdAccessor.Invoke(
                            Sentinel9.Invoke(connection)));

                        IHostInterface initialHost = Token29.Invoke(connection);

                        DataObject initialEvent = EventDataFactory.Call(Sentinel84.Call(
                                "DorteVio Mobile Access Skytunnel Event: Initialising Sifer Reader", Array.Empty<object>()), Sentinel79.Invoke(connection),
                            null, Transitions.MobileCredentialEvent, Levels.Installer, DateTimeOffset.Now, null);

                        Token38.Invoke(initialEvent, DeviceIdProvider.Invoke(Sentinel79.Invoke(connection)));

                        Sentinel19.Invoke(initialHost, initialEvent);

                        break;
                    case DtoInvitationCodeSentNotification sentNotification:
                        OnInvitationCodeSent(sentNotification, ConnectionApiAccessor.Invoke(connection),
                            Token29.Invoke(connection), Sentinel79.Invoke(connection),
                            LoggerProvider.Invoke(connection));

                        break;
                    // An unknown type is reported to the host as an event and then thrown, so the
                    // reply still goes out with UnknownError. A null payload also lands here, but
                    // dto.GetType() throws before the event is raised.
                    default:

                        IHostInterface unknownHost = Token29.Invoke(connection);
                        DataObject unknownEvent =
                            EventDataFactory.Call(Sentinel84.Call(
                                    string.Format("{0} Mobile Access Unknown Skytunnel Event: {1}", "DorteVio", dto.GetType()), Array.Empty<object>()), Sentinel79.Invoke(connection),
                                null, Transitions.MobileCredentialEvent, Levels.Installer, DateTimeOffset.Now, null);

                        Token38.Invoke(unknownEvent, DeviceIdProvider.Invoke(Sentinel79.Invoke(connection)));

                        Sentinel19.Invoke(unknownHost, unknownEvent);

                        throw new Exception(string.Format("ACS received a DTO object of unexpected type \"{0}\".", dto.GetType()));
                }

                Sentinel7.Invoke(response, MAMessageResponseStatus.OK);
                Token35.Invoke(response, result != null ? DtoSerializer.Call(result) : null);
            }
            catch (Exception ex)
            {
                Sentinel11.Invoke(integrationLogger, ex, "Error Processing SkytunnelMessage", LogLevel.error);
                Sentinel7.Invoke(response, MAMessageResponseStatus.UnknownError);
            }

            try
            {
                // The reply goes back through the connection that raised the event, taken from
                // sender.
                Sentinel123.Invoke((SkytunnelConnection)sender, Sentinel121.Invoke(response));
            }
            catch (Exception ex)
            {
                Sentinel11.Invoke(integrationLogger, ex, "Error Sending SkyTunnel Response Message", LogLevel.error);
            }
        }


        /// <summary>
        /// Looks up the connection by the device id rather than by an integration id. An invite
        /// entry counts when its key, mapped through Sentinel31, equals the Sentinel36 value of any
        /// outcome in the notification. Each matching credential is marked through Sentinel118 and
        /// saved, and an InvitationSent event carrying its card number and user id is raised.
        /// </summary>
        private void OnInvitationCodeSent(DtoInvitationCodeSentNotification notification, IApi api,
            IHostInterface hostInterface, DeviceInfo deviceInfo, LoggingOracle logger)
        {
            if (!PersistedConnectionManager.ActiveConnections.TryGetValue(
                    DeviceIdProvider.Invoke(deviceInfo), out PersistedConnectionManager.PersistedConnection connection) ||
                !InviteCodesAccessor.Invoke(connection).Any())
            {
                return;
            }

            // guidsToNotify is a lazy query. It is evaluated once by Any and again by the session
            // query below, reading the invite map on each evaluation.
            IEnumerable<Guid>
                guidsToNotify = InviteCodesAccessor.Invoke(connection)
                    .Where(entry => InvitationOutcomesAccessor.Invoke(notification)
                        .Any(outcome => Sentinel31.Call(entry.Key) == Sentinel36.Invoke(outcome)))
                    .Select(x => x.Value);

            if (!guidsToNotify.Any())
            {
                return;
            }

            using (IApiSession session = Sentinel102.Invoke(api))
            {
                IQueryable<MobileCredentialData> sentCredentials = session.Query<MobileCredentialData>()
                    .Where(z => !z.IssuedToDevice && guidsToNotify.Contains(z.ID));

                foreach (MobileCredentialData credential in sentCredentials)
                {
                    Sentinel118.Invoke(credential, true);
                    Token31.Invoke(session, credential);

                    Card loggedCard = credential != null ? Sentinel76.Call(credential) : null;
                    string loggedCardNumber = loggedCard != null ? Sentinel82.Call(loggedCard) : null;

                    Sentinel27.Invoke(logger,
                        "Invitation Code has been sent for Card Number: '" + loggedCardNumber +
                        "'", LogLevel.debug);

                    IHostInterface eventHost = hostInterface;
                    Card eventCard = credential != null ? Sentinel76.Call(credential) : null;
                    string eventCardNumber = eventCard != null ? Sentinel82.Call(eventCard) : null;
                    DataObject sentEvent = EventDataFactory.Call(Sentinel84.Call(
                            "DorteVio Mobile Access Invitation Sent for Card Number: '" + eventCardNumber + "'", Array.Empty<object>()),
                        deviceInfo, null, Transitions.MobileCredentialInvitationSent, Levels.Installer, DateTimeOffset.Now, null);

                    Token38.Invoke(sentEvent, DeviceIdProvider.Invoke(deviceInfo));

                    Token13.Invoke(sentEvent,
                        UserIdAccessor.Invoke(CardUserAccessor.Invoke(Sentinel76.Invoke(credential))));

                    Sentinel19.Invoke(eventHost, sentEvent);
                }
            }
        }

        /// <summary>
        /// Finds the credential for the accepted code, builds the reply the app needs, and records
        /// that the card is now issued. For a tracked device the invite map is tried first. When
        /// that finds nothing, the first credential whose CredentialLinkCode equals the code is
        /// used.
        /// </summary>
        private DtoAcsRespToInvitationCodeAccepted OnInvitationCodeAccepted(DtoCredentialAppAcceptsInvitationCode request, IApi api,
            IHostInterface hostInterface, DeviceInfo deviceInfo, CredentialConnectionDetails connectionDetails)
        {
            using (IApiSession session = Sentinel102.Invoke(api))
            {
                MobileCredentialData credential = null;

                PersistedConnectionManager.ActiveConnections.TryGetValue(
                    DeviceIdProvider.Invoke(deviceInfo),
                    out PersistedConnectionManager.PersistedConnection connection);

                if (PersistedConnectionManager.IsTracked(DeviceIdProvider.Invoke(deviceInfo)))
                {
                    if (connection != null)
                    {
                        if (InviteCodesAccessor.Invoke(connection)
                                .TryGetValue(InvitationCodeAccessor.Invoke(request), out Guid credentialId))
                        {
                            credential = session.GetObject<MobileCredentialData>(credentialId);
                        }
                    }
                }

                if (credential == null)
                {
                    IQueryable<MobileCredentialData> matchingCredentials = session.Query<MobileCredentialData>()
                        .Where(z => z.CredentialLinkCode == request.InvitationCode);

                    credential = matchingCredentials.FirstOrDefault();
                }

                var acceptResponse = new DtoAcsRespToInvitationCodeAccepted();

                // The device's card template wins. Only without one is the template of the
                // credential's card used. With neither, .Value on a null throws
                // InvalidOperationException, and OnSkytunnelMessage turns that into an
                // UnknownError reply.
                CardTemplate deviceTemplate = session.GetObject<CardTemplate>(Sentinel83.Invoke(deviceInfo));
                uint templateNumber;

                if (deviceTemplate != null)
                {
                    templateNumber = (uint)Token22.Call(deviceTemplate);
                }
                else
                {
                    Card card = credential != null ? Sentinel76.Call(credential) : null;
                    CardTemplate cardTemplate = card != null ? CardTemplateAccessor.Call(card) : null;
                    templateNumber = (uint)(cardTemplate != null ? Token22.Call(cardTemplate) : (long?)null).Value;
                }

                byte[] encryptionKey = Sentinel18.Invoke(connectionDetails)
                    ? GlobalEncryptionKeyAccessor.Call()
                    : Sentinel87.Invoke(connectionDetails);

                // Credential data and the accepted event need the card number to fit a uint, while
                // the reply's card number only needs to fit a long. For "4294967296" the uint
                // parse fails but the long parse succeeds, so the reply carries the number without
                // credential data and no event is raised.
                if (uint.TryParse(CardNumberAccessor.Invoke(credential), out uint cardNumber))
                {
                    CredentialDataAssigner.Invoke(acceptResponse, Sentinel126.Call(
                        InvitationDeviceKeyAccessor.Invoke(request), encryptionKey, templateNumber, cardNumber));

                    IHostInterface eventHost = hostInterface;
                    DataObject acceptedEvent = EventDataFactory.Call(Sentinel84.Call(
                            "DorteVio Mobile Access Invitation Accepted for Card Number: '" + (credential != null ? CardNumberAccessor.Call(credential) : null) + "'", Array.Empty<object>()), deviceInfo,
                        null, Transitions.MobileCredentialInvitationAccepted, Levels.Installer, DateTimeOffset.Now, null);

                    Token38.Invoke(acceptedEvent, DeviceIdProvider.Invoke(deviceInfo));

                    Token13.Invoke(acceptedEvent,
                        UserIdAccessor.Invoke(CardUserAccessor.Invoke(Sentinel76.Invoke(credential))));

                    Sentinel19.Invoke(eventHost, acceptedEvent);
                }

                if (long.TryParse(CardNumberAccessor.Invoke(credential), out long longCardNumber))
                {
                    ResponseCardNumberAssigner.Invoke(acceptResponse, longCardNumber);
                }

                if (Guid.TryParse(Token24.Invoke(credential), out Guid holderId))
                {
                    ResponseHolderIdAssigner.Invoke(acceptResponse, holderId);
                }

                // The holder name comes from the card's user and falls back to the card itself
                // when that gives null. The site name likewise falls back to the device's display
                // name.
                ResponseHolderNameAssigner.Invoke(acceptResponse,
                    Sentinel58.Invoke(CardUserAccessor.Invoke(Sentinel76.Invoke(credential))) ??
                    Sentinel58.Invoke(Sentinel76.Invoke(credential)));

                Sentinel93.Invoke(acceptResponse, SiteIdAccessor.Invoke(connectionDetails));

                Token09.Invoke(acceptResponse,
                    SiteNameAccessor.Invoke(connectionDetails) ??
                    DeviceDisplayName.Invoke(deviceInfo));

                Token06.Invoke(acceptResponse, (int)templateNumber);

                // The credential data just placed in the reply is encrypted through a fresh
                // EasyCrypto, converted back from Base64 to bytes and stored on the credential.
                // The value Sentinel113 held is cleared.
                EasyCrypto configuredCrypto = Token10.Call();
                Sentinel61.Invoke(configuredCrypto, true);
                EasyCrypto crypto = configuredCrypto;

                Sentinel113.Invoke(credential, "");
                CredentialEncryptedDataAssigner.Invoke(credential, Convert.FromBase64String(Sentinel89.Invoke(crypto,
                    Convert.ToBase64String(Sentinel38.Invoke(ResponseCredentialAccessor.Invoke(acceptResponse))),
                    "IDontCare", null)));

                // The credential and the card are saved separately, the card after its state moves
                // to ActiveIssued, which keeps it out of GetMobileCredentialsForUser. Finally the
                // code is removed from the invite map so it is not matched again.
                Token31.Invoke(session, credential);
                Token28.Invoke(Sentinel76.Invoke(credential), CredentialState.ActiveIssued);
                Token31.Invoke(session, Sentinel76.Invoke(credential));
                InviteCodesAccessor.Invoke(connection).Remove(InvitationCodeAccessor.Invoke(request));

                return acceptResponse;
            }
        }

        /// <summary>
        /// Marks the device Offline on the host and raises a PersistedConnectionLost event naming
        /// the device. OnSkytunnelConnected mirrors this with Online and
        /// PersistedConnectionRestored.
        /// </summary>
        private void OnSkytunnelDisconnected(IHostInterface hostInterface, DeviceInfo deviceInfo,
            LoggingOracle logger)
        {
            Sentinel27.Invoke(logger, "SkyTunnel Connection to DorteVio Mobile Access Disconnected", LogLevel.debug);

            Token27.Invoke(hostInterface, DeviceIdProvider.Invoke(deviceInfo), DeviceState.Offline,
                Token43.Call("SkyTunnel Connection Offline"));

            IHostInterface eventHost = hostInterface;
            DataObject disconnectedEvent = EventDataFactory.Call(Sentinel84.Call(
                    "SkyTunnel Connection to DorteVio Mobile Access Disconnected on '" + DeviceDisplayName.Invoke(deviceInfo) + "'", Array.Empty<object>()), deviceInfo, null,
                Transitions.PersistedConnectionLost, Levels.Installer, DateTimeOffset.Now, null);

            Token38.Invoke(disconnectedEvent, DeviceIdProvider.Invoke(deviceInfo));

            Sentinel19.Invoke(eventHost, disconnectedEvent);
        }

        /// <summary>
        /// StartSkytunnel wires this with the host, device and logger of the connection it was
        /// started for.
        /// </summary>
        private void OnSkytunnelConnected(IHostInterface hostInterface, DeviceInfo deviceInfo,
            LoggingOracle logger)
        {
            Sentinel27.Invoke(logger, "SkyTunnel Connection to DorteVio Mobile Access Connected", LogLevel.debug);

            Token27.Invoke(hostInterface, DeviceIdProvider.Invoke(deviceInfo), DeviceState.Online,
                Token43.Call("SkyTunnel Connection Online"));

            IHostInterface eventHost = hostInterface;
            DataObject connectedEvent = EventDataFactory.Call(Sentinel84.Call(
                    "SkyTunnel Connection to DorteVio Mobile Access Connected on '" + DeviceDisplayName.Invoke(deviceInfo) + "'", Array.Empty<object>()), deviceInfo, null,
                Transitions.PersistedConnectionRestored, Levels.Installer, DateTimeOffset.Now, null);

            Token38.Invoke(connectedEvent, DeviceIdProvider.Invoke(deviceInfo));

            Sentinel19.Invoke(eventHost, connectedEvent);
        }

        /// <summary>
        /// Sentinel65 fills key and iv through ref at the KeySize256 size. The iv is discarded and
        /// only the key is returned.
        /// </summary>
        public static byte[] GenerateEncryptionKey()
        {
            byte[] key = null;
            byte[] iv = null;

            Sentinel65.Call(AesEncryptionKeySize.KeySize256, ref key, ref iv);

            return key;
        }

        /// <summary>
        /// Combines the builder output with the request key and the site id on one DTO. siteId is
        /// narrowed to uint only for InitialConfigBuilder, while the config keeps the full long.
        /// </summary>
        public static DtoInitialConfigData BuildInitialConfig(byte[] requestKey, byte[] encryptionKey, long siteId)
        {
            var config = new DtoInitialConfigData();

            InitialConfigAssigner.Invoke(config, InitialConfigBuilder.Call(requestKey,
                encryptionKey, (uint)siteId));

            Sentinel104.Invoke(config, requestKey);
            Sentinel23.Invoke(config, siteId);

            return config;
        }


        /// <summary>
        /// Has the same shape as BuildInitialConfig, with the permissions added both to the
        /// Sentinel105 call and to the DTO itself. Here siteId is only stored, not passed to the
        /// builder.
        /// </summary>
        public static DtoConfigData BuildConfig(byte[] requestKey, byte[] encryptionKey,
            ConfigCredentialPermissions permissions, long siteId)
        {
            var config = new DtoConfigData();
            Sentinel115.Invoke(
                config,
                Sentinel105.Call(
                    requestKey, encryptionKey, permissions));

            Sentinel104.Invoke(config, requestKey);
            Sentinel23.Invoke(config, siteId);
            Sentinel29.Invoke(config, permissions);

            return config;
        }
    }
}
