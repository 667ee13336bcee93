/*
 * Keeps KeyWatcher system users in step with Integriti users, and caches, per KeyWatcher
 * connection, which KeyWatcher user record each Integriti user maps to and at which sites it is
 * registered. AddSystemUserToCache fills that cache from users already on the device,
 * UpdateSystemUser creates or refreshes the device record and its cache entry, and
 * RemoveSystemUser drops a site and deletes the device record once no site is left. One set of
 * KeyWatcher user numbers in use, loaded from the device at construction, lets
 * CreateKeyWatcherUser pick an unused number. Card credentials are chosen by card template ranking
 * and converted to the 16-value card data array carried by the device user record. The shared
 * instance is reached through Instance once Initialise has been called, and the add, update and
 * remove paths change the caches under one lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.Integration.Interface;
using Transitions = IXLAVO.Integriti.Integration.Interface.Transitions;
using SystemUser = KeyWatcherPlugin.KWAdminSys.MW_SystemUser;
using KeyWatcherPlugin.KWAdminSys;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace KeyWatcherPlugin
{
    /// <summary>
    /// Holds the user caches for all KeyWatcher connections and turns Integriti user changes into
    /// KeyWatcher system user creates, updates and deletes.
    /// </summary>
    public class KeyWatcherSystemUserManager
    {
        /// <summary>
        /// Backing field for Instance; it stays null until Initialise is called, because the
        /// constructor does not register itself.
        /// </summary>
        private static KeyWatcherSystemUserManager privateInstance;
        private IApi m_api;
        private IHostInterface m_hostInterface;

        /// <summary>
        /// Guards m_usersCache and m_systemUserIDCache in AddSystemUserToCache, UpdateSystemUser
        /// and RemoveSystemUser, so two updates for the same connection cannot both add an entry
        /// for the same user or take the same user number. GetSystemUserID and GetSystemUserTouchID
        /// read the caches without taking it.
        /// </summary>
        private object m_userUpdateLock = new object();

        /// <summary>
        /// Outer key is the connection and inner key is the Integriti user ID, so lookups depend on
        /// how KeyWatcherConnectionDetails compares as a dictionary key. An inner dictionary is
        /// created on first use for a connection by AddConnectionDetailsToCache.
        /// </summary>
        private Dictionary<KeyWatcherConnectionDetails, Dictionary<long, SystemUserDetails>> m_usersCache = 
            new Dictionary<KeyWatcherConnectionDetails, Dictionary<long, SystemUserDetails>>();

        /// <summary>
        /// KeyWatcher user numbers (mKWTUserID) known to be taken. It is one set shared by every
        /// connection, although the constructor fills it from the single connection it is given.
        /// </summary>
        private HashSet<int> m_systemUserIDCache;

        /// <summary>
        /// The connection for connectionDetails and deviceID must already be available from
        /// KeyWatcherConnectionManager, since PopulateSystemUserIDHashSet calls a method on it
        /// without a null check.
        /// </summary>
        public KeyWatcherSystemUserManager(IApi api, IHostInterface hostInterface, KeyWatcherConnectionDetails connectionDetails, Guid deviceID)
        {
            m_api = api;
            m_hostInterface = hostInterface;
            m_systemUserIDCache = PopulateSystemUserIDHashSet(connectionDetails, deviceID);
        }

        public static KeyWatcherSystemUserManager Instance
        {
            get
            {
                return privateInstance;
            }
            private set { privateInstance = value; }
        }



        /// <summary>
        /// Replaces the shared instance; callers that read Instance before this call get null.
        /// </summary>
        public static void Initialise(KeyWatcherSystemUserManager newManager)
        {
            Instance = newManager;
        }

        /// <summary>
        /// Records a user that already exists on the device, found by user.ID, under the Integriti
        /// user ID, and adds siteID to its sites. Nothing is written to the device here.
        /// </summary>
        public void AddSystemUserToCache(KeyWatcherConnectionDetails connectionDetails, Guid deviceID, long integritiUserID, int siteID, SiteUserDetails user, LoggingOracle loggingOracle)
        {
            lock (m_userUpdateLock)
            {
                // The first user seen for a connection creates that connection's inner dictionary,
                // so the indexer on the next line cannot miss.
                if (!m_usersCache.Keys.Contains(connectionDetails))
                {
                    AddConnectionDetailsToCache(connectionDetails, loggingOracle);
                }

                Dictionary<long, SystemUserDetails> systemOperatorIDDict = m_usersCache[connectionDetails];

                //If the user already exists then update
                if (systemOperatorIDDict.Keys.Contains(integritiUserID))
                {
                    loggingOracle.WriteToLog(LogLevel.Info,
                        $"SystemUser {user} found in cache, updating." +
                        $" Preserving SystemUserID for {connectionDetails}, " +
                        $"potential issue is that DBs that were filled with test data in testing. " +
                        $"Resolution is to clean these DBs of any users not created through the KW Plugin.");
                    // An existing entry keeps its KeyWatcher IDs and only gains the site, so the
                    // same user listed at several sites shares one device record.
                    systemOperatorIDDict[integritiUserID].SiteIDs.Add(siteID);
                    return;
                }

                KeyWatcherConnection connection = KeyWatcherConnectionManager.Instance.GetConnection(connectionDetails, deviceID);

                // When the device cannot be reached the user is left out of the cache, and a later
                // UpdateSystemUser will treat the user as not cached.
                if (connection == null || !connection.Started)
                {
                    loggingOracle.WriteToLog(LogLevel.Warning,  $"Unable to connect to KeyWatcher {connectionDetails.Address}. Ignoring user..");
                    return;
                }

                SystemUser newlyFoundUser = connection.GetSystemUser(user.ID, loggingOracle);

                if (newlyFoundUser == null)
                {
                    loggingOracle.WriteToLog(LogLevel.Info, $"Could not find any user similar to KeyWatcher user {user} in KeyWatcher after creation");
                    return;
                }

                loggingOracle.WriteToLog(LogLevel.Info, $"Found User {user} in KeyWatcher");

                // message holds the user's KeyWatcher user number, which is stored as TouchID and
                // marked as taken below.
                int message = newlyFoundUser.mKWTUserID;
                // The entry keeps the device record ID as ID, a display string made of the first
                // name, "|0x" and the employee ID, and the user number as TouchID; for example
                // name Ann and employee ID 42 give "Ann|0x42".
                SystemUserDetails systemOperator = new SystemUserDetails(newlyFoundUser.mID, newlyFoundUser.mFName + "|0x" + newlyFoundUser.mEmployeeID, message);

                systemOperator.SiteIDs.Add(siteID);
                systemOperatorIDDict.Add(integritiUserID, systemOperator);

                // Marks the number as taken so CreateKeyWatcherUser will not hand it to another
                // user.
                if (!m_systemUserIDCache.Contains(message))
                {
                    var added = m_systemUserIDCache.Add(message);
                }

            }
        }

        /// <summary>
        /// Returns true when the device and the cache hold the user's current data, and false when
        /// the device cannot be reached or a create or update fails. Cached users whose row version
        /// has not increased only gain the site. Otherwise the device record is refreshed or
        /// created and the cache entry is updated or added.
        /// </summary>
        public bool UpdateSystemUser(KeyWatcherConnectionDetails connectionDetails, Guid deviceID, int siteID, IXLAVO.Integriti.DbObjects.User user, LoggingOracle loggingOracle)
        {
            // Connection availability is checked before the lock, so an unreachable device returns
            // false without touching the caches.
            KeyWatcherConnection connection = KeyWatcherConnectionManager.Instance.GetConnection(connectionDetails, deviceID);

            if (connection == null || !connection.Started)
            {
                loggingOracle.WriteToLog(LogLevel.Warning, $"Unable to connect to KeyWatcher {connectionDetails.Address}. Ignoring user..");
                return false;
            }

            SystemUser kwUser = null;
            Dictionary<long, SystemUserDetails> systemOperatorIDDict;
            int kwID;
            SystemUserDetails currentUser;
            lock (m_userUpdateLock)
            {
                if (!m_usersCache.Keys.Contains(connectionDetails))
                {
                    AddConnectionDetailsToCache(connectionDetails, loggingOracle);
                }

                systemOperatorIDDict = m_usersCache[connectionDetails];

                //If the user already exists and new user is different to user found on site then update
                if (systemOperatorIDDict.Keys.Contains(user.ID))
                {
                    currentUser = systemOperatorIDDict[user.ID];

                    // A cached row version at least as high as the incoming one means the user is
                    // treated as unchanged, for example cached 12 and incoming 12, so no device
                    // call is made.
                    if (currentUser.LatestRowVersion >= user.RowVersion)
                    {
                        //Add siteID
                        if (!currentUser.SiteIDs.Contains(siteID))
                            currentUser.SiteIDs.Add(siteID);

                        loggingOracle.WriteToLog(LogLevel.Info, $"No changes for user {user} on device {deviceID}");
                        return true;
                    }


                    // The device record is fetched by the cached record ID, not by the Integriti
                    // ID.
                    kwUser = connection.GetSystemUser(currentUser.ID, loggingOracle);

                    //If can't find user in KW site, delete from cache
                    if (kwUser == null)
                    {
                        // The stale entry is dropped so that the cache check further down fails
                        // and a new entry is added after the device record is recreated.
                        systemOperatorIDDict.Remove(user.ID);
                    }
                    else
                    {
                        // For a user still on the device only the card credential fields are
                        // refreshed; name, employee ID and PIN keep the values read from the
                        // device.
                        SetUserCredential(user, kwUser, connectionDetails, loggingOracle);
                    }
                }

                //If no information found about Integriti user, create a new dummy
                if (kwUser == null)
                {
                    // Builds a fresh record with mID -1 from the Integriti user, taking the user
                    // number from the custom field when one is set and -1 otherwise.
                    kwUser = MapMwUserFromIntegrityUser(connectionDetails, user, loggingOracle);
                }

                kwID = -1;
                //If no kwID firstly
                if (kwUser.mKWTUserID == -1)
                {
                    kwID = CreateKeyWatcherUser(user, kwUser, connection, connectionDetails, loggingOracle);
                }
                //If change userid in cache
                else
                {
                    // A known number is sent as an add-or-update; the return value is the device
                    // record ID, or -1 on failure.
                    kwID = connection.AddOrUpdateSystemUser(kwUser, loggingOracle);

                    if (kwID == -1)
                    {
                        // The device's last error text, when there is one, is added to a critical
                        // integration alarm so the failure is visible outside the log.
                        MW_Error mw = connection.GetLastSystemClientError();
                        string errorMessage = "";
                        if (mw != null)
                            errorMessage = mw.mDescription;

                        loggingOracle.WriteReview($"Failed to update User {user}, possibly no new user ids available. {errorMessage}", null,
                            null, Transitions.IntegrationAlarm, Levels.Critical, DateTimeOffset.Now);
                    }
                }

                //If kwID is still invalid, return false
                if (kwID == -1)
                {
                    return false;
                }

                loggingOracle.WriteToLog(LogLevel.Info, $"Added new user :{user} to KeyWatcher");

                //Updated the hashed cached system user
                if (systemOperatorIDDict.Keys.Contains(user.ID))
                {
                    currentUser = systemOperatorIDDict[user.ID];
                    // When the user number changed, the old number is released from the taken set
                    // and the new one recorded, keeping the set in step with the cache.
                    if (currentUser.TouchID != kwUser.mKWTUserID)
                    {
                        if (m_systemUserIDCache.Contains(currentUser.TouchID))
                        {
                            var Removed = m_systemUserIDCache.Remove(currentUser.TouchID);
                        }
                        currentUser.TouchID = kwUser.mKWTUserID;
                        if (!m_systemUserIDCache.Contains(currentUser.TouchID))
                        {
                            var added = m_systemUserIDCache.Add(currentUser.TouchID);
                        }
                    }
                    // ID takes the record ID returned by the device call, and the row version is
                    // stored so the same change is skipped next time.
                    currentUser.ID = kwID;
                    currentUser.LatestRowVersion = user.RowVersion;

                    //Add siteID
                    if (!currentUser.SiteIDs.Contains(siteID))
                        currentUser.SiteIDs.Add(siteID);

                    loggingOracle.WriteToLog(LogLevel.Info, $"Cache Updated for existing user with type {user}.");
                    return true;
                }
                //or no hashed user cached
                else
                {
                    // New entries use the Integriti name, "|0x" and the Integriti user number as
                    // the display string, with the user number assigned on the device as TouchID.
                    SystemUserDetails systemUser = new SystemUserDetails(kwID, user.Name + "|0x" + user.Number, kwUser.mKWTUserID);
                    systemUser.SiteIDs.Add(siteID);
                    systemUser.LatestRowVersion = user.RowVersion;
                    systemOperatorIDDict.Add(user.ID, systemUser);

                    if (!m_systemUserIDCache.Contains(kwUser.mKWTUserID))
                    {
                        var added = m_systemUserIDCache.Add(kwUser.mKWTUserID);
                    }


                    loggingOracle.WriteToLog(LogLevel.Info, $"New user added to cache type {user}.");
                }
            }
            return true;
        }

        /// <summary>
        /// Unregisters the user from one site and deletes the device record only when no other site
        /// still uses it; for example sites {3, 7} minus 3 leaves {7}, so the record is kept.
        /// </summary>
        public void RemoveSystemUser(KeyWatcherConnectionDetails connectionDetails, int siteID, Guid deviceID, IXLAVO.Integriti.DbObjects.User user, LoggingOracle loggingOracle)
        {
            lock (m_userUpdateLock)
            {
                Dictionary<long, SystemUserDetails> systemOperatorIDDict;
                // Without a cache for this connection there is nothing to remove, and the device
                // is not contacted.
                if (!m_usersCache.TryGetValue(connectionDetails, out systemOperatorIDDict))
                {
                    loggingOracle.WriteToLog(LogLevel.Error, $"No Cache for keywatcher {deviceID}.");
                    return;
                }

                SystemUserDetails currentUser;
                if (!systemOperatorIDDict.TryGetValue(user.ID, out currentUser))
                {
                    loggingOracle.WriteToLog(LogLevel.Warning, $"Cached operator dictionary did not contain user with ID{user} to remove.");
                    return;
                }

                // The site is removed before the connection is checked, so it stays removed from
                // the entry even when the device cannot be reached.
                currentUser.SiteIDs.Remove(siteID);

                if (currentUser.SiteIDs.Count > 0)
                {
                    loggingOracle.WriteToLog(LogLevel.Info, $"Keeping user {user} in KeyWatcher, still registered at other sites.");
                    return;
                }

                KeyWatcherConnection connection = KeyWatcherConnectionManager.Instance.GetConnection(connectionDetails, deviceID);

                if (connection == null || !connection.Started)
                {
                    loggingOracle.WriteToLog(LogLevel.Warning, $"Unable to connect to KeyWatcher {connectionDetails.Address}. Ignoring user..");
                    return;
                }


                // -1 is passed as the first argument and the cached record ID as the second.
                if (!connection.DeleteKeyWatcherUser(-1, currentUser.ID, loggingOracle))
                {
                    // On failure the cache entry stays in place with its sites already removed, so
                    // a later call can find it again.
                    loggingOracle.WriteReview($"Failed to delete system user with ID:{currentUser.ID} and Number:{currentUser.TouchID}.", null,
                        null, Transitions.IntegrationAlarm, Levels.Critical, DateTimeOffset.Now);
                    return;
                }

                loggingOracle.WriteToLog(LogLevel.Info, $"Removed User {user} from KeyWatcher");

                // The user number is not taken out of m_systemUserIDCache here, so
                // CreateKeyWatcherUser will skip it.
                systemOperatorIDDict.Remove(user.ID);
            }
        }

        /// <summary>
        /// Called only under m_userUpdateLock and only after the key was found absent, since
        /// Dictionary.Add throws on a duplicate key.
        /// </summary>
        private void AddConnectionDetailsToCache(KeyWatcherConnectionDetails connectionDetails, LoggingOracle loggingOracle)
        {
            loggingOracle.WriteToLog(LogLevel.Info, $"Adding new connection to cache. {connectionDetails.Address} / {connectionDetails.Username}..");
            m_usersCache.Add(connectionDetails, new Dictionary<long, SystemUserDetails>());
        }

        /// <summary>
        /// Tries user numbers in rising order, skipping those already taken, until the device
        /// accepts one; returns the device record ID or -1. On success the number is also written
        /// to the Integriti user's custom field so the next mapping reuses it. The loop stops once
        /// generatedNumber reaches 999999.
        /// </summary>
        private int CreateKeyWatcherUser(IXLAVO.Integriti.DbObjects.User integritiUser, SystemUser kwUser, KeyWatcherConnection kwConnection, KeyWatcherConnectionDetails connectionDetails, LoggingOracle loggingOracle)
        {
            //Find first number not in cache from 1 to 999,999.
            int generatedNumber = 1;
            loggingOracle.WriteToLog(LogLevel.Info, $"Creating user {integritiUser} in KeyWatcher {connectionDetails.Address}");

            while (generatedNumber < 999999)
            {
                // Taken numbers are skipped without a device call; with {1, 2, 4} taken, 3 is the
                // first number tried.
                if (m_systemUserIDCache.Contains(generatedNumber))
                {
                    ++generatedNumber; continue;
                }

                // The candidate number is set on the record passed in, so after the loop the
                // caller's kwUser carries the number that was last tried.
                kwUser.mKWTUserID = generatedNumber;
                int touchID = kwConnection.AddOrUpdateSystemUser(kwUser, loggingOracle);
                if (touchID != -1)
                {
                    var session = m_api.GetSession();
                    // Saving the number on the Integriti user makes
                    // MapIntegritiDataToKeyWatcherUser read it next time, so UpdateSystemUser
                    // takes the update path instead of creating again.
                    integritiUser.CustomFieldAccessor.SetValue(connectionDetails.CustomFieldKeyWatcherUserID, generatedNumber, default(FieldType));
                    m_api.Save(integritiUser, session);
                    loggingOracle.WriteToLog(LogLevel.Info, $"Successfully created KeyWatcher user {touchID} for user {integritiUser} on KeyWatcher {connectionDetails.Address}");
                    return touchID;
                }

                MW_Error mw = kwConnection.GetLastSystemClientError();

                string errorMessage = "";
                if (mw != null)
                    errorMessage = mw.mDescription;

                // Only the device's duplicate-number message is treated as a clash worth retrying;
                // any other error stops the search at once with a critical alarm.
                if (!errorMessage.Contains("User Number already exists"))
                {
                    loggingOracle.WriteReview($"Failed to update User {integritiUser}. {errorMessage}", null,
                        null, Transitions.IntegrationAlarm, Levels.Critical, DateTimeOffset.Now);
                    return -1;
                }
                else
                    m_systemUserIDCache.Add(generatedNumber++);
            }

            // Reached only when every candidate number was taken or clashed.
            loggingOracle.WriteReview($"Failed to update User {integritiUser}, no new number available.", null,
                null, Transitions.IntegrationEvent, Levels.Critical, DateTimeOffset.Now);
            return -1;
        }

        /// <summary>
        /// Returns the cached device record ID for the Integriti user on this connection, or -1
        /// when the connection or user is not cached.
        /// </summary>
        public int GetSystemUserID(KeyWatcherConnectionDetails connectionDetails, long integritiUserID)
        {
            if (!m_usersCache.Keys.Contains(connectionDetails))
            {
                return -1;
            }

            var systemOperator = m_usersCache[connectionDetails];
            if (!systemOperator.Keys.Contains(integritiUserID))
            {
                return -1;
            }

            return systemOperator[integritiUserID].ID;
        }

        /// <summary>
        /// Returns the cached KeyWatcher user number, or -1 when the connection or user is not
        /// cached.
        /// </summary>
        public int GetSystemUserTouchID(KeyWatcherConnectionDetails connectionDetails, long integritiUserID)
        {
            if (!m_usersCache.Keys.Contains(connectionDetails))
            {
                return -1;
            }

            var systemOperator = m_usersCache[connectionDetails];
            if (!systemOperator.Keys.Contains(integritiUserID))
            {
                return -1;
            }

            return systemOperator[integritiUserID].TouchID;
        }

        /// <summary>
        /// Fills a device record from the Integriti user: name, employee ID from the user number,
        /// user number from the custom field, PIN, and then card data.
        /// </summary>
        private void MapIntegritiDataToKeyWatcherUser(KeyWatcherConnectionDetails connectionDetails, IXLAVO.Integriti.DbObjects.User user, SystemUser kwUser, LoggingOracle loggingOracle)
        {
            object customNumber = user.CustomFieldAccessor.GetValue(connectionDetails.CustomFieldKeyWatcherUserID);
            kwUser.mFName = user.Name;
            kwUser.mEmployeeID = user.Number.ToString();
            // A missing custom field value gives -1, which UpdateSystemUser reads as "no number
            // yet" and sends to CreateKeyWatcherUser.
            kwUser.mKWTUserID = customNumber != null ? Convert.ToInt32(customNumber) : -1;
            // With UseQualifyPINAsKeyWatcherPIN the Integriti security PIN must parse as an int,
            // or int.Parse throws; otherwise the PIN custom field is used, and Convert.ToInt32
            // turns a null value into 0.
            kwUser.mKWTUserPIN = connectionDetails.UseQualifyPINAsKeyWatcherPIN
                ? int.Parse(user.SecurityPin)
                : Convert.ToInt32(user.CustomFieldAccessor.GetValue(connectionDetails.CustomFieldKeyWatcherUserPIN));
            SetUserCredential(user, kwUser, connectionDetails, loggingOracle);
        }

        /// <summary>
        /// When SyncUserCardData is off the record's card fields are left untouched. Otherwise the
        /// active card with the lowest ranking is written, with unranked cards after ranked ones,
        /// and card data is cleared when there is no active card.
        /// </summary>
        private void SetUserCredential(IXLAVO.Integriti.DbObjects.User user, SystemUser kwUser, KeyWatcherConnectionDetails connectionDetails, LoggingOracle loggingOracle)
        {
            if (connectionDetails.SyncUserCardData)
            {
                if (user.Cards.Any())
                {
                    List<Tuple<long?, Card>> credentials = new List<Tuple<long?, Card>>();

                    bool brokenCard = false;
                    //Get all cards which have data in the custom field
                    foreach (Card card in user.Cards)
                    {
                        // Cards without a card type cannot be ranked or converted; they are
                        // skipped and reported once after the loop.
                        if (card.CardType == null)
                        {
                            if (!brokenCard)
                            {
                                brokenCard = true;
                            }
                            continue;
                        }

                        CardTemplate cardTemplate = m_api.GetObject<CardTemplate>(card.CardType.ID);

                        long? emergencyTouchType = null;
                        // The ranking comes from a custom field on the card's template; a value
                        // that cannot be converted to long is logged and the card is treated as
                        // unranked.
                        object getcustomField = cardTemplate.CustomFieldAccessor.GetValue(connectionDetails.CustomFieldCardTemplateRanking);
                        if (getcustomField != null)
                        {
                            try
                            {
                                emergencyTouchType = Convert.ToInt64(getcustomField);
                            }
                            catch (Exception e)
                            {
                                loggingOracle.WriteExceptionToLog($"The custom field for CardTemplate {cardTemplate} is not valid. It should store a long value." +
                                    $" SourceID could not be set for user {user} on {connectionDetails}", e);
                                emergencyTouchType = null;
                            }
                        }

                        credentials.Add(new Tuple<long?, Card>(emergencyTouchType, card));
                    }

                    if (brokenCard)
                    {
                        loggingOracle.WriteToLog(LogLevel.Warning, $"Some of {user}'s cards use a broken cardformat.");
                    }

                    //sort cards with an emergency type first, then by emergency type
                    credentials = credentials.OrderByDescending(c => c.Item1.HasValue).ThenBy(c => c.Item1).ToList();

                    //loop through see if theres a lockdown if so set values and return
                    foreach (var credential in credentials)
                    {
                        // Inactive cards are passed over, so the first active card in ranked order
                        // wins and the method returns at once.
                        if (credential.Item2.State != IXLAVO.Integriti.DbObjects.CredentialState.Active)
                            continue;

                        kwUser.mCardDataPresent = true;
                        kwUser.mCardAccessEnable = true;
                        kwUser.mCardData = ConvertKWAdditionCardData(credential.Item2, connectionDetails);
                        loggingOracle.WriteToLog(LogLevel.Warning, $"Setting User {user} with emergency card {credential.Item2} on system {connectionDetails.Address}");
                        return;
                    }
                }

                // Reached when the user has no cards or none is active; the device record gets
                // card access turned off and 16 zero values.
                kwUser.mCardDataPresent = false;
                kwUser.mCardAccessEnable = false;
                kwUser.mCardData = new int[16];
            }
        }

        /// <summary>
        /// The additional KeyWatcher system card data
        /// </summary>
        /// <param name="cardCustomField"></param>
        /// <returns name="valueStr">The additional KeyWatcher system card data formatted for entry into the KeyWatcher MW_SystemUser object</returns>
        private int[] ConvertKWAdditionCardData(Card cardCustomField, KeyWatcherConnectionDetails connectionDetails)
        {
            CardFormat cardFormat = null;
            using (IApiSession session = m_api.CreateSession())
            {
                // A positive CustomCardFormatID selects the format by ID; otherwise the first
                // format whose name equals CustomCardFormatName is used, and none found means the
                // basic conversion.
                if (connectionDetails.CustomCardFormatID > 0)
                    cardFormat = session.GetObject<CardFormat>(connectionDetails.CustomCardFormatID);
                else
                    cardFormat = session.Query<CardFormat>().Where(c => c.Name == connectionDetails.CustomCardFormatName).FirstOrDefault();

                // The original template is loaded before the card type is replaced below, so the
                // fallback still uses the card's own format.
                CardTemplate cardTemplate = session.GetObject<CardTemplate>(cardCustomField.CardType.ID);
                if (cardFormat != null)
                {
                    long id = cardTemplate.ID;
                    Card card = cardCustomField;
                    CardTemplate formatTemplate = new CardTemplate();
                    formatTemplate.Format = cardFormat;
                    formatTemplate.ID = id;
                    // The card passed in is changed: its card type becomes a template carrying the
                    // custom format and the original template ID, and UpdateCardData re-encodes
                    // its data with that format.
                    card.CardType = formatTemplate;
                    cardCustomField.UpdateCardData();

                    if (cardCustomField.CardData.Length == 16)
                    {
                        return cardCustomField.CardData.Select(x => (int)x).ToArray();
                    }
                }
                return ConvertIntegritiDataToBasicKeyWatcherCardData(cardCustomField, cardTemplate);
            }
        }

        /// <summary>
        /// Converts Integriti card data to basic KeyWatcher card data format.
        /// </summary>
        /// <param name="card"></param>
        /// <returns name="valueStr">The KeyWatcher MW_Card card data array requiring array of 16</returns>
        private int[] ConvertIntegritiDataToBasicKeyWatcherCardData(Card card, CardTemplate cardTemplate)
        {

            byte[] data;

            //Check if is rawdata
            if (CardFormat.RAW_DATA_FORMATS.Contains(cardTemplate.Format.CardType))
                data = UnpackCardData(card, cardTemplate);
            else
                data = card.CardData;


            //Create byte array of 16
            byte[] hex = new byte[16];

            //Get data of the large binary array
            byte[] copy = new byte[data.Length];
            // The first byte is taken as the number of significant data bits.
            byte bits = data[0];
            Array.Copy(data, copy, copy.Length);
            // Reversing the data before ToUInt64 makes the last bytes of the data the low-order
            // bytes of the number on a little-endian platform. ToUInt64 reads the first 8 bytes of
            // the reversed copy, so the data must be at least 8 bytes long or an exception is
            // thrown.
            Array.Reverse(copy);

            // Example: data [26, 0, 0, 0, 0, 0, 0x12, 0x34, 0x56] reverses to start 0x56, 0x34,
            // 0x12, giving 0x123456.
            ulong dataNumber = BitConverter.ToUInt64(copy, 0);

            // Take the data array and left-align it. Place bit length in position 0 of hex data. Reverse array and copy into that empty hex data array.
            byte[] leftAlign = BitConverter.GetBytes(dataNumber << (64 - bits)); //max bitlength is 64
            // GetBytes gives low-order bytes first on a little-endian platform, so the reverse
            // puts the most significant byte first before it is copied into values 1 to 8.
            Array.Reverse(leftAlign);
            Array.Copy(leftAlign, 0, hex, 1, leftAlign.Length);

            return hex.Select(x => (int)x).ToArray();
        }

        /// <summary>
        /// Convert raw card data to Byte array
        /// </summary>
        /// <param name="card"></param>
        /// <returns>The byte array with bit-length first. Similar formatting to custom card formats</returns>
        public byte[] UnpackCardData(Card card, CardTemplate template)
        {
            var cardFormat = card.CardType;

            var carddata = template.Format.Codec.FromCardData(template.Format, template, card);

            // The caller reads byte 0 of the returned array as the bit length.
            return card.CardData;
        }

        /// <summary>
        /// Creates a new device record with mID -1 and fills it from the Integriti user;
        /// UpdateSystemUser uses this when the user is not cached or not found on the device.
        /// </summary>
        private SystemUser MapMwUserFromIntegrityUser(KeyWatcherConnectionDetails connectionDetails, IXLAVO.Integriti.DbObjects.User user, LoggingOracle loggingOracle)
        {
            SystemUser newUser = new SystemUser();
            newUser.mID = -1;
            MapIntegritiDataToKeyWatcherUser(connectionDetails, user, newUser, loggingOracle);

            return newUser;
        }

        /// <summary>
        /// Pulls all of the existing user IDs for the KW and populates a hashset for fast retreival
        /// </summary>
        /// <param name="connectionDetails"></param>
        /// <param name="deviceID"></param>
        /// <returns></returns>
        private HashSet<int> PopulateSystemUserIDHashSet(KeyWatcherConnectionDetails connectionDetails, Guid deviceID)
        {
            // Reads every user in the device's user collection and keeps each one's user number;
            // repeated numbers collapse into one set entry. Logging for this call uses a separate
            // oracle at the connection's verbosity.
            return new HashSet<int>(
                KeyWatcherConnectionManager.Instance.GetConnection(connectionDetails, deviceID)
                    .GetListFromSystem(MW_SystemCollectionTypesEnum.eUSER_COLLECTION, new LoggingOracle("System Users", m_hostInterface, connectionDetails.LogVerbosity))
                .Select(x => ((SystemUser)x).mKWTUserID).ToList());
        }
    }
}
