using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.ORM;

namespace Singletons
{
    public sealed partial class DeviceSyncQueue
    {
        /// <summary>
        /// The external-credential invitation service IntegrationBridge calls: the credential sync
        /// (CredentialSyncService), whose session cache holds the update sessions.
        /// </summary>
        public CredentialSyncService InvitationHelper => CredentialSync as CredentialSyncService;
    }

    // IntegrationBridge's names for what the credential sync's update-session cache does; the
    // session's expiry (the replies' SessionExpiry) is GetCacheExpiry.
    public sealed partial class CredentialSyncService
    {
        /// <summary>The credentials an update session holds (GetCachedCredentials).</summary>
        public IEnumerable<ExternalCredentialData> GetCachedExternalCredentialData(Guid sessionId) => GetCachedCredentials(sessionId);

        /// <summary>Sends a stored or cached credential's invitation (SendCredentialById).</summary>
        public string TriggerEmailSend(ISession session, IntegratedDevice device, Guid credentialId) => SendCredentialById(session, device, credentialId);

        /// <summary>Keeps an update session alive (InvalidateCache renews its expiry).</summary>
        public void UpdateItemLastAccessTime(Guid sessionId) => InvalidateCache(sessionId);

        /// <summary>Drops a credential from an update session; the card's owner is kept as the session's owner.</summary>
        public void RemoveExternalCredentialInvitation(Guid sessionId, Guid cardId, Guid externalCredentialId) => GetOrAddSessionId(sessionId, cardId, externalCredentialId);

        /// <summary>
        /// Opens an update session for a user's card (new or existing): the desired card number and
        /// the device's card template are kept with it; answers the session and the card's
        /// present credentials.
        /// </summary>
        public Tuple<Guid, IEnumerable<ExternalCredentialSummary>> PrepareUpdateSession(ISession session, IntegrationStartUpdateExternalCredentialMsg request, User user, Card card)
        {
            Guid sessionId = Guid.NewGuid();
            entries[sessionId] = CreateEntry(sessionId, card.ID, request.DesiredCardNumber, request.IntegratedDevice, user);
            IEnumerable<ExternalCredentialSummary> existing = (card.ExternalCredentials ?? new List<ExternalCredentialData>()).Select(credential => BuildCredentialSummary(credential, card.CardNumber, false)).ToList();
            return Tuple.Create(sessionId, existing);
        }

        /// <summary>
        /// The device's plug-in generates a credential for the user (licence checked first); it is
        /// stored encrypted in the update session until the session is closed.
        /// </summary>
        public ExternalCredentialSummary GenerateExternalCredentialInvitation(ISession session, IntegrationGenerateExternalCredentialMsg request, User user)
        {
            IntegratedDevice device = request.IntegratedDevice;
            var generator = Server.ServerContext.PluginLoader.GetInterface(device.PluginGuid) as IExternalCredentialGenerator;
            if (generator == null)
                throw new Exception(string.Format(StringTable.ReadString(10464), device.ToString()));
            GenerateCredentialResult result = GenerateCardData(session, generator, device.ConvertDeviceInfo(), request.Params, user);
            ExternalCredentialData credential = result.GeneratedCredential;
            credential.CredentialDataEncrypted = Encrypt(credential.CredentialData);
            Guid sessionId = request.UpdateExternalCredentialSessionId;
            entries.AddOrUpdate(sessionId,
                id => new CachedCredential(id) { CardId = request.ExistingCardId, AssociatedUserID = user.ID }.AddCredential(credential),
                (id, cached) => cached.AddCredential(credential));
            return BuildCredentialSummary(credential, result.CredentialSerialNumber, true);
        }

        /// <summary>The plug-in's credential for the user, once the generator's licence allows one more.</summary>
        private GenerateCredentialResult GenerateCardData(ISession session, IExternalCredentialGenerator generator, DeviceInfo deviceInfo, GenerateExternalCredentialParams generateParams, User user)
        {
            ValidateGeneratorLicense(session, generator);
            return generator.GenerateCredential(deviceInfo, generateParams, user, null);
        }

        /// <summary>
        /// Closes an update session. Persisted, its removals are deleted and its credentials are put
        /// on the card (created when the session has none); answers the card's ID, Guid.Empty when
        /// there is no such session.
        /// </summary>
        public Guid CleanUpUpdateSession(ISession session, IntegratedDevice device, bool persist, Guid sessionId)
        {
            if (!entries.TryRemove(sessionId, out CachedCredential cached))
                return Guid.Empty;
            if (!persist)
                return cached.CardId;
            foreach (Guid id in cached.CredentialsToDelete)
            {
                ExternalCredentialData removed = session.GetObject<ExternalCredentialData>(id);
                if (removed != null)
                    session.Delete(removed);
            }
            Card card = cached.CardId == Guid.Empty ? null : session.GetObject<Card>(cached.CardId);
            User user = session.GetObject<User>(cached.AssociatedUserID);
            foreach (ExternalCredentialData credential in cached.CredentialsToAdd)
                card = EnsureCard(session, user, cached.CardTemplateId, new GenerateCredentialResult { CredentialSerialNumber = cached.CardNumber }, credential, card, device.ID);
            return card?.ID ?? cached.CardId;
        }
    }
}
