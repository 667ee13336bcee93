/*
 * Periodically pulls users from Microsoft Graph and hands them to the host API as entity imports.
 * Start checks the group filter, builds the Graph select list from the import column mappings and
 * starts a five-second timer. Each tick is guarded by a lock and decides whether a delta query or
 * a directory query is due, runs it, and turns the returned users into mapping trees by reading
 * User properties through reflection. The two due times are shared state: a cycle moves them
 * forward, and a failure sets shorter retry times. Stop disposes the timer and closes the
 * importer.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using Microsoft.Graph;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace AzureADPlugin
{
    /// <summary>
    /// Management class used to synchronise users.
    /// </summary>
    public class AzureUserManager
    {
        #region Members

        IApi _api;
        IHostInterface _hostInterface;
        DeviceInfo _deviceInfo;
        AzureDeviceData _deviceData;
        LoggingOracle _logOracle;
        IntegrationMappingImportSettings _importSettings;
        string _selectParameter;
        /// <summary>
        /// Set when a cycle fails, so that the next successful cycle calls DeviceStateChanged once
        /// and then clears it.
        /// </summary>
        bool _needsReconnectNotification = false;
        /// <summary>
        /// Due time for a directory query. It is pushed one PartialSyncFrequency ahead after every
        /// cycle that actually runs a query.
        /// </summary>
        DateTime _nextDirectorySync;
        /// <summary>
        /// Due time for a delta query. Start sets it to now so the first tick runs a delta; after
        /// that it moves to the next scheduled slot from GetNextDaySyncTime.
        /// </summary>
        DateTime _nextDeltaSync;

        /// <summary>
        /// Group GUIDs passed to every delta query. The list is replaced from the device data in
        /// Start.
        /// </summary>
        List<Guid> allowedGroupSids = new List<Guid>();
        Timer timer;
        /// <summary>
        /// Taken with TryEnter, so a timer tick that overlaps a running cycle is skipped instead of
        /// waiting in a queue.
        /// </summary>
        readonly object _syncLock = new object();

        #endregion

        #region Constructor

        /// <summary>
        /// Constructs the user management class.
        /// </summary>
        /// <param name="api">The API to communicate with.</param>
        /// <param name="hostInterface">The host interface object used to perform device interactions</param>
        /// <param name="azureDeviceData">The data for the device we are sending to Integriti/AD/etc</param>
        /// <param name="deviceInfo">Device info about the calling device.</param>
        /// <param name="loggingOracle">The oracle used for debug messages.</param>
        /// <param name="importSettings">The import mapping settings for this device.</param>
        public AzureUserManager(
            IApi api,
            IHostInterface hostInterface,
            AzureDeviceData azureDeviceData,
            DeviceInfo deviceInfo,
            LoggingOracle loggingOracle,
            IntegrationMappingImportSettings importSettings)
        {
            _api = api;
            _hostInterface = hostInterface;
            _deviceData = azureDeviceData;
            _deviceInfo = deviceInfo;
            _logOracle = loggingOracle;
            _importSettings = importSettings;
        }

        #endregion

        #region Management Functions

        /// <summary>
        /// Starts management and notification ability.
        /// </summary>
        public void Start()
        {
            // Throwing here happens before the timer is created, so a device without a group
            // filter never runs a sync cycle.
            if (string.IsNullOrWhiteSpace(_deviceData.GroupsToFilterBy)) throw new Exception("A group name must be specified in the configuration to allow a specific AD directory to be targeted.");

            try
            {
                // Reading FilterGroupIDs can throw when the configured text does not convert to
                // GUIDs. The raw text is logged and the exception is rethrown, which stops Start.
                allowedGroupSids = _deviceData.FilterGroupIDs;
            }
            catch (Exception e)
            {
                _logOracle.WriteExceptionToLog("An error occured when converting the comma separated group GUID value [ " + _deviceData.GroupsToFilterBy + " ] to valid GUIDs.", e);
                throw;
            }

            // Must be built before the timer starts, because the first delta query runs on the
            // very first tick.
            _selectParameter = GenerateColumnSelectParamter();

            _nextDeltaSync = DateTime.Now;
            // The delta sync is due at once, while the first directory sync waits one partial
            // interval.
            _nextDirectorySync = DateTime.Now.Add(_deviceData.PartialSyncFrequency);

            // A due time of 0 fires the first tick immediately, then one every 5000 ms. Ticks
            // where nothing is due return early in SyncCycle.
            timer = new Timer(RunSyncCycle, null, 0, 5000);
        }

        /// <summary>
        /// Timer callbacks run on thread-pool threads. Without the lock, two ticks could run
        /// SyncCycle at once and race on the due times and the reconnect flag.
        /// </summary>
        private void RunSyncCycle(object state)
        {
            // Skip this tick if the previous cycle is still running.
            if (!Monitor.TryEnter(_syncLock)) return;
            try
            {
                SyncCycle(state);
            }
            finally
            {
                // Runs in finally so the lock is released even if SyncCycle throws.
                Monitor.Exit(_syncLock);
            }
        }

        /// <summary>
        /// Builds a comma-separated select list. For example, mappings givenName and surname, with
        /// a nested mail column, give "givenName,surname,mail,id". No mappings give just "id".
        /// Duplicate names are not removed.
        /// </summary>
        private string GenerateColumnSelectParamter()
        {
            List<string> columns = new List<string>();
            AddColumnMappings(_importSettings.ColumnMappings, columns);

            if (!columns.Any()) return "id";
            columns.Add("id"); // Always add ID so that the records can be processed
            return string.Join(",", columns);
        }

        /// <summary>
        /// Walks the mappings depth first, adding a parent's column before its nested columns. A
        /// blank parent name is skipped, but its children are still visited.
        /// </summary>
        private void AddColumnMappings(List<IntegrationImportColumnMapping> mappings, List<string> columns)
        {
            foreach (var mapping in mappings)
            {
                if (!string.IsNullOrWhiteSpace(mapping.ColumnName))
                {
                    columns.Add(mapping.ColumnName);
                }

                if (mapping.NestedColumns != null)
                {
                    if (mapping.NestedColumns.Any())
                    {
                        AddColumnMappings(mapping.NestedColumns, columns);
                    }
                }
            }
        }

        /// <summary>
        /// Stops management and notification ability.
        /// </summary>
        public void Stop()
        {
            // The null-conditional call lets Stop run even if Start never created the timer.
            timer?.Dispose();
            //Close off the importer.
            ApiFactory.GetApi().CloseImporter(_deviceInfo);
        }

        /// <summary>
        /// Performs a cycle of Azure user syncronisation.
        /// </summary>
        /// <param name="notUsed"></param>
        private void SyncCycle(object notUsed)
        {
            // The DateTime operand is converted to DateTimeOffset using the local offset, so the
            // comparison stays in local time.
            bool hasDeltaExpired = _nextDeltaSync < System.DateTimeOffset.Now;
            // A PartialSyncFrequency of zero or less turns off directory syncs completely.
            bool isDirectorySyncEnabled = _nextDirectorySync < System.DateTimeOffset.Now && _deviceData.PartialSyncFrequency.TotalSeconds > 0;
            // Do nothing if neither sync should occur
            if (!(hasDeltaExpired || isDirectorySyncEnabled)) return;

            try
            {
                var requestManager = AzureConnectionManager.GetOrCreateRequestManager(_deviceInfo);

                List<User> resultUsers; 

                // When both syncs are due, only the delta query runs. Later steps still reset the
                // directory due time.
                if (hasDeltaExpired)
                {
                    resultUsers = AzureRequestManager.ProcessDeltaQuery(requestManager, allowedGroupSids, _selectParameter);
                }
                else
                {
                    // The directory query gets neither the group filter nor the select list.
                    resultUsers = AzureRequestManager.ProcessDirectoryQuery(requestManager);
                }

                if(resultUsers.Any())
                {
                    // hasDeltaExpired reaches GenerateUserImport as isFullSync, so only delta
                    // results ask for a navigation group resync.
                    ExportUsers(resultUsers, hasDeltaExpired);
                }
                else
                {
                    string type = hasDeltaExpired ? "Delta" : "Directory";
                    _logOracle.LogMessage(LoggingLevel.Brief, "Azure " + type + " Sync: No Users found to sync.");
                }

                if(hasDeltaExpired)
                {
                    _nextDeltaSync = GetNextDaySyncTime();
                }
                if (hasDeltaExpired || isDirectorySyncEnabled)
                {
                    // Only cycles that passed the early return reach here, so the directory due
                    // time restarts from now after any successful query.
                    _nextDirectorySync = DateTime.Now.Add(_deviceData.PartialSyncFrequency);
                }
                // Only the first successful cycle after an error reports the state change.
                if (_needsReconnectNotification)
                {
                    _logOracle.DeviceStateChanged(_deviceInfo);
                    _needsReconnectNotification = false;
                }
            }
            catch(Exception e)
            {
                string type = hasDeltaExpired ? "Delta" : "Directory";
                _logOracle.WriteExceptionToLog("Azure " + type + " Sync: Error Processing Query: ", e);
                var message = "Azure " + type + " Sync: Error Processing Query";
                // The status code is read only from an inner ServiceException; the top-level
                // exception's type is not checked.
                var serviceException = e.InnerException as ServiceException;
                if (serviceException != null)
                {
                    message += String.Format(". Status Code: {0}", serviceException.StatusCode);
                }
                _logOracle.ReasonForDeviceError(_deviceInfo.GetDeviceKey(), DeviceState.Error, message);
                if (!_needsReconnectNotification)
                {
                    _needsReconnectNotification = true;
                }
                // A failed delta is retried in two minutes, and the directory sync is moved past
                // that retry. A failed directory sync waits a full partial interval.
                if (hasDeltaExpired)
                {
                    _nextDeltaSync = DateTime.Now.AddMinutes(2);
                    _nextDirectorySync = _nextDeltaSync.Add(_deviceData.PartialSyncFrequency);
                }
                else if (isDirectorySyncEnabled)
                {
                    _nextDirectorySync = DateTime.Now.Add(_deviceData.PartialSyncFrequency);
                }
            }
        }

        /// <summary>
        /// Starts yesterday at the time of day in FullSyncFrequency and steps forward by the
        /// interval until the result is later than now. For example, with 02:00, HalfDaily and a
        /// current time of 15:30, the steps are yesterday 02:00, yesterday 14:00, today 02:00,
        /// today 14:00, and the result is tomorrow 02:00. Unknown frequency types count as daily.
        /// </summary>
        private DateTime GetNextDaySyncTime()
        {
            var nextDay = DateTime.Today.AddDays(-1);
            nextDay = nextDay.Add(_deviceData.FullSyncFrequency.TimeOfDay);
            // Calculate the interval based on the frequency
            TimeSpan interval;
            switch (_deviceData.FullSyncFreqType)
            {
                case SyncFrequency.Hourly:
                    interval = TimeSpan.FromHours(1);
                    break;
                case SyncFrequency.HalfDaily:
                    interval = TimeSpan.FromHours(12);
                    break;
                case SyncFrequency.Daily:
                default:
                    interval = TimeSpan.FromDays(1);
                    break;
            }

            while (nextDay <= System.DateTimeOffset.Now)
            {
                // Add the time on
                nextDay = nextDay.Add(interval);
            }

            return nextDay;
        }

        private void ExportUsers(List<Microsoft.Graph.User> users, bool isDelta)
        {
            var userImport = GenerateUserImport(users, isDelta, _deviceData.GenerateReviewOnImport, _importSettings, _deviceInfo, _logOracle);
            // Each call sends one import holding every user returned by this cycle.
            ApiFactory.GetApi().ImportEntities(userImport);

        }

        /// <summary>
        /// Generates an import in the parameters provided.
        /// </summary>
        /// <param name="userList">The list of users to import.</param>
        /// <param name="isFullSync">Determines if the sync is a full sync or a delta sync.</param>
        /// <param name="generateReview">Indicates that the review should be generated on the server or not.</param>
        /// <param name="settings">The settings for the import operation, which details the property mappings and behaviour.</param>
        /// <param name="callingDevice">The device providing the import.</param>
        /// <param name="logOracle">Used for logging mapping errors.</param>
        /// <returns>The import payload.</returns>
        public static IntegrationEntityImport GenerateUserImport(List<Microsoft.Graph.User> userList, bool isFullSync, bool generateReview, IntegrationMappingImportSettings settings, DeviceInfo callingDevice, LoggingOracle logOracle)
        {
            var mappingsList = new List<IntegrationEntityPropertyMappings>();
            foreach (var user in userList)
            {
                // Each user gets a new mapping tree because PopulateValueMappings writes values
                // into it. A shared tree would leave every user with the last user's values.
                var propertySettings = GetEntityPropertyMapping(settings);
                // The Graph user id becomes the third-party key, which is why the select list
                // always includes "id".
                propertySettings.ThirdPartyID = user.Id;
                PopulateValueMappings(user, propertySettings.Mappings, logOracle);
                mappingsList.Add(propertySettings);
            }
            
            return new IntegrationEntityImport
            {
                ToImport = mappingsList,
                ImportSettings = settings,
                CallingDevice = callingDevice,
                ShouldGenerateReview = generateReview,
                ShouldResyncNavigationGroup = isFullSync
            };
        }
        /// <summary>
        /// Reads each mapped column as a public User property with that exact name and stores its
        /// ToString text as the single value. A null property value gives an empty list. An unknown
        /// name makes GetProperty return null, so GetValue throws; this is caught, logged and
        /// leaves no value. Nested mappings recurse with the same user, so nested column names are
        /// also looked up on User.
        /// </summary>
        private static void PopulateValueMappings(Microsoft.Graph.User user, List<IntegrationColumnToValueMapping> mappings, LoggingOracle logOracle)
        {
            foreach (var valueMapping in mappings)
            {
                // Use no values if this is an empty mapping
                if (string.IsNullOrWhiteSpace(valueMapping.ColumnMapping.ColumnName))
                {
                    // A blank column name gives an empty value list instead of a reflection
                    // lookup.
                    valueMapping.Values = new List<string>();
                }
                else
                {
                    try
                    {
                        var value = typeof(Microsoft.Graph.User).GetProperty(valueMapping.ColumnMapping.ColumnName).GetValue(user)?.ToString();
                        if (value != null)
                        {
                            valueMapping.Values = new List<string>() { value };
                        }
                        else
                        {
                            valueMapping.Values = new List<string>();
                        }
                    }
                    catch (Exception e)
                    {
                        logOracle.WriteExceptionToLog($"An error occured when attempting the map the field [{valueMapping.ColumnMapping.PropertyName}] to a value " +
                            $"for the user [{user.GivenName ?? "Unknown"} {user.Surname ?? "Unknown"}]. Skipping field and value due to error with expression [{valueMapping.ColumnMapping.ColumnName}]. Insert no values for this field.", e);
                        // An existing value list is kept; only a null list is replaced with an
                        // empty one.
                        if(valueMapping.Values == null)
                        {
                            valueMapping.Values = new List<string>();
                        }
                    }
                }


                // If nested mappings were provided, populate them
                if (valueMapping.NestedMappings != null)
                {
                    if (valueMapping.NestedMappings.Mappings.Any())
                    {
                        PopulateValueMappings(user, valueMapping.NestedMappings.Mappings, logOracle);
                    }
                }
            }
        }
        #endregion

        #region Static Functions

        /// <summary>
        /// Builds one user's mapping tree with TypeName "User", holding one entry for each
        /// top-level column mapping.
        /// </summary>
        private static IntegrationEntityPropertyMappings GetEntityPropertyMapping(IntegrationMappingImportSettings settings)
        {
            var ret = new IntegrationEntityPropertyMappings();
            ret.TypeName = typeof(Microsoft.Graph.User).Name;

            foreach (var mapping in settings.ColumnMappings)
            {
                var valueMap = GetColumnToValueMapping(mapping);
                if (valueMap == null) continue;
                ret.Mappings.Add(valueMap);
            }
            return ret;
        }

        /// <summary>
        /// Copies the column mapping recursively into a value mapping. Values are left unset here
        /// for PopulateValueMappings to fill in.
        /// </summary>
        private static IntegrationColumnToValueMapping GetColumnToValueMapping(IntegrationImportColumnMapping mapping)
        {
            var ret = new IntegrationColumnToValueMapping()
            {
                ColumnMapping = mapping
            };

            // We define a type name if we have provided nested mappings, otherwise its a simple mapping.
            if (mapping.NestedColumns.Count > 0)
            {
                // The nested group takes its type name from PropertyTypeName on the parent column
                // mapping.
                ret.NestedMappings = new IntegrationEntityPropertyMappings()
                {
                    TypeName = mapping.PropertyTypeName,
                };
                foreach (var nestedMapping in mapping.NestedColumns)
                {
                    // A nested mapping with blank input and no transform is invalid,
                    // hence we must not add the mapping to the group. 
                    if (string.IsNullOrWhiteSpace(nestedMapping.ColumnName) && nestedMapping.Transformation == null) continue;
                    ret.NestedMappings.Mappings.Add(GetColumnToValueMapping(nestedMapping));
                }
            }
            return ret;
        }
        #endregion
    }
}
