/*
 * Keeps users on a Traka system in step with Integriti users. Each changed user handed to
 * ProcessEntityChanges is either sent to Traka as a TrakaUser or deleted from it, depending on the
 * user's "Is a Traka User" custom field. The outgoing user is built from names and dates, the
 * mapped string custom fields, the first active card in the card template cache's prioritised
 * order, and the item access groups and regions derived from the user's permission groups.
 * m_stateData.TrakaUserMap keeps, per Integriti user ID, the Traka ID and the card template and
 * permission group IDs last seen. The two caches' CacheUpdated handlers use those IDs to pick out
 * affected users and resync them through SyncUsers. Start starts both caches and subscribes to
 * them before starting the base sync, and Stop undoes this in reverse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AssemblyMetadata;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using LogLevel = IXLAVO.Logging.LogLevel;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace TrakaPlugin
{
    public class TrakaUserSyncManager : EntitySyncManager
    {
        public const string TRAKA_FOREIGN_KEY_PREFIX = "Integriti_";
        /// <summary>
        /// Text of an item access group custom field meaning "no group"; ApplyAccessGroupsToUser
        /// skips a permission group whose field holds exactly this value, compared
        /// case-sensitively.
        /// </summary>
        public const string TRAKA_EMPTY_MAP_ENTRY_NAME = "None";

        private TrakaSystemData m_systemData = null;
        /// <summary>
        /// Holds TrakaUserMap, the only link from an Integriti user ID to its Traka primary key; a
        /// user missing from it cannot be deleted from Traka.
        /// </summary>
        private TrakaStateData m_stateData = null;
        private ITrakaConnection m_connection;
        /// <summary>
        /// Reset and looked up again at the start of each batch, but only when CardIDContents is
        /// SpecifiedCardFormat; if no format matches by ID or name it stays null and
        /// GetFormattedTrakaCardId throws for users with a usable card.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.CardFormat m_cardFormat = null;
        /// <summary>
        /// Both caches raise CacheUpdated, which is handled by re-processing the cached users that
        /// reference a changed template or group.
        /// </summary>
        private TrakaPrioritisedCardTemplateCache m_cardTemplateCache;
        private TrakaPermissionGroupCache m_permissionGroupCache;
        /// <summary>
        /// The first four keynames are registered on users in DefineRequiredCustomFields;
        /// ASSIGNS_TRAKA_ITEM_ACCESS_GROUP is read from a permission group's custom field info
        /// instead.
        /// </summary>
        public const string IS_TRAKA_USER_KEYNAME = "cf_IsTrakaUser";
        public const string TRAKA_KEYPAD_ID_KEYNAME = "cf_TrakaKeypadID";
        public const string TRAKA_ALL_REGIONS_KEYNAME = "cf_TrakaAllRegions";
        public const string TRAKA_PIN_OPTIONS_KEYNAME = "cf_TrakaPinOptions";
        public const string ASSIGNS_TRAKA_ITEM_ACCESS_GROUP = "cf_AssignsTrakaItemAccessGroup";
        public const string TRAKA_CARD_TEMPLATE_RANKING = "cf_TrakaCardTemplateRanking";

        /// <summary>
        /// Per-batch lookup of card templates by ID, cleared at the start of ProcessEntityChanges,
        /// so that several cards of one type cost a single session fetch while a template changed
        /// between batches is still read fresh.
        /// </summary>
        private Dictionary<long, CardTemplate> m_cardTemplatesById = new Dictionary<long, CardTemplate>();

        /// <summary>
        /// Only stores dependencies and builds the two caches; nothing runs until Start.
        /// </summary>
        public TrakaUserSyncManager(Guid deviceId, IApi api, IHostInterface hostInterface, string integrationName, LoggingOracle oracle, InterfaceTypes.DeviceInfo deviceInfo, TrakaSystemData systemData, TrakaStateData stateData, ITrakaConnection connection)
            : base(deviceId, api, hostInterface, integrationName, oracle, deviceInfo)
        {
            m_stateData = stateData;
            m_systemData = systemData;
            m_connection = connection;

            m_cardTemplateCache = new TrakaPrioritisedCardTemplateCache(api, deviceInfo, oracle);
            m_permissionGroupCache = new TrakaPermissionGroupCache(api, deviceInfo, oracle);
        }

        /// <summary>
        /// Keys are the enum names as text, and the same dictionary is the preset list of the
        /// SELECT_ENFORCED pin field, so stored choices match these keys; HandleTrakaPinOptions
        /// indexes it directly, so any other text throws and ends that user's update.
        /// </summary>
        private static Dictionary<string, object> PinOptionMappings = new Dictionary<string, object>()
        {
            {TrakaUserPinOptions.IntegratedDeviceSettings.ToString(), TrakaUserPinOptions.IntegratedDeviceSettings },
            {TrakaUserPinOptions.SyncPin.ToString(), TrakaUserPinOptions.SyncPin },
            {TrakaUserPinOptions.DoNotSyncPin.ToString(), TrakaUserPinOptions.DoNotSyncPin }
        };

        /// <summary>
        /// The caches are started and their handlers attached before base.Start, so they are
        /// running before the base sync is started.
        /// </summary>
        public override void Start(long initialRowVersion)
        {
            m_cardTemplateCache.Start();
            m_permissionGroupCache.Start();

            m_cardTemplateCache.CacheUpdated += OnCardTemplateCacheUpdated;
            m_permissionGroupCache.CacheUpdated += OnPermissionGroupCacheUpdated;

            base.Start(initialRowVersion);
        }

        /// <summary>
        /// The base sync is stopped first, then the handlers are detached and the caches stopped.
        /// </summary>
        public override void Stop()
        {
            base.Stop();

            m_cardTemplateCache.CacheUpdated -= OnCardTemplateCacheUpdated;
            m_permissionGroupCache.CacheUpdated -= OnPermissionGroupCacheUpdated;

            m_cardTemplateCache.Stop();
            m_permissionGroupCache.Stop();

        }

        protected override void ProcessEntityChanges(List<IRowVersionedObject> data)
        {
            // These counters only feed the summary log at the end; deletions are counted as
            // modifications.
            int additions = 0;
            int modifications = 0;
            int additionsSucceeded = 0;
            int modificationsSucceeded = 0;

            // Clearing here makes the template lookup last one batch, including batches started by
            // SyncUsers.
            m_cardTemplatesById.Clear();

            // Only the SpecifiedCardFormat mode needs a CardFormat object, so the session is
            // opened just in that case.
            if (m_systemData.DeviceData.CardIDContents == TrakaCardIDContent.SpecifiedCardFormat)
            {
                using (var session = m_api.CreateSession())
                {
                    m_cardFormat = null;
                    // A positive configured ID fetches the format directly; zero or a negative ID
                    // falls back to the first format with the configured Name, or null if none
                    // matches.
                    if (m_systemData.DeviceData.CustomCardFormat.ID > 0)
                    {
                        m_cardFormat = session.GetObject<IXLAVO.Integriti.DbObjects.CardFormat>(m_systemData.DeviceData.CustomCardFormat.ID);
                    }
                    else
                    {
                        m_cardFormat = session.Query<IXLAVO.Integriti.DbObjects.CardFormat>().Where(cf => cf.Name == m_systemData.DeviceData.CustomCardFormat.Name).FirstOrDefault();
                    }
                }
            }

            // Each entry has its own try, so one failing user is logged and the rest of the batch
            // still runs.
            foreach (var entry in data)
            {
                try
                {
                    var user = entry as IXLAVO.Integriti.DbObjects.User;

                    if (user != null)
                    {

                        // Both an unset box (null) and an unchecked one lead to deletion; for a
                        // user never sent to Traka, TryDeleteTrakaUser logs an error and the entry
                        // counts as a failed modification.
                        var trakaUser = IsTrakaUser(user);
                        if (trakaUser == null || !trakaUser.Value)
                        {
                            modifications++;
                            if (TryDeleteTrakaUser(user))
                            {
                                modificationsSucceeded++;
                            }
                        }
                        else
                        {
                            additions++;
                            if (AddOrModifyTrakaUser(user))
                            {
                                additionsSucceeded++;
                            }
                        }
                    }
                    else if ((entry as DeletedEntity) is DeletedEntity)
                    {
                        var deletedUser = (entry as DeletedEntity).Entity as IXLAVO.Integriti.DbObjects.User;
                        if (deletedUser != null)
                        {
                            modifications++;
                            if (TryDeleteTrakaUser(deletedUser))
                            {
                                modificationsSucceeded++;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Names the entry for the log, from a live Entity or else from the entity
                    // wrapped by a DeletedEntity.
                    var info = entry as IXLAVO.Integriti.DbObjects.Entity != null ? (entry as IXLAVO.Integriti.DbObjects.Entity).Name : (entry as IXLAVO.Integriti.DbObjects.DeletedEntity).Entity?.Name;
                    m_logOracle.WriteExceptionToLog("failed processing user entry: " + info, e);
                }
            }
            // Example: three entries, two checked users of which one send fails and one unchecked
            // cached user deleted, log "1/2 additions, and 1/1 modifications".
            m_logOracle.WriteToLog(LogLevel.Debug, $"Finished processing {data.Count} data changes, with {additionsSucceeded}/{additions} additions, and {modificationsSucceeded}/{modifications} modifications succeeded.");
        }

        /// <summary>
        /// The user's "Is a Traka User" check box; null when it was never set.
        /// </summary>
        private bool? IsTrakaUser(IXLAVO.Integriti.DbObjects.User user)
        {
            // A stored value that is not a boolean also yields null, which ProcessEntityChanges
            // treats the same as unchecked.
            return user.CustomFieldAccessor[IS_TRAKA_USER_KEYNAME] as bool?;
        }

        /// <summary>
        /// Adds/Modifies a user in the Traka database from a given Integriti user.
        /// </summary>
        private bool AddOrModifyTrakaUser(IXLAVO.Integriti.DbObjects.User user)
        {
            CachedUserInfo cachedUser;
            // With no cache entry a fresh CachedUserInfo is used; after a successful send it is
            // stored under the user's ID, which is how a new user enters TrakaUserMap.
            if (!m_stateData.TrakaUserMap.TryGetValue(user.ID, out cachedUser))
            {
                var log = new CachedUserInfo();
                m_logOracle.WriteToLog(LogLevel.Debug, $"Could not find cached user data for user {user.Name} {user.ID}.");
                cachedUser = log;
            }

            // Field mappings registered for the User type; only the String-role entries are
            // applied below.
            m_customFieldMap.TryGetValue(typeof(IXLAVO.Integriti.DbObjects.User), out var customFieldMappings);

            var customFields = user.CustomFieldAccessor;

            // Validation runs before anything is built, and a failure returns false, counted as a
            // failed addition.
            if (!ValidateCustomValues(user, customFields)) return false;

            // TrakaUser properties are matched to mappings by name through SDKIdentifier.
            var properties = typeof(TrakaUser).GetProperties();
            // PrimaryKey from the cache ties the send to an existing Traka record. Missing dates
            // default to now and to now plus 30 years, so a user without dates is active from the
            // sync onward. CardId stays empty unless an active card is found.
            var trakaUser = new TrakaUser
            {
                PrimaryKey = cachedUser.TrakaID,
                Forename = user.FirstName,
                Surname = user.SecondName,
                ActiveDate = user.StartDateTime?.DateTime ?? DateTime.Now,
                ExpiryDate = user.ExpiryDateTime?.DateTime ?? DateTime.Now.AddYears(30),
                CardId = "",
            };

            foreach (var fieldMapping in customFieldMappings.FieldEntries.Where(e => e.Role == FieldRole.String))
            {
                var customValue = customFields[fieldMapping.CustomFieldKeyname];

                // The pin option field has String role too, so it reaches this loop, but it sets
                // Pin through its own rules rather than by reflection; its value must be a string.
                if (fieldMapping.CustomFieldKeyname == TrakaUserSyncManager.TRAKA_PIN_OPTIONS_KEYNAME)
                {
                    HandleTrakaPinOptions(trakaUser, user, (string)customValue);
                    continue;
                }

                var property = properties.Where(p => p.Name == (string)fieldMapping.SDKIdentifier).FirstOrDefault();

                // A mapping whose SDKIdentifier matches no TrakaUser property is skipped
                // quietly.
                if (property == default) continue;

                // Each editor type converts the stored value: an unset checkbox becomes false, an
                // unset date null, and an unset number 0 through Convert.ToInt32. Other editor
                // types leave the property untouched. Traka All Regions is registered with String
                // role and CHECKBOX editor, so it is set here.
                switch (fieldMapping.EditorType)
                {
                    case IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.SINGLE_LINE:
                        property.SetValue(trakaUser, (string)customValue);
                        break;
                    case IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.CHECKBOX:
                        var ifTrakaUser = (bool?)customValue;
                        property.SetValue(trakaUser, ifTrakaUser.HasValue && ifTrakaUser.Value == true);
                        break;
                    case IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.DATE:
                        property.SetValue(trakaUser, ((DateTimeOffset?)customValue)?.DateTime);
                        break;
                    case IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.NUMBER:
                        property.SetValue(trakaUser, Convert.ToInt32(customValue));
                        break;
                }
            }

            // Besides choosing the card, this rewrites cachedUser.CardTemplateIDs, which
            // OnCardTemplateCacheUpdated later matches against.
            var validCard = GetValidCandidate(user.Cards, cachedUser);

            if (validCard != null)
            {
                trakaUser.CardId = GetFormattedTrakaCardId(validCard);
            }

            // Access groups must be filled before SetFullTrakaCardData, which derives regions from
            // them.
            ApplyAccessGroupsToUser(user, trakaUser, cachedUser);

            SetFullTrakaCardData(trakaUser);

            try
            {
                m_connection.AddOrUpdateUser(trakaUser);
            }
            catch (Exception e)
            {
                m_logOracle.WriteExceptionToLog($"Unable to send traka user data for user {user.Name}.", e);
                return false;
            }

            // The cache entry is written only after a successful send, so a failed send leaves
            // TrakaUserMap without a new entry.
            m_stateData.TrakaUserMap[user.ID] = cachedUser;
            m_logOracle.WriteToLog(LogLevel.Debug, $"Successfully saved traka user {user.Name}.");
            return true;
        }

        /// <summary>
        /// Sets trakaUser.Pin from the user's SecurityPin according to the per-user option text
        /// taken from the Traka Pin Options field.
        /// </summary>
        private void HandleTrakaPinOptions(TrakaUser trakaUser, IXLAVO.Integriti.DbObjects.User user, string trakaPinOption)
        {
            // An empty option falls back to the device setting; the PIN is sent only when
            // SyncUserPin is on, otherwise Pin is left as is.
            if (string.IsNullOrWhiteSpace(trakaPinOption))
            {
                if (m_systemData.DeviceData.SyncUserPin)
                {
                    trakaUser.Pin = user.SecurityPin;
                }

                return;
            }

            // Text outside the three keys throws KeyNotFoundException here, which propagates up
            // and aborts this user's update.
            var option = (TrakaUserPinOptions)PinOptionMappings[trakaPinOption];

            // Example: IntegratedDeviceSettings with SyncUserPin off gives an empty PIN; SyncPin
            // always sends the PIN; DoNotSyncPin always sends an empty PIN.
            var shouldSync = option == TrakaUserPinOptions.IntegratedDeviceSettings
                ? m_systemData.DeviceData.SyncUserPin
                : option == TrakaUserPinOptions.SyncPin;

            trakaUser.Pin = shouldSync ? user.SecurityPin : "";
        }

        private string GetFormattedTrakaCardId(Card card)
        {

            // none
            if (m_systemData.DeviceData.CardIDContents == TrakaCardIDContent.CardNumber)
            {
                return card.CardNumber;
            }
            else if (m_systemData.DeviceData.CardIDContents == TrakaCardIDContent.FullCardData)
            {
                return card.CardDataHex;
            }
            else
            {
                using (var session = m_api.CreateSession())
                {
                    CardTemplate template;
                    // A template missing from the per-batch lookup is fetched once and kept until
                    // the next batch clears it.
                    if (!m_cardTemplatesById.TryGetValue(card.CardType.ID, out template))
                    {
                        template = session.GetObject<IXLAVO.Integriti.DbObjects.CardTemplate>(card.CardType.ID);
                        m_cardTemplatesById.Add(card.CardType.ID, template);
                    }
                    if (m_cardFormat != null)
                    {
                        // Only the template's ID is carried over; the stored format is
                        // replaced by the configured card format so CardData is read through it.
                        var cardId = template.ID;

                        // overwrite the current card format with the decoded card for when it
                        // gets overwritten on the next entity change (decoding the card twice
                        // would edit the card data wrongly.)
                        card.CardType = new CardTemplate
                        {
                            Format = m_cardFormat,
                            ID = cardId
                        };
                        card.UpdateCardData();
                        return card.CardDataHex;
                    }
                }
            }

            // Reached when the reformatting path has no card format, for example when neither the
            // configured ID nor the configured name found one. ProcessEntityChanges logs the
            // exception and the user is not sent.
            throw new Exception($"Unknown formatted card string - missing {m_systemData.DeviceData.CustomCardFormat.Name}?");
        }

        /// <summary>
        /// Rebuilds cachedUser.PermissionGroupIDs from the non-deny permissions whose target is a
        /// PermissionGroup. Every such group is recorded, even one that maps to no Traka group, so
        /// a later change to that group's custom fields still triggers a resync.
        /// </summary>
        private void ApplyAccessGroupsToUser(IXLAVO.Integriti.DbObjects.User user, TrakaUser User, CachedUserInfo cachedUser)
        {
            cachedUser.PermissionGroupIDs.Clear();
            foreach (var group in user.Permissions.Where(p => !p.Deny))
            {
                var groupObj = group.What as PermissionGroup;

                if (groupObj == null) continue;

                cachedUser.PermissionGroupIDs.Add(groupObj.ID);
                var groupInfo = m_permissionGroupCache.GetCustomFieldInfo(groupObj.ID);

                if (groupInfo == null)
                {
                    m_logOracle.WriteToLog(LogLevel.Verbose, $"User {groupObj.Name} has no custom field info.");
                    continue;
                }

                // The field value must be a string or null; null is treated as empty and skipped.
                var accessGroupName = (string)groupInfo[ASSIGNS_TRAKA_ITEM_ACCESS_GROUP] ?? "";

                if (string.IsNullOrWhiteSpace(accessGroupName)) continue;

                // Example: "None" is skipped here, while "none" is not equal to it and goes on to
                // the lookup below.
                if (TrakaUserSyncManager.TRAKA_EMPTY_MAP_ENTRY_NAME.Equals(accessGroupName)) continue;

                // A name the device configuration does not know is logged as a warning and
                // skipped, so the user is still sent without it.
                if (!m_systemData.TrakaItemAccessGroupsMap.TryGetValue(accessGroupName, out TrakaItemAccessGroup value))
                {
                    m_logOracle.WriteToLog(LogLevel.Warning, $"User {groupObj.Name} specifies an access group mapping with which device {m_deviceInfo.Name} has no knowledge of.");
                    continue;
                }

                User.ItemAccessGroups.Add(value);
            }
        }

        /// <summary>
        /// With AllRegions set, no explicit regions are added. Otherwise every region whose access
        /// group list contains one of the user's groups is added once.
        /// </summary>
        private void SetFullTrakaCardData(TrakaUser User)
        {
            if (User.AllRegions)
            {
                return;
            }

            foreach (var group in User.ItemAccessGroups)
            {
                foreach (var regionName in m_systemData.TrakaRegionToItemAccessGroupsMap.Where(r => r.Value.Contains(group.PrimaryKey)).Select(r => r.Key))
                {
                    // Example: groups A and B both listed under region R1 add R1 only once. The
                    // duplicate check compares the map key with the region's PrimaryKey, so the
                    // two must be equal.
                    if (!User.Regions.Any(r => r.PrimaryKey.Equals(regionName)))
                    {
                        if (m_systemData.TrakaRegionsMap.TryGetValue(regionName, out TrakaRegion toAdd))
                        {
                            User.Regions.Add(toAdd);
                        }
                        else
                        {
                            m_logOracle.WriteToLog(LogLevel.Warning,
                                "Region " + regionName + " specified in configuration file, not found in device setup. User " + User.Forename + " " + User.Surname + " has distinct regions: "
                                + User.DistinctRegionsString + ".");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the keypad ID and pin option before a user is built; any failure is logged as a
        /// validation failure for the user and returns false.
        /// </summary>
        private bool ValidateCustomValues(IXLAVO.Integriti.DbObjects.User user, CustomValueAccessor customValues)
        {
            string keypadId = null;
            string pinOption;
            try
            {
                keypadId = Convert.ToString(customValues[TRAKA_KEYPAD_ID_KEYNAME]);
            }
            catch (Exception e)
            {
                m_logOracle.LogEntityFailedValidation(m_deviceInfo, "Traka Keypad ID", user.Name, "Unable to read the keypad ID: " + e.Message);
                return false;
            }

            // An empty or whitespace keypad ID passes. Otherwise it must be at most 50 characters,
            // all digits; for example "12a4" fails on 'a'.
            if (!string.IsNullOrWhiteSpace(keypadId))
            {
                if (keypadId.Length > 50)
                {
                    m_logOracle.LogEntityFailedValidation(m_deviceInfo, "Traka Keypad ID", user.Name, "The keypad ID must not be longer than 50 digits.");
                    return false;
                }

                foreach (var character in keypadId)
                {
                    if (!char.IsDigit(character))
                    {
                        m_logOracle.LogEntityFailedValidation(m_deviceInfo, "Traka Keypad ID", user.Name, string.Format("The keypad ID contains the invalid character '{0}'.", character));
                        return false;
                    }
                }
            }

            try
            {
                // The pin option must be readable as a string; a read or conversion error fails
                // validation.
                pinOption = Convert.ToString(customValues[TRAKA_PIN_OPTIONS_KEYNAME]);
            }
            catch (Exception e)
            {
                m_logOracle.LogEntityFailedValidation(m_deviceInfo, "Traka Pin Options", user.Name, "Unable to read the pin option: " + e.Message);
                return false;
            }

            if (string.IsNullOrWhiteSpace(pinOption))
            {
                try
                {
                    PinOptionMappings.TryGetValue(pinOption, out _);
                }
                catch (Exception)
                {
                    m_logOracle.LogEntityFailedValidation(m_deviceInfo, "Traka Pin Options", user.Name, "The pin option is not valid.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Determines if the card should be processed and added when sent to Traka.
        /// </summary>
        private Card GetValidCandidate(List<Card> cards, CachedUserInfo users)
        {
            users.CardTemplateIDs = cards.Select(card => card.CardType.ID).Distinct().ToList();

            // get prioritised entity cache
            var all_ps = m_cardTemplateCache.GetPrioritisedEntities();

            foreach (var card_template in all_ps)
            {
                var found_cards = cards.Where(e => e.CardType.ID == card_template.EntityID);

                foreach (var fc in found_cards)
                {
                    if (IXLAVO.Integriti.DbObjects.CredentialBase.ActiveCredentialStates.Contains(fc.State))
                        return fc;
                }
            }

            // no card passed the filtration. skip the operation.
            return null;
        }

        /// <summary>
        /// Splits a comma-separated list, trims each part and keeps the matching map entries in
        /// list order, keeping duplicates and skipping unknown names. Example: "R1, R9,R1" with
        /// only R1 known gives [R1, R1].
        /// </summary>
        private List<T> ParseTemplateIDs<T>(string contentsFromcustomFields, Dictionary<string, T> map) where T : TrakaEntity
        {
            List<T> o = new List<T>();
            if (string.IsNullOrWhiteSpace(contentsFromcustomFields)) return o;
            foreach (var templateId in contentsFromcustomFields.Split(','))
            {
                if (map.TryGetValue(templateId.Trim(), out T @value))
                {
                    o.Add(@value);
                }
            }
            return o;
        }

        /// <summary>
        /// Deletes a Traka user when Integriti provides a user that is
        /// not marked as a Traka user.
        /// </summary>
        private bool TryDeleteTrakaUser(IXLAVO.Integriti.DbObjects.User user)
        {
            CachedUserInfo cachedUser;

            if (!m_stateData.TrakaUserMap.TryGetValue(user.ID, out cachedUser))
            {
                m_logOracle.WriteToLog(LogLevel.Error, $"Cannot remove user {user.Name} - unknown Integriti.");
                return false;
            }

            // The REST delete reports no refusal (its status is not read); only a request that cannot be sent throws.
            bool success = true;
            try
            {
                m_connection.DeleteUser(cachedUser.TrakaID);
            }
            catch (Exception e)
            {
                m_logOracle.WriteExceptionToLog($"Unable to send traka user delete command for user {user.Name}.", e);
                return false;
            }

            if (!success)
            {
                m_logOracle.WriteToLog(LogLevel.Info, $"Unable to send delete command for user {user.Name}. Will remove user from cached list of Traka users, and if this change was correct it will be deleted when traka announces its shut down.");
                m_stateData.TrakaUserMap.Remove(user.ID);
                return false;
            }

            m_stateData.TrakaUserMap.Remove(user.ID);

            m_logOracle.WriteToLog(LogLevel.Debug, $"Successfully deleted traka user {user.Name}.");

            return true;
        }

        /// <summary>
        /// Runs from the cache's update event, so errors are logged here rather than rethrown to
        /// the cache.
        /// </summary>
        private void OnCardTemplateCacheUpdated(object sender, IXLAVO.Util.EventArgs<List<IRowVersionedObject>> e)
        {
            // find any card template relation that has been added or removed and
            // update our traka users accordingly.
            try
            {
                List<long> changes = FindChangedEntityIDs(e.Data);

                // ToList takes a snapshot of the affected users before SyncUsers re-processes them
                // and writes to or removes from TrakaUserMap.
                var effected = m_stateData.TrakaUserMap.Where((user) => user.Value.CardTemplateIDs.Any((id) => changes.Contains(id))).ToList();

                if (effected.Any())
                {
                    SyncUsers(effected.Select(user => user.Key));
                }
            }
            catch (Exception ee)
            {
                m_logOracle.WriteExceptionToLog("", ee);
            }
        }

        /// <summary>
        /// Same flow as the card template handler, matched against each cached user's
        /// PermissionGroupIDs.
        /// </summary>
        private void OnPermissionGroupCacheUpdated(object sender, IXLAVO.Util.EventArgs<List<IRowVersionedObject>> e)
        {
            try
            {
                List<long> changes = FindChangedEntityIDs(e.Data);

                var effected = m_stateData.TrakaUserMap.Where((user) => user.Value.PermissionGroupIDs.Any((id) => changes.Contains(id))).ToList();

                if (effected.Any())
                {
                    SyncUsers(effected.Select(user => user.Key));
                }
            }
            catch (Exception ee)
            {
                m_logOracle.WriteExceptionToLog("", ee);
            }
        }

        /// <summary>
        /// Collects the IDs of live entities and of the entities wrapped by DeletedEntity items, in
        /// input order with duplicates kept; a DeletedEntity with no entity and any other type are
        /// skipped.
        /// </summary>
        private List<long> FindChangedEntityIDs(List<IRowVersionedObject> rowVersionedObjects)
        {
            List<long> changed = new List<long>();
            foreach (var item in rowVersionedObjects)
            {
                var entity = item as IXLAVO.Integriti.DbObjects.Entity;
                if (entity != null)
                {
                    changed.Add(entity.ID);
                }
                else if ((item as DeletedEntity) is DeletedEntity)
                {
                    var deleted = (item as DeletedEntity).Entity;
                    if (deleted != null)
                    {
                        changed.Add(deleted.ID);
                    }
                }
            }
            return changed;
        }

        /// <summary>
        /// Re-reads the users from Integriti and runs them through ProcessEntityChanges. Users no
        /// longer present in Integriti are not returned, so they are not processed here.
        /// </summary>
        private void SyncUsers(IEnumerable<long> userIds)
        {
            // The IDs are copied into a list so the query's Contains works on a fixed collection
            // rather than on a lazy sequence over TrakaUserMap.
            List<long> userIdsList = userIds.ToList();
            List<IXLAVO.Integriti.DbObjects.User> userList;
            using (var session = m_api.CreateSession())
            {
                userList = session
                           .Query<IXLAVO.Integriti.DbObjects.User>()
                           .Where(user => userIdsList.Contains(user.ID))
                           .ToList();
            }

            ProcessEntityChanges(userList.Cast<IRowVersionedObject>().ToList());
        }

        /// <summary>
        /// Builds the user custom field entries by adding each FieldEntryInfo onto the User mapping
        /// with the + operator.
        /// </summary>
        protected override void DefineRequiredCustomFields()
        {
            IntegrationSerializeHelper.DeserializeItem<TrakaSystemData>(m_deviceInfo.Attributes);

            var mapping = GetCustomFieldData(typeof(IXLAVO.Integriti.DbObjects.User));

            // Boolean role keeps this box out of the String-role loop in AddOrModifyTrakaUser; it
            // is read only by IsTrakaUser.
            var isTrakaUserCustomField = new FieldEntryInfo("Is a Traka User", IS_TRAKA_USER_KEYNAME, FieldRole.Boolean, IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.CHECKBOX);
            isTrakaUserCustomField.Description = "if is checked, the user will be exported to the Traka devices.";

            var mappingWithIsTrakaUser = mapping + isTrakaUserCustomField;

            var keypadIdCustomField = new FieldEntryInfo("Traka Keypad ID", TRAKA_KEYPAD_ID_KEYNAME, FieldRole.String, IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.SINGLE_LINE);
            keypadIdCustomField.Description = "The keypad ID of the user on the Traka devices, up to 50 digits.";
            // Accepts the same characters as the digit check in ValidateCustomValues; the
            // 50-character limit is enforced only there.
            keypadIdCustomField.ValidationRegex = "^[0-9]*$";
            // SDKIdentifier is the property name the reflection lookup in AddOrModifyTrakaUser
            // matches against.
            keypadIdCustomField.SDKIdentifier = nameof(TrakaUser.KeypadId);

            var mappingWithKeypadId = mappingWithIsTrakaUser + keypadIdCustomField;

            // String role with a CHECKBOX editor sends this value to the CHECKBOX case of the
            // mapping loop, which sets TrakaUser.AllRegions.
            var allRegionsCustomField = new FieldEntryInfo("Traka All Regions", TRAKA_ALL_REGIONS_KEYNAME, FieldRole.String, IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.CHECKBOX);
            allRegionsCustomField.DefaultValue = false;
            allRegionsCustomField.Description = "if is checked, the user will have access to all regions of the Traka devices.";
            allRegionsCustomField.ValidationRegex = "true|false";
            allRegionsCustomField.SDKIdentifier = nameof(TrakaUser.AllRegions);

            var customFields = mappingWithKeypadId + allRegionsCustomField;

            var trakaPinOptions = new FieldEntryInfo("Traka Pin Options", TrakaUserSyncManager.TRAKA_PIN_OPTIONS_KEYNAME, FieldRole.String, IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.SELECT_ENFORCED);
            // The option names in the description come from the enum, so they match the preset
            // keys users choose from.
            trakaPinOptions.Description = "Define how the PIN is synchronised for a user." +
                string.Format("\n" + TrakaUserPinOptions.IntegratedDeviceSettings.ToString() + " - the device settings decide whether the PIN is synchronised.") +
                string.Format("\n" + TrakaUserPinOptions.SyncPin.ToString() + " - the PIN is synchronised.") +
                string.Format("\n" + TrakaUserPinOptions.DoNotSyncPin.ToString() + " - the PIN is not synchronised.");

            // Sharing PinOptionMappings as the preset list keeps the stored choices equal to the
            // keys that HandleTrakaPinOptions looks up.
            trakaPinOptions.ComboBoxPresetList = PinOptionMappings;

            customFields = customFields + trakaPinOptions;
        }
    }
}
