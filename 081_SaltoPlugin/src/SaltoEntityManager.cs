/*
 * Declares the entity manager's shared constants and state. It holds string keys naming custom
 * fields for users, groups, zones, doors and timetables, prefixes for identifiers, and timing and
 * retry constants. It also holds each instance's worker state: a thread, two auto-reset signals,
 * the connection, its status, a failure count, queued ids and a lock object.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Collections.Concurrent;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.FieldClasses.V2;
using IXLAVO.Integriti.Common.ModuleTypes;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integration.Util.LegacySalto;
using IXLAVO.Integriti.DbObjects.ViewModel;
using IXLAVO.Integriti.Common.CommonSecurityTypes;
using IXLAVO.Integriti.Common.ModuleTypes.SecurOSModuleTypes;
using IXLAVO.Integriti.Common.CommonSecurityTypes.V2;
using IXLAVO.Integration.Util.Core;
using App.Instances;

namespace SaltoPlugin
{
    public partial class SaltoEntityManager
    {
        /// <summary>
        /// Each key is a const string, so its value is compiled into every assembly that references
        /// it; changing a value changes which stored custom field is read or written, not only a
        /// name.
        /// </summary>
        public const string IS_SALTO_USER_KEYNAME = "cf_IsSaltoUser";
        public const string SALTO_USER_CALENDAR_ID_KEYNAME = "cf_SaltoUserCalendarID";
        public const string SALTO_USER_PIN_ENABLED_KEYNAME = "cf_SaltoUserPINEnabled";
        public const string SALTO_USER_PIN_KEYNAME = "cf_SaltoUserPIN";
        public const string SALTO_USER_USE_EXTENDED_OPENING_TIME = "cf_SaltoUserUseExtendedOpeningTime";
        public const string SALTO_USER_USE_ANTIPASSBACK = "cf_SaltoUserUseAntipassback";
        public const string SALTO_USER_EXPIRES_KEYNAME = "cf_SaltoUserExpires";
        public const string SALTO_USER_EXPIRATION_DATE_KEYNAME = "cf_SaltoUserExpirationDate";
        public const string SALTO_USER_KEY_EXPIRY_DIFFERENT_KEYNAME = "cf_SaltoUserKeyExpiryDifferent";
        public const string SALTO_USER_KEY_UPDATE_PERIOD_KEYNAME = "cf_SaltoUserKeyUpdatePeriod";
        public const string SALTO_USER_KEY_UPDATE_PERIOD_UNIT_KEYNAME = "cf_SaltoUserKeyUpdatePeriodUnit";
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
        /// Starts null, so it must be assigned before any lookup by type, or the lookup throws a
        /// NullReferenceException.
        /// </summary>
        internal Dictionary<Type, EntityCollectionHolder> HandlersByType = null;

        public const string SALTO_USER_ID_PREFIX = "IntegritiUser";
        public const string SALTO_ZONE_ID_PREFIX = "IntegritiZone";
        public const string SALTO_DOOR_ID_PREFIX = "IntegritiDoor";
        public const string SALTO_GROUP_ID_PREFIX = "IntegritiGroup";

        /// <summary>
        /// The intervals are in milliseconds: 300000 ms is five minutes and 30000 ms is thirty
        /// seconds.
        /// </summary>
        const int MaxRetryCount = 100;
        const int IdlePollIntervalMs = 300000;
        const int ErrorRetryIntervalMs = 30000;

        public const int USER_QUALIFICATIONS_FEATURE_NUMBER = 24;

        private LoggingOracle logger;
        private Guid deviceId;
        private SaltoGenericDeviceData deviceData;
        /// <summary>
        /// Marked volatile so a write from one thread is seen by reads on another thread, such as
        /// the worker, without taking a lock.
        /// </summary>
        private volatile bool isRunning = false;
        private Thread workerThread = null;
        /// <summary>
        /// An AutoResetEvent releases one waiting thread per Set and then resets itself, so two Set
        /// calls before a wait wake it only once.
        /// </summary>
        private AutoResetEvent newRequestSignal = null;
        private AutoResetEvent responseSignal = null;
        private IApi api;
        private IHostInterface hostInterface = null;
        private SaltoPluginDescription.ConnectionStatus connectionStatus = SaltoPluginDescription.ConnectionStatus.UNKNOWN;
        private SaltoConnection connection = null;
        private SaltoStateData stateData = null;
        /// <summary>
        /// Starts equal to MaxRetryCount (100), not at zero.
        /// </summary>
        private int failureCount = MaxRetryCount;
        private List<long> queuedIds = null;

        /// <summary>
        /// Static, so one map is shared by every instance of the class in the process.
        /// </summary>
        private static Dictionary<string, Guid> DeviceGuidsByName = new Dictionary<string, Guid>();

        /// <summary>
        /// Private, so no code outside this class can take the same lock.
        /// </summary>
        object syncLock = new object();
    }
}
