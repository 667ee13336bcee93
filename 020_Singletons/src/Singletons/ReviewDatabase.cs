/*
 * Keeps a registry of review databases (ReviewDB rows) in step with the databases the server
 * reports, and holds at most one open DbConnection per database name in a dictionary shared under
 * ConnectionLock. ReadSettings does the reconciling: it registers newly seen names, assigns a
 * fiscal quarter to registered rows, hands the usable names to the dialect, touches a connection
 * for each through InsertDumpsterReviews, and marks each row Registered or Disabled. FindReviewDb,
 * SaveDumpsters, StoreDumpsters and CountSince change rows or databases and then call ReadSettings
 * so the registry and the connections catch up. Flush runs schema scripts in parallel.
 * FetchReviews picks databases whose recorded date range meets a window, and CountMatching and
 * CountByIds run one statement per database over batches of ids and sum the affected rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.DDL;
using IXLAVO.ORM.Driver;
using IXLAVO.ORM.LinqProvider;

namespace Singletons
{
    public class ReviewDatabase : ReviewCacheBase
    {
        /// <summary>
        /// Keyed by database name with the default, case-sensitive comparer. DeleteDumpster fills
        /// it lazily, BeginRefresh empties it and InsertDumpsterReviews prunes it. Every access
        /// holds ConnectionLock, and callers copy the values out before using connections outside
        /// the lock.
        /// </summary>
        protected Dictionary<string, DbConnection> Connections = new Dictionary<string, DbConnection>();

        protected object ConnectionLock = new object();

        protected object ScriptLock = new object();

        /// <summary>
        /// An empty string means the script has not been built yet. Reads and the single build are
        /// guarded by ScriptLock.
        /// </summary>
        protected string CachedScript = "";

        public ReviewDatabase(DatabaseManager databaseManager) : base(databaseManager)
        {
        }

        public override ICachedAnswerSession GetReviewSource()
        {
            // Each call returns a fresh DbSession bound to this instance and the current context.
            return new DbSession(this, Context);
        }

        internal override string GetTableName()
        {
            // The lock makes concurrent first callers build the text once, and later callers get
            // the cached copy. The settings level is read only at that first build, so a later
            // change of level does not alter the returned text.
            lock (ScriptLock)
            {
                if (CachedScript.Length == 0)
                {
                    DDLTable table = Context.GetSchema().GetTable(ResourceStrings.FromMilliseconds(35063));
                    StringBuilder builder = new StringBuilder();
                    // The resource placed into the opening part depends only on whether the
                    // settings level is Site.
                    builder.Append(string.Format(ResourceStrings.FromMilliseconds(35171), GetSettingsLevel() == SettingsLevel.Site ? ResourceStrings.FromMilliseconds(35063) : ResourceStrings.FromMilliseconds(35214)));
                    bool first = true;
                    foreach (DDLColumn column in table.Columns)
                    {
                        // The first column is preceded by one fixed text and every later column by
                        // another. `first` is reset before the second loop, so both lists follow
                        // the same pattern over the same column order.
                        builder.AppendFormat(ResourceStrings.FromMilliseconds(35078), first ? ResourceStrings.FromMilliseconds(13032) : ResourceStrings.FromMilliseconds(10939), column.ColumnName);
                        first = false;
                    }
                    builder.Append(ResourceStrings.FromMilliseconds(35227));
                    first = true;
                    foreach (DDLColumn column in table.Columns)
                    {
                        builder.AppendFormat(ResourceStrings.FromMilliseconds(35254), first ? ResourceStrings.FromMilliseconds(13032) : ResourceStrings.FromMilliseconds(10939), column.ColumnName);
                        first = false;
                    }
                    builder.Append(ResourceStrings.FromMilliseconds(35279));
                    CachedScript = builder.ToString();
                }
            }
            return CachedScript;
        }

        public override void WriteSettings(ISession session)
        {
            // Flush runs before ReadSettings, so the schema scripts are applied before the
            // registry is reconciled.
            Flush();
            try
            {
                ReadSettings(session);
                if (GetSettingsLevel() != SettingsLevel.Site)
                {
                    return;
                }
                // A quarter entry is fetched for 14 days ahead and 7 days back, so the quarter
                // about to begin is prepared before it starts. For example, in the middle of a
                // quarter both dates fall in the same quarter, and the second configuration call
                // is skipped.
                DateTime now = DateTime.Now;
                FiscalQuarter next = DateKeyedCache.GetOrAddEntry(now.AddDays(14));
                now = DateTime.Now;
                FiscalQuarter previous = DateKeyedCache.GetOrAddEntry(now.AddDays(-7));
                next.GetDriverConfiguration(this);
                if (previous.ID != next.ID)
                {
                    previous.GetDriverConfiguration(this);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged as Fatal and swallowed, so callers of WriteSettings never
                // see an exception from it.
                Log.WriteException(LogLevel.Fatal, ex, ResourceStrings.FromMilliseconds(35284));
            }
        }

        public override void ReadSettings(ISession session)
        {
            using (AutoLog autoLog = new AutoLog(LogLevel.Info, ResourceStrings.FromMilliseconds(35359)))
            {
                // These are the names the dialect reports as Active. The loop below matches them
                // case-insensitively against the registered rows.
                List<string> databaseNames = ProviderExtensions.ToDialect(session).ListColumnNames(session, SyncState.Active, false);
                List<ReviewDB> registered = session.CreateQuery<ReviewDB>().ToList();
                List<ReviewDB> found = new List<ReviewDB>();
                List<string> foundNames = new List<string>();
                // In restricted mode no names are processed and `found` stays empty. The final
                // loop then turns every registered, non-main row that is not UnRegistered into
                // Disabled.
                if (!PermissionChecker.IsRestricted())
                {
                    foreach (string databaseName in databaseNames)
                    {
                        ReviewDB review = registered.Find(x => string.Equals(x.Name, databaseName, StringComparison.InvariantCultureIgnoreCase));
                        // A name with no row gets a new UnRegistered row and is not added to
                        // `found` in this pass. It only becomes usable after its status changes,
                        // for example through SaveDumpsters.
                        if (review == null)
                        {
                            review = new ReviewDB();
                            review.Name = databaseName;
                            review.Status = ReviewDB.RegistrationStatus.UnRegistered;
                            review.Quota = GetReviewTimeoutSeconds();
                            session.Save(review);
                            autoLog.AppendToMessage(ResourceStrings.FromMilliseconds(35404), databaseName);
                        }
                        else if (review.Status != ReviewDB.RegistrationStatus.UnRegistered)
                        {
                            // A row already tied to a quarter counts as found. Otherwise
                            // TryAssignDumpster sets DumpsterID from the name, and on failure the
                            // row is left out of `found`.
                            if (!string.IsNullOrEmpty(review.DumpsterID) || TryAssignDumpster(session, review))
                            {
                                found.Add(review);
                                foundNames.Add(review.Name);
                            }
                        }
                    }
                }

                // This checks the list loaded at the start. EnsureMainDatabaseEntry queries again
                // before inserting, so a main row saved meanwhile is not duplicated.
                if (!registered.Any(x => x.IsInMainDatabase))
                {
                    EnsureMainDatabaseEntry(session);
                }

                SettingsLevel level = GetSettingsLevel();
                string ddl = GetCachedDdl();
                // Only the names of rows that passed the checks above reach the dialect.
                ProviderExtensions.ToDialect(session).SetSortOrder(session, level, foundNames, ddl);
                try
                {
                    // Connection errors are logged and swallowed here, so the status update below
                    // still runs.
                    InsertDumpsterReviews(found);
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Warn, ex, ResourceStrings.FromMilliseconds(35453));
                }

                // `registered` was loaded before the new UnRegistered rows were saved, so those
                // rows are not touched here. The main database row is also skipped.
                foreach (ReviewDB review in registered)
                {
                    if (review.Status != ReviewDB.RegistrationStatus.UnRegistered && !review.IsInMainDatabase)
                    {
                        if (found.Find(x => x.ID == review.ID) != null)
                        {
                            review.Status = ReviewDB.RegistrationStatus.Registered;
                            // The estimate uses the row's database name and table name.
                            review.Size = Context.DriverConfiguration.Helper.GetTableRowCountEstimate(session, review.Name, review.TableName);
                        }
                        else
                        {
                            review.Status = ReviewDB.RegistrationStatus.Disabled;
                        }
                        session.Save(review);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the quarter parsed from the name covers both the earliest and
        /// latest stored dates. It sets DumpsterID and DumpsterIndex but does not save them,
        /// because ReadSettings saves found rows in its final loop. An empty table yields DBNull
        /// for both dates, skips the range checks and is still assigned.
        /// </summary>
        private bool TryAssignDumpster(ISession session, ReviewDB review)
        {
            string name = "";
            try
            {
                // The name is captured before parsing, so the warning still names the database
                // when ParseQuarter throws.
                name = review.Name;
                int number;
                FiscalQuarter quarter = FiscalQuarter.ParseQuarter(review.Name, out number);
                object first = session.ExecuteScalar(string.Format(ResourceStrings.FromMilliseconds(35566), review.Name, review.TableName), Array.Empty<object>());
                object last = session.ExecuteScalar(string.Format(ResourceStrings.FromMilliseconds(35659), review.Name, review.TableName), Array.Empty<object>());
                if (!(first is DBNull))
                {
                    if (Convert.ToDateTime(first) < quarter.GetStartDate())
                    {
                        // Throwing sends a range violation to the shared catch, which logs it and
                        // returns false.
                        throw new Exception(ResourceStrings.FromMilliseconds(35752));
                    }
                }
                if (!(last is DBNull))
                {
                    if (Convert.ToDateTime(last) > quarter.GetQuarterEnd())
                    {
                        throw new Exception(ResourceStrings.FromMilliseconds(35849));
                    }
                }
                review.DumpsterID = quarter.ID;
                review.DumpsterIndex = number;
                return true;
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Warn, ex, ResourceStrings.FromMilliseconds(35940), name);
                return false;
            }
        }

        /// <summary>
        /// Inserts the main database row only if no row with IsInMainDatabase exists yet. It gets
        /// an unlimited quota and Registered status, and any failure is logged only at Debug level.
        /// </summary>
        private void EnsureMainDatabaseEntry(ISession session)
        {
            try
            {
                if (session.CreateLinqQuery<ReviewDB>().Where(x => x.IsInMainDatabase == true).FirstOrDefault() == null)
                {
                    ReviewDB review = new ReviewDB
                    {
                        IsInMainDatabase = true,
                        Quota = int.MaxValue,
                        Name = Context.DriverConfiguration.GetInitialCatalog(),
                        Status = ReviewDB.RegistrationStatus.Registered
                    };
                    session.Save(review);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Debug, ex, ResourceStrings.FromMilliseconds(36029));
            }
        }

        public override List<ReviewContext> FetchReviews(DateTime from, DateTime to)
        {
            // The stored start and end dates are rewritten and the period check is bypassed only
            // once InitialTimestamp is earlier than now. Each such call pushes it ten minutes
            // ahead.
            bool refresh = InitialTimestamp < DateTime.Now;
            if (refresh)
            {
                InitialTimestamp = DateTime.Now.AddMinutes(10);
            }
            List<ReviewContext> result = new List<ReviewContext>();
            using (ISession session = Context.GetSession())
            {
                // Only Registered rows are considered. Disabled, pending and unregistered
                // databases are never returned.
                List<ReviewDB> reviews = session.CreateLinqQuery<ReviewDB>().Where(x => x.Status == ReviewDB.RegistrationStatus.Registered).ToList();
                // A main row whose stored name differs from the current initial catalog is renamed
                // and saved before use, so the Global branch below reports the current name.
                foreach (ReviewDB review in reviews.Where(IsRenamedMainDatabase))
                {
                    review.Name = Context.DriverConfiguration.GetInitialCatalog();
                    session.Save(review);
                }

                if (currentSettingsLevel == SettingsLevel.Global)
                {
                    // At Global level only the main database is returned, spanning MinValue to
                    // MaxValue. First throws if no Registered main row exists.
                    ReviewDB main = reviews.First(x => x.IsInMainDatabase);
                    result.Add(new ReviewContext(main, main.Name, ReviewDbExtensions.ResolveConnectionString(main, Context), DateTime.MinValue, DateTime.MaxValue, null));
                    return result;
                }

                // The ID of today's quarter is used below to treat the current database as still
                // growing.
                string currentId = FiscalQuarter.ComputeId(DateTime.Now);
                foreach (ReviewDB review in reviews.Where(x => !x.IsInMainDatabase))
                {
                    bool outsidePeriod = false;
                    if (!string.IsNullOrEmpty(review.DumpsterID))
                    {
                        // A row without DumpsterID is never treated as outside the period.
                        outsidePeriod = !FiscalQuarter.OverlapsPeriod(review.DumpsterID, from, to);
                    }
                    if (!refresh && outsidePeriod)
                    {
                        continue;
                    }
                    using (ISession reviewSession = Context.ConnectionManager.GetSession(ReviewDbExtensions.ResolveDriverConfiguration(review, Context)))
                    using (IDataReader reader = reviewSession.ExecuteReader(ResourceStrings.FromMilliseconds(36127), Array.Empty<object>()))
                    {
                        // The result of Read is not checked. A null in either of the first two
                        // columns skips the database, and in that case the stored dates are not
                        // refreshed.
                        reader.Read();
                        if (reader.IsDBNull(0) || reader.IsDBNull(1))
                        {
                            continue;
                        }
                        DateTime first = reader.GetDateTime(0);
                        DateTime last = reader.GetDateTime(1);
                        if (refresh)
                        {
                            review.EarliestRecord = first;
                            review.LatestRecord = last;
                            session.Save(review);
                        }
                        // Skips when the window ends before the first record, or when it starts
                        // after the last record and either the row is not the current quarter or
                        // the window has already ended. For example, for the current quarter with
                        // last = 10:00, from = 11:00 and to = tomorrow, the database is kept
                        // because later records can still arrive.
                        if (to < first || (!string.Equals(currentId, review.DumpsterID) || to < DateTime.Now) && from > last)
                        {
                            continue;
                        }
                        result.Add(new ReviewContext(review, review.Name, ReviewDbExtensions.ResolveDriverConfiguration(review, Context).ConnectionString, first, last, null));
                    }
                }
            }
            return result;
        }

        internal override bool HasPendingReviews()
        {
            List<DbConnection> connections;
            // Only the snapshot is taken under the lock, so the database query and the commands
            // below run without blocking other connection users.
            lock (ConnectionLock)
            {
                connections = Connections.Values.ToList();
            }
            using (ISession session = Context.GetSession())
            {
                List<string> activeNames = session.CreateLinqQuery<ReviewDB>()
                    .Where(x => !x.IsInMainDatabase && x.Status == ReviewDB.RegistrationStatus.Registered)
                    .Select(x => x.Name)
                    .ToList();
                // Keeps connections whose Database matches the name of a Registered, non-main row.
                // The comparison is case-sensitive on the name list.
                connections.RemoveAll(x => !activeNames.Contains(x.Database));
            }
            foreach (DbConnection connection in connections)
            {
                try
                {
                    // The first broken connection or failing command returns false. With no
                    // connections left, the method returns true.
                    if (connection.State == ConnectionState.Broken)
                    {
                        return false;
                    }
                    DbCommand command = connection.CreateCommand();
                    command.CommandText = ResourceStrings.FromMilliseconds(36299);
                    command.ExecuteScalar();
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        internal override void BeginRefresh()
        {
            List<DbConnection> connections;
            // The dictionary is emptied under the lock and the connections are closed outside it.
            // Close errors are ignored, and the next DeleteDumpster for a name opens a new
            // connection.
            lock (ConnectionLock)
            {
                connections = Connections.Values.ToList();
                Connections.Clear();
            }
            foreach (DbConnection connection in connections)
            {
                try
                {
                    if (connection.State != ConnectionState.Closed)
                    {
                        connection.Close();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        internal override void CompleteRefresh()
        {
            // Passing null touches only the main database connection and leaves the dictionary
            // unpruned.
            InsertDumpsterReviews(null);
        }

        protected override void InsertDumpsterReviews(IEnumerable<ReviewDB> reviews)
        {
            // The main database connection is always touched first. An exception from any
            // DeleteDumpster call propagates and skips the pruning below.
            DeleteDumpster(Context.DriverConfiguration.GetInitialCatalog());
            if (reviews == null)
            {
                return;
            }
            foreach (ReviewDB review in reviews)
            {
                DeleteDumpster(review.Name);
            }
            lock (ConnectionLock)
            {
                // Connections whose names are not in `reviews` are removed and disposed, except
                // the main catalog. An empty list therefore leaves only the main connection. Name
                // matching here is case-sensitive.
                List<string> staleNames = Connections.Keys.Except(reviews.Select(x => x.Name)).ToList();
                staleNames.Remove(Context.DriverConfiguration.GetInitialCatalog());
                foreach (string staleName in staleNames)
                {
                    DbConnection staleConnection = Connections[staleName];
                    Connections.Remove(staleName);
                    try
                    {
                        staleConnection.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Gets the cached connection for the name or opens and caches a new one, then runs a fixed
        /// command on it. Opening happens inside the lock, so other threads wait during the open,
        /// while the command runs after the lock is released.
        /// </summary>
        protected override void DeleteDumpster(string name)
        {
            DbConnection connection;
            lock (ConnectionLock)
            {
                if (!Connections.TryGetValue(name, out connection))
                {
                    DbConnection newConnection = Context.DriverConfiguration.GetDriverConfiguration(name).Helper.GetConnection();
                    newConnection.Open();
                    Connections.Add(name, newConnection);
                    connection = newConnection;
                }
            }
            DbCommand command = connection.CreateCommand();
            command.CommandText = ResourceStrings.FromMilliseconds(36299);
            command.ExecuteScalar();
        }

        private bool CreateDatabase(string name)
        {
            // Uses the main driver connection. A failure of the first, parameterised command
            // propagates, while each of the three formatted commands only logs a warning and lets
            // the rest run.
            using (DbConnection connection = Context.DriverConfiguration.Helper.GetConnection())
            {
                connection.Open();
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = ResourceStrings.FromMilliseconds(36316);
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = ResourceStrings.FromMilliseconds(36383);
                    parameter.Value = name;
                    command.Parameters.Add(parameter);
                    command.ExecuteNonQuery();
                }
                using (DbCommand command = connection.CreateCommand())
                {
                    try
                    {
                        command.CommandText = string.Format(ResourceStrings.FromMilliseconds(36398), name);
                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(LogLevel.Warn, ex, ResourceStrings.FromMilliseconds(36497));
                    }
                    try
                    {
                        command.CommandText = string.Format(ResourceStrings.FromMilliseconds(36629), name);
                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(LogLevel.Warn, ex, ResourceStrings.FromMilliseconds(36730));
                    }
                    try
                    {
                        command.CommandText = string.Format(ResourceStrings.FromMilliseconds(36868), name);
                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(LogLevel.Warn, ex, ResourceStrings.FromMilliseconds(36945));
                    }
                }
            }
            // Reaching this point always yields true, so FindReviewDb always goes on to run the
            // scripts.
            return true;
        }

        private string FindFreeDatabaseName(string prefix, ref int number, NameSuffixFactory nameFactory)
        {
            // Existing names are fetched once with prefix + "%" and compared case-insensitively
            // against each candidate.
            List<string> existingNames = Context.DriverConfiguration.Helper.GetDatabaseList(prefix + "%");
            string result = "";
            int candidate = number;
            // At most 11 candidates are tried. For example, with number = 3 and names for 3 and 4
            // taken, the result is the name for 5 and number becomes 5. If all 11 are taken, "" is
            // returned and number is unchanged.
            for (int attempt = 10; attempt >= 0; attempt--)
            {
                string name = nameFactory(candidate);
                if (existingNames.Contains(name, StringComparer.InvariantCultureIgnoreCase))
                {
                    candidate++;
                }
                else
                {
                    result = name;
                    number = candidate;
                    break;
                }
            }
            return result;
        }

        public override ReviewDB FindReviewDb(ISession session, FiscalQuarter dumpster)
        {
            List<ReviewDB> existing = session.CreateLinqQuery<ReviewDB>().Where(x => x.DumpsterID == dumpster.ID).ToList();
            // The next index follows the highest existing index for the quarter. For example,
            // indexes 0 and 2 give 3, and no rows give 0.
            int number = existing.Any() ? existing.Select(x => x.DumpsterIndex).Max() + 1 : 0;
            string name = FindFreeDatabaseName(dumpster.DisplayLabel, ref number, new NameSuffixFactory(dumpster.FormatLabelPart));
            if (string.IsNullOrEmpty(name))
            {
                throw new Exception(string.Concat(ResourceStrings.FromMilliseconds(37062), name));
            }
            if (CreateDatabase(name))
            {
                RunDatabaseScripts(false, Context.DriverConfiguration.GetDriverConfiguration(name));
            }
            ReviewDB review = new ReviewDB();
            review.Name = name;
            review.Quota = GetReviewTimeoutSeconds();
            // The new row starts as RegistrationPending. The ReadSettings call below then
            // reconciles the registry with the newly created database.
            review.Status = ReviewDB.RegistrationStatus.RegistrationPending;
            review.DumpsterID = dumpster.ID;
            review.DumpsterIndex = number;
            session.Save(review);
            ReadSettings(session);
            return review;
        }

        private void RunDatabaseScripts(bool isMainDatabase, DriverConfiguration configuration)
        {
            using (DbConnection connection = configuration.Helper.GetConnection())
            {
                // The two variables take swapped resource values for the main database and for the
                // others. Every script returned for the single embedded script ID runs in order on
                // one opened connection.
                Dictionary<string, string> variables = new Dictionary<string, string>
                {
                    { ResourceStrings.FromMilliseconds(37368), isMainDatabase ? ResourceStrings.FromMilliseconds(35214) : ResourceStrings.FromMilliseconds(35063) }
                };
                variables.Add(ResourceStrings.FromMilliseconds(37405), isMainDatabase ? ResourceStrings.FromMilliseconds(35063) : ResourceStrings.FromMilliseconds(35214));
                connection.Open();
                List<DriverConfiguration.SqlScriptID> scriptIds = new List<DriverConfiguration.SqlScriptID>
                {
                    new DriverConfiguration.SqlScriptID(ResourceStrings.FromMilliseconds(37440), DriverConfiguration.ProvideType.Embedded)
                };
                List<string> scripts = configuration.Helper.GetUpdateScripts(scriptIds);
                DomainScriptUpdater updater = new DomainScriptUpdater(configuration, Context.DriverConfiguration.GetInitialCatalog());
                foreach (string script in scripts)
                {
                    updater.Execute(script, connection, variables);
                }
            }
        }

        public override void SaveDumpsters(ISession session, List<ReviewDB> reviews)
        {
            foreach (ReviewDB review in reviews)
            {
                // Rows are marked pending before Flush, so the upgrade scripts can run on them
                // before ReadSettings reconciles their status.
                review.Status = ReviewDB.RegistrationStatus.RegistrationPending;
                session.Save(review);
            }
            Flush();
            ReadSettings(session);
        }

        public override void StoreDumpsters(ISession session, List<ReviewDB> reviews)
        {
            foreach (ReviewDB review in reviews)
            {
                // UnRegistered rows are never added to `found` in ReadSettings. Their connections
                // are pruned there unless the name is the main catalog.
                review.Status = ReviewDB.RegistrationStatus.UnRegistered;
                session.Save(review);
            }
            ReadSettings(session);
        }

        public override void Flush()
        {
            using (ISession session = Context.GetSession())
            {
                List<ReviewDB> reviews = new List<ReviewDB>();
                if (!PermissionChecker.IsRestricted())
                {
                    // The status filter runs in the query, and name membership is checked in
                    // memory against a case-insensitive set of names the dialect reports as
                    // Pending.
                    HashSet<string> pendingNames = new HashSet<string>(ProviderExtensions.ToDialect(session).ListColumnNames(session, SyncState.Pending, false), StringComparer.InvariantCultureIgnoreCase);
                    List<ReviewDB.RegistrationStatus> statuses = new List<ReviewDB.RegistrationStatus>
                    {
                        ReviewDB.RegistrationStatus.Registered,
                        ReviewDB.RegistrationStatus.RegistrationPending,
                        ReviewDB.RegistrationStatus.Disabled
                    };
                    reviews.AddRange(session.CreateLinqQuery<ReviewDB>()
                        .Where(x => statuses.Contains(x.Status))
                        .ToList()
                        .Where(x => pendingNames.Contains(x.Name))
                        .ToList());
                }
                // In restricted mode, or when nothing matches, an unsaved main row is upgraded
                // instead, so the main database always receives the scripts.
                if (!reviews.Any())
                {
                    reviews.Add(new ReviewDB
                    {
                        IsInMainDatabase = true,
                        Name = Context.DriverConfiguration.GetInitialCatalog()
                    });
                }
                // The databases are upgraded concurrently. UpgradeDatabase catches per-database
                // errors, so one failure does not stop the others.
                Parallel.ForEach<ReviewDB>(reviews, UpgradeDatabase);
            }
        }

        public override int CountMatching(FilterExpression filter)
        {
            int total = 0;
            List<ReviewDB> databases = GetDumpsterDatabases();
            List<Guid> ids;
            int processed;
            // Each pass opens a new session and takes up to 1000 distinct ids that match the
            // filter. The loop ends when no ids come back, which returns the total, or when a
            // batch affects zero rows, which logs the batch size.
            do
            {
                using (ISession session = Context.CurrentProvider.GetReviewSource())
                {
                    ids = session.CreateQuery<Review>()
                        .Where(filter)
                        .Top(1000)
                        .Project(new string[] { ResourceStrings.FromMilliseconds(3385) })
                        .OfType<Guid>()
                        .Distinct()
                        .ToList();
                }
                if (ids.Count == 0)
                {
                    return total;
                }
                processed = ProcessReviewIds(ids, databases);
                total += processed;
            }
            while (processed != 0);
            Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(37497), ids.Count);
            return total;
        }

        public override int CountByIds(List<Guid> ids)
        {
            // An empty list returns 0 without contacting any database.
            if (ids.Count() == 0)
            {
                return 0;
            }
            using (ISession session = Context.GetSession())
            {
                return ProcessReviewIds(ids, GetDumpsterDatabases());
            }
        }

        /// <summary>
        /// Works like the selection in Flush but uses the names reported as Active. An unsaved main
        /// row is added whenever no main row was selected, so the main database is always included.
        /// </summary>
        private List<ReviewDB> GetDumpsterDatabases()
        {
            List<ReviewDB> databases = new List<ReviewDB>();
            using (ISession session = Context.GetSession())
            {
                if (!PermissionChecker.IsRestricted())
                {
                    HashSet<string> activeNames = new HashSet<string>(ProviderExtensions.ToDialect(session).ListColumnNames(session, SyncState.Active, false), StringComparer.InvariantCultureIgnoreCase);
                    List<ReviewDB.RegistrationStatus> statuses = new List<ReviewDB.RegistrationStatus>
                    {
                        ReviewDB.RegistrationStatus.Registered,
                        ReviewDB.RegistrationStatus.RegistrationPending,
                        ReviewDB.RegistrationStatus.Disabled
                    };
                    databases.AddRange(session.CreateLinqQuery<ReviewDB>()
                        .Where(x => statuses.Contains(x.Status))
                        .ToList()
                        .Where(x => activeNames.Contains(x.Name))
                        .ToList());
                }
                if (!databases.Any(x => x.IsInMainDatabase))
                {
                    databases.Add(new ReviewDB
                    {
                        IsInMainDatabase = true,
                        Name = Context.DriverConfiguration.GetInitialCatalog()
                    });
                }
            }
            return databases;
        }

        private int ProcessReviewIds(List<Guid> ids, List<ReviewDB> databases)
        {
            int total = 0;
            foreach (ReviewDB database in databases)
            {
                using (ISession session = Context.ConnectionManager.GetSession(ReviewDbExtensions.ResolveDriverConfiguration(database, Context)))
                {
                    try
                    {
                        // The statement is formatted with each database's table name, and the
                        // whole id list is passed as one parameter. A failure in one database is
                        // logged and that database contributes nothing.
                        string sql = string.Format(ResourceStrings.FromMilliseconds(37649), database.TableName);
                        total += session.ExecuteNonQuery(sql, new object[] { ids });
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(LogLevel.Error, ex, ResourceStrings.FromMilliseconds(37746), database.Name);
                    }
                }
            }
            // The affected-row sum is compared with the batch size. For example, 1000 ids with 940
            // affected logs 60 of 1000.
            if (total != ids.Count)
            {
                Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(37821), ids.Count - total, ids.Count);
            }
            if (total == 0)
            {
                Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(37497), ids.Count);
            }
            return total;
        }

        public override int CountSince(DateTime date)
        {
            using (ISession session = Context.GetSession())
            {
                // Matching rows are first made UnRegistered through StoreDumpsters, and the thread
                // pauses 100 ms before dropping databases.
                List<ReviewDB> reviews = QueryDumpsterReviews(session, date);
                StoreDumpsters(session, reviews);
                Thread.Sleep(100);
                int count = 0;
                foreach (ReviewDB review in reviews)
                {
                    // Each database is dropped only if it exists, and then its row is deleted. A
                    // failure logs an error, keeps the row and does not count it. The returned
                    // count is the number of rows deleted.
                    try
                    {
                        DriverConfiguration configuration = ReviewDbExtensions.ResolveDriverConfiguration(review, Context);
                        if (configuration.Helper.DoesDatabaseExist())
                        {
                            configuration.Helper.DropDatabase(review.Name);
                        }
                        session.Delete(review);
                        count++;
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(LogLevel.Error, ex, ResourceStrings.FromMilliseconds(37908), review.Name);
                    }
                }
                ReadSettings(session);
                return count;
            }
        }

        /// <summary>
        /// True only for a main row whose stored name differs from the current initial catalog.
        /// </summary>
        private bool IsRenamedMainDatabase(ReviewDB review)
        {
            if (review.IsInMainDatabase)
            {
                return review.Name != Context.DriverConfiguration.GetInitialCatalog();
            }
            return false;
        }

        private void UpgradeDatabase(ReviewDB review)
        {
            // Errors are logged per database so that one failure inside Parallel.ForEach does not
            // surface as an aggregate exception.
            try
            {
                RunDatabaseScripts(review.IsInMainDatabase, ReviewDbExtensions.ResolveDriverConfiguration(review, Context));
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, ResourceStrings.FromMilliseconds(37989), review.Name);
            }
        }

        /// <summary>
        /// Maps a candidate index to a full database name. FindReviewDb supplies
        /// dumpster.FormatLabelPart.
        /// </summary>
        public delegate string NameSuffixFactory(int index);
    }
}
