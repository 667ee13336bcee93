// Call proxies of MobileAccessIntegration, each pinned by its call site, its pair or its types
// (see each line).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrivaRia.GeneralTools;
using CyvoLin;
using IXLAVO.CommonCloudUtilities;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Logging;
using IXLAVO.MobileAccess.ServerAndClientCommon;
using IXLAVO.MobileAccess.ServerAndClientCommon.DTOs;
using IXLAVO.MobileAccess.WebApiClientToolkits;
using IXLAVO.MobileAccessEncryptionUtil;
using IXLAVO.Skytunnel.Common;
using IXLAVO.Skytunnel.Common.Messages;
using IXLAVO.Util;
using DeviceState = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState;
using PersistedConnection = Sentinels.PersistedConnectionManager.PersistedConnection;
using SkytunnelConnection = CyvoLin.PluginDescription.SkytunnelConnection;

namespace Sentinels
{
    // Texts: exception, status and event texts go through the translation table (TS.Translate);
    // the formatted form formats the translated text with its arguments.
    internal static class Token43 { internal static string Call(string text) => TS.Translate(text); }
    internal static class Sentinel84 { internal static string Call(string format, object[] args) => string.Format(TS.Translate(format), args); }
    // Logging through the connection's LoggingOracle (044): message and exception lines.
    internal static class Sentinel27 { internal static void Invoke(LoggingOracle log, string message, LogLevel level) => log.WriteToLog(level, message); }
    internal static class Sentinel11 { internal static void Invoke(LoggingOracle log, Exception ex, string message, LogLevel level) => log.WriteExceptionToLog(level, message, ex); }

    // Connection details: the linked system id and API key are the login (Connect), the address
    // the portal URL; the connection code is what the link request carries; the key and its flags.
    internal static class CustomerSystemIdAccessor { internal static string Invoke(CredentialConnectionDetails d) => d.AcsId; }
    internal static class ConnectionPasswordAccessor { internal static string Invoke(CredentialConnectionDetails d) => d.AcsApiKey; }
    internal static class Sentinel86 { internal static string Invoke(CredentialConnectionDetails d) => d.Address; }
    internal static class Sentinel14 { internal static string Invoke(CredentialConnectionDetails d) => d.ConnectionCode; }
    internal static class Sentinel87 { internal static byte[] Invoke(CredentialConnectionDetails d) => d.EncryptionKey; }
    internal static class Sentinel18 { internal static bool Invoke(CredentialConnectionDetails d) => d.UsingGlobalEncryptionKey; }
    internal static class Sentinel62 { internal static void Invoke(CredentialConnectionDetails d, bool v) => d.UsingGlobalEncryptionKey = v; }
    internal static class Sentinel122 { internal static bool Invoke(CredentialConnectionDetails d) => d.AllowDeviceToUpdateGlobalKey; }
    // "Site ID" is the encryption key number; the site name the customer system name.
    internal static class SiteIdAccessor { internal static long Invoke(CredentialConnectionDetails d) => d.EncryptionKeyNumber; }
    internal static class SiteNameAccessor { internal static string Invoke(CredentialConnectionDetails d) => d.CustomerSystemName; }
    internal static class SkytunnelHostAccessor { internal static string Invoke(CredentialConnectionDetails d) => d.SkyTunnelURL; }
    internal static class Sentinel100 { internal static int Invoke(CredentialConnectionDetails d) => d.SkyTunnelPort; }
    internal static class Sentinel117 { internal static CredentialConnectionDetails Invoke(DorteVioCredentialData d) => d.Details; }
    // The plug-in's global key: read, and stored after the global setting changes.
    internal static class GlobalEncryptionKeyAccessor { internal static byte[] Call() => MobileCredentialPlugin.EncryptionKey; }
    internal static class EncryptionKeyStore { internal static void Call(byte[] key) => MobileCredentialPlugin.EncryptionKey = key; }

    // Portal client (040).
    internal static class Token49 { internal static AcsClient Call(string url) => new AcsClient(url); }
    internal static class AcsLogin { internal static Task<AuthenticationStatus> Invoke(AcsClient c, Guid acsId, string secondaryId, string password) => c.Login(acsId, secondaryId, password); }
    internal static class Token26 { internal static Task<AuthenticationStatus> Invoke(AcsClient c) => c.GetAuthenStatus(); }
    internal static class Token45 { internal static Task<DtoLinkAcsToCustomerSystemResponse> Invoke(AcsClient c, DtoLinkAcsToCustomerSystemRequest r) => c.LinkAcsToCustomerSystem(r); }
    internal static class Sentinel6 { internal static Task<DtoSendInvitationsResponse> Invoke(AcsClient c, DtoSendInvitationsRequest r) => c.AcsRequestsSendingInvitations(r); }
    internal static class AcsSendChangedCredentials { internal static Task<DtoMessage> Invoke(AcsClient c, DtoAcsSendsChangedCredentials r) => c.AcsSendsChangedCredentials(r); }
    // The portal has no log-out route (032 names the ACS routes): the client with its token is
    // dropped by the caller.
    internal static class AcsLogout { internal static void Invoke(AcsClient c) { } }
    internal static class Sentinel24 { internal static AuthenticationStatus Invoke(LoginException e) => e.AuthenticationStatus; }

    // Link request and response; the link handed back to the device.
    internal static class LinkRequestFactory { internal static DtoLinkAcsToCustomerSystemRequest Call() => new DtoLinkAcsToCustomerSystemRequest(); }
    internal static class Sentinel75 { internal static void Invoke(DtoLinkAcsToCustomerSystemRequest r, ACSDeviceType t) => r.AcsType = t; }
    internal static class Sentinel111 { internal static void Invoke(DtoLinkAcsToCustomerSystemRequest r, string code) => r.ConnectionCode = code; }
    internal static class Sentinel48 { internal static void Invoke(DtoLinkAcsToCustomerSystemRequest r, string id) => r.SecondaryAcsId = id; }
    internal static class LinkResponseIdAccessor { internal static Guid Invoke(DtoLinkAcsToCustomerSystemResponse r) => r.AcsId; }
    internal static class Sentinel141 { internal static string Invoke(DtoLinkAcsToCustomerSystemResponse r) => r.ApiKey; }
    internal static class Sentinel99 { internal static DtoCustomerSystem Invoke(DtoLinkAcsToCustomerSystemResponse r) => r.CustomerSystem; }
    internal static class EndpointAddressAccessor { internal static long Invoke(DtoCustomerSystem s) => s.EncryptionKeyNumber; }
    internal static class Sentinel5 { internal static string Invoke(DtoCustomerSystem s) => s.Name; }
    internal static class Sentinel32 { internal static MobileAccessLink Call() => new MobileAccessLink(); }
    internal static class Token46 { internal static void Invoke(MobileAccessLink l, Guid v) => l.AcsId = v; }
    internal static class Sentinel35 { internal static void Invoke(MobileAccessLink l, string v) => l.ApiKey = v; }
    internal static class Sentinel119 { internal static void Invoke(MobileAccessLink l, long v) => l.EncryptionKeyNumber = v; }
    internal static class LinkEncryptionKeyAccessor { internal static void Invoke(MobileAccessLink l, byte[] v) => l.EncryptionKey = v; }
    internal static class Sentinel59 { internal static void Invoke(MobileAccessLink l, string v) => l.CustomerSystemName = v; }

    // Changed credentials sent to the portal.
    internal static class ChangedCredentialFactory { internal static DtoChangedCredential Call() => new DtoChangedCredential(); }
    internal static class ChangedCredentialHolderIdAccessor { internal static void Invoke(DtoChangedCredential c, Guid id) => c.CredentialId = id; }
    internal static class Sentinel44 { internal static void Invoke(DtoChangedCredential c, CredentialStatus s) => c.CredentialStatus = s; }
    internal static class Sentinel42 { internal static DtoAcsSendsChangedCredentials Call() => new DtoAcsSendsChangedCredentials(); }
    internal static class Sentinel135 { internal static void Invoke(DtoAcsSendsChangedCredentials c, List<DtoChangedCredential> l) => c.ChangedCredentials = l; }
    internal static class Sentinel77 { internal static void Invoke(DtoAcsSendsChangedCredentials c, List<Guid> l) => c.DeletedCredentialIds = l; }

    // Invitations.
    internal static class Sentinel8 { internal static void Invoke(DtoSendInvitationRequest r, string v) => r.Email = v; }
    internal static class Sentinel37 { internal static void Invoke(DtoSendInvitationRequest r, string v) => r.LastName = v; }
    internal static class Token14 { internal static void Invoke(DtoSendInvitationRequest r, string v) => r.FirstName = v; }
    internal static class InvitationHolderIdAssigner { internal static void Invoke(DtoSendInvitationRequest r, Guid v) => r.CredentialHolderId = v; }
    internal static class InvitationMessageAssigner { internal static void Invoke(DtoSendInvitationRequest r, string v) => r.Message = v; }
    internal static class Token02 { internal static void Invoke(DtoSendInvitationsRequest r, bool v) => r.Force = v; }
    internal static class Token17 { internal static void Invoke(DtoSendInvitationsRequest r, List<DtoSendInvitationRequest> v) => r.Invitations = v; }
    internal static class InvitationResponsesAccessor { internal static List<DtoSendInvitationResponse> Invoke(DtoSendInvitationsResponse r) => r.Invitations; }
    internal static class Sentinel43 { internal static string Invoke(DtoSendInvitationResponse r) => r.InvitationId; }
    internal static class Sentinel68 { internal static string Invoke(DtoSendInvitationResponse r) => r.InvitationCode; }
    internal static class Token30 { internal static long Invoke(DtoSendInvitationResponse r) => r.CredentialNumber; }
    internal static class InvitationHolderIdAccessor { internal static Guid Invoke(DtoSendInvitationResponse r) => r.CredentialHolderId; }
    internal static class Sentinel142 { internal static string Invoke(DtoSendInvitationResponse r) => r.InvitationLink; }
    internal static class InvitationOutcomesAccessor { internal static List<DtoSendInvitationResponse> Invoke(DtoInvitationCodeSentNotification n) => n.Invitations; }
    internal static class Sentinel36 { internal static string Invoke(DtoSendInvitationResponse r) => r.InvitationCode; }
    internal static class InvitationCodeAccessor { internal static string Invoke(DtoCredentialAppAcceptsInvitationCode r) => r.InvitationCode; }
    internal static class InvitationDeviceKeyAccessor { internal static byte[] Invoke(DtoCredentialAppAcceptsInvitationCode r) => r.PhoneIdHash; }

    // Mobile credentials (019) and their cards and users.
    internal static class CredentialIdAccessor { internal static Guid Invoke(ExternalCredentialData c) => c.ID; }
    internal static class Sentinel40 { internal static void Invoke(ExternalCredentialData c, Guid id) => c.ID = id; }
    internal static class CredentialPluginIdAccessor { internal static Guid Invoke(ExternalCredentialData c) => c.GeneratedBy_PluginID; }
    internal static class CredentialPluginAssigner { internal static void Invoke(ExternalCredentialData c, Guid id) => c.GeneratedBy_PluginID = id; }
    internal static class Sentinel2 { internal static void Invoke(ExternalCredentialData c, Guid id) => c.GeneratedBy_ID = id; }
    internal static class Sentinel113 { internal static void Invoke(ExternalCredentialData c, string code) => c.CredentialLinkCode = code; }
    internal static class Sentinel16 { internal static string Invoke(ExternalCredentialData c) => c.CredentialLinkCode; }
    internal static class CardNumberAccessor { internal static string Invoke(ExternalCredentialData c) => c.ExternalCardNumber; internal static string Call(ExternalCredentialData c) => Invoke(c); }
    internal static class CardNumberAssigner { internal static void Invoke(ExternalCredentialData c, string v) => c.ExternalCardNumber = v; }
    internal static class Token24 { internal static string Invoke(ExternalCredentialData c) => c.ThirdPartyCredentialId; }
    internal static class Token05 { internal static void Invoke(ExternalCredentialData c, string v) => c.ThirdPartyCredentialId = v; }
    internal static class Sentinel64 { internal static string Invoke(ExternalCredentialData c) => c.ThirdPartyCredentialId; }
    internal static class CredentialEncryptedDataAssigner { internal static void Invoke(ExternalCredentialData c, byte[] v) => c.CredentialDataEncrypted = v; }
    internal static class CredentialReferenceAccessor { internal static void Invoke(MobileCredentialData c, string v) => c.ThirdPartyInvitationId = v; }
    internal static class CredentialDetailAssigner { internal static void Invoke(MobileCredentialData c, string v) => c.CredentialLink = v; }
    internal static class Sentinel118 { internal static void Invoke(MobileCredentialData c, bool v) => c.IssuedToDevice = v; }
    internal static class Token48 { internal static bool Invoke(MobileCredentialData c) => c.Revoked; }
    internal static class Sentinel76 { internal static Card Invoke(ExternalCredentialData c) => c.Card; internal static Card Call(ExternalCredentialData c) => c.Card; }
    internal static class Sentinel82 { internal static string Call(Card c) => c.CardNumber; }
    internal static class CardStateAccessor { internal static CredentialState Invoke(Card c) => c.State; }
    internal static class Token28 { internal static void Invoke(Card c, CredentialState s) => c.State = s; }
    internal static class Sentinel133 { internal static List<ExternalCredentialData> Invoke(Card c) => c.ExternalCredentials; }
    internal static class CardTemplateAccessor { internal static CardTemplate Call(Card c) => c.CardType; }
    internal static class Token22 { internal static long Call(CardTemplate t) => t.SiteCodeNumber; }
    internal static class Sentinel54 { internal static DateTime Invoke(Card c) => c.StartDateTime.LocalDateTime; }
    internal static class CardUserAccessor { internal static User Invoke(Card c) => c.User; internal static User Call(Card c) => c.User; }
    internal static class UserIdAccessor { internal static long Invoke(User u) => u.ID; }
    internal static class Token12 { internal static List<Card> Invoke(User u) => u.Cards; }
    internal static class Sentinel3 { internal static CustomValueAccessor Invoke(User u) => u.CustomFieldAccessor; }
    internal static class Sentinel114 { internal static object Invoke(CustomValueAccessor a, string key) => a.GetValue(key); }
    internal static class Sentinel22 { internal static string Invoke(CustomFieldDefinition f) => f.KeyIdentifier; }
    internal static class Sentinel58
    {
        internal static string Invoke(CustomFieldDefinition f) => f.Name;
        internal static string Invoke(User u) => u?.Name;
        internal static string Invoke(Card c) => c?.Name;
    }
    // Not pinned by the callers (see the report): the user name's prefix of the integration's portal
    // login (BuildUsername) and the key the stored global key is encrypted with; the plug-in's own
    // fixed integration key is taken.
    internal static class Sentinel139 { internal static string Call() => new MobileCredentialPlugin().RetrieveIntegrationKey(); }
    // Not pinned: the sent invitation's code as the notification's outcomes carry it.
    internal static class Sentinel31 { internal static string Call(string code) => code; }
    // Not pinned: the device's card template id (no DeviceInfo member gives it); the device id is
    // looked up, which finds no template, so the credential's card template is used.
    internal static class Sentinel83 { internal static Guid Invoke(DeviceInfo d) => d.ID; }
    internal static class Sentinel140 { internal static bool Call(string email) => Misc.IsValidEmail(email); }

    // Database session (IApi) and the stored setting and device.
    internal static class Sentinel102 { internal static IApiSession Invoke(IApi api) => (IApiSession)api.GetSession(); }
    internal static class Token31 { internal static void Invoke(IApiSession s, object o) => s.Save(o); }
    internal static class SettingStoreEncryptedAccessor { internal static bool Invoke(GlobalIntegrationSettings s) => s.IsEncrypted; }
    internal static class Sentinel13 { internal static void Invoke(GlobalIntegrationSettings s, string v) => s.PropertyValue = v; }
    internal static class Sentinel88 { internal static void Invoke(IntegratedDevice d, string v) => d.Attributes = v; }
    internal static class Sentinel89 { internal static string Invoke(EasyCrypto c, string src, string key, string iv) => c.Encrypt(src, key, iv); }
    internal static class Token10 { internal static EasyCrypto Call() => new EasyCrypto(); }
    internal static class Sentinel61 { internal static void Invoke(EasyCrypto c, bool v) => c.UseRandomizingHeader = v; }

    // Device, host and events.
    internal static class DeviceIdProvider { internal static Guid Invoke(DeviceInfo d) => d.ID; }
    internal static class DeviceDisplayName { internal static string Invoke(DeviceInfo d) => d.Name; }
    internal static class EventDataFactory { internal static EventData Call(string message, DeviceInfo device, DeviceInfo parent, Transitions transition, Levels level, DateTimeOffset time, EventSnapshot snapshot) => new EventData(message, device, parent, transition, level, time, snapshot); }
    internal static class Token38 { internal static void Invoke(EventData e, object details) => e.Object1 = details; }
    internal static class Token13 { internal static void Invoke(EventData e, long userId) => e.UserID = userId; }
    internal static class Sentinel19 { internal static void Invoke(IHostInterface h, EventData e) => h.RaiseEvent(e); }
    internal static class Token27 { internal static void Invoke(IHostInterface h, Guid id, DeviceState s, string status) => h.NotifyState(id, s, status); }

    // The persisted connection's members.
    internal static class InviteCodesAccessor { internal static Dictionary<string, Guid> Invoke(PersistedConnection c) => c.InviteCodeMobileCredentialData; }
    internal static class ConnectionApiAccessor { internal static IApi Invoke(PersistedConnection c) => c.IntegritiApi; }
    internal static class Token29 { internal static IHostInterface Invoke(PersistedConnection c) => c.Host; }
    internal static class Sentinel79 { internal static DeviceInfo Invoke(PersistedConnection c) => c.Device; }
    internal static class Sentinel9 { internal static CredentialConnectionDetails Invoke(PersistedConnection c) => c.LoginDetails; }
    internal static class LoggerProvider { internal static LoggingOracle Invoke(PersistedConnection c) => c.LoggingOracle; }
    internal static class Token39 { internal static bool Invoke(PersistedConnection c) => c.Send3rdPartyInvite; }

    // Sky tunnel (055) and its messages.
    internal static class Token41 { internal static SkytunnelConnection Call(IEnumerable<SkytunnelEndpoint> endpoints, bool autoConnect, string serialNumber) => new SkytunnelConnection(endpoints, autoConnect, serialNumber); }
    internal static class SkytunnelEndpointFactory { internal static SkytunnelEndpoint Call(string address, int port, string failover) => new SkytunnelEndpoint(address, port, failover); }
    internal static class SkytunnelStarter { internal static void Invoke(SkytunnelConnection c) => c.Start(); }
    internal static class SkytunnelStopper { internal static void Invoke(SkytunnelConnection c) => c.Disconnect(); internal static void Call(SkytunnelConnection c) => c.Disconnect(); }
    internal static class Sentinel17 { internal static bool Invoke(SkytunnelConnection c) => c.IsConnected; }
    internal static class SessionConnectedSubscriber { internal static void Invoke(SkytunnelConnection c, EventHandler h) => c.Connected += h; }
    internal static class Token36 { internal static void Invoke(SkytunnelConnection c, EventHandler h) => c.Connected -= h; }
    internal static class Sentinel131 { internal static void Invoke(SkytunnelConnection c, EventHandler h) => c.Disconnected += h; }
    internal static class Sentinel108 { internal static void Invoke(SkytunnelConnection c, EventHandler h) => c.Disconnected -= h; }
    internal static class Sentinel74 { internal static void Invoke(SkytunnelConnection c, EventHandler<MAMessage> h) => c.GenericMessageReceived += h; }
    internal static class MessageReceivedUnsubscriber { internal static void Invoke(SkytunnelConnection c, EventHandler<MAMessage> h) => c.GenericMessageReceived -= h; }
    internal static class MessageResponseFactory { internal static MAMessageResponse Call() => new MAMessageResponse(); }
    internal static class Sentinel7 { internal static void Invoke(MAMessageResponse r, MAMessageResponseStatus s) => r.ResponseCode = s; }
    internal static class MessageIdAccessor { internal static int Invoke(MAMessage m) => m.RequestId; }
    internal static class Sentinel110 { internal static void Invoke(MAMessageResponse r, int v) => r.RequestId = v; }
    internal static class Token37 { internal static Guid Invoke(MAMessage m) => m.SourceInstanceId; }
    internal static class Sentinel130 { internal static void Invoke(MAMessageResponse r, Guid v) => r.ReplyToInstanceId = v; }
    internal static class MessageSessionAccessor { internal static string Invoke(MAMessage m) => m.SourceConnectionId; }
    internal static class Sentinel53 { internal static void Invoke(MAMessageResponse r, string v) => r.ReplyToConnectionId = v; }
    internal static class MessagePayloadAccessor { internal static byte[] Invoke(MAMessage m) => m.Payload; }
    internal static class Token35 { internal static void Invoke(MAMessageResponse r, byte[] v) => r.Payload = v; }
    internal static class Sentinel120 { internal static object Call(byte[] payload) => SkyTunnelPayloadUtilities.CreateDtoFromSkyTunnelPayloadBytes(payload); }
    internal static class DtoSerializer { internal static byte[] Call(object dto) => SkyTunnelPayloadUtilities.GetSkyTunnelPayloadBytesFromDto(dto); }
    // The response goes back as its JSON under its own message type (BaseMessage.ToPacket's layout,
    // which SendMessage builds).
    internal static class Sentinel121 { internal static byte[] Invoke(MAMessageResponse r) => System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(r)); }
    internal static class Sentinel123 { internal static void Invoke(SkytunnelConnection c, byte[] data) => c.SendMessage(SKY_MESSAGE_TYPE.SKY_MA_MESSAGE_RESPONSE, data); }

    // Reader configuration and credential data (018's CredentialHelper).
    internal static class Sentinel78
    {
        internal static byte[] Invoke(DtoConfigDataRequest r) => r.PhoneIdHash;
        internal static byte[] Invoke(DtoInitialConfigDataRequest r) => r.PhoneIdHash;
    }
    internal static class ConfigPermissionsAccessor { internal static ConfigCredentialPermissions Invoke(DtoConfigDataRequest r) => r.Permissions; }
    internal static class Sentinel104
    {
        internal static void Invoke(DtoConfigDataRequest c, byte[] v) => c.PhoneIdHash = v;
        internal static void Invoke(DtoInitialConfigDataRequest c, byte[] v) => c.PhoneIdHash = v;
    }
    internal static class Sentinel23
    {
        internal static void Invoke(DtoConfigData c, long v) => c.EncryptionKeyNumber = v;
        internal static void Invoke(DtoInitialConfigData c, long v) => c.EncryptionKeyNumber = v;
    }
    internal static class Sentinel29 { internal static void Invoke(DtoConfigDataRequest c, ConfigCredentialPermissions v) => c.Permissions = v; }
    internal static class InitialConfigBuilder { internal static DtoCredentialData Call(byte[] phoneIdHash, byte[] key, uint keyNumber) => CredentialHelper.GenerateEncryptedInitialConfigData(phoneIdHash, key, keyNumber); }
    internal static class InitialConfigAssigner { internal static void Invoke(DtoInitialConfigData c, DtoCredentialData v) => c.CredentialData = v; }
    internal static class Sentinel105 { internal static DtoCredentialData Call(byte[] phoneIdHash, byte[] key, ConfigCredentialPermissions p) => CredentialHelper.GenerateEncryptedConfigData(phoneIdHash, key, p); }
    internal static class Sentinel115 { internal static void Invoke(DtoConfigData c, DtoCredentialData v) => c.CredentialData = v; }
    internal static class Sentinel126 { internal static DtoCredentialData Call(byte[] phoneIdHash, byte[] key, uint siteCode, uint cardNumber) => CredentialHelper.GenerateEncryptedCardData(phoneIdHash, key, siteCode, cardNumber); }
    internal static class CredentialDataAssigner { internal static void Invoke(DtoAcsRespToInvitationCodeAccepted r, DtoCredentialData v) => r.CredentialData = v; }
    internal static class ResponseCredentialAccessor { internal static DtoCredentialData Invoke(DtoAcsRespToInvitationCodeAccepted r) => r.CredentialData; }
    internal static class Sentinel38 { internal static byte[] Invoke(DtoCredentialData d) => d.Data; }
    internal static class ResponseCardNumberAssigner { internal static void Invoke(DtoAcsRespToInvitationCodeAccepted r, long v) => r.CredentialNumber = v; }
    internal static class ResponseHolderIdAssigner { internal static void Invoke(DtoAcsRespToInvitationCodeAccepted r, Guid v) => r.CredentialId = v; }
    internal static class ResponseHolderNameAssigner { internal static void Invoke(DtoAcsRespToInvitationCodeAccepted r, string v) => r.CredentialHolderFullName = v; }
    internal static class Sentinel93 { internal static void Invoke(DtoAcsRespToInvitationCodeAccepted r, long v) => r.EncryptionKeyNumber = v; }
    internal static class Token09 { internal static void Invoke(DtoAcsRespToInvitationCodeAccepted r, string v) => r.CustomerSystemName = v; }
    internal static class Token06 { internal static void Invoke(DtoAcsRespToInvitationCodeAccepted r, int v) => r.SiteCode = v; }
    internal static class Sentinel65 { internal static void Call(AesEncryptionKeySize size, ref byte[] key, ref byte[] iv) => AesEncryption.CreateRandomKeyAndInitialVector(size, out key, out iv); }
}

namespace Sentinels
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using CyvoLin;
    using CyvoLin.PluginDescription;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.Integration.Interface;
    using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
    using IXLAVO.Integriti.Integration.IntegritiInterface;

    // Call proxies of MobileCredentialPlugin: each interface member hands on to the job class that
    // has a method of its name and arguments.
    internal static class AssemblyVersionReader { internal static string Invoke(Assembly a) => a.GetName().Version.ToString(); }
    // The company logo is not in the source: a blank placeholder.
    internal static class Sentinel57 { internal static object Invoke() => new System.Drawing.Bitmap(16, 16); }
    internal static class Token47 { internal static object Invoke(DeviceInfo d, EntityChange c) => DorteVioMobileAccessSynchroniser.ConvertToDTO(d, c); }
    internal static class Sentinel41 { internal static IEnumerable<EntitySyncResult> Invoke(DeviceInfo d, IEnumerable<PendingEntitySync> s) => DorteVioMobileAccessSynchroniser.SyncEntityChanges(d, s); }
    internal static class Sentinel101 { internal static GenerateCredentialResult Invoke(DeviceInfo d, GenerateExternalCredentialParams p, User u, string id) => DorteVioMobileAccessGenerator.GenerateCredential(d, p, u, id); }
    internal static class Sentinel90 { internal static IEnumerable<ExternalCredentialData> Invoke(DeviceInfo d, User u, string id) => DorteVioMobileAccessGenerator.GetCurrentCredentials(d, u, id); }
    internal static class Sentinel30 { internal static string Invoke(string code, DeviceInfo d, ExternalCredentialData c) => DorteVioMobileAccessGenerator.GenerateCredentialLink(code, d, c); }
    internal static class CredentialLinkCodeProvider { internal static string Invoke(DeviceInfo d, ExternalCredentialData c) => DorteVioMobileAccessGenerator.GetCredentialLinkCode(d, c); }
    internal static class CredentialSender { internal static ExternalCredentialData Invoke(DeviceInfo d, ExternalCredentialData c) => DorteVioMobileAccessGenerator.SendCredential(d, c); }
    internal static class Token33 { internal static void Invoke(DeviceInfo d) => DorteVioMobileAccessRefreshDevice.RefreshDevice(d); }
    internal static class Sentinel106 { internal static bool Invoke(DeviceInfo d, MobileAccessCommandType t, BaseCommand c) => MobileAccessCommandInvoker.InvokeCommand(d, t, c); }
    // Feature support of the device: mobile credentials; the e-mail custom field (which invitations
    // need) is the one mode set otherwise, the rest take None.
    internal static class ExternalCredentialTypeFeatureSetter { internal static void Invoke(ExternalReaderDeviceInfo d, ExternalCredentialType t) => d.SupportedExternalCredentialTypes = t; }
    internal static class Sentinel96 { internal static void Invoke(ExternalReaderDeviceInfo d, IntegratedDevicePropertySupportMode m) => d.EmailCustomFieldSupport = m; }
    internal static class Sentinel85 { internal static void Invoke(ExternalReaderDeviceInfo d, IntegratedDevicePropertySupportMode m) => d.AssociatedCardTemplateSupport = m; }
    internal static class Sentinel21 { internal static void Invoke(ExternalReaderDeviceInfo d, IntegratedDevicePropertySupportMode m) => d.MobileCustomFieldSupport = m; }
    internal static class Sentinel143 { internal static void Invoke(ExternalReaderDeviceInfo d, IntegratedDevicePropertySupportMode m) => d.RandomiseGeneratedCardNumbersSupport = m; }
    internal static class DeviceRelaySupportSetter { internal static void Invoke(ExternalReaderDeviceInfo d, IntegratedDevicePropertySupportMode m) => d.AssociationsSupport = m; }
    internal static class Sentinel45 { internal static void Invoke(ExternalReaderDeviceInfo d, IntegratedDevicePropertySupportMode m) => d.SyncSettingsSupport = m; }
}
