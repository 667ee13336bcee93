/*
 * Bridges the host integration framework and a per-device entity state manager: it holds the
 * device's stored state, exposes entity maps and custom field data, and turns host entity changes
 * into sync work. Start must run first: it registers custom fields, migrates and rebuilds the
 * entity map, and then reports the manager online. ConvertToDTO rejects every change until a full
 * import has been recorded, and keeps the manager reported offline meanwhile. SyncEntityChanges
 * drains queued time period updates, processes pending syncs grouped by category in a fixed order,
 * and advances the stored row version. Changes to stored state are followed by RequestStateSave.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using DeviceState = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using Integriti = IXLAVO.Integriti.DbObjects;
using System.Configuration;
using Sentinels;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace SaltoPlugin
{
    /// <summary>
    /// The Salto C# Entity Manager, will act as the main manager of entities between the software and the Salto software
    /// </summary>
    public partial class SaltoEntityManager : CustomFieldManager
    {
        private SaltoGenericDeviceData deviceData;
        private SaltoPersistedConnection.ConnectionStatus connectionStatus;
        private SaltoConnection connection;
        private SaltoStateData stateData;
        private SaltoEntityStateManager entityStateManager;
        private LoggingOracle logger;
        private IHostInterface hostInterface;
        private EventHandler persistStateData;
        private bool offlineReported;
        private bool started;
        private object syncLock = new object();
        /// <summary>
        /// Built with 25-second and 5-second spans; the shown members never call it.
        /// </summary>
        private ThrottledAction dispatcher = new ThrottledAction(TimeSpan.FromSeconds(25), TimeSpan.FromSeconds(5));
        /// <summary>
        /// Keyed by the pair (cardholder timetable id, time period id), each mapping to a list of
        /// string identifiers.
        /// </summary>
        private Dictionary<(long cardholderTimeTableId, long timePeriodId), List<string>> entityAssociations = new Dictionary<(long cardholderTimeTableId, long timePeriodId), List<string>>();

        /// <summary>
        /// Filled elsewhere and drained by SyncEntityChanges, which copies and clears it before
        /// building results from the copy.
        /// </summary>
        private List<QueuedTimePeriodUpdate> queuedTimePeriodUpdates = new List<QueuedTimePeriodUpdate>();

        /// <summary>
        /// Setting this event up, so we can listen to when we want to perform a save on this instance manager
        /// </summary>
        public EventHandler PersistStateData { get => persistStateData; internal set => persistStateData = value; }

        public bool Started { get => started; set => started = value; }

        private HashSet<long> processedDoorIds = new HashSet<long>();
        private object queuedStatusLock = new object();
        private List<QueuedEntitySyncStatus> queuedEntitySyncStatuses = new List<QueuedEntitySyncStatus>();

        /// <summary>
        /// The state manager is built over the same stateData instance kept here, so entity map
        /// changes it makes are held in the object that RequestStateSave and PersistStateData work
        /// with.
        /// </summary>
        public SaltoEntityManager(Guid deviceId, DeviceInfo deviceInfo, IApi api, IHostInterface hostInterface, SaltoGenericDeviceData deviceData, SaltoStateData stateData, SaltoPersistedConnection.ConnectionStatus status, SaltoConnection connection, LoggingOracle loggingOracle) : base(api, deviceInfo, ENTITY_MANAGER_INTEGRATION_NAME)
        {
            this.deviceData = deviceData;
            this.stateData = stateData;
            // Stores the api in the base class field, so later code reaches sessions through m_api
            // rather than a separate copy.
            m_api = api;
            connectionStatus = status;
            this.connection = connection;
            this.hostInterface = hostInterface;
            logger = loggingOracle;

            entityStateManager = new SaltoEntityStateManager(deviceInfo, stateData, loggingOracle);
        }

        private static List<string> featureNames = new List<string>() { "[feature name]" };

        /// <summary>
        /// Maps display names to integer access mode codes 0, 1 and 2, so a selected name converts
        /// directly to the stored code.
        /// </summary>
        private static Dictionary<string, object> accessModeValues = new Dictionary<string, object>()
        {
            { "[access mode 0]", 0 },
            { "[access mode 1]", 1 },
            { "[access mode 2]", 2 }
        };

        /// <summary>
        /// Keys are the enum description strings, so the labels follow the descriptions declared on
        /// SaltoKeyUpdatePeriodUnit; days map to 0 and hours to 1.
        /// </summary>
        private static Dictionary<string, object> keyUpdatePeriodUnitValues = new Dictionary<string, object>()
        {
            { DescriptionEnumConverter.GetEnumDescription(SaltoKeyUpdatePeriodUnit.Days), 0 },
            { DescriptionEnumConverter.GetEnumDescription(SaltoKeyUpdatePeriodUnit.Hours), 1 }
        };

        /// <summary>
        /// Unlike the two tables above, values here are the enum members themselves, not integers.
        /// </summary>
        private static Dictionary<string, object> keyUpdatePeriodOptionValues = new Dictionary<string, object>()
        {
            { DescriptionEnumConverter.GetEnumDescription(SaltoKeyUpdatePeriodOption.IntegratedDeviceSettings), SaltoKeyUpdatePeriodOption.IntegratedDeviceSettings },
            { DescriptionEnumConverter.GetEnumDescription(SaltoKeyUpdatePeriodOption.UniqueUpdatePeriod), SaltoKeyUpdatePeriodOption.UniqueUpdatePeriod },
            { DescriptionEnumConverter.GetEnumDescription(SaltoKeyUpdatePeriodOption.MatchesUserExpiry), SaltoKeyUpdatePeriodOption.MatchesUserExpiry }
        };

        /// <summary>
        /// Key names of custom fields attached to host records; each carries the "cf_" prefix used
        /// for all keys in this class.
        /// </summary>
        public const string SALTO_USER_EXTERNAL_ID_KEYNAME = "cf_SaltoUserExternalID";
        public const string SALTO_USER_CALENDAR_ID_KEYNAME = "cf_SaltoUserCalendarID";
        public const string SALTO_USER_IS_SUPER_USER = "cf_SaltoUserIsSuperUser";
        public const string SALTO_USER_BYPASS_ANTIPASSBACK = "cf_SaltoUserUseAntipassback";
        public const string SALTO_USER_KEY_EXPIRY_OPTIONS = "cf_SaltoUserKeyExpiryOptions";
        public const string SALTO_USER_KEY_UPDATE_PERIOD_KEYNAME = "cf_SaltoUserKeyUpdatePeriod";
        public const string SALTO_USER_KEY_UPDATE_PERIOD_UNIT_KEYNAME = "cf_SaltoUserKeyUpdatePeriodUnit";
        public const string SALTO_USER_OVERRIDE_PRIVACY_KEYNAME = "cf_SaltoUserOverridePrivacy";
        public const string SALTO_USER_OVERRIDE_LOCKDOWN_KEYNAME = "cf_SaltoUserOverrideLockdown";
        public const string SALTO_USER_CAN_LOCKDOWN_DOORS_KEYNAME = "cf_SaltoUserCanLockdownDoors";
        public const string SALTO_USER_OFFICE = "cf_SaltoUserOffice";

        public const string SALTO_ZONE_EXTERNAL_ID_KEYNAME = "cf_SaltoZoneExternalID";

        public const string SALTO_GROUP_EXTERNAL_ID_KEYNAME = "cf_SaltoGroupExternalID";
        public const string SALTO_CARDHOLDER_TIMETABLE_EXTERNAL_ID_KEYNAME = "cf_SaltoCardholderTimetableExternalID";

        public const string SALTO_ACCESS_POINT_TIMED_PERIOD_EXTERNAL_ID_KEYNAME = "cf_SaltoAccessPointTimedPeriodExternalID";

        public const string IS_SALTO_USER_KEYNAME = "cf_IsSaltoUser";
        public const string SALTO_USER_PIN_ENABLED_KEYNAME = "cf_SaltoUserPINEnabled";
        public const string SALTO_USER_PIN_KEYNAME = "cf_SaltoUserPIN";
        public const string SALTO_USER_USE_EXTENDED_OPENING_TIME = "cf_SaltoUserUseExtendedOpeningTime";
        public const string SALTO_USER_EXPIRES_KEYNAME = "cf_SaltoUserExpires";
        public const string SALTO_USER_EXPIRATION_DATE_KEYNAME = "cf_SaltoUserExpirationDate";
        public const string SALTO_USER_KEY_EXPIRY_DIFFERENT_KEYNAME = "cf_SaltoUserKeyExpiryDifferent";

        public const string IS_SALTO_GROUP_KEYNAME = "cf_IsSaltoGroup";

        public const string IS_SALTO_ZONE_KEYNAME = "cf_IsSaltoZone";

        public const string DOOR_SYNCD_TO_SALTO_SYSTEM_KEYNAME = "cf_DoorSyncdToSaltoSystem";
        public const string SALTO_DOOR_OPEN_MODE_KEYNAME = "cf_SaltoDoorOpenMode";
        public const string SALTO_DOOR_ENABLE_ANTIPASSBACK = "cf_SaltoDoorEnableAntipassback";
        public const string SALTO_DOOR_ANTIPASSBACK_DIRECTION = "cf_SaltoDoorAntipassbackDirection";
        public const string SALTO_DOOR_KEYPAD_CODE_KEYNAME = "cf_SaltoDoorKeypadCode";
        public const string SALTO_DOOR_TIMED_PERIOD_TABLE_ID_KEYNAME = "cf_SaltoDoorTimedPeriodsTableID";
        public const string SALTO_DOOR_AUTOMATIC_CHANGES_TABLE_ID_KEYNAME = "cf_SaltoDoorAutomaticChangesTableID";


        public const string IS_SALTO_CARDHOLDER_TIMETABLE_KEYNAME = "cf_IsSaltoCardholderTimetable";


        public const string IS_SALTO_ACCESS_POINT_TIMED_PERIOD_TABLE_KEYNAME = "cf_IsSaltoAccessPointTimedPeriodTable";

        /// <summary>
        /// Prefixes for identifiers of entities created from host records, one per entity kind.
        /// </summary>
        public const string SALTO_USER_ID_PREFIX = "IntegritiUser";
        public const string SALTO_MOBILE_USER_ID_PREFIX = "IntegritiMobile";
        public const string SALTO_ZONE_ID_PREFIX = "IntegritiZone";
        public const string SALTO_DOOR_ID_PREFIX = "IntegritiDoor";
        public const string SALTO_GROUP_ID_PREFIX = "IntegritiGroup";
        public const int USER_QUALIFICATIONS_FEATURE_NUMBER = 24;

        /// <summary>
        /// Gets the entity map which contains a relationship between entities of the given Integriti type and Salto entities
        /// </summary>
        public XmlDictionary<long, SaltoEntity> GetSaltoEntityMap (Type integritiType)
        {
            return entityStateManager.GetSaltoEntityMap(integritiType);
        }

        /// <summary>
        /// Custom fields are set up before any session is opened, so migration and map building can
        /// rely on them.
        /// </summary>
        public void Start()
        {
            SetUpCustomFields();
            using (IApiSession session = m_api.CreateSession())
            {
                // Migration runs before the map is built so the map is read from the new state
                // layout; a save is requested only when migration reports a change.
                bool changed = entityStateManager.MigrateToNewStateStructure(session);
                entityStateManager.BuildEntityMap(session);
                if (changed)
                {
                    RequestStateSave();
                }
            }
            Started = true;
            connectionStatus.SetEntityManagerState(DeviceState.Online, "");
        }

        /// <summary>
        /// Despite the name, nothing is queued here; the entity is handed straight to the state
        /// manager under its host type and id.
        /// </summary>
        internal void QueueEntity(Type integritiType, long integritiID, string entityExternalId, SaltoEntityType saltoType, string entityName)
        {
            entityStateManager.AddSaltoEntity(integritiType, integritiID, entityName, saltoType, entityExternalId);
        }

        internal void RemoveEntity(long integritiID, Type integritiType, SaltoEntityType saltoType)
        {
            entityStateManager.RemoveSaltoEntity(integritiID, integritiType, saltoType);
        }

        /// <summary>
        /// The key pairs a Salto entity type with a host id; height is passed through unchanged to
        /// the state manager with the related type.
        /// </summary>
        internal void AddEntityMapping((SaltoEntityType saltoType, long integritiID) key, long height, Type integritiType, SaltoEntityType saltoType)
        {
            entityStateManager.AddRelatedIDToSaltoEntity(key, height, integritiType, saltoType);
        }

        public List<Entity> RetrieveAssociatedEntities(EntityChange change)
        {
            return new List<Entity>();
        }

        public object ConvertToDTO(EntityChange change)
        {
            // Until a full import is recorded, each change is dropped with a warning. The offline
            // state is set only on the first such call, because offlineReported stops repeats.
            if (!stateData.HasPerformedImport)
            {
                logger.WriteToLog(LogLevel.Warning, "[message start] " + m_deviceInfo.Name + " [message end]");
                if (!offlineReported)
                {
                    connectionStatus.SetEntityManagerState(DeviceState.Offline, "[offline status]");
                    offlineReported = true;
                }
                return null;
            }

            // The first accepted change after an offline period sets the manager back online and
            // clears the flag, so a later missing import can report offline again.
            if (offlineReported)
            {
                connectionStatus.SetEntityManagerState(DeviceState.Online, "");
                offlineReported = false;
            }

            // Door changes first reconcile door state in their own short-lived session, which is
            // disposed before the change is converted.
            Door door = change.DBObject as Door;
            if (door != null)
            {
                using (IApiSession session = m_api.CreateSession())
                {
                    EnsureDoorState(door, session);
                }
            }
            return BuildEntityChange(change);
        }

        public List<EntitySyncResult> SyncEntityChanges(IEnumerable<PendingEntitySync> changes)
        {
            // Copying then clearing means updates queued while this call runs are kept for the
            // next call rather than lost or handled twice.
            List<QueuedTimePeriodUpdate> pendingUpdates = queuedTimePeriodUpdates.ToList();
            queuedTimePeriodUpdates.Clear();

            List<EntitySyncResult> results = new List<EntitySyncResult>();
            results.AddRange(BuildSyncResults(pendingUpdates));
            // Categories are processed in a fixed order: time periods, doors, door lists,
            // permission groups, users. A change matching none of these predicates yields no
            // result here, and one matching several is processed once per matching category.
            results.AddRange(ProcessEntitySyncs(changes.Where(IsTimePeriodChange).ToList()));
            results.AddRange(ProcessEntitySyncs(changes.Where(IsDoorChange).ToList()));
            results.AddRange(ProcessEntitySyncs(changes.Where(IsDoorListChange).ToList()));
            results.AddRange(ProcessEntitySyncs(changes.Where(IsPermissionGroupChange).ToList()));
            results.AddRange(ProcessEntitySyncs(changes.Where(IsUserChange).ToList()));

            // Math.Max keeps the stored row version from moving backwards: with a stored 500 and a
            // batch maximum of 420, it stays 500.
            stateData.LastRowVersion = Math.Max(stateData.LastRowVersion, changes.Max(GetRowVersion));
            RequestStateSave();
            return results;
        }

        /// <summary>
        /// Only clears the flag; stored state and the entity map are left as they are.
        /// </summary>
        public void Stop()
        {
            Started = false;
        }

        public int GetLastEventID()
        {
            return stateData.LastEventID;
        }

        /// <summary>
        /// The new event id is written straight into state data and a save is requested, so the
        /// position survives a restart.
        /// </summary>
        public void SetLastEventID(int eventID)
        {
            stateData.LastEventID = eventID;
            RequestStateSave();
        }

        public void SetStateData()
        {
            // Time period lists are refreshed even when no listener is attached, so the state
            // reflects the latest time periods whenever it is read.
            entityStateManager.RefreshTimePeriodLists();
            // Copying the event to a local first means a listener removed after the null check
            // cannot cause a null invocation.
            EventHandler handler = PersistStateData;
            if (handler == null)
            {
                return;
            }
            handler.Invoke(this, null);
        }

        /// <summary>
        /// Marking the import done is what lets ConvertToDTO start accepting changes.
        /// </summary>
        public void HasPerformedFullImport()
        {
            stateData.HasPerformedImport = true;
            stateData.HasPerformedImport = true;
            RequestStateSave();
        }

        /// <summary>
        /// Returns null, rather than throwing, when no custom field data is registered for the
        /// type.
        /// </summary>
        public CustomFieldData GetCustomFieldMap(Type type)
        {
            CustomFieldData fieldData;
            if (!m_customFieldMap.TryGetValue(type, out fieldData))
            {
                return null;
            }
            return fieldData;
        }
    }
}
