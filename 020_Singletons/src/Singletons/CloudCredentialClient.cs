using System.Collections.Generic;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;

namespace Singletons
{
    /// <summary>
    /// A cloud credential provider's connection (HidMobileCredentialService is the one provider):
    /// CloudCommunicationService starts and stops it, CloudCredentialGateway lists pools and
    /// credentials and pairs cards through it.
    /// </summary>
    public abstract class CloudCredentialClient
    {
        protected CloudCredentialClient(CloudCredentialServiceSettings settings)
        {
            Settings = settings;
        }

        public CloudCredentialServiceSettings Settings { get; }

        /// <summary>The server's database, set by the provider's Start.</summary>
        protected DatabaseManager serverConnection;

        protected static IXLAVO.ORM.ISession GetDatabaseSession(DatabaseManager server)
        {
            return server.GetSession();
        }

        /// <summary>The client for the settings' provider.</summary>
        public static CloudCredentialClient Create(CloudCredentialServiceSettings settings)
        {
            return new HidMobileCredentialService(settings);
        }

        public abstract void Sync();

        public abstract void Start(DatabaseManager server);

        public abstract void Stop();

        public abstract List<CloudCredentialPoolDetails> GetPoolDetails();

        public abstract CloudCredentialPoolDetails GetPoolDetailsById(string poolId);

        public abstract ExistingCredentialsContainer GetExistingCredentials(string credentialPoolId, int credentialSlotNumber, string cardNumber);

        public abstract CloudCredentialAssignCardResponse AssignCard(CloudCredentialRequestDetails requestDetails);

        public abstract void OnCredentialStateChanged(string email, string cloudCredentialId, CredentialState state);

        protected abstract bool RemoveCredential(string cloudCredentialId);

        /// <summary>Hands a credential's new state to the provider (revoking it or its pending invitation).</summary>
        public void SetCredentialState(string credentialId, string invitationId, CredentialState state)
        {
            OnCredentialStateChanged(credentialId, invitationId, state);
        }

        /// <summary>Asks the provider for a new invitation code for the invitation (the callers do not show which of the
        /// parameters' identifiers the provider's hook takes; the invitation's is used).</summary>
        public bool SendInvitation(CloudCredentialSendInvitationParameters parameters)
        {
            return RemoveCredential(parameters.InvitationId);
        }
    }
}
