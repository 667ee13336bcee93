// Members the credential sync (030 CredentialSyncService) reads on cards and their external credentials.
using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjects
{
    public abstract partial class ExternalCredentialData
    {
        /// <summary>
        /// The number the credential is linked to a device by (its link code).
        /// </summary>
        public string CredentialNumber => CredentialLinkCode;

        /// <summary>
        /// Called once CredentialData holds the decrypted payload; a credential whose payload carries
        /// fields of its own reads them here. The base keeps the payload as it is.
        /// </summary>
        public virtual void ParsePayload()
        {
        }
    }

    public abstract partial class CredentialBase
    {
        /// <summary>
        /// The credential types enrolled on one device each (biometrics), which belong to the device
        /// their credential number links them to.
        /// </summary>
        public static HashSet<ExternalCredentialType> IndividualAccessDeviceTypes => BiometricCredentialData.BiometricCredentialTypes;
    }

    public partial class Card
    {
        /// <summary>
        /// After the card's external credentials list changed: each credential refers back to this card.
        /// </summary>
        public void SyncExternalCredentialDataCache()
        {
            foreach (ExternalCredentialData credential in ExternalCredentials)
                credential.Card = this;
        }
    }

    public static class ExternalCredentialTypeExtensions
    {
        /// <summary>The types either flag set holds.</summary>
        public static ExternalCredentialType Combine(this ExternalCredentialType first, ExternalCredentialType second) => first | second;
    }
}
