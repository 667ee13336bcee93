/*
 * Holds the credential helpers of the sync service and a per-session cache of pending credential
 * changes. GetCredentialType resolves a credential type from a device tree, and Encrypt and
 * Decrypt turn byte payloads into encrypted bytes and back through Base64 strings.
 * ValidateGeneratorLicense compares the count of live generated mobile credentials with the
 * licensed units. The nested CachedCredential collects the credentials to add and delete for one
 * card, and each change pushes its expiry forward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.Scheduler;
using IXLAVO.ORM;
using Card = IXLAVO.Integriti.DbObjects.Card;
using SchemaObjectBase = IXLAVO.SchemaManager.SchemaObjectBase;


namespace Singletons
{
    public sealed partial class CredentialSyncService : IEntitySync
    {
        /// <summary>
        /// Recursive walk: a reader device returns its own CredentialInfo, and a non-reader with no
        /// children returns the default. Any other node folds its children's types left to right
        /// with Combine, so a parent with readers A and B yields A.Combine(B). Aggregate has no
        /// seed, which the empty-children check above allows.
        /// </summary>
        private ExternalCredentialType GetCredentialType(InterfaceTypes.DeviceInfo p)
        {
            var readerInfo = p as ExternalReaderDeviceInfo;

            if (readerInfo == null && !p.Children.Any())
                return default(ExternalCredentialType);
            if (readerInfo == null)
                return (p.Children.Select(GetCredentialType)
                                  .Aggregate((first, second) => first.Combine(second)));
            return readerInfo.CredentialInfo;
        }
        /// <summary>
        /// Null or empty input comes back as the same reference. Otherwise the bytes become Base64,
        /// are encrypted with the randomizing header on, and the result is Base64-decoded back into
        /// bytes.
        /// </summary>
        private byte[] Encrypt(byte[] p)
        {
            if (p == null || !p.Any())
                return p;
            var crypto = new EasyCrypto(cryptoKeyId);
            crypto.UseRandomizingHeader = true;
            return Convert.FromBase64String(crypto.Encrypt(Convert.ToBase64String(p), "dkj2G$&4555", null));
        }
        /// <summary>
        /// Mirrors Encrypt's key id and arguments so its output round-trips. Null or empty input is
        /// returned unchanged.
        /// </summary>
        private byte[] Decrypt(byte[] p)
        {
            if (p == null || !p.Any())
                return p;
            var crypto = new EasyCrypto(cryptoKeyId);
            crypto.UseRandomizingHeader = true;
            string decrypted;
            if (crypto.TryDecrypt(Convert.ToBase64String(p), out decrypted, "dkj2G$&4555", null)) return Convert.FromBase64String(decrypted);
            // The second attempt reuses the same instance with the header off, which reads
            // payloads that were encrypted without a randomizing header.
            crypto.UseRandomizingHeader = false;
            if (crypto.TryDecrypt(Convert.ToBase64String(p), out decrypted, "dkj2G$&4555", null)) return Convert.FromBase64String(decrypted);
            // An empty array means neither attempt decrypted the payload.
            return new byte[0];
        }
        /// <summary>
        /// Generators that don't implement the counted-license interface, or whose license value
        /// isn't a FeatureType, pass without any check. The method throws when the feature has zero
        /// units or when the credential count has already reached the units. For example, with 10
        /// units, 9 existing credentials pass and 10 throw.
        /// </summary>
        private void ValidateGeneratorLicense(ISession p, IExternalCredentialGenerator q)
        {
            var countedLicense = q as IExternalCredentialGeneratorCountedLicense;
            if (countedLicense == null)
                return;
            // Enum.IsDefined needs a value of the enum's underlying type, hence the cast to
            // ushort.
            if (!Enum.IsDefined(typeof(FeatureType), (ushort)countedLicense.CountedLicenseType))
                return;
            var feature = (FeatureType)(ushort)countedLicense.CountedLicenseType;
            var units = LicenseManager2.Instance.Dimensions.GetFeatureValue(feature);
            if (units == 0)
                throw new InvalidOperationException($"No units for license feature for driver {q} feature: {feature}");
            // Counts only credentials whose card is in an active or temporary state, that are not
            // revoked and that were generated by this generator's plugin.
            var count = p.CreateLinqQuery<MobileCredentialData>()
                .Count((credential) => (CredentialBase.ActiveCredentialStates.Contains(credential.Card.State) || CredentialBase.TemporaryCredentialStates.Contains(credential.Card.State)) && !credential.Revoked &&
                                 credential.GeneratedBy_PluginID == q.PluginId);
            if (count >= units)
                throw new InvalidOperationException($"Current number of licensed credentials has exceeded allowed license value for driver {q} feature: {feature} - {count}/{units}");
        }
        /// <summary>
        /// Per-session buffer of pending credential additions and deletions for one card. Its
        /// expiry is set at construction and renewed on every add or remove.
        /// </summary>
        private sealed class CachedCredential
        {
            private System.Guid sessionId;
            private long associatedUserId;
            private List<ExternalCredentialData> credentialsToAdd = new List<ExternalCredentialData>();
            private List<System.Guid> credentialsToDelete = new List<System.Guid>();
            private DateTimeOffset expiry;
            private System.Guid cardId;
            private string cardNumber;
            private long cardTemplateId;
            /// <summary>
            /// Defaults to site 1 unless set.
            /// </summary>
            private int siteId = 1;
            public CachedCredential(Guid p)
            {
                this.sessionId = p;
                RefreshExpiry();
            }
            public Guid SessionId
            {
                get
                {
                    return sessionId;
                }
                set
                {
                    sessionId = value;
                }
            }
            public long AssociatedUserID
            {
                get
                {
                    return associatedUserId;
                }
                set
                {
                    associatedUserId = value;
                }
            }
            public List<ExternalCredentialData> CredentialsToAdd
            {
                get
                {
                    return credentialsToAdd;
                }
                set
                {
                    credentialsToAdd = value;
                }
            }
            public List<Guid> CredentialsToDelete
            {
                get
                {
                    return credentialsToDelete;
                }
                set
                {
                    credentialsToDelete = value;
                }
            }
            public DateTimeOffset Expiry
            {
                get
                {
                    return expiry;
                }
                set
                {
                    expiry = value;
                }
            }
            public Guid CardId
            {
                get
                {
                    return cardId;
                }
                set
                {
                    cardId = value;
                }
            }
            public string CardNumber
            {
                get
                {
                    return cardNumber;
                }
                set
                {
                    cardNumber = value;
                }
            }
            public long CardTemplateId
            {
                get
                {
                    return cardTemplateId;
                }
                set
                {
                    cardTemplateId = value;
                }
            }
            public int SiteId
            {
                get
                {
                    return siteId;
                }
                set
                {
                    siteId = value;
                }
            }
            /// <summary>
            /// Returns this instance so calls can be chained.
            /// </summary>
            public CredentialSyncService.CachedCredential AddCredential(ExternalCredentialData p)
            {
                CredentialsToAdd.Add(p);
                RefreshExpiry();
                return this;
            }
            /// <summary>
            /// Drops only the first queued addition with this ID. The ID is still appended to the
            /// deletions, even when it was only queued, so calling twice records it twice.
            /// </summary>
            public CredentialSyncService.CachedCredential RemoveCredential(Guid credentialId)
            {
                var existing = CredentialsToAdd.FirstOrDefault(credential => credential.ID == credentialId);
                if (existing != null)
                    CredentialsToAdd.Remove(existing);
                CredentialsToDelete.Add(credentialId);
                RefreshExpiry();
                return this;
            }
            /// <summary>
            /// Sliding window of 60 minutes from IntegritiTime.Now. A change made 30 minutes after
            /// creation moves the expiry to 90 minutes after creation.
            /// </summary>
            public void RefreshExpiry()
            {
                var now = IntegritiTime.Now;
                Expiry = now.AddMinutes(60);
            }
        }
    }
}
