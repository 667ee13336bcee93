/*
 * Copies review rows from the master's own catalog and from other registered SQL Server databases
 * into per-quarter destination databases, on a background thread. Start stores the DatabaseManager
 * and launches SyncLoop. SyncLoop exits unless the provider role is Master, builds the static
 * trackedDatabases list once, then repeats QueryNewReviews, CopyToDestination and
 * ProcessSourceRecords until a query returns no rows or three passes in a row fail. Each queried
 * row has its Transition recomputed through ApplyReviewFlags before it is written. The static
 * counters totalSyncedRows and lastSyncedId are advanced while writing and reported in the log
 * lines, and every database name spliced into SQL goes through QuoteIdentifier or EscapeLiteral.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM.Driver;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Transition = IXLAVO.Integriti.DbObjects.ReviewBase.Transitions;
using Singletons;

namespace App.Reporting
{
    public static class ReviewArchiver
    {
        /// <summary>
        /// Row cap for a single SELECT against one tracked database, so one pass can return up to
        /// BatchSize times the number of tracked databases, e.g. 3000 rows for three databases.
        /// </summary>
        private const int BatchSize = 1000;

        private static System.Threading.Thread syncThread;
        /// <summary>
        /// Set by Start and read by every other method, so Start must run before any of them.
        /// </summary>
        private static DatabaseManager databaseManager;
        /// <summary>
        /// Incremented once per inserted row in WriteBatch and never reset; it is only used for
        /// progress logging.
        /// </summary>
        private static int totalSyncedRows = 0;
        private static System.Guid lastSyncedId = System.Guid.Empty;
        /// <summary>
        /// Filled once by LoadTrackedDatabases and pruned by QueryNewReviews whenever a database
        /// yields no latest insert time, so a pruned name is not queried again for the rest of the
        /// thread's life.
        /// </summary>
        private static List<string> trackedDatabases = new List<string>();

        /// <summary>
        /// Each call starts a new thread over the same static fields; the thread is a background
        /// thread, so it does not keep the process alive on shutdown.
        /// </summary>
        public static void Start(DatabaseManager manager)
        {
            databaseManager = manager;

            syncThread = new System.Threading.Thread(SyncLoop);
            syncThread.IsBackground = true;
            syncThread.Name = "ReviewSynchronisation thread";
            syncThread.Start();
        }

        /// <summary>
        /// Thread body: the inner catch gives each pass up to three attempts 750 ms apart, and the
        /// outer catch logs the final failure and lets the thread end instead of crashing the
        /// process.
        /// </summary>
        private static void SyncLoop()
        {
            try
            {
                Stopwatch overallStopwatch = Stopwatch.StartNew();
                // Non-master systems return before any tracking or querying takes place, so the
                // thread does nothing there.
                if (databaseManager.CurrentProvider.GetRole() != ServiceState.Role.Master)
                {
                    Log.Write(IXLAVO.Logging.LogLevel.INFORM, "This Integriti system is not a master database (or is not configured as such). Database synchronisation will only happen on master systems only, so this thread will terminate.");
                    return;
                }
                Log.Write(IXLAVO.Logging.LogLevel.INFORM, "Starting Review Synchronisation Service on this master system; will periodically check for new Integriti database instances. If their database contains more recent data, it will be copied to this database.");

                LoadTrackedDatabases();

                // Counts consecutive failed passes; it is reset after any successful pass, so the
                // limit is three failures in a row, not three in total.
                int retryCount = 0;
                while (true)
                {
                    try
                    {
                        var rowTimer = Stopwatch.StartNew();
                        var queryTimer = Stopwatch.StartNew();

                        var queriedData = QueryNewReviews();
                        queryTimer.Stop();

                        // The loop's only normal exit: the thread ends as soon as a query pass
                        // returns no rows from any tracked database.
                        if (!queriedData.Any())
                        {
                            // Nothing to do
                            overallStopwatch.Stop();
                            // Math.Max(0.001, ...) keeps the rate finite when elapsed time rounds
                            // to zero, e.g. 500 rows over 2 s gives 250.0 r/s, and 500 rows over 0
                            // s gives 500000.
                            Log.Write(IXLAVO.Logging.LogLevel.INFORM, "Completed review sync loop, synced {TotalRows} rows ({Elapsed}) ({RowsPerSecond:F1} r/s)", totalSyncedRows, Misc.formatTimeSpan(overallStopwatch.Elapsed), totalSyncedRows / Math.Max(0.001, overallStopwatch.Elapsed.TotalSeconds));
                            return;
                        }

                        // The timer named grouping measures CopyToDestination, which is reported
                        // as Grouping in the log.
                        var groupingTimer = Stopwatch.StartNew();
                        // Rows are written to their destinations before ProcessSourceRecords runs,
                        // so a failed copy throws before any source processing happens for that
                        // batch.
                        CopyToDestination(queriedData);
                        groupingTimer.Stop();
                        var saveRowsTimer = Stopwatch.StartNew();
                        ProcessSourceRecords(queriedData);
                        saveRowsTimer.Stop();
                        rowTimer.Stop();

                        // Misc is the part of the row time not covered by query, copy and
                        // processing, e.g. 10 s total minus 2 + 5 + 2 s gives 1 s.
                        Log.Write(IXLAVO.Logging.LogLevel.INFORM, "Synced {NumRows} reviews in {TotalRows} ({Elapsed}) ({RowsPerSecond:F1} r/s) (Query: {Query}, Grouping: {Grouping}, Saving: {Saving}, Misc.: {Misc})",
                            queriedData.Count, totalSyncedRows, Misc.formatTimeSpan(rowTimer.Elapsed), queriedData.Count / Math.Max(0.001, rowTimer.Elapsed.TotalSeconds),
                            Misc.formatTimeSpan(queryTimer.Elapsed), Misc.formatTimeSpan(groupingTimer.Elapsed), Misc.formatTimeSpan(saveRowsTimer.Elapsed),
                            Misc.formatTimeSpan(rowTimer.Elapsed - (groupingTimer.Elapsed + queryTimer.Elapsed + saveRowsTimer.Elapsed)));

                        retryCount = 0;
                    }
                    catch (Exception e)
                    {
                        retryCount += 1;

                        Log.WriteException(IXLAVO.Logging.LogLevel.WARN, e, "Failed to synchronise reviews on attempt {Attempt}, max = {MaxAttempts}",
                            totalSyncedRows, lastSyncedId, retryCount);

                        // The third consecutive failure rethrows to the outer catch, which ends
                        // the thread.
                        if (retryCount >= 3)
                            throw;

                        // Wait a while before retrying
                        Thread.Sleep(750);
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteException(IXLAVO.Logging.LogLevel.WARN, e, "Failed to synchronise reviews after synced {TotalRows} rows, last = {LastRecord}",
                    totalSyncedRows, lastSyncedId);
            }
        }

        /// <summary>
        /// Groups are formed by the formatted UTC generation day, and the destination is taken from
        /// the fiscal quarter of the group's first entry. All rows of one day are therefore assumed
        /// to fall in the same quarter.
        /// </summary>
        private static void CopyToDestination(List<ReviewEntry> entries)
        {
            // Group by day, each group is written to the database configured for that day
            foreach (var dayGroup in entries.GroupBy(entry => TimeFormatter.FormatDay(entry.ReviewRecord.UTCTimeGenerated)))
            {
                var destination = FiscalQuarter.ForTime(dayGroup.First().ReviewRecord.UTCTimeGenerated).GetDriverConfiguration(databaseManager.CurrentProvider);
                WriteBatch(dayGroup, destination);
            }
        }

        /// <summary>
        /// Inserts every entry of the group through one reused command inside one ReadUncommitted
        /// transaction, so a group commits as a whole or throws.
        /// </summary>
        private static void WriteBatch(IEnumerable<ReviewEntry> entries, DriverConfiguration destination)
        {
            // All the records in this batch belong to the same destination
            using (var connection = destination.Helper.GetConnection())
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted))
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        foreach (var entry in entries)
                        {
                            ProviderExtensions.ToDialect(connection).InsertReview(command, entry.ReviewRecord);
                            // Both counters are advanced per insert, before Commit is reached, so
                            // they already include the rows of a batch whose commit then throws.
                            lastSyncedId = entry.ReviewRecord.ID;
                            totalSyncedRows += 1;
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Runs only for MSSQL providers. For any other provider the list stays empty, and the loop
        /// ends on its first pass.
        /// </summary>
        private static void LoadTrackedDatabases()
        {
            if (databaseManager.DriverConfiguration.DBType == DriverConfiguration.ProvideType.MSSQL)
            {
                // Check the other databases to see which ones we should track
                using (var session = databaseManager.GetSession())
                {
                    // We never sync the primary, it can track itself natively
                    trackedDatabases.Add(databaseManager.DriverConfiguration.GetInitialCatalog());

                    // Keeps registrations whose IsInMainDatabase is false or null, whose status is
                    // not Disabled, and whose DumpsterID is null or empty.
                    var dbsFull = session.CreateLinqQuery<ReviewDB>().Where(db => (!db.IsInMainDatabase || db.IsInMainDatabase == null) && db.Status != ReviewDB.RegistrationStatus.Disabled && (db.DumpsterID == null || db.DumpsterID == "")).ToList();

                    Log.Write(IXLAVO.Logging.LogLevel.INFORM, "Found {Count} additional databases to review: {List}", dbsFull.Count, String.Join(", ", dbsFull.Select(db => db.Name)));

                    // Check if the database names exist
                    foreach (var reviewDb in dbsFull)
                    {
                        // Check if the database exists
                        if ((int)session.ExecuteScalar($"SELECT CASE WHEN EXISTS(SELECT 1 FROM sys.databases WHERE LOWER(NAME) = LOWER('{EscapeLiteral(reviewDb.Name)}')) THEN 1 ELSE 0 END") == 0)
                        {
                            // Reached when no database in sys.databases matches the registered
                            // name case-insensitively; such a registration is skipped for this
                            // thread's lifetime.
                            Log.Write(IXLAVO.Logging.LogLevel.INFORM, "Database {DatabaseName} was not found on server, will not perform incremental sync for it", reviewDb.Name);
                        }
                        else
                        {
                            // Database exists, so track it
                            trackedDatabases.Add(reviewDb.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Groups the batch by source database and passes each group's distinct review IDs to the
        /// dialect's ProcessSourceRecords, one new session per group; duplicate IDs within a group
        /// are collapsed.
        /// </summary>
        private static void ProcessSourceRecords(List<ReviewEntry> entries)
        {
            // Group by source database, now we can merge the record batches into groups for processing
            foreach (var sourceGroup in entries.GroupBy(entry => entry.SrcDB))
            {
                var reviewIds = sourceGroup.Select(entry => entry.ReviewRecord.ID).Distinct().ToList();
                using (var session = databaseManager.GetSession())
                {
                    Singletons.ProviderExtensions.ToDialect(session).ProcessSourceRecords(session, sourceGroup.Key, reviewIds);
                }
            }
        }

        /// <summary>
        /// Returns an empty list for non-MSSQL providers or when no tracked database has a latest
        /// insert time. Otherwise it returns up to BatchSize rows per tracked database, each tagged
        /// with its source database name.
        /// </summary>
        private static List<ReviewEntry> QueryNewReviews()
        {
            var queriedData = new List<ReviewEntry>();

            if (databaseManager.DriverConfiguration.DBType == DriverConfiguration.ProvideType.MSSQL)
            {
                // Check the other databases to see which ones we should track
                using (var session = databaseManager.GetSession())
                {
                    var latestInsertTimes = new List<DateTime>();

                    var missingDbNames = new List<string>();

                    // First pass: the newest UtcTimeInserted of each tracked REVIEW table decides
                    // whether the database stays tracked and feeds the shared cutoff.
                    foreach (var dbName in trackedDatabases)
                    {
                        // Check if the database exists
                        var dbLastBatchValue = session.ExecuteScalar($"SELECT TOP 1 UtcTimeInserted FROM {QuoteIdentifier(dbName)}.dbo.[REVIEW] ORDER BY UtcTimeInserted desc");
                        // TOP 1 on an empty table returns no row, so ExecuteScalar hands back
                        // null; DBNull is treated the same way.
                        if (dbLastBatchValue == null || dbLastBatchValue is DBNull)
                        {
                            // Table empty or no access
                            missingDbNames.Add(dbName);
                        }
                        else
                            latestInsertTimes.Add((DateTime)dbLastBatchValue);
                    }

                    // Removal happens before the read loop below, so pruned databases are neither
                    // read in this pass nor probed again in later passes.
                    trackedDatabases.RemoveAll(dbName => missingDbNames.Contains(dbName));
                    foreach (var dbName in missingDbNames)
                    {
                        // Only pruned names containing integriti_cache_, compared in lower case,
                        // are candidates for dropping; DropObsoleteCacheDatabase still applies its
                        // own checks.
                        if (dbName.ToLower().Contains("Integriti_Cache_".ToLower()))
                            DropObsoleteCacheDatabase(dbName);
                    }

                    if (!latestInsertTimes.Any()) // No databases found, nothing to do
                        return queriedData;

                    // One cutoff is shared by all databases: the start of the fiscal quarter that
                    // holds the newest insert time found. Rows generated after it are read from
                    // every tracked database, including ones whose own latest insert is older.
                    var timeCutoff = FiscalQuarter.ForTime(latestInsertTimes.Max()).GetStartDate();

                    foreach (var dbName in trackedDatabases)
                    {
                        // Rows are ordered by UtcTimeGenerated, so with TOP the earliest BatchSize
                        // rows after the cutoff are taken from each database.
                        using (var reader = session.ExecuteReader(
                                   $"SELECT TOP {BatchSize} [ID],[UtcTimeInserted],[LocalTimeGenerated],[UtcTimeGenerated],[Text],[Controller_ID],[Record],[Classification],[Level],[Priority],[Type],[ControllerSN],[Entity_1_ID],[Entity_2_ID],[Entity_3_ID],[Entity_4_ID],[Entity_5_ID],[Object_1],[Object_2],[Data],[Actor_ID],[Transition],[AnalogValue]" +
                                   $" FROM {QuoteIdentifier(dbName)}.dbo.[REVIEW] WHERE ([REVIEW].[UtcTimeGenerated] > @TimeCutoff) ORDER BY UtcTimeGenerated", timeCutoff))
                        {
                            while (reader.Read())
                            {
                                // Columns 0 to 4 are read without a null check, so a NULL in ID,
                                // the three timestamps or Text makes the typed getter throw and
                                // fails the whole pass.
                                var newRecord = new Review()
                                {
                                    ID = reader.GetGuid(0),
                                    UTCTimeInserted = reader.GetDateTime(1),
                                    LocalTimeGenerated = reader.GetDateTime(2),
                                    UTCTimeGenerated = reader.GetDateTime(3),
                                    Text = reader.GetString(4),
                                };
                                // The remaining columns are optional, and each property is
                                // assigned only when its column is non-NULL, so NULL columns leave
                                // the Review's defaults in place.
                                if (!reader.IsDBNull(5)) newRecord.Controller_ID = reader.GetInt32(5);
                                if (!reader.IsDBNull(6)) newRecord.Record = reader.GetInt64(6);
                                if (!reader.IsDBNull(7)) newRecord.Classification = (ReviewBase.ClassificationFlags)reader.GetInt32(7);
                                if (!reader.IsDBNull(8)) newRecord.Level = (ReviewBase.Levels)reader.GetByte(8);
                                if (!reader.IsDBNull(9)) newRecord.Priority = (ReviewBase.Priorities)reader.GetByte(9);
                                if (!reader.IsDBNull(10)) newRecord.Type = (ReviewBase.ReviewTypes)reader.GetInt32(10);
                                if (!reader.IsDBNull(11)) newRecord.ControllerSN = reader.GetString(11);
                                if (!reader.IsDBNull(12)) newRecord.Entity_1_ID = reader.GetInt64(12);
                                if (!reader.IsDBNull(13)) newRecord.Entity_2_ID = reader.GetInt64(13);
                                if (!reader.IsDBNull(14)) newRecord.Entity_3_ID = reader.GetInt64(14);
                                if (!reader.IsDBNull(15)) newRecord.Entity_4_ID = reader.GetInt64(15);
                                if (!reader.IsDBNull(16)) newRecord.Entity_5_ID = reader.GetInt64(16);
                                if (!reader.IsDBNull(17)) newRecord.Object_1 = reader.GetValue(17);
                                if (!reader.IsDBNull(18)) newRecord.Object_2 = reader.GetValue(18);
                                if (!reader.IsDBNull(19)) newRecord.Data = (byte[])reader[19];
                                if (!reader.IsDBNull(20)) newRecord.Actor_ID = reader.GetInt64(20);
                                if (!reader.IsDBNull(21)) newRecord.Transition = (ReviewBase.Transitions)reader.GetInt32(21);
                                if (!reader.IsDBNull(22)) newRecord.AnalogValue = reader.GetDouble(22);

                                // Only the Transition flag is passed, with no source, so no
                                // archive or purge action runs here and the Archive source check
                                // is not triggered.
                                ApplyReviewFlags(newRecord, ReviewFlags.Transition);

                                queriedData.Add(new ReviewEntry()
                                {
                                    ReviewRecord = newRecord,
                                    SrcDB = dbName,
                                });
                            }
                        }
                    }
                }
            }

            return queriedData;
        }

        /// <summary>
        /// Drops a cache database only when its SqlSchemaReleaseTable shows no refresh within the
        /// last 60 days and it has no triggers. Any exception is logged and swallowed, for example
        /// when that table does not exist, and in that case nothing is dropped.
        /// </summary>
        private static void DropObsoleteCacheDatabase(string dbName)
        {
            // This method is a special case for a small window of migration where 5.14 didn't drop the tracking table upon upgrade
            // Basically, we upgraded, which created the new database and triggered, but left the old tables and triggers behind...
            try
            {
                using (var session = databaseManager.GetSession())
                {
                    // The query returns 1 when the database was refreshed in the last 60 days, else 0.
                    var recentCount = (int)session.ExecuteScalar($"SELECT CASE WHEN EXISTS(SELECT 1 FROM {QuoteIdentifier(dbName)}.dbo.SqlSchemaReleaseTable WHERE RefreshDate > GetDate() - 60) THEN 1 ELSE 0 END");
                    // The query yields only 0 or 1, so any positive value means a refresh within
                    // the last 60 days, and the database is kept.
                    if (recentCount > 0)
                    {
                        // This is a triggered cache database, and its been used recently, so its not junk
                        Log.Write(IXLAVO.Logging.LogLevel.NOTICE, "Found old database version {OldDBName} with recent entries in {Count} tables. Database may be in use by source systems...? Not deleting.", dbName, recentCount);
                        return;
                    }

                    // Check if the triggers are still active

                    var triggerCount = (int)session.ExecuteScalar($"SELECT COUNT(*) FROM {QuoteIdentifier(dbName)}.sys.triggers");
                    // Any remaining trigger counts as possible use by a source system, so the drop
                    // is skipped.
                    if (triggerCount > 0)
                    {
                        Log.Write(IXLAVO.Logging.LogLevel.NOTICE, "Found old database version {OldDBName} with {Count} Active triggers. Database may be in use by source systems...? Not deleting.", dbName, triggerCount);
                        return;
                    }

                    // IF EXISTS guards the DROP so that a database removed since the earlier
                    // checks does not raise an error.
                    Log.Write(IXLAVO.Logging.LogLevel.INFORM, "Dropping old database version {OldDBName}", dbName);

                    // Drop the database
                    var rowsAffected = session.ExecuteNonQuery($"IF EXISTS (SELECT name FROM sys.databases WHERE name = '{EscapeLiteral(dbName)}') DROP DATABASE {QuoteIdentifier(dbName)}");
                }
            }
            catch (Exception e)
            {
                Log.WriteException(IXLAVO.Logging.LogLevel.NOTICE, e, "Failed to acess or delete old 5.14 DB {OldDBName}", dbName);
            }
        }

        /// <summary>
        /// Bracket-quotes a SQL Server identifier by doubling any closing bracket, e.g. a]b becomes
        /// [a]]b]; null becomes [].
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Escapes a value for a single-quoted SQL literal by doubling apostrophes, e.g. O'Neil
        /// becomes O''Neil; null becomes an empty string. The caller adds the surrounding quotes.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Applies the requested steps in a fixed order: Transition, then Archive, then Purge. A
        /// rule action found by an earlier step is reused by later ones, so
        /// Transition|Archive|Purge (value 7) resolves the action at most once. Archive requires a
        /// non-null source and throws before any step runs; Purge has no such check.
        /// </summary>
        public static void ApplyReviewFlags(Review review, ReviewFlags flags, ReviewSource source = null)
        {
            // Performs data migration for the review system for a given review record
            if (flags.HasFlag(ReviewFlags.Archive))
            {
                if (source == null)
                {
                    throw new ArgumentException("Must supply a reference to the rule action when MigrateData.cc976c262bbd339de04befec40071bdb0 has been supplied!");
                }
            }

            ReviewActionHandler currentRuleAction = null;

            if (flags.HasFlag(ReviewFlags.Transition))
            {
                // Calculates the review transition based on the type of the review
                review.Transition = ResolveTransition(review, source, ref currentRuleAction);
            }

            if (flags.HasFlag(ReviewFlags.Archive))
            {
                // If no action passed in, then try to find the action that matches the rule on this record
                if (currentRuleAction == null)
                {
                    // If the action is not found from the input and we can find the action, then get the action
                    if (HasRuleData(review))
                    {
                        // Resolution is attempted only when the record carries rule data. If it
                        // yields null, Archive is skipped without error.
                        currentRuleAction = ReviewActionHandler.Resolve(review, source);
                    }
                }

                // If we have an action, apply it
                if (currentRuleAction != null)
                {
                    currentRuleAction.Archive();
                }
            }

            if (flags.HasFlag(ReviewFlags.Purge))
            {
                // If no action passed in, then try to find the action that matches the rule on this record
                if (currentRuleAction == null)
                {
                    // If the action is not found from the input and we can find the action, then get the action
                    if (HasRuleData(review))
                    {
                        // Same lookup as the Archive step; it runs only if neither Transition nor
                        // Archive has already found an action.
                        currentRuleAction = ReviewActionHandler.Resolve(review, source);
                    }
                }

                // If we have an action, apply it
                if (currentRuleAction != null)
                {
                    currentRuleAction.Remove();
                }
            }
        }

        /// <summary>
        /// True only when Controller_ID is positive and Data holds at least one byte; both are
        /// needed before a rule action lookup is attempted.
        /// </summary>
        private static Boolean HasRuleData(Review review)
        {
            return review.Controller_ID > 0 && review.Data != null && review.Data.Length > 0;
        }

        /// <summary>
        /// Tries sources in order: a single fixed transition for the type, then the rule action's
        /// ResolvedTransition, then the current value if it is allowed or no list exists, and
        /// otherwise the first allowed transition. Any action resolved here is passed back through
        /// ruleAction for reuse.
        /// </summary>
        private static Transition ResolveTransition(Review review,
            ReviewSource source,
            ref ReviewActionHandler ruleAction)
        {
            var availableTransitions = TransitionMetadataOracle.GetTransitionsFromType(review.Type);
            // A single allowed transition short-circuits only when it is fixed. A lone value
            // between 1000 and 2000 falls through to the rule lookup instead.
            if (availableTransitions.Count() == 1)
            {
                if (IsFixedTransition(availableTransitions.First(), review.Type))
                    return availableTransitions.First();
            }

            // If we could possibly load this rule using the new methods, attempt to load the rule object
            if (HasRuleData(review))
            {
                if (ruleAction == null)
                {
                    ruleAction = ReviewActionHandler.Resolve(review, source);
                }

                if (ruleAction != null)
                {
                    // Calculate based on the rule the transition to associate with
                    return ruleAction.ResolvedTransition;
                }
            }

            // If we get to here the rule hasn't made it clear, and its not resolvable, just do some basic logic around whats there
            if (!availableTransitions.Any())
            {
                // With no allowed transitions for the type, the record keeps whatever Transition
                // it already had.
                return review.Transition;
            }

            if (availableTransitions.Contains(review.Transition))
            {
                return review.Transition;
            }

            // Example: allowed list {5, 8}, current 3, and no usable rule action, so the result is
            // 5.
            return availableTransitions.First();
        }

        /// <summary>
        /// Treats values from 1000 to 2000 inclusive as not fixed and everything else as fixed,
        /// e.g. 1000 gives false, 999 and 2001 give true; reviewType is not consulted.
        /// </summary>
        private static Boolean IsFixedTransition(Transition transition, ReviewBase.ReviewTypes reviewType)
        {
            var t = (Int32)transition;
            if (t >= 1000 && t <= 2000)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Powers of two so that steps combine with bitwise OR, as tested by HasFlag in
        /// ApplyReviewFlags.
        /// </summary>
        [Flags]
        public enum ReviewFlags
        {
            Transition = 1,
            Archive = 2,
            Purge = 4,
        };

        /// <summary>
        /// Pairs a queried record with the tracked database name it was read from;
        /// CopyToDestination groups by the record's day and ProcessSourceRecords groups by SrcDB.
        /// </summary>
        private class ReviewEntry
        {
            public Review ReviewRecord { get; set; }

            public String SrcDB { get; set; }
        }
    }
}
