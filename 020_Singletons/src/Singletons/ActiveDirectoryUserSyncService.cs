/*
 * Keeps user records in the database in step with an Active Directory container, in both
 * directions. For import, a five-second timer decides whether a full or an incremental directory
 * search is due; each search result is mapped onto a tree of MappingNode values and handed to an
 * ImportRecordProcessor, with existing users found by the directory GUID kept in a User custom
 * field. Incremental searches pass highestChangeNumber, the largest change value seen so far,
 * which drops to zero when a different server answers. For export, user update messages only raise
 * a flag; a thirty-second timer then reads audit entries newer than lastAuditId, works out which
 * user properties changed and writes the mapped export columns back to the directory entry with
 * the stored GUID. The adSettings and connection that Start sets are read by every later step, and
 * currentState2 being On is what lets a running sync continue.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using static IXLAVO.Integriti.DbObjects.ReviewBase;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace Singletons
{
    /// <summary>
    /// Synchronises users between Active Directory and Integriti, importing directory users on a schedule
    /// and exporting changed user fields back to the directory.
    /// </summary>
    public class ActiveDirectoryUserSyncService : CommunicationServiceBase
    {
        /// <summary>
        /// Largest converted change value read from search results; incremental searches pass it to
        /// the searcher, and RunSync sets it to zero whenever the current server name differs from
        /// lastServerName.
        /// </summary>
        private long highestChangeNumber;
        /// <summary>
        /// Server name seen by the previous sync, compared case-insensitively in RunSync to detect
        /// a switch of server.
        /// </summary>
        private string lastServerName;
        public const string GuidFieldName = "ActiveDirectoryGuid";

        /// <summary>
        /// The inherited settings cast once in Start; schedules, credentials, groups and both
        /// mapping lists are all read from here.
        /// </summary>
        private ActiveDirectorySettings adSettings;
        /// <summary>
        /// Replaced by ResetDirectoryConnection at start and before every full sync, so credential
        /// or path changes in adSettings take effect then.
        /// </summary>
        private DirectoryConnection connection;
        private bool importEnabled;
        private bool exportEnabled;
        /// <summary>
        /// User custom field that holds the directory GUID, found or created in TryStart; its
        /// KeyIdentifier and FieldType decide how LoadUsersByGuid filters users and turns the
        /// stored value into a Guid key.
        /// </summary>
        private CustomFieldDefinition userGuidField;
        /// <summary>
        /// Fires every five seconds; each tick only checks nextFullSync and nextIncrementalSync, so
        /// those two fields set the real sync times.
        /// </summary>
        private NonReEntrantTimer importTimer;
        private DateTime nextFullSync;
        private DateTime nextIncrementalSync;
        /// <summary>
        /// True only when no import mapping has KeyLookupSet; then existing users are looked up by
        /// GUID and the appended GUID mapping becomes the lookup key.
        /// </summary>
        private bool matchUsersByGuid;
        private NonReEntrantTimer exportTimer;
        /// <summary>
        /// Highest audit entry ID already handled; starts at the latest ID when export monitoring
        /// begins, so changes made before start are never exported.
        /// </summary>
        private long lastAuditId;
        /// <summary>
        /// Set by OnMessageReceived and cleared by OnExportTimerElapsed after an export pass.
        /// </summary>
        private bool userChanged;
        /// <summary>
        /// Starts as an empty list so GetStatusText can read Count before TryStart has resolved the
        /// groups.
        /// </summary>
        private List<AccountIdentity> accountIdentities = new List<AccountIdentity>();

        /// <summary>
        /// Sets the communication service settings and database manager
        /// </summary>
        public override void Start(CommunicationServiceSettings serviceSettings, DatabaseManager databaseManager)
        {
            base.Start(serviceSettings, databaseManager);
            // The cast throws InvalidCastException if the service was given settings of another
            // type.
            adSettings = (ActiveDirectorySettings)settings;
            // Built here because IsStartAllowed binds with this connection before TryStart runs.
            ResetDirectoryConnection();
        }

        /// <summary>
        /// Resets the directory connection for the service
        /// </summary>
        private void ResetDirectoryConnection()
        {
            // The old connection is disposed only after the field points at the new one, so the
            // field never refers to a disposed connection.
            var previousConnection = connection;
            var newConnection = new DirectoryConnection(adSettings.ADPath, adSettings.WindowsPassword);
            newConnection.OU = adSettings.ContainerOU;
            newConnection.UserName = adSettings.WindowsUsername;
            connection = newConnection;
            connection.SetPassword(adSettings.WindowsPassword);

            if (previousConnection != null)
            {
                previousConnection.Dispose();
            }
        }

        /// <summary>
        /// Tests the directory connection
        /// </summary>
        protected override bool IsStartAllowed()
        {
            // Only COMException is caught: a failed bind raises a Failure state, writes an error
            // log entry, reports a health event and refuses start; any other exception goes to the
            // caller.
            try
            {
                // Secure uses the Windows credentials of the connection, and FastBind skips the
                // extra object-class lookup that a normal bind makes.
                using (var entry = new DirectoryEntry(connection.ConnectionUri, connection.UserName, connection.Password, AuthenticationTypes.Secure | AuthenticationTypes.FastBind))
                {
                    // Reading the Guid forces the bind.
                    var guid = entry.Guid;
                }
            }
            catch (COMException ex)
            {
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Failure, ex.Message), true);
                Log.WriteException(LogLevel.Error, ex, string.Concat(ResourceStrings.FromMilliseconds(178920), ex.Message, ResourceStrings.FromMilliseconds(178935), settings.Name, ResourceStrings.FromMilliseconds(11049)));
                HealthMonitorService.Instance.HandleHealthEvent(HealthMonitorLogEventTypes.AdServiceInvalidADPath);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Starts the import and export processing
        /// </summary>
        protected override bool TryStart()
        {
            try
            {
                // Stops timers and the message subscription left from an earlier start, since new
                // timers are created below.
                Reset();
                // RunSync and ProcessResults keep working only while the state is On, so this must
                // be set before ScheduleImport starts the timer.
                currentState2 = Level2.On;
                LoadUserGuidField();
                // Groups are resolved once per start; a change to the group list in the directory
                // is seen only after a restart.
                accountIdentities = ActiveDirectoryHelper.ResolveGroups(adSettings.GroupNames, connection);
                // Example: if no mapping has KeyLookupSet, this is true and users are matched on
                // the directory GUID; if one mapping has it, that mapping is the key and GUID
                // lookup is skipped.
                matchUsersByGuid = !adSettings.ImportSettings.ColumnMappings.Any(mapping => mapping.KeyLookupSet);

                // Import runs only when at least one import mapping exists; the same rule decides
                // export below.
                importEnabled = adSettings.ImportSettings.ColumnMappings != null && adSettings.ImportSettings.ColumnMappings.Count > 0;
                if (importEnabled)
                {
                    ScheduleImport();
                }

                exportEnabled = adSettings.ExportSettings.ColumnMappings != null && adSettings.ExportSettings.ColumnMappings.Count > 0;
                if (exportEnabled)
                {
                    StartExportMonitoring();
                }

                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Running, GetStatusText()), true);
                return true;
            }
            catch (Exception ex)
            {
                // Level2.Maximum marks a failed start; RunSync then returns at once because the
                // state is not On.
                currentState2 = Level2.Maximum;
                Log.WriteException(LogLevel.Warning, ex, ResourceStrings.FromMilliseconds(179006), settings.Name);
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Failure, ex.Message), true);
                return false;
            }
        }

        private void ScheduleImport()
        {
            // The first incremental sync is due one partial interval from now, while the full sync
            // is due at once and runs on the timer's first tick.
            var now = DateTime.Now;
            nextIncrementalSync = now.Add(adSettings.PartialSyncFrequency);
            nextFullSync = DateTime.Now;
            // Due time 0 runs the first tick at once; the 5000 ms period is how often the schedule
            // is checked, not how often a sync runs.
            importTimer = new NonReEntrantTimer(OnImportTimerElapsed, null, 0, 5000);
        }

        private void StartExportMonitoring()
        {
            using (ISession session = context.GetSession())
            {
                // Taking the current last audit ID means only changes made after start are
                // exported.
                lastAuditId = ProviderExtensions.ToDialect(session).GetLastAuditId(session, "");
            }

            // With no export navigation group, the import one is used, so both directions cover
            // the same partition.
            if (adSettings.ExportSettings.NavigationGroupSerialized == null)
            {
                adSettings.ExportSettings.NavigationGroupSerialized = adSettings.ImportSettings.NavigationGroupSerialized;
            }

            // Resolves the partition before the timer starts, because ExportUser compares each
            // user's Partition with its ID.
            LoadExportPartition();
            context.MessagingServices.MessageReceived += OnMessageReceived;
            // First export check after 30 s, then every 30 s; each check does work only if
            // userChanged is set.
            exportTimer = new NonReEntrantTimer(OnExportTimerElapsed, null, 30000, 30000);
        }

        /// <summary>
        /// Builds the status line from the import text (group count, or a translated text when no
        /// group resolved, plus the OU if set) and the export text (partition name, or null when
        /// none), joined when both directions are enabled, with a translated fallback when neither
        /// is.
        /// </summary>
        private string GetStatusText()
        {
            string importText = string.Format(ResourceStrings.FromMilliseconds(179115),
                accountIdentities.Count <= 0 ? TS.Translate(ResourceStrings.FromMilliseconds(179158)) : accountIdentities.Count.ToString());

            if (!string.IsNullOrEmpty(adSettings.ContainerOU))
            {
                importText = importText + string.Format(ResourceStrings.FromMilliseconds(179165), adSettings.ContainerOU);
            }

            NavigationGroup partition = adSettings.ExportSettings.NavigationGroup;
            string exportText = string.Format(ResourceStrings.FromMilliseconds(179180), partition?.Name);

            if (importEnabled && exportEnabled)
                return exportText + ResourceStrings.FromMilliseconds(179223) + importText;

            if (importEnabled)
                return importText;

            if (exportEnabled)
                return exportText;

            return TS.Translate(ResourceStrings.FromMilliseconds(179230));
        }

        /// <summary>
        /// Stops the timers and change monitoring
        /// </summary>
        public override void Reset()
        {
            // Returns without raising Stopped when the state still holds its default value.
            if (currentState2 == default(Level2))
                return;

            // Setting Off before the timers are halted lets a sync already running stop at its
            // next state check.
            currentState2 = Level2.Off;

            try
            {
                // The timers are halted with -1 for due time and period, not disposed; Dispose
                // releases them.
                if (importTimer != null)
                {
                    importTimer.Change(-1, -1);
                }

                if (exportTimer != null)
                {
                    exportTimer.Change(-1, -1);
                }

                // Unsubscribes only when export mappings exist, the same condition under which
                // StartExportMonitoring subscribed.
                if (adSettings.ExportSettings.ColumnMappings.Count > 0)
                {
                    context.MessagingServices.MessageReceived -= OnMessageReceived;
                }
            }
            catch (Exception ex)
            {
                // A failure while stopping is only logged, so the Stopped state is still raised
                // below.
                Log.WriteException(LogLevel.Warning, ex, ResourceStrings.FromMilliseconds(179269), settings.Name);
            }

            RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Stopped, null), true);
        }

        /// <summary>
        /// Disposes the directory connection and the timers
        /// </summary>
        public override void Dispose()
        {
            // Each field is set to null after disposal, so a second Dispose call does nothing.
            if (connection != null)
            {
                connection.Dispose();
                connection = null;
            }

            if (importTimer != null)
            {
                importTimer.Dispose();
                importTimer = null;
            }

            if (exportTimer != null)
            {
                exportTimer.Dispose();
                exportTimer = null;
            }

            GC.SuppressFinalize(this);
        }

        private void LoadExportPartition()
        {
            using (ISession session = context.GetSession())
            {
                var exportConfiguration = adSettings.ExportSettings;
                object partitionId;
                // Example: with neither an export nor an import navigation group saved, ID 1 is
                // loaded; otherwise the saved group's ID is used.
                if (adSettings.ExportSettings.NavigationGroupSerialized == null)
                    partitionId = 1;
                else
                    partitionId = adSettings.ExportSettings.NavigationGroupSerialized.ID;

                exportConfiguration.NavigationGroup = session.GetObject<NavigationGroup>(partitionId);
            }
        }

        private void LoadUserGuidField()
        {
            using (ISession session = context.GetSession())
            {
                // Looks for an existing definition whose filtered property equals the same
                // resource string used as Name for a new one, and whose entity type is User, so
                // restarts reuse one field instead of creating another.
                userGuidField = session.CreateQuery<CustomFieldDefinition>().Where(Filter.And(
                    Filter.Equal(ResourceStrings.FromMilliseconds(11052), ResourceStrings.FromMilliseconds(179378)),
                    Filter.Equal(ResourceStrings.FromMilliseconds(179417), typeof(User).FullName))).FirstResult();

                if (userGuidField != null)
                    return;

                // No definition found, so a UniqueIdentifier field is created and saved for User;
                // LoadUsersByGuid then filters on Guid.Empty rather than on an empty string.
                var customFieldDefinition = new CustomFieldDefinition();
                customFieldDefinition.Name = ResourceStrings.FromMilliseconds(179378);
                customFieldDefinition.Notes = ResourceStrings.FromMilliseconds(179446);
                customFieldDefinition.EntityType = typeof(User);
                customFieldDefinition.FieldType = CustomFieldEditorType.UniqueIdentifier;
                // The same key string is read by FindDirectoryEntry and used as PropertyName of
                // the GUID mapping in BuildImportGroup.
                customFieldDefinition.KeyIdentifier = ResourceStrings.FromMilliseconds(179479);
                userGuidField = customFieldDefinition;
                session.Save(userGuidField);
            }
        }

        /// <summary>
        /// Exceptions are logged and swallowed, so a failed tick does not stop later ticks.
        /// </summary>
        private void OnImportTimerElapsed(object state)
        {
            try
            {
                DateTime now;
                // A due full sync takes precedence; afterwards both times move forward, so an
                // incremental sync does not run right after a full one.
                if (nextFullSync <= DateTime.Now)
                {
                    // Rebuilds the connection before each full sync so current settings are used.
                    ResetDirectoryConnection();
                    RunSync(false);
                    nextFullSync = GetNextFullSyncTime();
                    now = DateTime.Now;
                    nextIncrementalSync = now.Add(adSettings.PartialSyncFrequency);
                }
                else if (nextIncrementalSync <= DateTime.Now)
                {
                    // With a partial frequency of zero or less, incremental sync never runs and
                    // nextIncrementalSync stays in the past, so this check repeats on every tick.
                    if (adSettings.PartialSyncFrequency.TotalMinutes > 0d)
                    {
                        RunSync(true);
                        now = DateTime.Now;
                        nextIncrementalSync = now.Add(adSettings.PartialSyncFrequency);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, ResourceStrings.FromMilliseconds(179524), settings.Name);
            }
        }

        /// <summary>
        /// Starts at the configured time of day yesterday and steps by the interval until it is not
        /// before now; only the TimeOfDay of FullSyncFrequency counts. Example: time 03:00, now
        /// 14:20, HalfDaily gives yesterday 03:00, yesterday 15:00, today 03:00, today 15:00, and
        /// returns today 15:00; Hourly returns today 15:00; Daily returns tomorrow 03:00.
        /// </summary>
        private DateTime GetNextFullSyncTime()
        {
            DateTime yesterday = DateTime.Today;
            yesterday = yesterday.AddDays(-1d);
            DateTime syncTime = adSettings.FullSyncFrequency;
            DateTime next = yesterday.Add(syncTime.TimeOfDay);

            TimeSpan interval;
            switch (adSettings.FullSyncFreqType)
            {
                case ActiveDirectorySettings.SyncFrequency.Hourly:
                    interval = TimeSpan.FromHours(1d);
                    break;
                case ActiveDirectorySettings.SyncFrequency.HalfDaily:
                    interval = TimeSpan.FromHours(12d);
                    break;
                default:
                    interval = TimeSpan.FromDays(1d);
                    break;
            }

            while (next < DateTime.Now)
            {
                next = next.Add(interval);
            }

            return next;
        }

        private void RunSync(bool incremental)
        {
            try
            {
                // Returns if Reset or a failed start changed the state after the tick began.
                if (currentState2 != Level2.On)
                    return;

                if (!incremental)
                {
                    // Only full syncs change the visible status; incremental syncs run without a
                    // status change.
                    RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Running, string.Format(ResourceStrings.FromMilliseconds(179660), GetStatusText())), false);
                }

                ImportColumn group = BuildImportGroup();
                // The property list tells the searcher which attributes to fetch, so every mapped
                // column must appear in it.
                string[] properties = GetPropertiesToLoad(group);

                using (AutoLog log = new AutoLog(LogLevel.Information, ResourceStrings.FromMilliseconds(179697), settings.Name,
                    incremental ? ResourceStrings.FromMilliseconds(179773) : ResourceStrings.FromMilliseconds(179764)))
                {
                    using (var root = new DirectoryEntry(connection.ConnectionUri, connection.UserName, connection.Password, AuthenticationTypes.Secure | AuthenticationTypes.FastBind))
                    {
                        // Defaults for when the lookups below fail: server counted as changed,
                        // empty name, synchronized true.
                        bool serverChanged = true;
                        string serverName = "";
                        bool synchronized = true;

                        try
                        {
                            // A different server name than last time sets highestChangeNumber to
                            // zero, so the next incremental search starts from the bottom.
                            serverName = root.Options.GetCurrentServerName();
                            serverChanged = !string.Equals(serverName, lastServerName, StringComparison.OrdinalIgnoreCase);
                            if (serverChanged)
                            {
                                highestChangeNumber = 0L;
                            }

                            using (var rootDse = new DirectoryEntry(connection.ComposeDistinguishedName(serverName) + ResourceStrings.FromMilliseconds(179788), connection.UserName, connection.Password, AuthenticationTypes.Secure | AuthenticationTypes.FastBind))
                            {
                                string value = rootDse.Properties[ResourceStrings.FromMilliseconds(179805)].Value as string;
                                // The synchronized flag compares one rootDSE attribute with a
                                // fixed text and is only written to the log.
                                synchronized = value != null && string.Equals(value, ResourceStrings.FromMilliseconds(145737), StringComparison.OrdinalIgnoreCase);
                            }
                        }
                        catch (Exception)
                        {
                        }

                        // Full syncs pass -1 as the change threshold; incremental syncs pass
                        // highestChangeNumber.
                        using (DirectorySearcher searcher = ActiveDirectoryHelper.BuildSearcher(accountIdentities, root, properties, connection, incremental ? highestChangeNumber : -1L))
                        {
                            var processor = new ImportRecordProcessor(context, context, adSettings.ImportSettings);
                            int failures;
                            int imported = ProcessResults(searcher, processor, group, log, out failures);
                            int removed = 0;

                            // The count of removed users is taken only after a full sync that was
                            // not stopped by Reset and had no failed records, and only when
                            // ResynchroniseNavigationGroup is set.
                            if (currentState2 == Level2.On && failures == 0 && !incremental)
                            {
                                if (adSettings.ImportSettings.ResynchroniseNavigationGroup)
                                {
                                    removed = processor.CountMatches(adSettings.ImportSettings.NavigationGroupSerialized);
                                    log.AppendToMessage(ResourceStrings.FromMilliseconds(179834), removed);
                                }
                            }

                            log.AppendToMessage(ResourceStrings.FromMilliseconds(179857), imported);

                            if (adSettings.LogReviewMessages)
                            {
                                // A review message is recorded only when something was imported or
                                // removed, so idle syncs add no review entries.
                                if (imported > 0 || removed > 0)
                                {
                                    RecordTransition(string.Format(ResourceStrings.FromMilliseconds(179892), settings.Name, imported, removed), Transitions.ActiveDirectorySync, Levels.Information);
                                }
                            }

                            log.AppendToMessage(ResourceStrings.FromMilliseconds(180074), serverName, serverChanged, synchronized);
                        }

                        // Stored even when the name lookup failed, in which case the empty name is
                        // compared next time.
                        lastServerName = serverName;
                    }
                }

                // Puts back the plain status after the full sync's temporary status text.
                if (!incremental)
                {
                    RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Running, GetStatusText()), false);
                }
            }
            catch (Exception ex)
            {
                // Any failure of the sync raises StoppingError with the exception message after a
                // warning is logged.
                Log.WriteException(LogLevel.Warning, ex, ResourceStrings.FromMilliseconds(180195), settings.Name);
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.StoppingError, ex.Message), true);
            }
        }

        /// <summary>
        /// Imports each search result in one session and returns how many rows TryImportRow
        /// accepted; failures counts records that threw, and RunSync skips the removal count when
        /// it is above zero.
        /// </summary>
        private int ProcessResults(DirectorySearcher searcher, ImportRecordProcessor processor, ImportColumn group, AutoLog log, out int failures)
        {
            Guid guid = default(Guid);
            int imported = 0;
            failures = 0;
            int processed = 0;
            int skipped = 0;

            using (ISession session = context.GetSession())
            {
                Dictionary<Guid, User> existingUsers = null;

                using (SearchResultCollection results = searcher.FindAll())
                {
                    foreach (SearchResult result in results)
                    {
                        // Counted before the state check, so a record that meets a stopped state
                        // is still in the processed total.
                        processed++;
                        if (currentState2 != Level2.On)
                        {
                            log.AppendToMessage(ResourceStrings.FromMilliseconds(180312));
                            break;
                        }

                        // Existing users are loaded and processor.Import is called only when the
                        // first result arrives, so an empty search does neither.
                        if (existingUsers == null)
                        {
                            existingUsers = LoadUsersByGuid(session);
                            processor.Import(session);
                        }

                        try
                        {
                            List<string> guidValues = ActiveDirectoryHelper.GetPropertyValues(result, ResourceStrings.FromMilliseconds(178781), connection);
                            string guidText = guidValues?.FirstOrDefault();
                            User user = null;

                            // user stays null when not matching by GUID or when the GUID text does
                            // not parse, and TryImportRow then gets no existing user.
                            if (matchUsersByGuid)
                            {
                                if (Guid.TryParse(guidText, out guid))
                                {
                                    existingUsers.TryGetValue(guid, out user);
                                }
                            }

                            // Fills the shared node tree with this record's values; it is
                            // overwritten for each record.
                            PopulateNodeValues(group.Nodes, result);
                            if (processor.TryImportRow(group, session, user))
                            {
                                imported++;
                            }

                            // Runs after TryImportRow whether or not it imported, but is skipped
                            // if it threw, so a failed record does not raise the change number.
                            UpdateHighestChangeNumber(result);
                        }
                        catch (Exception ex)
                        {
                            Log.WriteException(LogLevel.Warning, ex, string.Format(ResourceStrings.FromMilliseconds(180454), result.Path));
                            // A failing record is logged with its path and counted; the loop goes
                            // on with the next record.
                            failures = failures + 1;
                        }
                    }

                    log.AppendToMessage(ResourceStrings.FromMilliseconds(180551), skipped);
                }
            }

            log.AppendToMessage(ResourceStrings.FromMilliseconds(180592), processed, failures);

            if (failures > 0)
            {
                // Failed records also produce a review message with their count.
                RecordTransition(string.Format(ResourceStrings.FromMilliseconds(180645), failures), Transitions.ActiveDirectorySync, Levels.Information);
            }

            return imported;
        }

        /// <summary>
        /// Raises highestChangeNumber from one result, only ever upward; the property must be
        /// present with a boxed long first value, and the converted value must also be a long.
        /// Example: with 500 stored, a result converting to 420 leaves 500, one converting to 610
        /// sets 610.
        /// </summary>
        private void UpdateHighestChangeNumber(SearchResult result)
        {
            if (!result.Properties.Contains(ResourceStrings.FromMilliseconds(177281)))
                return;

            ResultPropertyValueCollection values = result.Properties[ResourceStrings.FromMilliseconds(177281)];
            if (values.Count == 0 || !(values[0] is long))
                return;

            object changeNumber = ActiveDirectoryHelper.ConvertFileTime((long)values[0]);
            if (changeNumber is long && (long)changeNumber > highestChangeNumber)
            {
                highestChangeNumber = (long)changeNumber;
            }
        }

        /// <summary>
        /// Walks the node tree depth first and gives each node this record's values for its column;
        /// nodes with no column get an empty list, so no value from the previous record is left
        /// behind.
        /// </summary>
        private void PopulateNodeValues(List<MappingNode> nodes, SearchResult result)
        {
            foreach (var node in nodes)
            {
                List<string> values;
                if (!string.IsNullOrEmpty(node.Mapping.ColumnName))
                {
                    values = ActiveDirectoryHelper.GetPropertyValues(result, node.Mapping.ColumnName, connection);
                }
                else
                {
                    values = new List<string>();
                }

                node.Values = values;

                // Child groups are filled only when they have nodes.
                if (node.ChildGroup != null)
                {
                    if (node.ChildGroup.Nodes.Any())
                    {
                        PopulateNodeValues(node.ChildGroup.Nodes, result);
                    }
                }
            }
        }

        /// <summary>
        /// Maps directory GUID to existing user for GUID matching; returns an empty dictionary when
        /// GUID matching is off or when any step throws.
        /// </summary>
        private Dictionary<Guid, User> LoadUsersByGuid(ISession session)
        {
            if (!matchUsersByGuid)
                return new Dictionary<Guid, User>();

            try
            {
                var siteKeyword = adSettings.ImportSettings.NavigationGroup as SiteKeyword;
                var labelKeyword = adSettings.ImportSettings.NavigationGroup as LabelKeyword;

                // Excludes users whose GUID field is null or holds the empty value for its field
                // type (Guid.Empty for UniqueIdentifier, an empty string otherwise).
                FilterExpression filter = Filter.IsNotNull(userGuidField.KeyIdentifier);
                if (userGuidField.FieldType == CustomFieldEditorType.UniqueIdentifier)
                {
                    filter = Filter.And(filter, Filter.DoesNotEqual(userGuidField.KeyIdentifier, Guid.Empty));
                }
                else
                {
                    filter = Filter.And(filter, Filter.DoesNotEqual(userGuidField.KeyIdentifier, ""));
                }

                // Limits the lookup to the import navigation group when it is a site keyword
                // (equality) or a label keyword (any-of on its ID); other groups add no filter.
                if (siteKeyword != null)
                {
                    filter = Filter.And(filter, Filter.Equal(ResourceStrings.FromMilliseconds(11955), siteKeyword));
                }
                else if (labelKeyword != null)
                {
                    filter = Filter.And(filter, Filter.AnyOf(ResourceStrings.FromMilliseconds(27898), new int[] { labelKeyword.ID }));
                }

                List<User> users = session.CreateQuery<User>().Where(filter).List();

                // ToDictionary throws on two users with the same GUID, or on a value that cannot
                // be cast or parsed; the catch then returns an empty dictionary, and every record
                // is imported with no existing user.
                return userGuidField.FieldType == CustomFieldEditorType.UniqueIdentifier
                    ? users.ToDictionary(user => GetGuidKey(user))
                    : users.ToDictionary(user => ParseGuidKey(user));
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Warning, ex, ResourceStrings.FromMilliseconds(180756));
                return new Dictionary<Guid, User>();
            }
        }

        /// <summary>
        /// Builds the import node tree with one node per import mapping, then appends a GUID
        /// mapping node whose PropertyName is the custom field key and whose KeyLookupSet follows
        /// matchUsersByGuid.
        /// </summary>
        private ImportColumn BuildImportGroup()
        {
            var group = new ImportColumn();
            group.TableName = typeof(User).Name;

            foreach (var mapping in adSettings.ImportSettings.ColumnMappings)
            {
                var node = CreateNode(mapping);
                if (node != null)
                {
                    group.Nodes.Add(node);
                }
            }

            var nodes = group.Nodes;
            var guidMapping = new ImportColumnMapping { ColumnName = ResourceStrings.FromMilliseconds(178781), PropertyName = ResourceStrings.FromMilliseconds(179479), ParentTypeName = ResourceStrings.FromMilliseconds(26507), PropertyTypeName = ResourceStrings.FromMilliseconds(180869), KeyLookupSet = matchUsersByGuid };
            var guidValues = new List<string>();
            // The single empty value is a placeholder; PopulateNodeValues replaces it for each
            // record.
            guidValues.Add("");
            nodes.Add(new MappingNode(guidMapping, guidValues, null));
            return group;
        }

        /// <summary>
        /// Collects every mapped column name, nested ones included, then adds the helper's default
        /// properties; duplicates are kept.
        /// </summary>
        private string[] GetPropertiesToLoad(ImportColumn group)
        {
            var properties = new List<string>();
            foreach (var node in group.Nodes)
            {
                properties.AddRange(GetMappingProperties(node.Mapping));
            }

            properties.AddRange(ActiveDirectoryHelper.DefaultProperties);
            return properties.ToArray();
        }

        /// <summary>
        /// Recurses through all NestedColumns, so a nested column is fetched even when CreateNode
        /// leaves it out of the tree.
        /// </summary>
        private List<string> GetMappingProperties(ImportColumnMapping mapping)
        {
            var properties = new List<string>();
            if (!string.IsNullOrEmpty(mapping.ColumnName))
            {
                properties.Add(mapping.ColumnName);
            }

            if (mapping.NestedColumns == null)
                return properties;

            foreach (var childMapping in mapping.NestedColumns)
            {
                properties.AddRange(GetMappingProperties(childMapping));
            }

            return properties;
        }

        /// <summary>
        /// A nested mapping becomes a child node only if it has a column or a ConstantValue
        /// transformation; a null Transformation counts as not constant. The child group's
        /// TableName is the parent's PropertyTypeName.
        /// </summary>
        private MappingNode CreateNode(ImportColumnMapping mapping)
        {
            var node = new MappingNode();
            node.Mapping = mapping;

            if (mapping.NestedColumns.Count > 0)
            {
                var childGroup = new ImportColumn();
                childGroup.TableName = mapping.PropertyTypeName;
                node.ChildGroup = childGroup;

                foreach (var childMapping in mapping.NestedColumns)
                {
                    if (!string.IsNullOrEmpty(childMapping.ColumnName) || childMapping.Transformation?.TransformType == CSVImportTransformationType.ConstantValue)
                    {
                        node.ChildGroup.Nodes.Add(CreateNode(childMapping));
                    }
                }
            }

            return node;
        }

        /// <summary>
        /// Only an Update of a User raises the flag; other messages are ignored, and the changed
        /// fields are read later from the audit table.
        /// </summary>
        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            var message = e.Message as DataChangedMessage;
            if (message != null)
            {
                if (message.EntityType == typeof(User))
                {
                    if (message.ChangeType == ChangeType.Update)
                    {
                        userChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// The flag is cleared only after ExportChanges returns; if it throws, the flag stays set
        /// and the next tick tries again.
        /// </summary>
        private void OnExportTimerElapsed(object state)
        {
            if (userChanged)
            {
                ExportChanges();
                userChanged = false;
            }
        }

        /// <summary>
        /// Reads audit entries newer than lastAuditId that match the entity filter and have change
        /// type Update, then exports each distinct user once with all of that user's changed
        /// properties merged.
        /// </summary>
        private void ExportChanges()
        {
            using (ISession session = context.GetSession())
            {
                List<AuditEntry> entries = session.CreateQuery<AuditEntry>().Where(Filter.And(
                    Filter.Greater(ResourceStrings.FromMilliseconds(145798), lastAuditId),
                    Filter.Equal(ResourceStrings.FromMilliseconds(180882), ResourceStrings.FromMilliseconds(26507)),
                    Filter.Equal(ResourceStrings.FromMilliseconds(180903), AuditChangeType.Update))).List();

                int updatedUsers = 0;

                foreach (object userId in entries.Select(entry => entry.EntityID).Distinct())
                {
                    // CollectChangedProperties runs outside the try, so a change token that fails
                    // to parse ends the whole pass; it also advances lastAuditId before ExportUser
                    // runs, so entries of a user whose export throws are not read again.
                    HashSet<string> changedProperties = CollectChangedProperties(userId, entries.Where(entry => Equals(entry.EntityID, userId)));
                    try
                    {
                        // Users whose entries name no property are skipped.
                        if (changedProperties.Count > 0)
                        {
                            if (ExportUser(userId, changedProperties, session))
                            {
                                updatedUsers++;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(LogLevel.Warning, ex, TS.Translate(ResourceStrings.FromMilliseconds(180924)));
                    }
                }

                // The count is written to the log, and also recorded as a review message when
                // LogReviewMessages is set.
                if (updatedUsers > 0)
                {
                    if (adSettings.LogReviewMessages)
                    {
                        RecordTransition(string.Format(ResourceStrings.FromMilliseconds(181025), updatedUsers), Transitions.ActiveDirectorySync, Levels.Information);
                    }

                    Log.Write(LogLevel.Information, string.Format(ResourceStrings.FromMilliseconds(181025), updatedUsers));
                }
            }
        }

        /// <summary>
        /// Unions the local names of the child elements of each entry's change XML and moves
        /// lastAuditId up to the highest entry ID seen. Example: entries holding elements Name and
        /// Phone, then Phone alone, give the set {Name, Phone}.
        /// </summary>
        private HashSet<string> CollectChangedProperties(object userId, IEnumerable<AuditEntry> entries)
        {
            var properties = new HashSet<string>();

            foreach (var entry in entries)
            {
                XElement valuesXml = XElement.Parse(entry.XmlChangeToken);
                properties.UnionWith(valuesXml.Elements().Select(element => element.Name.LocalName));

                if (lastAuditId < entry.ID)
                {
                    lastAuditId = entry.ID;
                }
            }

            return properties;
        }

        /// <summary>
        /// Returns true only when at least one directory property was written and committed; it
        /// returns false with no directory work when no export mapping matches, when the user is
        /// gone or in another partition, or when no directory entry is found.
        /// </summary>
        private bool ExportUser(object userId, HashSet<string> changedProperties, ISession session)
        {
            var nodes = new List<MappingNode>();
            nodes.AddRange(GetChangedNodes(changedProperties, adSettings.ExportSettings.ColumnMappings));
            if (nodes.Count == 0)
                return false;

            User user = session.GetObject<User>(userId);
            // Only users in the export partition are written back; others are skipped silently.
            if (user == null || user.Partition != adSettings.ExportSettings.NavigationGroup.ID)
                return false;

            using (DirectoryEntry entry = FindDirectoryEntry(user))
            {
                if (entry == null)
                    return false;

                // All values are read from the user before any is written, so the directory entry
                // is updated in one pass.
                foreach (var node in nodes)
                {
                    ReadNodeValues(user, node, null);
                }

                bool changed = false;
                foreach (var node in nodes)
                {
                    changed |= ApplyNode(node, entry);
                }

                if (changed)
                {
                    // One CommitChanges call sends every staged property for this user together.
                    entry.CommitChanges();
                    string message = string.Format(ResourceStrings.FromMilliseconds(181221), user.Name, user.Address);
                    foreach (string property in changedProperties)
                    {
                        // Adds each changed property name to the log message in turn.
                        message = string.Format(ResourceStrings.FromMilliseconds(181419), message, property);
                    }

                    Log.Write(LogLevel.Information, message);
                }

                return changed;
            }
        }

        /// <summary>
        /// Picks the export mappings touched by the changed property names. A matching mapping adds
        /// a node for its own column and, if nested, a parent node holding its nested nodes.
        /// Separately, any mapping with a column whose PropertyName starts with a fixed prefix is
        /// added when one fixed property name is in the set, so such a mapping can appear twice.
        /// Example: changes {X} and mapping X with a column and no nesting give one node.
        /// </summary>
        private List<MappingNode> GetChangedNodes(HashSet<string> changedProperties, List<ImportColumnMapping> mappings)
        {
            var nodes = new List<MappingNode>();

            foreach (var mapping in mappings)
            {
                if (changedProperties.Contains(mapping.PropertyName))
                {
                    if (!string.IsNullOrEmpty(mapping.ColumnName))
                    {
                        nodes.Add(new MappingNode(mapping, null, null));
                    }

                    if (mapping.NestedColumns.Count > 0)
                    {
                        // Every nested mapping with a column is included once its parent property
                        // changed, whichever nested property changed.
                        List<MappingNode> childNodes = GetChildNodes(changedProperties, mapping);
                        if (childNodes.Count > 0)
                        {
                            var childGroup = new ImportColumn();
                            childGroup.Nodes.AddRange(childNodes);
                            nodes.Add(new MappingNode(mapping, null, childGroup));
                        }
                    }
                }

                if (!string.IsNullOrEmpty(mapping.ColumnName))
                {
                    if (changedProperties.Contains(ResourceStrings.FromMilliseconds(181438)))
                    {
                        if (mapping.PropertyName.StartsWith(ResourceStrings.FromMilliseconds(181473)))
                        {
                            nodes.Add(new MappingNode(mapping, null, null));
                        }
                    }
                }
            }

            return nodes;
        }

        /// <summary>
        /// Flattens all nested levels into one list, so deeper nodes sit directly under the
        /// top-level mapping's child group.
        /// </summary>
        private List<MappingNode> GetChildNodes(HashSet<string> changedProperties, ImportColumnMapping mapping)
        {
            var nodes = new List<MappingNode>();

            foreach (var childMapping in mapping.NestedColumns)
            {
                if (!string.IsNullOrEmpty(childMapping.ColumnName))
                {
                    nodes.Add(new MappingNode(childMapping, null, null));
                }

                if (childMapping.NestedColumns.Count > 0)
                {
                    nodes.AddRange(GetChildNodes(changedProperties, childMapping));
                }
            }

            return nodes;
        }

        /// <summary>
        /// Takes the stored GUID as a boxed Guid or as parsable text; any other value, or text that
        /// fails to parse, gives Guid.Empty, which is still passed to the lookup.
        /// </summary>
        private DirectoryEntry FindDirectoryEntry(User user)
        {
            Guid parsedGuid = default(Guid);
            object value = user.CustomFieldAccessor.GetValue(ResourceStrings.FromMilliseconds(179479));
            Guid objectGuid;

            if (value is Guid)
            {
                objectGuid = (Guid)value;
            }
            else
            {
                string text = value as string;
                objectGuid = text != null && Guid.TryParse(text, out parsedGuid) ? parsedGuid : Guid.Empty;
            }

            DirectoryEntry entry = ActiveDirectoryHelper.FindEntryByGuid(objectGuid, connection);
            if (entry == null)
            {
                // A missing entry is logged with the user's ID and name, and ExportUser then
                // returns false.
                Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(181480), user.ID, user.Name);
                return null;
            }

            return entry;
        }

        /// <summary>
        /// A top-level node reads the user value named by its own PropertyName; a child node reads
        /// its own PropertyName as a sub-column of its parent's. Example: parent P with child C
        /// gives GetObjectValues(user, "P", "C"). Nodes with no column read nothing.
        /// </summary>
        private void ReadNodeValues(User user, MappingNode node, string parentColumn)
        {
            string column = parentColumn != null ? parentColumn : node.Mapping.PropertyName;
            string subColumn = parentColumn != null ? node.Mapping.PropertyName : null;

            if (!string.IsNullOrEmpty(node.Mapping.ColumnName))
            {
                node.Values = ActiveDirectoryHelper.GetObjectValues(user, column, subColumn);
            }

            if (node.ChildGroup != null)
            {
                foreach (var childNode in node.ChildGroup.Nodes)
                {
                    ReadNodeValues(user, childNode, node.Mapping.PropertyName);
                }
            }
        }

        /// <summary>
        /// Writes one node and its children to the entry and reports whether anything was staged: a
        /// non-blank value replaces the property with all node values, a blank value clears it
        /// unless SkipBlankColumns is set, and in that case nothing changes.
        /// </summary>
        private bool ApplyNode(MappingNode node, DirectoryEntry entry)
        {
            bool changed = false;

            if (!string.IsNullOrEmpty(node.Mapping.ColumnName))
            {
                if (entry.Properties[node.Mapping.ColumnName] != null)
                {
                    // Counted as a change whenever a value is written, even if it equals what the
                    // directory already holds.
                    changed = true;
                    if (!string.IsNullOrWhiteSpace(node.Value))
                    {
                        entry.Properties[node.Mapping.ColumnName].Value = node.Values.ToArray();
                    }
                    else if (!adSettings.ExportSettings.SkipBlankColumns)
                    {
                        entry.Properties[node.Mapping.ColumnName].Clear();
                    }
                    else
                    {
                        changed = false;
                    }
                }
            }

            if (node.ChildGroup != null)
            {
                foreach (var childNode in node.ChildGroup.Nodes)
                {
                    // Children are always applied, whether or not the parent node wrote anything.
                    changed |= ApplyNode(childNode, entry);
                }
            }

            return changed;
        }

        /// <summary>
        /// A null or non-Guid stored value throws here; LoadUsersByGuid catches it and matches no
        /// users.
        /// </summary>
        private Guid GetGuidKey(User user)
        {
            return (Guid)user.CustomFieldAccessor.GetValue(userGuidField.KeyIdentifier);
        }

        /// <summary>
        /// Text that is null or not a valid GUID throws here, with the same result in
        /// LoadUsersByGuid.
        /// </summary>
        private Guid ParseGuidKey(User user)
        {
            return Guid.Parse(user.CustomFieldAccessor.GetValue(userGuidField.KeyIdentifier) as string);
        }
    }
}
