/*
 * Static helpers that run raw SQL on a SQL Server instance, restore or mark review databases from
 * their backup files, and check or store product license keys. Raw SQL goes through a connection
 * whose catalog is swapped by ToMasterConnectionString, and RunOnAllDatabases feeds each string
 * its first query returns back into ExecuteSqlOnDatabase. The restore and backup routines first
 * build BackupRecord lists inside one ORM session, reading backup headers with SMO. Only after
 * that session closes do they act on each record. The license methods compare or write a product
 * key byte array, and InstallLicenseKey calls EnsureLicenseKey before running fixed statements and
 * finally saving activation state.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Driver;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using Server = Microsoft.SqlServer.Management.Smo.Server;
using ProductKind = ActionCommands.ProductType;

namespace Singletons
{
    public static class DatabaseUtilities
    {
        /// <summary>
        /// Executes the specified command execution string as a sql command.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="commandExecutionString">The command execution string to execute as a raw sql command.</param>
        public static void ExecuteSqlOnDatabase(string connectionString, string commandExecutionString)
        {
            // The caller's catalog is replaced through ToMasterConnectionString, so the command
            // runs against that fixed catalog whichever database the caller's string names.
            using (SqlConnection sqlConnection = new SqlConnection(ToMasterConnectionString(connectionString)))
            {
                sqlConnection.Open();
                using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
                {
                    // The caller's text goes into a stored format template at {0} as plain text,
                    // with no parameters, so any braces in it must suit string.Format.
                    sqlCommand.CommandText = string.Format(ResourceStrings.FromMilliseconds(7193), commandExecutionString);
                    int num = sqlCommand.ExecuteNonQuery();
                }
                // ClearAllPools empties every ADO.NET pool in the process, so later connections,
                // including the next call in RunOnAllDatabases, are opened fresh.
                SqlConnection.ClearAllPools();
            }
        }
        /// <summary>
        /// Terminates all SQL connections on a database.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public static void RunOnAllDatabases(string connectionString)
        {
            // Holds the first column of each row returned by the first query; each entry is later
            // passed to ExecuteSqlOnDatabase after this connection is closed.
            List<string> list = new List<string>();
            using (SqlConnection sqlConnection = new SqlConnection(ToMasterConnectionString(connectionString)))
            {
                sqlConnection.Open();
                using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
                {
                    sqlCommand.CommandText = string.Format(ResourceStrings.FromMilliseconds(7937), ReviewCacheBase.SchemaName);
                    int num = sqlCommand.ExecuteNonQuery();
                    // GetString(0) needs a non-null string in the first column; a NULL there
                    // throws and ends the whole method.
                    using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                    {
                        while (sqlDataReader.Read())
                        {
                            list.Add(sqlDataReader.GetString(0));
                        }
                    }
                }
                StringBuilder stringBuilder = new StringBuilder();
                // The batch is joined from stored pieces around the catalog of the caller's own
                // string, not the swapped one, with no separators added, so any spacing must come
                // from the stored texts.
                stringBuilder.Append(string.Concat(ResourceStrings.FromMilliseconds(8044), GetInitialCatalog(connectionString), ResourceStrings.FromMilliseconds(8149)));
                stringBuilder.Append(ResourceStrings.FromMilliseconds(8154));
                stringBuilder.Append(ResourceStrings.FromMilliseconds(8326));
                // This runs only after the reader is disposed, because a SqlConnection cannot run
                // a second command while a reader is still open on it.
                using (SqlCommand sqlCommand2 = sqlConnection.CreateCommand())
                {
                    sqlCommand2.CommandText = stringBuilder.ToString();
                    int tn = sqlCommand2.ExecuteNonQuery();
                }
            }
            // Each string runs on its own new connection; nothing is caught here, so one failure
            // stops the remaining ones.
            foreach (string item in list)
            {
                ExecuteSqlOnDatabase(connectionString, item);
            }
        }
        /// <summary>
        /// Returns the connection string with its initial catalog replaced.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <returns></returns>
        public static string ToMasterConnectionString(string connectionString)
        {
            // Server, credentials and other keys are kept, and only the catalog changes; a
            // malformed string makes the builder throw ArgumentException.
            var builder = new SqlConnectionStringBuilder(connectionString);
            builder.InitialCatalog = ResourceStrings.FromMilliseconds(8387);
            return builder.ToString();
        }
        /// <summary>
        /// Gets the database name from the connection string.
        /// </summary>
        /// <param name="connectionString">The connection string to get the database name from.</param>
        /// <returns></returns>
        public static string GetInitialCatalog(string connectionString)
        {
            var builder = new SqlConnectionStringBuilder(connectionString);
            return builder.InitialCatalog;
        }
        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <returns></returns>
        public static string GetConnectionString(DriverConfiguration config)
        {
            return config.ConnectionString;
        }

        /// <summary>
        /// Creates the database.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="backupFileLocation">The backup file location.</param>
        /// <param name="sharedRoles">if set to <c>true</c> [shared roles].</param>
        /// <param name="dataCompressionEnabled">if set to <c>true</c> [data compression enabled].</param>
        /// <param name="sqlDataLocation">The SQL data location.</param>
        /// <param name="sqlLogLocation">The SQL log location.</param>
        /// <param name="schemaToCopy">The schema to copy.</param>
        public static void RunDatabaseTask(DriverConfiguration config, string backupFileLocation, bool sharedRoles, bool dataCompressionEnabled, string sqlDataLocation = "", string sqlLogLocation = "", string schemaToCopy = "")
        {
            // Logs the target catalog and backup path, then passes the path to the configuration's
            // helper with a fixed second argument of 1.
            Log.Write(LogLevel.DEBUG, ResourceStrings.FromMilliseconds(8400), config.GetInitialCatalog(), backupFileLocation);
            config.Helper.RestoreDatabase(backupFileLocation, 1);
        }
        /// <summary>
        /// Private holder pairing a database name with its expected backup path and, during
        /// restore, the text of its stored GUID; only the restore and backup routines below use it.
        /// </summary>
        private class BackupRecord
        {
            /// <summary>
            /// Gets or sets the name of the database.
            /// </summary>
            /// <value>
            /// The name of the database.
            /// </value>
            private string databaseName;
            public string DatabaseName
            {
                get
                {
                    return databaseName;
                }
                set
                {
                    databaseName = value;
                }
            }
            /// <summary>
            /// Gets or sets the file location.
            /// </summary>
            /// <value>
            /// The file location.
            /// </value>
            private string fileLocation;
            public string FileLocation
            {
                get
                {
                    return fileLocation;
                }
                set
                {
                    fileLocation = value;
                }
            }
            /// <summary>
            /// Gets or sets the latest review.
            /// </summary>
            /// <value>
            /// The latest review.
            /// </value>
            private string latestReview;
            public string LatestReview
            {
                get
                {
                    return latestReview;
                }
                set
                {
                    latestReview = value;
                }
            }
        }
        /// <summary>
        /// Restores each pending, non-main review database unless its backup file's header already
        /// carries that database's stored GUID; the records are built inside the session and the
        /// restores run after it closes.
        /// </summary>
        public static void RestoreReviewDatabases(DriverConfiguration config, string oldDatabaseBackupLocation)
        {
            IntegritiSchemaManager db = new IntegritiSchemaManager(config);
            List<BackupRecord> backups = new List<BackupRecord>();
            using (ISession iSession = db.ConfigureSchema().GetSession())
            {
                // Names the session's dialect reports for the Pending sync state; the false flag
                // is passed through as given.
                List<string> pendingNames = ProviderExtensions.ToDialect(iSession).ListColumnNames(iSession, ReviewCacheBase.SyncState.Pending, false);
                // Keeps review rows not held in the main database whose Status, as an integer, is
                // below 4.
                List<ReviewDB> reviewDatabases = iSession.CreateLinqQuery<ReviewDB>().Where((ReviewDB reviewDb) => reviewDb.IsInMainDatabase == false && (int)reviewDb.Status < 4).ToList();
                // Keeps pending names, in their order, that exactly match a review row name;
                // string Contains uses ordinal, case-sensitive equality.
                List<string> candidateNames = pendingNames.Where((string name) => reviewDatabases.Select((ReviewDB reviewDb) => reviewDb.Name).Contains(name)).ToList();
                // One Restore and one Server object are reused for every name; Devices is cleared
                // each time so each header read sees only the current file.
                Restore restore = new Restore();
                restore.Action = RestoreActionType.Database;
                Microsoft.SqlServer.Management.Smo.Server server = new Microsoft.SqlServer.Management.Smo.Server(config.DataSource());
                foreach (string databaseName in candidateNames)
                {
                    string fileLocation = Path.Combine(oldDatabaseBackupLocation, string.Format(ResourceStrings.FromMilliseconds(8465), databaseName));
                    // The database name is joined straight into the query text; the scalar must be
                    // a Guid or null for the cast to succeed, and null leaves the text empty.
                    Guid? guid = (Guid?)iSession.ExecuteScalar(string.Concat(ResourceStrings.FromMilliseconds(8480), databaseName, ResourceStrings.FromMilliseconds(8523)));
                    string text = "";
                    if (guid.HasValue)
                    {
                        text = guid.Value.ToString();
                    }
                    // The record is queued before any file checks, so a missing file or an
                    // unreadable header leaves it in the list to be restored.
                    BackupRecord backupRecord = new BackupRecord();
                    backupRecord.DatabaseName = databaseName;
                    backupRecord.FileLocation = fileLocation;
                    backupRecord.LatestReview = text;
                    backups.Add(backupRecord);
                    if (File.Exists(fileLocation))
                    {
                        restore.Devices.Clear();
                        restore.Devices.AddDevice(fileLocation, DeviceType.File);
                        DataTable dataTable = null;
                        try
                        {
                            dataTable = restore.ReadBackupHeader(server);
                        }
                        catch
                        {
                            // Skipping here keeps the record already added, so it is still
                            // restored later.
                            continue;
                        }
                        if (dataTable != null && dataTable.Rows.Count != 0)
                        {
                            // Reads the named column of the first header row and compares it with
                            // the GUID text as ordinal strings; Guid.ToString gives the lowercase
                            // hyphenated form, so the header text must match that exactly.
                            string a = dataTable.Rows[0][ResourceStrings.FromMilliseconds(8608)].ToString();
                            if (!string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(a))
                            {
                                if (a == text)
                                {
                                    // A match means the backup already carries the stored value,
                                    // so this exact record is dropped; Remove finds it by
                                    // reference because BackupRecord does not override Equals.
                                    bool vm = backups.Remove(backupRecord);
                                }
                            }
                        }
                    }
                }
                // Logs candidates and records left to restore; for example, 5 candidates with 2
                // matching backups logs 5 and 3.
                Log.Write(LogLevel.DEBUG, ResourceStrings.FromMilliseconds(8643), candidateNames.Count, backups.Count);
            }
            foreach (BackupRecord backup in backups)
            {
                try
                {
                    // Each restore uses a configuration for that database; any exception is
                    // swallowed without logging, so the remaining restores still run.
                    RunDatabaseTask(config.GetDriverConfiguration(backup.DatabaseName), backup.FileLocation, sharedRoles: true, false, "", "", backup.LatestReview);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Sets the status of the database.
        /// </summary>
        /// <param name="config">The config.</param>
        /// <param name="backupFileLocation">The backup file location.</param>
        /// <param name="status">The status.</param>
        public static void SetDatabaseStatus(DriverConfiguration config, string backupFileLocation, int status)
        {
            // Delegates directly to the configuration.
            config.SetDatabaseStatus(backupFileLocation, status);
        }
        /// <summary>
        /// Archives the PRE reviewed.
        /// </summary>
        /// <param name="config">The config.</param>
        /// <param name="oldDatabaseBackupLocation">The old database backup location.</param>
        public static void BackupReviewDatabases(DriverConfiguration config, string oldDatabaseBackupLocation)
        {
            // Marks review databases whose backup file header names the same database with status
            // 1, then registers archive names that have no review row.
            IntegritiSchemaManager schemaManager = new IntegritiSchemaManager(config);
            List<BackupRecord> backups = new List<BackupRecord>();
            List<string> unregisteredNames = new List<string>();
            using (ISession iSession = schemaManager.ConfigureSchema().GetSession())
            {
                //Get all the archive files on the server
                List<string> archiveNames = ProviderExtensions.ToDialect(iSession).ListColumnNames(iSession, ReviewCacheBase.SyncState.None, true);
                // Loads every review row; later counts and the matching loop use this full list.
                List<ReviewDB_JustNames> reviewNames = iSession.CreateQuery<ReviewDB_JustNames>().ToList();
                //Remove all the database names that are already in the Review Database.
                unregisteredNames = (from name in archiveNames
                        where !reviewNames.Any((ReviewDB_JustNames reviewName) => reviewName.Name == name)
                        select name).ToList();
                // As in RestoreReviewDatabases, one Restore and Server are reused, with Devices
                // cleared per file.
                Restore restore = new Restore();
                restore.Action = RestoreActionType.Database;
                Microsoft.SqlServer.Management.Smo.Server server = new Microsoft.SqlServer.Management.Smo.Server(config.DataSource());
                foreach (ReviewDB_JustNames item in reviewNames)
                {
                    string fileLocation = Path.Combine(oldDatabaseBackupLocation, string.Format(ResourceStrings.FromMilliseconds(8465), item.Name));
                    BackupRecord backupRecord = new BackupRecord();
                    backupRecord.DatabaseName = item.Name;
                    backupRecord.FileLocation = fileLocation;
                    // Unlike the restore path, a record is added only when the file exists, its
                    // header reads and the header name matches; all other cases are left out.
                    if (File.Exists(fileLocation))
                    {
                        restore.Devices.Clear();
                        restore.Devices.AddDevice(fileLocation, DeviceType.File);
                        DataTable dataTable = null;
                        try
                        {
                            dataTable = restore.ReadBackupHeader(server);
                        }
                        catch
                        {
                            continue;
                        }
                        if (dataTable != null && dataTable.Rows.Count != 0)
                        {
                            string a = dataTable.Rows[0][ResourceStrings.FromMilliseconds(8789)].ToString();
                            // Ordinal, case-sensitive comparison: a header value "Review01" does
                            // not match a row named "review01".
                            if (item.Name == a)
                            {
                                backups.Add(backupRecord);
                            }
                        }
                    }
                }
                // Logs matched, unmatched and unregistered counts; 10 review rows with 7 matches
                // and 3 unregistered names logs 7, 3 and 3.
                Log.Write(LogLevel.DEBUG, ResourceStrings.FromMilliseconds(8814), backups.Count, reviewNames.Count - backups.Count, unregisteredNames.Count);
            }
            foreach (BackupRecord backup in backups)
            {
                try
                {
                    // Failures are swallowed, so one bad file does not stop the others.
                    config.GetDriverConfiguration(backup.DatabaseName).SetDatabaseStatus(backup.FileLocation, 1);
                }
                catch
                {
                }
            }
            foreach (string databaseName in unregisteredNames)
            {
                Log.Write(LogLevel.DEBUG, ResourceStrings.FromMilliseconds(8984), databaseName);
                // Registration is not wrapped in a try, so an exception stops the remaining names
                // and reaches the caller.
                config.GetDriverConfiguration(databaseName).RegisterDatabase(databaseName);
            }
        }
        /// <summary>
        /// Checks the state of the database. If it is at the latest version then it returns true, otherwise it returns false.
        /// </summary>
        /// <param name="kind">The product kind.</param>
        /// <param name="config">The configuration.</param>
        /// <returns></returns>
        public static bool HasMatchingLicenseKey(ProductKind kind, DriverConfiguration config)
        {
            // Without a stored product key the method returns false and never opens a connection.
            var productKey = LicenseManager2.LoadProductKey(kind);
            if (productKey == null)
            {
                return false;
            }
            using (var conn = config.Helper.GetConnection())
            {
                conn.Open();
                return VersionInfoMatches(conn, productKey);
            }
        }

        /// <summary>
        /// Returns true only when the first row's stored value is a byte array of the same length
        /// and the same bytes as expected; for example, {1,2,3} against {1,2,4} fails at index 2,
        /// and the caller must pass a non-null array.
        /// </summary>
        static bool VersionInfoMatches(System.Data.Common.DbConnection connection, byte[] expected)
        {
            //Only read if the connection is open, if it is not then we will assume the database is different and return
            if (connection.State != System.Data.ConnectionState.Open)
            {
                return false;
            }
            //Check if the latest version has been added to the database
            try
            {
                using (var dbcmd = connection.CreateCommand())
                {
                    dbcmd.CommandText = ResourceStrings.FromMilliseconds(9063);
                    using (var reader = dbcmd.ExecuteReader())
                    {
                        // Only the first row is examined, and an empty result counts as a
                        // mismatch.
                        if (!reader.HasRows || !reader.Read())
                        {
                            return false;
                        }
                        // A missing column throws and is caught below as a mismatch; a DBNull
                        // value fails the byte array cast and also gives false.
                        var result = reader[ResourceStrings.FromMilliseconds(9138)];
                        //Check if the VersionInfo loaded is the version number were after
                        var stored = result as byte[];
                        if (stored == null)
                        {
                            return false;
                        }

                        // Checking the length first keeps every stored[i] index inside the array
                        // during the loop.
                        if (expected.Length != stored.Length)
                        {
                            return false;
                        }
                        for (int i = 0; i < expected.Length; i++)
                        {
                            if (expected[i] != stored[i])
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            //Database is latest, so return the latest
            return true;
        }

        /// <summary>
        /// Adds the version info to the IntegritiSystemInfo table.
        /// </summary>
        /// <param name="kind">The product kind.</param>
        /// <param name="dbManager">The database manager.</param>
        public static void EnsureLicenseKey(ProductKind kind, BaseDBManager dbManager)
        {
            // Without a product key nothing is written.
            var productKey = LicenseManager2.LoadProductKey(kind);
            if (productKey == null)
            {
                return;
            }
            using (var session = dbManager.GetSession())
            {
                // Only the first system-info row is updated, and a new row is created when the
                // table is empty.
                var versionObject = session.CreateQuery<IntegritiSystemInfo>().FirstResult();
                if (versionObject == null)
                {
                    versionObject = new IntegritiSystemInfo();
                }

                versionObject.ProductKey = productKey;
                session.Save(versionObject);
                // Activation codes are stored only for product kinds listed in WithLicenseKey.
                if (ProductKinds.WithLicenseKey.Contains(kind))
                {
                    //Convient. We will attempt to Add the license informaiton, if we can find it otherwise, we want use it
                    var licInfo = LicenseManager2.LoadActivationCode(kind);
                    if (licInfo == null) { return; }
                    // The row is added only when no existing key row has the filtered field equal
                    // to the code, so repeated calls do not duplicate it.
                    if (session.CreateQuery<LicenseKeyData>().Where(Filter.Equal(ResourceStrings.FromMilliseconds(9159), licInfo)).Count() == 0)
                    {
                        // first add the key
                        using (LicenseManager2 licManager = new LicenseManager2(dbManager))
                        {
                            // Activation state is saved as false through a manager on the same
                            // database manager before the new key row is saved.
                            licManager.SaveActivationState(false);

                            var lk = new LicenseKeyData();
                            lk.KeyType = LicenseKeyType.LivenUp;
                            lk.KeyData = licInfo;
                            var lid = lk;
                            session.Save(lid);
                        }
                    }
                }
            }
        }

        public static void InstallLicenseKey(DriverConfiguration config, ProductKind kind, bool databaseUpgraded)
        {
            // This connection is opened once and shared by every statement below, and it is closed
            // before activation state is saved.
            using (var conn = config.Helper.GetConnection())
            {
                conn.Open();

                if (databaseUpgraded)
                {
                    // Schema, key and settings failures are logged as warnings, and the upgrade
                    // path continues with the extra statement.
                    try
                    {
                        var schemaManager = new IntegritiSchemaManager(config);
                        var driverDbMan = schemaManager.ConfigureSchema();
                        // Runs in its own session, separate from the settings session opened after
                        // it.
                        EnsureLicenseKey(kind, driverDbMan);

                        //Update the database schema version as we have just upgraded it
                        using (var session = driverDbMan.GetSession())
                        {
                            var systemSettings = DatabaseManager.GetSystemSettings(session);
                            session.Save(systemSettings);
                        }
                    }
                    catch (Exception e)
                    {
                        Log.WriteException(LogLevel.WARNING, e, ResourceStrings.FromMilliseconds(9174));
                    }
                    // Runs even if the block above failed, because the catch does not return.
                    ExecuteNonQuerySafe(conn, ResourceStrings.FromMilliseconds(9406));
                }

                // These four statements run in this order on every call, whether or not the
                // database was upgraded, and each failure is only logged.
                ExecuteNonQuerySafe(conn, ResourceStrings.FromMilliseconds(9467));
                ExecuteNonQuerySafe(conn, ResourceStrings.FromMilliseconds(9532));
                ExecuteNonQuerySafe(conn, ResourceStrings.FromMilliseconds(9595));
                ExecuteNonQuerySafe(conn, ResourceStrings.FromMilliseconds(9690));
            }

            // Saves activation state as true after the connection is closed, so after an upgrade
            // that added a key, the false set by EnsureLicenseKey ends as true.
            using (var mainManager = new LicenseManager2(new IntegritiSchemaManager(config).ConfigureSchema()))
            {
                mainManager.SaveActivationState(true);
            }
        }

        /// <summary>
        /// Executes the non query safely encapsulated inside a try catch.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="exestring">The exestring.</param>
        static void ExecuteNonQuerySafe(System.Data.Common.DbConnection connection, string exestring)
        {
            // Any exception is logged as a warning with the statement text and swallowed, and the
            // affected-row count is ignored, so callers never see a failure.
            try
            {
                using (var dbcmd = connection.CreateCommand())
                {
                    dbcmd.CommandText = exestring;
                    var re = dbcmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.WARNING, e, ResourceStrings.FromMilliseconds(9751), exestring);
            }
        }
    }
}
