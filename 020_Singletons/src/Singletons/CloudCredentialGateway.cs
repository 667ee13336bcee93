/*
 * Routes cloud-credential operations (pool lookup, existing credentials, card assignment,
 * credential state and invitations) to one CloudCredentialClient per communication service. Every
 * public method gets its client from GetClient and passes its arguments through unchanged.
 * GetClient keeps each client together with the XML sender settings string it was built from, and
 * a change in that string discards the client and builds a new one. A new client is the
 * ConnectionManager of a running CloudCommunicationService with the same Id when the service
 * manager has one; otherwise it is created from the deserialized settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Util;

namespace Singletons
{
    public static class CloudCredentialGateway
    {
        #region Private Fields
        /// <summary>
        /// Both caches are plain dictionaries keyed by the service Guid and are always written and
        /// removed together, under a lock on clientCache, since request threads call in at once.
        /// </summary>
        private static Dictionary<Guid, CloudCredentialClient> clientCache = new Dictionary<Guid, CloudCredentialClient>();
        private static Dictionary<Guid, string> settingsCache = new Dictionary<Guid, string>();
        #endregion

        #region Public Methods

        public static List<CloudCredentialPoolDetails> GetCloudCredentialPools( IXLAVO.Integriti.DbObjects.CommunicationService communicationService)
        {
            return GetClient(communicationService).GetPoolDetails();
        }

        public static CloudCredentialPoolDetails FindCloudCredentialPool(IXLAVO.Integriti.DbObjects.CommunicationService communicationService,
             string guid)
        {
            return GetClient(communicationService).GetPoolDetailsById(guid);
        }

        public static ExistingCredentialsContainer GetExistingCredentials(IXLAVO.Integriti.DbObjects.CommunicationService communicationService,
            string filter, int count, string guid)
        {
            return GetClient(communicationService).GetExistingCredentials(filter, count, guid);
        }

        public static CloudCredentialAssignCardResponse AssignCard(
            IXLAVO.Integriti.DbObjects.CommunicationService communicationService,
            CloudCredentialRequestDetails request)
        {
            return GetClient(communicationService).AssignCard(request);
        }

        public static void SetCredentialState(
            IXLAVO.Integriti.DbObjects.CommunicationService communicationService,
            string guid, string cardUid, CredentialState state)
        {
            GetClient(communicationService).SetCredentialState(guid, cardUid, state);
        }

        /// <summary>
        /// Unlike the other methods, this one takes the communication service from
        /// parameters.Handler.Value, so the parameters must carry their handler.
        /// </summary>
        public static bool SendInvitation(CloudCredentialSendInvitationParameters parameters)
        {
            return GetClient(parameters.Handler.Value).SendInvitation(parameters);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the cached client for the service's ID unless the settings string stored with it
        /// differs from the current XmlSenderSettings. A null service throws before the lock is
        /// taken.
        /// </summary>
        private static CloudCredentialClient GetClient( IXLAVO.Integriti.DbObjects.CommunicationService communicationService)
        {
            if (communicationService == null)
            {
                throw new ArgumentNullException("The cloud card client isn't available.");
            }
            CloudCredentialClient cloudCredential;
            String cache;
            lock (clientCache)
            {
                if (clientCache.TryGetValue(communicationService.ID, out cloudCredential))
                {
                    // Example: a client cached with settings "A" and a caller passing settings "B"
                    // removes both entries and falls through to build and store a client for "B".
                    // If a client is cached but no settings entry exists, the cached client is
                    // returned.
                    if (settingsCache.TryGetValue(communicationService.ID, out cache) &&
                        cache != communicationService.XmlSenderSettings)
                    {
                        RemoveCachedClient(communicationService.ID);
                    }
                    else
                    {
                        return cloudCredential;
                    }
                }

                // Prefers the connection of a cloud service the manager is already running with a
                // matching Id, so both share one client.
                var cloudService = CommunicationServiceManager.Current.GetServicesOfType<CloudCommunicationService>().FirstOrDefault(s => s.Id == communicationService.ID);
                if (cloudService != null)
                {
                    cloudCredential = cloudService.ConnectionManager;
                }
                else
                {
                    // Otherwise builds a standalone client from the stored XML. ID and Enabled
                    // come from the database record, and Enabled is false only when RunMode is
                    // Disabled.
                    IXLAVO.Integriti.Common.Communication.CloudCredentialServiceSettings settings = SerializeHelper.DeserializeItem<IXLAVO.Integriti.Common.Communication.CommunicationServiceSettings>(communicationService.XmlSenderSettings) as IXLAVO.Integriti.Common.Communication.CloudCredentialServiceSettings;
                    settings.ID = communicationService.ID;
                    settings.Enabled = communicationService.RunMode != CommsServiceRunMode.Disabled;
                    cloudCredential = CloudCredentialClient.Create(settings);
                }

                // Both entries are written inside the lock, so the next call compares against the
                // settings this client was built from.
                settingsCache[communicationService.ID] = communicationService.XmlSenderSettings;
                clientCache[communicationService.ID] = cloudCredential;

                return cloudCredential;
            }
        }

        /// <summary>
        /// Callers must hold the lock on clientCache. Its only caller, GetClient, calls it inside
        /// that lock.
        /// </summary>
        private static void RemoveCachedClient(Guid key)
        {
            settingsCache.Remove(key);
            clientCache.Remove(key);
        }
        #endregion
    }
}
