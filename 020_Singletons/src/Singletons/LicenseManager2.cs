/*
 * Holds the system's license state and answers licensing questions for the rest of the program. It
 * reads the encrypted client license state from the database and the stored license key records,
 * then decodes them against the system's product key. From these it rebuilds a LicenseManager of
 * limits (Dimensions) and the current ProductType. Callers use it to require features, limits,
 * product types and activation, and to count controllers and client seats. Product keys and
 * activation codes are also kept in the local machine registry. A single shared instance is set
 * through Initialize. Changes to license key data arriving from the database messaging service
 * trigger a refresh and the LicenseChanged event.
 */
using IXLAVO.Integriti.Common.Exceptions;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.Exceptions;
using static IXLAVO.Integriti.SharedTypes.LoginParameters;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Net;
using Microsoft.Win32;
using System.Data;
using ProductKind = ActionCommands.ProductType;

namespace Singletons
{
    /// <summary>
    /// Keeps decoded license data in instance fields (cachedActivation, otherLicenses, Dimensions,
    /// ProductType), and RefreshLicenses replaces them. Anything read between refreshes reflects
    /// the last successful refresh.
    /// </summary>
    public class LicenseManager2 : IDisposable
    {
        /// <summary>
        /// Shared instance, set only by Initialize and null until then.
        /// </summary>
        private static LicenseManager2 instance = null;

        /// <summary>
        /// Key of the encrypted ClientLicenseState entry in the database store, shared by every
        /// store read and write here.
        /// </summary>
        private const string StoreKey = "Store1";
        /// <summary>
        /// Number of days below which a product without a full license is reported as TrialLimited;
        /// also passed as the format argument of the trial message.
        /// </summary>
        private const int TrialLimit = 25;

        private BaseDBManager serverConnection;
        /// <summary>
        /// Numeric form of the system's product key, set during SyncCachedActivation and used to
        /// decode each license key.
        /// </summary>
        private ulong systemCode;

        public static LicenseManager2 Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Replaces the shared instance and points FeaturePermissions.LicensedFeature at it.
        /// </summary>
        public static void Initialize(LicenseManager2 instance)
        {
            LicenseManager2.instance = instance;
            // The lambda reads the static field each time it runs, so a later Initialize call
            // redirects it. While the instance is null, every feature reports as unlicensed.
            FeaturePermissions.LicensedFeature = feature => LicenseManager2.instance != null && LicenseManager2.instance.HasFeature(feature);
        }

        /// <summary>
        /// Raised with null event args when controller license key data or license key data changes
        /// in the database.
        /// </summary>
        public event EventHandler LicenseChanged;

        /// <summary>
        /// Result computed by checkCachedActivationState; ValidateActivation throws for every value
        /// except Activated.
        /// </summary>
        public enum ActivationState
        {
            Activated = 0,
            NotActivated = 1,
            TrialLimited = 2,
        }

        private ActivationState cachedActivationState;

        /// <summary>
        /// Written by checkCachedActivationState on each GetActivationState or ValidateActivation
        /// call, so a value set from outside lasts only until the next such call.
        /// </summary>
        public ActivationState CachedActivationState
        {
            get { return cachedActivationState; }
            set { cachedActivationState = value; }
        }

        /// <summary>
        /// Registry value names, placed under the base path chosen by registryHive for the product
        /// kind.
        /// </summary>
        private const string productKeyRegistryValue = "ProductKey";
        private const string activationCodeRegistryValue = "ActivationCode";
        private const string licensedVersionRegistrySubkeyName = "LicensedVersion";

        /// <summary>
        /// Key of the running product, read once when the object is created and matched against
        /// each server activation's key range.
        /// </summary>
        private ProductKey activationKey = ProductKeys.GetCurrent();

        /// <summary>
        /// Feature limits and counts from the last RefreshLicenses; a default LicenseManager until
        /// the first one.
        /// </summary>
        public LicenseManager Dimensions { get; private set; }

        /// <summary>
        /// Undefined until RefreshLicenses copies it from Dimensions.
        /// </summary>
        public ProductKind ProductType { get; private set; }

        /// <summary>
        /// A decoded server activation together with the key record it came from; IsExact marks an
        /// exact key range match, which SyncCachedActivation prefers.
        /// </summary>
        private class LicenseCandidate
        {
            /// <summary>
            /// Empty candidate used when no activation qualifies: Activation stays unset, IsExact
            /// is false and KeyData is a new empty LicenseKeyData.
            /// </summary>
            public LicenseCandidate()
            {
            }

            public LicenseCandidate(ActivationInfo activation, LicenseKeyData keyData, ProductKey productKey)
            {
                Activation = activation;
                KeyData = keyData;
                // Exactness is checked against the product key passed in, which is always
                // activationKey in this class.
                IsExact = activation.KeyRange.MatchesExactly(productKey);
            }

            public ActivationInfo Activation { get; private set; }

            public LicenseKeyData KeyData { get; private set; } = new LicenseKeyData();

            public bool IsExact { get; private set; }
        }

        /// <summary>
        /// Current best server activation, replaced by SyncCachedActivation.
        /// </summary>
        private LicenseCandidate cachedActivation = new LicenseCandidate();
        /// <summary>
        /// License features other than server activations, collected by the last
        /// SyncCachedActivation.
        /// </summary>
        private List<LicenseFeature> otherLicenses = new List<LicenseFeature>();
        /// <summary>
        /// Serializes the body of ScheduleSeatCheck within this process.
        /// </summary>
        private object locker = new object();

        /// <summary>
        /// Starts with an empty LicenseManager and Undefined product type; RefreshLicenses must run
        /// before limits mean anything.
        /// </summary>
        public LicenseManager2(BaseDBManager dbManager)
        {
            ProductType = ProductKind.Undefined;
            this.serverConnection = dbManager;
            Dimensions = new LicenseManager();
            // Subscribes to database change messages; Dispose removes this handler.
            serverConnection.MessagingServices.MessageReceived += DbManager_MessageReceived;
        }

        public bool IsLicensedProduct()
        {
            return ProductKindInfo.IsLicensedProduct(ProductType);
        }

        public bool IsTrialProduct()
        {
            return ProductKindInfo.IsTrialProduct(ProductType);
        }

        /// <summary>
        /// Returns the raw product key bytes from the first IntegritiSystemInfo record. The result
        /// is an empty array if that record is missing or no encrypted license state exists yet.
        /// </summary>
        public byte[] GetSystemInfoBlob()
        {
            using (var session = serverConnection.GetSession())
            {
                var info = session.CreateQuery<IntegritiSystemInfo>().FirstResult();

                if (info == null || !HasActivationRecord())
                    return new byte[0];

                return info.ProductKey;
            }
        }

        /// <summary>
        /// The ID of this system's IntegritiSystemInfo record; Guid.Empty while there is none.
        /// </summary>
        public Guid GetIntegritiId()
        {
            using (var session = serverConnection.GetSession())
            {
                var info = session.CreateQuery<IntegritiSystemInfo>().FirstResult();
                return info != null ? info.ID : Guid.Empty;
            }
        }

        /// <summary>
        /// Formats the key bytes of the cached activation's record, so the value depends on the
        /// last RefreshLicenses; with no activation it formats the empty default KeyData.
        /// </summary>
        public string GetSystemInfoHash()
        {
            return IXLAVO.Skytunnel.Common.Licensing.KeyFormatter.FormatSoftwareKeyData(cachedActivation.KeyData.KeyData);
        }

        /// <summary>
        /// With reset true, the stored license state is overwritten with a fresh
        /// ClientLicenseState. Otherwise a fresh state is written only when the entry is missing or
        /// empty, so an existing state is kept.
        /// </summary>
        public void SaveActivationState(bool reset)
        {
            using (DbConnection connection = (DbConnection)serverConnection.ConnectionManager.CreateDbConnection())
            {
                connection.Open();
                var store = new EncryptedDbStore(connection, null);
                if (reset)
                {
                    store.Save(StoreKey, new ClientLicenseState().ToXml());
                    return;
                }

                string state;
                // An entry that exists but holds an empty string counts as missing here.
                if (!store.TryLoad(StoreKey, out state) || String.IsNullOrEmpty(state))
                {
                    store.Save(StoreKey, new ClientLicenseState().ToXml());
                }
            }
        }

        /// <summary>
        /// Reports only whether the store entry exists: an empty stored string still counts as a
        /// record.
        /// </summary>
        public bool HasActivationRecord()
        {
            using (DbConnection connection = (DbConnection)serverConnection.ConnectionManager.CreateDbConnection())
            {
                connection.Open();
                var store = new EncryptedDbStore(connection, null);
                string state;
                return store.TryLoad(StoreKey, out state);
            }
        }

        /// <summary>
        /// Rebuilds the cached license data. Nothing changes if there is no system info record or
        /// no stored license state.
        /// </summary>
        public void RefreshLicenses()
        {
            using (var session = serverConnection.GetSession())
            {
                var info = session.CreateQuery<IntegritiSystemInfo>().FirstResult();
                if (info == null || !HasActivationRecord())
                    return;

                // Loads the license key records selected by a NoneOf filter on Zeitgeist over the
                // Normal and Subscription key types.
                List<LicenseKeyData> licenses = session.CreateQuery<LicenseKeyData>()
                                                .Where(Filter.NoneOf("Zeitgeist", new[] { LicenseKeyType.Normal, LicenseKeyType.Subscription })).List();

                // Drops every record whose formatted key text is in the revoked list. The callback
                // returns false, so GetKeys does not write the state back.
                GetKeys(state =>
                {
                    licenses = licenses.Where(match => !state.RevokedLicenseKeys.Contains(IXLAVO.Skytunnel.Common.Licensing.KeyFormatter.FormatSoftwareKeyData(match.KeyData))).ToList();
                    return false;
                });

                // Must run before Dimensions is rebuilt, since both use the same filtered list.
                SyncCachedActivation(info, licenses);

                ulong code = info != null ? LicenseCodec.ToUInt64(info.ProductKey) : 0xffff;
                // The limits are evaluated against the database's UTC clock rather than the local
                // one.
                Dimensions = new LicenseManager(code, licenses, session.GetDatabaseUTCNow());
                ProductType = Dimensions.ProductType;
                // Hands the formatted product key to LicenseCache so it uses the same system code.
                LicenseCache.SetSystemCode(IXLAVO.Skytunnel.Common.Licensing.KeyFormatter.FormatSoftwareKeyData(info.ProductKey));
            }
        }

        /// <summary>
        /// Decodes each license record against the system code and splits the results into server
        /// activation candidates and other features. It then stores the best candidate and the
        /// feature list.
        /// </summary>
        private void SyncCachedActivation(IntegritiSystemInfo info, List<LicenseKeyData> licenses)
        {
            if (info == null)
                return;

            try
            {
                // If the product key cannot be converted, the outer catch resets both cached
                // values to empty.
                systemCode = LicenseCodec.ToUInt64(info.ProductKey);

                List<LicenseFeature> features = new List<LicenseFeature>();
                List<LicenseCandidate> candidates = new List<LicenseCandidate>();

                foreach (var o in licenses)
                {
                    try
                    {
                        // A record that fails to decode or check throws into the inner catch and
                        // is skipped, and the remaining records are still processed.
                        LicenseFeature ckActivation = LicenseCodec.Decode(o.KeyData, systemCode);

                        // Keys not activated for this system code are skipped.
                        if (!ckActivation.IsActivated(systemCode)) continue;

                        // Records flagged AllowTrial are kept only when they decode to a
                        // TrialLicense feature.
                        if (o.AllowTrial && ckActivation.Feature != FeatureType.TrialLicense)
                            continue;

                        if (ckActivation.Feature == FeatureType.ServerActivation)
                        {
                            // A server activation counts only if its key range covers this
                            // product's key and it has not expired by local time.
                            if (ckActivation.Activation.KeyRange.IsActivated(activationKey))
                            {
                                if (!ckActivation.Activation.IsExpired(DateTime.Now))
                                    candidates.Add(new LicenseCandidate(ckActivation.Activation, o, activationKey));
                            }
                        }
                        else
                        {
                            features.Add(ckActivation);
                        }
                    }
                    catch { }
                }

                // OrderByDescending on a bool puts exact matches first and keeps list order among
                // equals. For example, with candidates [range, exact, exact] the first exact one
                // wins; with none the empty candidate is used.
                cachedActivation = candidates.OrderByDescending(match => match.IsExact).FirstOrDefault() ?? new LicenseCandidate();
                otherLicenses = features;
            }
            catch
            {
                // Any failure outside the per-record loop leaves no activation and no features
                // instead of partial results.
                cachedActivation = new LicenseCandidate();
                otherLicenses = new List<LicenseFeature>();
            }
        }

        /// <summary>
        /// Loads the ClientLicenseState inside a serializable transaction and passes it to the
        /// callback. It saves the state back only when the callback returns true, then commits.
        /// </summary>
        private void GetKeys(Func<ClientLicenseState, bool> update)
        {
            using (DbConnection connection = (DbConnection)serverConnection.ConnectionManager.CreateDbConnection())
            {
                connection.Open();
                // Up to five attempts. A DbException discards the transaction and retries. If all
                // five fail, the method returns without error and the callback's changes are not
                // committed.
                for (int attempt = 0; attempt < 5; attempt++)
                {
                    try
                    {
                        using (DbTransaction transaction = connection.BeginTransaction(IsolationLevel.Serializable))
                        {
                            var store = new EncryptedDbStore(connection, transaction);
                            string xml;
                            // A missing store entry throws a LicensingException rather than
                            // handing the callback an empty state.
                            if (!store.TryLoad(StoreKey, out xml))
                                throw new LicensingException(TS.Translate(ResourceStrings.FromMilliseconds(112396)));

                            ClientLicenseState state = ClientLicenseState.FromXml(xml);
                            // The callback may also run on several attempts, so callers that
                            // collect results from it can see it more than once.
                            if (update(state))
                                store.Save(StoreKey, state.ToXml());

                            transaction.Commit();
                            return;
                        }
                    }
                    catch (DbException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Ignores every message that is not a DataChangedMessage.
        /// </summary>
        private void DbManager_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            var msg = e.Message as DataChangedMessage;

            if (msg == null)
                return;
            // A controller license key change only notifies listeners, while a license key change
            // first refreshes the cached licenses.
            if (typeof(ControllerLicenseKeyData) == msg.EntityType)
            {
                var handle = LicenseChanged;
                if (handle != null)
                    handle(this, null);
            }
            else if (typeof(LicenseKeyData) == msg.EntityType)
            {
                // Refreshing before raising the event lets handlers see the new Dimensions and
                // ProductType.
                RefreshLicenses();

                var handle = LicenseChanged;
                if (handle != null)
                    handle(this, null);
            }
        }

        /// <summary>
        /// Returns the authorized client machines from the stored license state; the callback
        /// returns false, so nothing is written.
        /// </summary>
        public List<ClientSeatInfo> GetClientSeats()
        {
            List<ClientSeatInfo> ret = new List<ClientSeatInfo>();
            // If GetKeys retries after the callback ran, machines are appended again to the same
            // list.
            GetKeys(v => { ret.AddRange(v.AuthorizedClientMachines); return false; });
            return ret;
        }

        /// <summary>
        /// Removes the key from the revoked list and saves the state. It then loads the
        /// LicenseKeyData whose License equals the key bytes and saves it back; if no record
        /// exists, it returns after the un-revoke.
        /// </summary>
        public void ActivateLicense(string licenseKey)
        {
            using (var session = serverConnection.GetSession())
            {
                byte[] key = IXLAVO.Skytunnel.Common.Licensing.KeyFormatter.GetKeyData(licenseKey);
                // Returning true makes GetKeys write the changed state.
                GetKeys(state =>
                {
                    state.RevokedLicenseKeys.Remove(IXLAVO.Skytunnel.Common.Licensing.KeyFormatter.FormatSoftwareKeyData(key));
                    return true;
                });

                // Key bytes are parsed once and used both for the revoked-list text and for this
                // lookup.
                var keyData = session.CreateQuery<LicenseKeyData>().Where(Filter.Equal("License", key)).FirstResult();
                if (keyData == null)
                    return;

                session.Save(keyData);
            }
        }

        /// <summary>
        /// Refreshes licenses, then returns true only if the formatted key is in the revoked list.
        /// </summary>
        public bool CheckLicenseKey(string licenseKey)
        {
            RefreshLicenses();
            bool isRevoked = false;
            byte[] key = IXLAVO.Skytunnel.Common.Licensing.KeyFormatter.GetKeyData(licenseKey);
            // Read-only access: the callback returns false, so the state is not saved.
            GetKeys(state =>
            {
                isRevoked = state.RevokedLicenseKeys.Contains(IXLAVO.Skytunnel.Common.Licensing.KeyFormatter.FormatSoftwareKeyData(key));
                return false;
            });
            return isRevoked;
        }

        /// <summary>
        /// Throws IntegritiException when the current product or licensed features do not allow the
        /// client application type, and returns otherwise.
        /// </summary>
        public void RequireProductType(ClientApplicationType application)
        {
            FeatureType feature = FeatureType.None;
            switch (application)
            {
                // Both configuration client types are always allowed.
                case ClientApplicationType.StandaloneConfigurationClient:
                    return;
                case ClientApplicationType.ConfigurationClient:
                    return;
                case ClientApplicationType.DatabaseClient:
                    if (ProductKinds.SupportsDatabaseClient(ProductType))
                        return;
                    throw new IntegritiException(TS.TranslateFS(ResourceStrings.FromMilliseconds(112523), EnumDescriptionTypeConverter.GetEnumDescription(application)));
                case ClientApplicationType.ReportingClient:
                    feature = FeatureType.ReportingClient;
                    break;
                case ClientApplicationType.CardholderRegistrationTerminal:
                    feature = FeatureType.CardholderRegistrationTerminal;
                    break;
                case ClientApplicationType.MobileClient:
                    feature = FeatureType.MobileClient;
                    break;
                case ClientApplicationType.IntegrationClient:
                    feature = FeatureType.IntegrationClient;
                    break;
                case ClientApplicationType.WebClient:
                    if (ProductKinds.SupportsWebClient(ProductType))
                        return;
                    throw new IntegritiException(TS.TranslateFS(ResourceStrings.FromMilliseconds(112523), EnumDescriptionTypeConverter.GetEnumDescription(application)));
                default:
                    throw new IntegritiException(ResourceStrings.FromMilliseconds(112610));
            }
            // Reached only for the application types mapped to a feature above; the rest returned
            // or threw inside the switch.
            if (!HasFeature(feature))
            {
                throw new IntegritiException(TS.TranslateFS(ResourceStrings.FromMilliseconds(112523), EnumDescriptionTypeConverter.GetEnumDescription(application)));
            }
        }

        /// <summary>
        /// Throws the same translated message whenever the predicate over Dimensions returns false.
        /// </summary>
        public void RequireAuthorized(Predicate<LicenseManager> predicate, string reason)
        {
            if (!predicate(Dimensions))
            {
                throw new IntegritiException(TS.Translate(ResourceStrings.FromMilliseconds(112659)));
            }
        }

        /// <summary>
        /// True for loopback addresses and for any address the local host name resolves to; null or
        /// a failed DNS lookup gives false.
        /// </summary>
        public static bool IsLocalAddress(IPAddress address)
        {
            if (address == null)
                return false;

            if (IPAddress.IsLoopback(address))
                return true;

            try
            {
                // Compares against every address returned for the local host name, so a second
                // network adapter also counts as local.
                if (Dns.GetHostAddresses(Dns.GetHostName()).Any(a => address.Equals(a)))
                    return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// All feature checks in this class go through Dimensions, so they reflect the last
        /// RefreshLicenses.
        /// </summary>
        public bool HasFeature(FeatureType feature)
        {
            return Dimensions.HasFeature(feature);
        }

        public void RequireFeature(FeatureType feature)
        {
            if (!HasFeature(feature))
            {
                throw new IntegritiException(TS.TranslateFS(ResourceStrings.FromMilliseconds(112875), EnumDescriptionTypeConverter.GetEnumDescription(feature)));
            }
        }

        /// <summary>
        /// Passes the value to Dimensions.IsFeatureUnlocked, which decides whether the feature's
        /// limit allows it.
        /// </summary>
        public bool HasFeatureLimit(FeatureType feature, int value)
        {
            return Dimensions.IsFeatureUnlocked(feature, value);
        }

        public void RequireFeatureLimit(FeatureType feature, int value)
        {
            if (!HasFeatureLimit(feature, value))
            {
                throw new IntegritiException(TS.TranslateFS(ResourceStrings.FromMilliseconds(112960), EnumDescriptionTypeConverter.GetEnumDescription(feature), value));
            }
        }

        /// <summary>
        /// Returns false with a translated message when a limit would be passed, and true with an
        /// empty message otherwise.
        /// </summary>
        public bool TryReserveController(int controllerId, out string message)
        {
            using (var session = serverConnection.GetSession())
            {
                Controller controller = session.GetObject<Controller>(controllerId);
                // The partition count check runs only for controllers in a partition with an ID
                // above zero and only for restricted users. It fails when the query's count is
                // greater than Feature56Count.
                if (controller.PartitionID > 0)
                {
                    if (!PermissionChecker.IsUnrestricted())
                    {
                        if ((int)session.ExecuteScalar(ResourceStrings.FromMilliseconds(113071), controller.PartitionID) > Dimensions.Feature56Count)
                        {
                            message = TS.Translate(ResourceStrings.FromMilliseconds(113213));
                            return false;
                        }
                    }
                }

                // A null or non-int scalar result is treated as zero.
                int? count = session.ExecuteScalar(String.Format(ResourceStrings.FromMilliseconds(113276)), controllerId) as int?;
                if (!count.HasValue)
                    count = 0;

                // The check is inclusive: with MaxUsers 4, a count of 4 passes and 5 fails.
                if (count <= Dimensions.MaxUsers)
                {
                    message = "";
                    return true;
                }
                message = TS.Translate(ResourceStrings.FromMilliseconds(113424));
            }
            return false;
        }

        /// <summary>
        /// Only controller entities are limited; every other entity type can be operated.
        /// </summary>
        public bool CanOperateEntity(ISession ses, long dbobjectId)
        {
            // Integriti controllers are checked against ControllerLimit and other controllers
            // against Feature44Count, both through the session's dialect.
            if (NaturalKey.GetEntityType(dbobjectId) == EntityType.Controller)
            {
                if (ControllerBase.IsControllerIntegritiController(NaturalKey.GetPartitionOrControllerID(dbobjectId)))
                {
                    return ProviderExtensions.ToDialect(ses).IsWithinLimit(ses, dbobjectId, Dimensions.ControllerLimit);
                }
                return ProviderExtensions.ToDialect(ses).IsWithinLimit(ses, dbobjectId, Dimensions.Feature44Count);
            }
            return true;
        }

        /// <summary>
        /// Counts the reader hardware rows with this UUID and passes when the count is at most
        /// CameraLimit.
        /// </summary>
        public bool IsWithinControllerLimit(Guid ACRId)
        {
            using (var session = serverConnection.GetSession())
            {
                return (int)session.ExecuteScalar("Select Count(ID) from Controller_Hardware_AccessControlReader where HardwareUUID = ?", ACRId) <= Dimensions.CameraLimit;
            }
        }

        /// <summary>
        /// Refreshes the activation state and throws a LicensingException for NotActivated or
        /// TrialLimited.
        /// </summary>
        public void ValidateActivation()
        {
            checkCachedActivationState();
            if (CachedActivationState == ActivationState.NotActivated)
            {
                throw new LicensingException(TS.Translate(ResourceStrings.FromMilliseconds(113723)));
            }
            if (CachedActivationState == ActivationState.TrialLimited)
            {
                // TrialLimit is passed as the format argument, so the message shows the 25-day
                // threshold.
                throw new LicensingException(TS.TranslateFS(ResourceStrings.FromMilliseconds(113834), TrialLimit));
            }
        }

        public ActivationState GetActivationState()
        {
            checkCachedActivationState();
            return CachedActivationState;
        }

        /// <summary>
        /// Refreshes licenses and then sets CachedActivationState from the cached activation and
        /// remaining days.
        /// </summary>
        private void checkCachedActivationState()
        {
            RefreshLicenses();

            // Uses the candidate chosen by SyncCachedActivation; the result depends on whether its
            // key range covers this product's key.
            var keyToUse = cachedActivation.Activation;
            if (!keyToUse.KeyRange.IsActivated(activationKey))
            {
                CachedActivationState = ActivationState.NotActivated;
                return;
            }

            // Products in FullLicenseProducts skip the days check and are Activated once the key
            // range matches.
            if (!ProductKinds.FullLicenseProducts.Contains(ProductType))
            {
                // Strictly below the limit: 24 days remaining gives TrialLimited, 25 gives
                // Activated.
                if (Dimensions.DaysRemaining < TrialLimit)
                {
                    CachedActivationState = ActivationState.TrialLimited;
                    return;
                }
            }
            CachedActivationState = ActivationState.Activated;
        }

        /// <summary>
        /// The product kind is the top byte of the code.
        /// </summary>
        public static ProductKind ProductKindFromCode(ulong code)
        {
            // For example, 0x0300000000000000 shifts to 0x03, which is cast to ProductKind 3.
            return (ProductKind)(byte)((code >> 56) & 0xFF);
        }

        public static void SaveProductKey(ProductKind productKind, byte[] productKey)
        {
            RegistryHelper.SetValue(Registry.LocalMachine, registryHive(productKind), productKeyRegistryValue, productKey);
        }

        public static void SaveActivationCode(ProductKind productKind, byte[] actCode)
        {
            RegistryHelper.SetValue(Registry.LocalMachine, registryHive(productKind), activationCodeRegistryValue, actCode);
        }

        /// <summary>
        /// Writes the version only if it is higher than the stored one or the stored value is
        /// missing or unreadable.
        /// </summary>
        public static void SaveLicensedVersion(ProductKind productKind, int version)
        {
            object result = null;
            // For example, a stored 5 and version 4 return without writing, while stored 5 and
            // version 6 overwrite it.
            if (RegistryHelper.TryGetValue(Registry.LocalMachine, registryHive(productKind), licensedVersionRegistrySubkeyName, out result))
            {
                try
                {
                    // A stored value that cannot be converted falls through to overwrite it.
                    if (Convert.ToInt32(result) >= version)
                        return;
                }
                catch (Exception)
                {
                }
            }
            RegistryHelper.SetValue(Registry.LocalMachine, registryHive(productKind), licensedVersionRegistrySubkeyName, version);
        }

        /// <summary>
        /// Returns null when the value is missing or not a byte array; registryHive throws for
        /// product kinds outside both product lists.
        /// </summary>
        public static byte[] LoadProductKey(ProductKind i)
        {
            object result = null;

            if (RegistryHelper.TryGetValue(Registry.LocalMachine, registryHive(i), productKeyRegistryValue, out result))
                return result as byte[];

            return null;
        }

        public static byte[] LoadActivationCode(ProductKind i)
        {
            object result = null;
            if (RegistryHelper.TryGetValue(Registry.LocalMachine, registryHive(i), activationCodeRegistryValue, out result))
                return result as byte[];

            return null;
        }

        /// <summary>
        /// Product kinds in both lists get the Skycommand and Integriti hardware types; a kind in
        /// neither list gets an empty list.
        /// </summary>
        public List<Controller.ControllerHardwareTypes> GetControllerHardwareTypes(ProductKind productKind)
        {
            var hardwareTypes = new List<Controller.ControllerHardwareTypes>();
            if (ProductKinds.SkycommandProducts.Contains(productKind))
            {
                hardwareTypes.Add(Controller.ControllerHardwareTypes.SkycommandController);
                hardwareTypes.Add(Controller.ControllerHardwareTypes.SkytunnelController);
            }
            if (ProductKinds.IntegritiProducts.Contains(productKind))
            {
                hardwareTypes.AddRange(new[] { Controller.ControllerHardwareTypes.Integriti_ISC, Controller.ControllerHardwareTypes.Integriti_IAC });
                hardwareTypes.AddRange(new[] { Controller.ControllerHardwareTypes.Infiniti_ISC, Controller.ControllerHardwareTypes.Infiniti_IAC });
            }
            return hardwareTypes;
        }

        /// <summary>
        /// Integriti products are checked first, so a kind in both lists uses the Integriti base
        /// path; any other kind throws LicensingSystemException.
        /// </summary>
        private static string registryHive(ProductKind i)
        {
            if (ProductKinds.IntegritiProducts.Contains(i))
                return RegistryPaths.IntegritiBasePath;

            if (ProductKinds.SkycommandProducts.Contains(i))
                return RegistryPaths.SkycommandBasePath;

            throw new LicensingSystemException("Unknown Base Key for product type");
        }

        /// <summary>
        /// Copies the limits from the manager's Dimensions into a FeatureBox. It also lists each
        /// feature limit and, after it, one entry per child feature.
        /// </summary>
        public static FeatureBox BuildFeatureBox(LicenseManager2 manager)
        {
            FeatureBox tInstance = new FeatureBox();
            tInstance.MaxIpCameraDevices = manager.Dimensions.CameraLimit;
            tInstance.MaxIpAdapters = manager.Dimensions.ControllerLimit;
            tInstance.MaxSerialAdapters = manager.Dimensions.GetFeatureValue(FeatureType.SerialAdapters);
            tInstance.MaxLegacyCameraDevices = manager.Dimensions.GetFeatureValue(FeatureType.LegacyCameras);
            tInstance.MaxIOModules = manager.Dimensions.GetFeatureValue(FeatureType.LegacyCameras);

            var licensesList = new List<FeatureBox.License>();
            // Each limit adds one entry, plus one entry for every FeatureLimit whose ParentFeature
            // is that limit's feature.
            foreach (KeyValuePair<FeatureType, int> keyValuePair in manager.Dimensions.FeatureLimits)
            {
                var tLicense = new FeatureBox.License();
                tLicense.FeatureNumber = (int)keyValuePair.Key;
                tLicense.FeatureValue = keyValuePair.Value;
                tLicense.Name = EnumDescriptionTypeConverter.GetEnumDescription(keyValuePair.Key);
                licensesList.Add(tLicense);

                // Child entries use the parent feature's value rather than a value of their own.
                foreach (var kvp in FeatureLimit.All.Where(match => match.Value.ParentFeature == keyValuePair.Key))
                {
                    var lic = new FeatureBox.License();
                    lic.FeatureNumber = (int)kvp.Key;
                    lic.FeatureValue = keyValuePair.Value;
                    lic.Name = EnumDescriptionTypeConverter.GetEnumDescription(keyValuePair.Key);
                    licensesList.Add(lic);
                }
            }
            tInstance.Licenses = licensesList;
            return tInstance;
        }

        /// <summary>
        /// Builds seats from reserved workstations, reserved operators and floating seats, then
        /// assigns each current connection to the first seat that accepts it.
        /// </summary>
        public ClientSeatStatus GetClientSeatStatus(ISession session)
        {
            ClientSeatStatus clientSeatStatus = new ClientSeatStatus();

            // Workstations are sorted by host name in the query and operators by user name in
            // memory, so reserved seats come first in that order.
            var workstations = session.CreateLinqQuery<Workstation>().Where(w => w.HasReservedClientSeat).OrderBy(w => w.HostName).ToList();
            var operators = session.CreateLinqQuery<Operator>().Where(o => o.HasReservedClientSeat).ToList().OrderBy(x => x.UserName).ToList();

            clientSeatStatus.SeatUsage.AddRange(workstations.Select(q => new ClientSeatUsage(q)));
            clientSeatStatus.SeatUsage.AddRange(operators.Select(q => new ClientSeatUsage(q)));
            var clientConnections = session.CreateLinqQuery<ClientConnection>().ToList();

            // Web floating connections are excluded from the count, and five spare seats are added
            // on top.
            var clientCount = clientConnections.Count(q => q.SeatType != ClientConnection.ClientSeatType.WebFloating) + 5;

            // Floating seats fill up to ReaderCount minus reserved seats, but never more than
            // clientCount. For example, ReaderCount 10, 3 reserved seats and 4 non-web connections
            // give clientCount 9, so min(9, 7) = 7 floating seats.
            clientSeatStatus.SeatUsage.AddRange(Enumerable.Range(0, Math.Min(clientCount, Math.Max(0, Dimensions.ReaderCount - clientSeatStatus.SeatUsage.Count))).Select(q => new ClientSeatUsage()));
            // Web seats are capped by Feature74Count and clientCount; nothing is added to
            // WebSeatUsage before this point in the method.
            clientSeatStatus.WebSeatUsage.AddRange(Enumerable.Range(0, Math.Min(clientCount, Math.Max(0, Dimensions.Feature74Count - clientSeatStatus.WebSeatUsage.Count))).Select(q => new ClientSeatUsage()));

            // Connections are matched in query order, and reserved seats are tried before floating
            // ones because they were added first.
            foreach (var connection in clientConnections)
            {
                bool matchesKnownDevice = false;
                // Web floating connections look only at web seats, and all others look only at the
                // regular seats.
                foreach (var usage in (connection.SeatType == ClientConnection.ClientSeatType.WebFloating) ? clientSeatStatus.WebSeatUsage : clientSeatStatus.SeatUsage)
                {
                    if (usage.AssignConnection(connection))
                    {
                        matchesKnownDevice = true;
                        break;
                    }
                }
                if (!matchesKnownDevice)
                {
                    clientSeatStatus.ConnectionsNotUsingSeats.Add(connection);
                }
            }

            return clientSeatStatus;
        }

        /// <summary>
        /// Chooses a seat type for the connection and enforces the reserved-seat and multiple-login
        /// rules. Allowed connections are saved; otherwise it throws and the transaction is not
        /// committed.
        /// </summary>
        public void ScheduleSeatCheck(ClientConnection cachedClientConnection, bool allowSeatUpgrade, ReservedSeatBehaviours reservedSeatBehaviour)
        {
            // The work runs through DeadlockVictimAvenger.SaveVictim under the label
            // LogClientConnection with the count 5.
            IXLAVO.Util.DeadlockVictimAvenger.SaveVictim("LogClientConnection", () =>
            {
                // The lock prevents two checks in this process from reading seat usage at the same
                // time and giving the same seat away.
                lock (locker)
                {
                    using (ISession session = serverConnection.GetSession())
                    {
                        // Seat usage is read and the connection saved in one RepeatableRead
                        // transaction.
                        using (ITransaction transaction = session.BeginTransaction(System.Data.IsolationLevel.RepeatableRead))
                        {
                            ClientSeatStatus clientSeatInfo = GetClientSeatStatus(session);

                            cachedClientConnection.SeatType = getClientSeatInfo(cachedClientConnection, clientSeatInfo, allowSeatUpgrade);

                            // Workstation and Unauthorized results need further checks before the
                            // connection is saved.
                            if (cachedClientConnection.SeatType == ClientConnection.ClientSeatType.Workstation || cachedClientConnection.SeatType == ClientConnection.ClientSeatType.Unauthorized)
                            {
                                // When the logged-in operator exists and the behaviour is Ask,
                                // this always throws InsufficientClientSeatsException, telling the
                                // caller whether a reserved terminal seat or a reserved seat is
                                // involved.
                                if (AclFilterBuilder.FindOperator(session, cachedClientConnection.LoggedInOperator.UserName) != null && reservedSeatBehaviour == ReservedSeatBehaviours.Ask)
                                {
                                    SeatExceptionThrower(cachedClientConnection, clientSeatInfo,
                                        (cachedClientConnection.SeatType == ClientConnection.ClientSeatType.Workstation) ? InsufficientClientSeatsException.ClientSeatInfo.ReservedTerminalSeat : InsufficientClientSeatsException.ClientSeatInfo.ReservedSeat
                                        );
                                }

                                var operatorType = AclFilterBuilder.FindOperator(session, cachedClientConnection.LoggedInOperator.UserName)?.OperatorType;
                                // Applies only when the operator type explicitly disallows
                                // multiple logins; a null permission set skips the check.
                                if (operatorType != null && operatorType.FeaturePermissions?.AllowMultipleLogins == false)
                                {
                                    // User names are compared case-insensitively to find seats
                                    // already holding this operator's connections.
                                    var workstations1 = clientSeatInfo.SeatUsage.Where(match => match.Connections.Any(c => c.LoggedInOperator.UserName.ToLowerInvariant() == cachedClientConnection.LoggedInOperator.UserName.ToLowerInvariant()));

                                    if (workstations1.Any())
                                    {
                                        // Throws when the operator already holds seats and none of
                                        // them could take this connection.
                                        if (!workstations1.Any(match => match.CouldUse(cachedClientConnection)))
                                        {
                                            SeatExceptionThrower(cachedClientConnection, clientSeatInfo, InsufficientClientSeatsException.ClientSeatInfo.ReservedSeat);
                                        }
                                    }
                                }
                            }

                            // Any connection still Unauthorized is rejected and never saved.
                            if (cachedClientConnection.SeatType == ClientConnection.ClientSeatType.Unauthorized)
                            {
                                throw new IntegritiException(TS.Translate(ResourceStrings.FromMilliseconds(282528)));
                            }

                            // The seat type chosen above is persisted with the connection before
                            // commit.
                            session.Save(cachedClientConnection);

                            transaction.Commit();
                        }
                    }
                }
            }, 5
            );
        }

        /// <summary>
        /// Always throws. The exception lists the operator's existing connections grouped by host
        /// name, each with its joined application type descriptions.
        /// </summary>
        private static void SeatExceptionThrower(ClientConnection cachedClientConnection, ClientSeatStatus clientSeatInfo, InsufficientClientSeatsException.ClientSeatInfo insufficientClientSeatsInfo)
        {
            InsufficientClientSeatsException e = new InsufficientClientSeatsException(TS.Translate(ResourceStrings.FromMilliseconds(114167)));
            e.ReservedSeatInfo = insufficientClientSeatsInfo;

            e.ExistingConnections = new List<ExistingSeat>();
            foreach (var seatOwners in clientSeatInfo.FindExistingOperatorConnection(cachedClientConnection).GroupBy(q => q.HostName))
            {
                var existingSeat = new ExistingSeat();
                existingSeat.HostName = seatOwners.Key;
                existingSeat.Description = String.Join(ResourceStrings.FromMilliseconds(2954), seatOwners.Select(q => EnumDescriptionTypeConverter.GetEnumDescription(q.ApplicationType)));
                e.ExistingConnections.Add(existingSeat);
            }

            throw e;
        }

        /// <summary>
        /// Picks the seat type for a connection from the computed seat usage, returning
        /// Unauthorized when no seat could take it.
        /// </summary>
        private static ClientConnection.ClientSeatType getClientSeatInfo(ClientConnection cachedClientConnection, ClientSeatStatus clientSeatInfo, bool allowSeatUpgrade)
        {
            var clientApplicationTypes = new List<ClientApplicationType>();
            clientApplicationTypes.Add(ClientApplicationType.DatabaseClient);
            clientApplicationTypes.Add(ClientApplicationType.ConfigurationClient);
            clientApplicationTypes.Add(ClientApplicationType.StandaloneConfigurationClient);

            // Database and configuration clients may run without a seat when upgrading is allowed.
            // Another unseated connection of the same application type on this machine already
            // marked NonSeatHolder blocks this.
            if (clientApplicationTypes.Contains(cachedClientConnection.ApplicationType) && allowSeatUpgrade)
            {
                if (!clientSeatInfo.ConnectionsNotUsingSeats.Any(c => c.ApplicationType == cachedClientConnection.ApplicationType
                    && c.Server.ID == MachineSettings.MachineId
                    && c.SeatType == ClientConnection.ClientSeatType.NonSeatHolder))
                {
                    return ClientConnection.ClientSeatType.NonSeatHolder;
                }
            }

            // Cardholder registration terminals try web seats first and fall back to regular
            // seats.
            if (cachedClientConnection.ApplicationType == ClientApplicationType.CardholderRegistrationTerminal)
            {
                if (clientSeatInfo.WebSeatUsage.FirstOrDefault(o => o.CouldUse(cachedClientConnection)) != null)
                {
                    return ClientConnection.ClientSeatType.WebFloating;
                }
            }

            // Takes the first regular seat that could take the connection, so reserved seats are
            // preferred over floating ones.
            var seatType = clientSeatInfo.SeatUsage.FirstOrDefault(o => o.CouldUse(cachedClientConnection));
            if (seatType == null)
            {
                return ClientConnection.ClientSeatType.Unauthorized;
            }

            // Seat types without a mapping throw InvalidOperationException.
            switch (seatType.SeatType)
            {
                case ClientSeatUsage.SeatTypes.Floating:
                    return ClientConnection.ClientSeatType.Floating;
                case ClientSeatUsage.SeatTypes.ReservedForOperator:
                    return ClientConnection.ClientSeatType.Operator;
                case ClientSeatUsage.SeatTypes.ReservedForWorkstation:
                    return ClientConnection.ClientSeatType.Workstation;
                default:
                    throw new InvalidOperationException(ResourceStrings.FromMilliseconds(114256));
            }
        }

        /// <summary>
        /// Detaches the database message handler added in the constructor, so no further change
        /// messages reach this object.
        /// </summary>
        public void Dispose()
        {
            serverConnection.MessagingServices.MessageReceived -= DbManager_MessageReceived;
        }
    }
}
