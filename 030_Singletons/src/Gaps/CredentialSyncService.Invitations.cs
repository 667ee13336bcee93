using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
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

    // IntegrationBridge's names for what the credential sync's update-session cache already does.
    // Not yet written (the bridge's callers alone don't pin them down): GenerateExternalCredentialInvitation,
    // PrepareUpdateSession, CleanUpUpdateSession, VerifyExternalCredential, GetActionGroups.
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
    }
}
