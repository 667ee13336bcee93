/*
 * Implements the PostgreSQL side of the ORM's driver helper through Npgsql. It checks for, creates
 * and drops databases, schemas and tables, reads the schema version kept in the SchemaInfo table,
 * builds update scripts, and backs up or restores by running pg_dump and pg_restore.
 * Database-level work goes through a server connection to the postgres maintenance database, while
 * schema and table work uses the configured database with its catalog name lower-cased. Most
 * methods open and dispose their own connection, but LogRepairRun and GetCurrentDBVersion use one
 * the caller passes in, and GetTableRowCountEstimate runs on a session. Backup and restore locate
 * the tools from the server's data directory and pass the password through a temporary password
 * file.
 */
using IXLAVO.ORM.DBHelper;
using IXLAVO.ORM.DDL;
using IXLAVO.ORM.Driver;
using IXLAVO.ORM.Driver.PostgreSQL;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Text;
using Npgsql;
using IXLAVO.Logging;
using System.Linq;
using System.IO;

namespace App.Persistence
{
    /// <summary>
    /// Adds no fields; the methods read connection and schema settings from the inherited
    /// m_configuration.
    /// </summary>
    internal sealed class PostgresqlDriverHelper : DriverDBHelper
    {
        public PostgresqlDriverHelper(IXLAVO.ORM.Driver.DriverConfiguration inConfiguration)
            : base(inConfiguration)
        {
        }
        public override bool DoesDatabaseExist()
        {
            return DoesDatabaseExistISI(m_configuration.GetInitialCatalog());
        }
        private bool DoesDatabaseExistISI(string sDatabase)
        {
            // Connects to the postgres maintenance database rather than the target, so the check
            // still works when the target database is missing.
            using (NpgsqlConnection conn = GetServerConnection())
            {
                Log.Write(LogLevel.DEBUG, "Checking if the '{0}' database exists", sDatabase);
                conn.Open();
                // PostgreSQL folds unquoted identifiers to lower case, so a database made by an
                // unquoted CREATE DATABASE is stored lower-cased; comparing against LOWER(@dbName)
                // lets a name such as MyDb match the stored mydb.
                NpgsqlCommand cmd = new NpgsqlCommand("SELECT COUNT(*) FROM pg_catalog.pg_database WHERE datname = LOWER(@dbName)", conn);
                cmd.Parameters.Add(new NpgsqlParameter("dbName", sDatabase));

                // datname is unique in pg_database, so the count is 0 or 1.
                int result = Convert.ToInt32(cmd.ExecuteScalar());
                conn.Close();

                if (result != 0)
                {
                    Log.Write(LogLevel.DEBUG, "Database {0} Exists", sDatabase);
                    return true;
                }
                else
                {
                    Log.Write(LogLevel.DEBUG, "Database {0} Does not Exist", sDatabase);
                    return false;

                }
            }
        }
        public override bool DoesTableExist(string table)
        {

            // Lower-cases the catalog in the connection string to match the name PostgreSQL stored
            // for an unquoted CREATE DATABASE, as GetConnection does.
            IRConnectionStringBuilder cb = new IRConnectionStringBuilder(m_configuration.ConnectionString);
            cb.InitialCatalog = cb.InitialCatalog.ToLower();
            using (NpgsqlConnection conn = new NpgsqlConnection(cb.ConnectionString))
            {
                conn.Open();

                // Both values pass through LOWER because the configured names may be mixed case
                // while unquoted identifiers are stored lower-case, so a table named SchemaInfo is
                // looked up as schemainfo.
                using (NpgsqlCommand cmd = new NpgsqlCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = LOWER(@tableName) AND TABLE_SCHEMA = LOWER(@schemaName)", conn))
                {
                    cmd.Parameters.Add(new NpgsqlParameter("@tableName", table));
                    cmd.Parameters.Add(new NpgsqlParameter("@schemaName", m_configuration.SchemaName));

                    int Count = Convert.ToInt32(cmd.ExecuteScalar());
                    // Returns true only for exactly one matching row in the configured schema.
                    return (Count == 1);
                }
            }
        }
        public override void DropTable(string tableName)
        {
            using (DbConnection conn = GetConnection())
            {
                conn.Open();
                // CASCADE also removes objects that depend on the table, such as views and
                // foreign-key constraints, instead of failing because of them.
                string sql = string.Format("Drop Table {0}.{1} cascade", "dbo", tableName);
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteScalar();

                }
            }
        }
        public override void DropDatabase(string databaseName)
        {
            // Clear all connection pools to ensure no active connections
            NpgsqlConnection.ClearAllPools();

            // Runs on the postgres maintenance database because PostgreSQL will not drop the
            // database that the session is connected to.
            using (DbConnection conn = GetServerConnection())
            {
                conn.Open();
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = string.Format("DROP DATABASE {0}", databaseName);
                    cmd.ExecuteNonQuery();

                }
            }
        }
        public override bool EnsureDBExists()
        {
            // Returns true only when the database had to be created; CreateDatabaseIfMissing has
            // the details.
            return CreateDatabaseIfMissing(m_configuration.GetInitialCatalog());
        }

        /// <summary>
        /// Creates the configured schema inside the target database. CREATE SCHEMA fails if the
        /// schema already exists, which is why CreateDatabaseIfMissing checks CurrentSchemaExists
        /// first on an existing database.
        /// </summary>
        private void CreateSchema()
        {
            using (DbConnection conn = GetConnection())
            {
                conn.Open();
                string sql = string.Format("CREATE SCHEMA {0};", m_configuration.SchemaName);


                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    int iResult = cmd.ExecuteNonQuery();
                    Log.Write(LogLevel.DEBUG, "Created Schema '{0}' ({1} Rows Affected)", m_configuration.SchemaName, iResult);
                }
                conn.Close();
            }
        }
        /// <summary>
        /// Returns false when the database was already there, after adding the configured schema if
        /// it was missing. Returns true when it created the database and then its schema. A failing
        /// CREATE throws instead of returning false.
        /// </summary>
        public bool CreateDatabaseIfMissing(string sDatabase)
        {
            bool bDBExists = DoesDatabaseExistISI(sDatabase);
            if (bDBExists)
            {
                if (CurrentSchemaExists())
                    return false;

                CreateSchema();
                return false;

            }

            bool bCreate = false;
            using (NpgsqlConnection conn = GetServerConnection())
            {
                conn.Open();

                // The name goes in unquoted, so PostgreSQL stores it lower-cased, which is why the
                // lookups and GetConnection lower-case the catalog name.
                using (NpgsqlCommand cmd = new NpgsqlCommand(string.Format("CREATE DATABASE {0};", sDatabase), conn))
                {
                    int iResult = cmd.ExecuteNonQuery();
                    Log.Write(LogLevel.DEBUG, "Created Database '{0}' ({1} Rows Affected)", sDatabase, iResult);
                    bCreate = true;
                }

                conn.Close();
            }

            // bCreate can only be true here, since a failed CREATE DATABASE throws out of the
            // method before this point.
            if (bCreate)
            {
                CreateSchema();
            }
            return true;
        }
        public override string GetMasterConnectionString()
        {
            IRConnectionStringBuilder builder = new IRConnectionStringBuilder(m_configuration.ConnectionString);
            // Points at the postgres maintenance database, which PostgreSQL creates by default, so
            // server-level statements can run without the target database.
            builder.InitialCatalog = "postgres";
            return builder.ToString();
        }
        public override ServerInfo GetServerInfo()
        {
            using (NpgsqlConnection conn = GetServerConnection())
            {
                conn.Open();
                // The using block disposes the connection as soon as the constructor returns, so
                // PostgresqlServerInfo can use it only during construction.
                return new PostgresqlServerInfo(conn);
            }
        }
        public override int GetTableRowCountEstimate(ISession session, string sDatabaseName, string sTableName)
        {
            // reltuples is the planner's row estimate, refreshed by VACUUM and ANALYZE, so it can
            // lag the real count. Both names are lower-cased to match the stored catalog names.
            string sql = string.Format("SELECT c.reltuples FROM pg_catalog.pg_class c LEFT JOIN " +
                "pg_namespace n ON n.oid = c.relnamespace WHERE relkind = 'r' AND n.nspname = name('{0}') " +
                "AND relname = name('{1}') ", m_configuration.SchemaName.ToLower(), sTableName.ToLower());

            Object result = session.ExecuteScalar(sql);
            // If no table matches, the scalar is null and the estimate is 0. reltuples is a real,
            // which Convert.ToInt32 rounds, so 1234.6 becomes 1235.
            if (result == null)
                return 0;
            return Convert.ToInt32(result);
        }
        public override string GetDefaultBackupDirectory()
        {
            string sDir = "";
            using (DbConnection conn = GetServerConnection())
            {
                conn.Open();
                // data_directory comes from the server's settings, so the path is on the database
                // server's file system, not this machine's.
                string sql = @"SELECT * from pg_settings where name = 'data_directory'";

                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;

                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        // Returns the empty string when pg_settings gives no row.
                        if (!reader.Read())
                            return sDir;

                        sDir = reader.GetValue(reader.GetOrdinal("setting")) as String;
                    }
                }
            }
            return sDir;
        }
        /// <summary>
        /// Lists .bak files in a directory on the database server through the server-side functions
        /// pg_ls_dir and pg_stat_file. A null or empty sDir falls back to the server's data
        /// directory.
        /// </summary>
        public override List<BackupData> GetBackupData(string sDir)
        {
            if (sDir == null || sDir.Length == 0)
                sDir = GetDefaultBackupDirectory();

            List<BackupData> res = new List<BackupData>();

            using (DbConnection conn = GetServerConnection())
            {
                conn.Open();
                // Names are collected first and checked in a second pass because Npgsql allows
                // only one open reader per connection, so the pg_ls_dir reader must close before
                // the next command runs.
                List<string> files = new List<string>();
                string sql = @"SELECT pg_ls_dir(@dir)";
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    // The ?? "" covers GetDefaultBackupDirectory yielding null when the setting
                    // value is not a string.
                    cmd.Parameters.Add(new NpgsqlParameter("@dir", sDir ?? ""));

                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string sFile = DBHelperBase.GetColumnValueOrDefault<string>(reader, "pg_ls_dir");
                            if (!String.IsNullOrEmpty(sFile))
                                files.Add(sFile);
                        }
                    }
                }

                foreach (string sFile in files)
                {
                    sql = @"SELECT * FROM pg_stat_file(@file)";
                    using (DbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        // Joins directory and name with //, so /srv/backups and a.bak give
                        // /srv/backups//a.bak.
                        cmd.Parameters.Add(new NpgsqlParameter("@file", string.Format("{0}//{1}", sDir, sFile)));

                        using (DbDataReader reader = cmd.ExecuteReader())
                        {
                            int Index = 0;
                            // pg_stat_file returns a single row, and each path through the loop
                            // body ends in break, so at most one row is read per file.
                            while (reader.Read())
                            {

                                bool Dir = false;
                                try
                                {
                                    Dir = DBHelperBase.GetColumnValueOrDefault<bool>(reader, "isdir");
                                }
                                catch (Exception ex)
                                {
                                    object Details = ex.Data;
                                }

                                DateTime BackupDate = DBHelperBase.GetColumnValueOrDefault<DateTime>(reader, "modification");
                                // Skips directories and names without .bak. This is a substring
                                // match, so x.bak.old is kept as well.
                                if (Dir || !sFile.Contains(".bak"))
                                    break;
                                Index++;
                                res.Add(new BackupData()
                                {
                                    BackupName = sFile,
                                    BackupDate = BackupDate,
                                    Index = Index,
                                    FileName = string.Format("{0}//{1}", sDir, sFile)
                                });
                                break;
                            }
                        }
                    }
                }
            }

            return res;
        }
        public override void RestoreDatabase(String fullFileLocation, int fullFileIndex,
                                                     string differentialFileLocation, int differentialFileIndex)
        {
            // Creates the target database and schema first, because pg_restore restores into an
            // existing database named by -d.
            EnsureDBExists();

            // The tool path is taken from the server's data directory but started as a local
            // process, so it resolves only when that installation is present at the same path on
            // this machine.
            string sDir = GetDirectory() + "/pg_restore.exe";
            RunPsqlRestore(sDir, fullFileLocation, m_configuration.DataSource(),
                    m_configuration.Port(), m_configuration.GetInitialCatalog(),
                    m_configuration.GetUser(), m_configuration.Password());

        }
        /// <summary>
        /// Derives the server's bin directory as a sibling of its data directory, so
        /// /usr/local/pgsql/data becomes /usr/local/pgsql/bin. A path with no '/' makes LastIndexOf
        /// return -1 and gives just bin, and no pg_settings row gives the empty string.
        /// </summary>
        private String GetDirectory()
        {
            string sDir = "";
            using (DbConnection conn = GetServerConnection())
            {
                conn.Open();
                string sql = @"SELECT * from pg_settings where name = 'data_directory'";
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;

                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        if (!reader.Read())
                            return sDir;

                        string Dir = reader.GetValue(reader.GetOrdinal("setting")) as String;
                        int index = Dir.LastIndexOf('/');
                        sDir = Dir.Substring(0, index + 1) + "bin";
                    }
                }
            }
            return sDir;
        }
        public void RunPsqlRestore(string exe, // The restore exe that will get executed
                   string RestoreFile, // The backup file you want to restore
                   string server,        // The server & instance name
                   string port,        // port
                   string database,    // The name of the Database you want to restore into
                   string user,        // Username you want to login into the db under
                   string password)
        {
            // -Fc selects the custom archive format that RunPgDumpBackup writes. No file argument
            // is given, so pg_restore reads the archive from standard input.
            String args = "-Fc" + " -h " + QuoteArgument(server) + " -p " + QuoteArgument(port) + " -d "
                                        + QuoteArgument(database) + " -U " + QuoteArgument(user);
            // A line in libpq's password-file format, host:port:database:user:password, which lets
            // the tool log in without a password prompt.
            String PGPASSFILE = server + ":" + port + ":" + database + ":" + user + ":" + password;

            // A fresh GUID file name keeps concurrent runs from sharing or overwriting each
            // other's password file.
            string ConfFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString() + ".conf");
            try
            {
                System.IO.File.WriteAllText(ConfFile, PGPASSFILE, Encoding.ASCII);

                ProcessStartInfo pInfo = new ProcessStartInfo(exe, args);
                pInfo.UseShellExecute = false;
                pInfo.CreateNoWindow = true;
                pInfo.RedirectStandardInput = true;
                // libpq reads the password file named by the PGPASSFILE environment variable, so
                // the password never appears in the process arguments.
                pInfo.EnvironmentVariables["PGPASSFILE"] = ConfFile;

                using (System.IO.FileStream input = System.IO.File.OpenRead(RestoreFile))
                using (Process restore = Process.Start(pInfo))
                {
                    // An IOException while writing, such as a broken pipe when pg_restore exits
                    // early, is ignored so the method still waits for the process and then deletes
                    // the password file.
                    try
                    {
                        // Disposing stdin closes the pipe, which signals the end of the archive to
                        // pg_restore; without it WaitForExit could wait forever.
                        using (System.IO.Stream stdin = restore.StandardInput.BaseStream)
                        {
                            input.CopyTo(stdin);
                        }
                    }
                    catch (System.IO.IOException)
                    {
                    }
                    restore.WaitForExit();
                    restore.Close();
                }
            }
            finally
            {
                // Deletes the password file whether the tool succeeded or threw, so the password
                // is not left in the temp directory.
                if (System.IO.File.Exists(ConfFile))
                    System.IO.File.Delete(ConfFile);
            }
        }
        /// <summary>
        /// Counterpart of RunPsqlRestore for pg_dump. It uses the same arguments and password file,
        /// but captures standard output into BackupFile.
        /// </summary>
        public void RunPgDumpBackup(string exe, // The backup exe that will get executed
                    string BackupFile, // The backup script you want to generate
                    string server,        // The server & instance name
                    string port,        // port
                    string database,    // The name of the Database you want to export from
                    string user,        // Username you want to login into the db under
                    string password)
        {
            // -Fc writes pg_dump's custom archive format, the format RunPsqlRestore feeds to
            // pg_restore.
            String args = "-Fc" + " -h " + QuoteArgument(server) + " -p " + QuoteArgument(port) + " -d "
                                    + QuoteArgument(database) + " -U " + QuoteArgument(user);
            String PGPASSFILE = server + ":" + port + ":" + database + ":" + user + ":" + password;

            string ConfFile = System.IO.Path.Combine(
                System.IO.Path.GetTempPath(), Guid.NewGuid().ToString() + ".conf");

            try
            {
                System.IO.File.WriteAllText(ConfFile, PGPASSFILE, Encoding.ASCII);
                if (System.IO.File.Exists(BackupFile))
                    System.IO.File.Delete(BackupFile);

                ProcessStartInfo pInfo = new ProcessStartInfo(exe, args);
                pInfo.UseShellExecute = false;
                pInfo.CreateNoWindow = true;
                pInfo.RedirectStandardOutput = true;
                pInfo.EnvironmentVariables["PGPASSFILE"] = ConfFile;

                using (System.IO.FileStream output = System.IO.File.Create(BackupFile))
                using (Process restore = Process.Start(pInfo))
                {
                    // Copies standard output to the file until pg_dump closes it, and only then
                    // waits; reading before WaitForExit stops a full pipe buffer from blocking the
                    // tool.
                    restore.StandardOutput.BaseStream.CopyTo(output);
                    restore.WaitForExit();
                    restore.Close();
                }
            }
            finally
            {
                if (System.IO.File.Exists(ConfFile))
                    System.IO.File.Delete(ConfFile);
            }
        }
        /// <summary>
        /// Quotes one argument under the Windows command-line parsing rules, where backslashes are
        /// literal except before a quote. A run of n backslashes before a quote becomes 2n+1
        /// backslashes plus the quote, so a\"b yields "a\\\"b". A trailing run is doubled, so
        /// C:\dir\ yields "C:\dir\\" and the closing quote stays unescaped. A null value yields "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value ?? "")
            {
                if (c == '\\')
                {
                    // Backslashes are only counted here, since how many to emit depends on the
                    // character that follows them.
                    backslashes++;
                    continue;
                }
                if (c == '"')
                    sb.Append('\\', backslashes * 2 + 1);
                else
                    sb.Append('\\', backslashes);
                backslashes = 0;
                sb.Append(c);
            }
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }
        public override void BackupDatabase(string fileLocation, bool initialiseFile, bool differentialBackup,
                         string mediaName = "", string mediaDesc = "", string setDesc = "")
        {
            Log.Write(LogLevel.DEBUG, "Backing up database '{0}' to {1}", m_configuration.GetInitialCatalog(), fileLocation);

            // Returns without writing anything when the configured database does not exist.
            if (!DoesDatabaseExist())
                return;


            string sDir = GetDirectory() + "/pg_dump.exe";

            RunPgDumpBackup(sDir, fileLocation, m_configuration.DataSource(),
                    m_configuration.Port(), m_configuration.GetInitialCatalog(),
                    m_configuration.GetUser(), m_configuration.Password());
        }
        /// <summary>
        /// Wraps DDL statements into an update script with three parts: a --VERSION header one
        /// above the schema's current version, each statement followed by a GO separator, and a
        /// trailer. The trailer holds a repair-log INSERT and a commented template for recording
        /// the new version. An empty list gives an empty string.
        /// </summary>
        public override string CreateUpdateScript(List<string> strDDL, SchemaInfoBase schemaInfo)
        {
            if (strDDL.Count <= 0)
            {
                return "";
            }

            StringBuilder strbScript = new StringBuilder();
            // For example, a schema at DatabaseVersion 7 gives --VERSION=8 in the header and 8 in
            // the commented INSERT.
            int iDBVersion = schemaInfo.DatabaseVersion + 1;
            strbScript.AppendLine("------------------------------------------------------");
            strbScript.AppendLine("------------------------------------------------------");
            strbScript.AppendLine(string.Format("--VERSION={0}", iDBVersion));
            strbScript.AppendLine("------------------------------------------------------");
            strbScript.AppendLine("------------------------------------------------------");

            foreach (string s in strDDL)
            {
                // Trailing characters of Environment.NewLine are trimmed so each statement ends in
                // exactly one line break before GO.
                strbScript.AppendLine(s.TrimEnd(Environment.NewLine.ToArray()));

                strbScript.AppendLine("GO\r\n");


            }
            strbScript.AppendLine("------------------------------------------------------");
            strbScript.AppendLine("------------------------------------------------------");
            strbScript.AppendLine("--END_VERSION_MARKER   - Once the following insert is uncommented, the ");
            strbScript.AppendLine("--                       SchemaVersion in DBObjects should be updated");
            strbScript.AppendLine("--                       and then this change window is CLOSED!");
            // The live INSERT records a repair row with a version below every real one: the
            // minimum is capped at 0 and then reduced by one. A minimum of 5 gives -1 and a
            // minimum of -3 gives -4, so MAX(DatabaseVersion) never picks up repair rows.
            strbScript.AppendFormat(@"    INSERT INTO {0}.SchemaInfo (DatabaseVersion, ProductVersion, Description, DateRun) " +
                   "   VALUES ((select case when min(DatabaseVersion) > 0 then 0 else min(DatabaseVersion) end -1 from {1}.SchemaInfo), '",
                m_configuration.SchemaName, m_configuration.SchemaName);

            // Single quotes are removed so the version text cannot end the SQL string literal it
            // sits in.
            strbScript.Append(Misc.GetApplicationVersionString().Replace("\'", ""));
            strbScript.AppendLine("', 'Repair Activated', now() ) ");

            strbScript.AppendLine(string.Format("--INSERT INTO {0}.SchemaInfo (DatabaseVersion, ProductVersion ,Description ,DateRun)", m_configuration.SchemaName));
            // #@_APPVERSION_@# is written as literal text into the commented template.
            strbScript.AppendLine(string.Format("--   VALUES ( {0}, '#@_APPVERSION_@#', 'Added new columns', now() )", iDBVersion, schemaInfo.ProductVersion));
            strbScript.AppendLine(@"GO");
            strbScript.AppendLine("");
            strbScript.AppendLine("------------------------------------------------------");
            strbScript.AppendLine("------------------------------------------------------");


            return strbScript.ToString();
        }
        public override Nullable<int> GetDatabaseVersion()
        {
            try
            {
                // Returns null, not 0, when the database, the configured schema or the SchemaInfo
                // table is missing. The checks run in that order so each one can assume the
                // earlier objects exist.
                if (!DoesDatabaseExist())
                    return new Nullable<int>();

                if (!CurrentSchemaExists())
                    return new Nullable<int>();

                if (!SchemaInfoExists())
                    return new Nullable<int>();

                using (DbConnection conn = GetConnection())
                {
                    conn.Open();
                    using (DbCommand cmd = conn.CreateCommand())
                    {
                        string sql = string.Format("SELECT MAX(DatabaseVersion) FROM {0}.SchemaInfo", m_configuration.SchemaName);
                        cmd.CommandText = sql;
                        // as int? gives null when the table is empty, because MAX then yields
                        // DBNull, or when the result is not a 32-bit integer.
                        return cmd.ExecuteScalar() as int?;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs a translated message with the inner exception's text, then rethrows with
                // throw so the original stack trace is kept.
                string sMessage = TS.TranslateFS("Database Version Check Error :\n{0}\n\nDetails:\n{1}", ex.Message,
                    ex.InnerException == null ? TS.Translate("No Details Available") : ex.InnerException.Message);
                Log.Write(LogLevel.ERROR, sMessage);
                throw;
            }
        }
        /// <summary>
        /// Runs on the caller's connection, which must already be open; it is neither opened nor
        /// closed here. It adds a repair row using the same capped-minimum-minus-one version as
        /// CreateUpdateScript.
        /// </summary>
        public override void LogRepairRun(DbConnection connection)
        {
            using (DbCommand cmd = connection.CreateCommand())
            {
                string sql = string.Format("INSERT INTO {0}.SchemaInfo (DatabaseVersion, ProductVersion, Description, DateRun) " +
                   "   VALUES ((select case when min(DatabaseVersion) > 0 then 0 else min(DatabaseVersion) end -1 from {0}.SchemaInfo), '",
                m_configuration.SchemaName);

                cmd.CommandText = string.Format(sql + Misc.GetApplicationVersionString().Replace("\'", "") + "', 'Repair Activated', now() ) ");
                cmd.ExecuteNonQuery();

            }
        }

        /// <summary>
        /// Unlike GetDatabaseVersion, this never returns null: a missing or empty SchemaInfo table,
        /// a result that is not an int, or any DbException gives 0. The connection must already be
        /// open.
        /// </summary>
        public override int GetCurrentDBVersion(DbConnection connection)
        {
            try
            {
                // This is the same lookup as DoesTableExist, but it runs on the caller's
                // connection instead of a new one.
                string sql = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = LOWER(@tableName) AND TABLE_SCHEMA = LOWER(@schemaName)";
                using (DbCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(new NpgsqlParameter("@tableName", "SchemaInfo"));
                    cmd.Parameters.Add(new NpgsqlParameter("@schemaName", m_configuration.SchemaName));

                    int Count = Convert.ToInt32(cmd.ExecuteScalar());
                    if (Count != 1)
                        return 0;
                }

                using (DbCommand cmd = connection.CreateCommand())
                {
                    sql = string.Format("SELECT MAX(DatabaseVersion) FROM {0}.SchemaInfo", m_configuration.SchemaName);
                    cmd.CommandText = sql;

                    int? Res = cmd.ExecuteScalar() as int?;
                    if (!Res.HasValue)
                        return 0;
                    return Res.Value;
                }
            }
            catch (DbException)
            {
            }
            return 0;
        }
        /// <summary>
        /// Returns an unopened connection that the caller must open and dispose.
        /// </summary>
        public override DbConnection GetConnection()
        {
            IRConnectionStringBuilder cb = new IRConnectionStringBuilder(m_configuration.ConnectionString);
            cb.InitialCatalog = cb.InitialCatalog.ToLower();
            return new NpgsqlConnection(cb.ConnectionString);
        }
        public NpgsqlConnection GetServerConnection()
        {
            // Returns an unopened connection to the postgres maintenance database, which the
            // caller opens and disposes.
            return new NpgsqlConnection(GetMasterConnectionString());
        }
        public override bool SchemaInfoExists()
        {
            // The mixed-case name is lower-cased inside the query of DoesTableExist.
            return DoesTableExist("SchemaInfo");
        }
        public bool CurrentSchemaExists()
        {
            return DoesSchemaExist(m_configuration.SchemaName);
        }
        public override bool DoesSchemaExist(String schemaName)
        {
            // Any DbException, for example from failing to connect to a database that does not
            // exist, is treated as the schema not existing.
            try
            {
                using (DbConnection conn = GetConnection())
                {
                    string sql = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.schemata WHERE SCHEMA_NAME = LOWER(@schemaName)";
                    conn.Open();

                    using (DbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        cmd.Parameters.Add(new NpgsqlParameter("@schemaName", schemaName));
                        object res = cmd.ExecuteScalar();
                        // COUNT(*) returns a bigint, which Npgsql reads as a boxed long, so the
                        // result is compared as long? rather than int; any other type counts as
                        // not existing.
                        if (res as long? == 1)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (DbException)
            {
            }
            return false;
        }
        public override DbDataAdapter GetSizeAdapter()
        {
            // Builds an unopened adapter over a size report for each ordinary table (relkind 'r')
            // in the configured schema, largest first. NULLIF turns a zero row count into NULL, so
            // the per-row average becomes NULL instead of a division-by-zero error. It uses the
            // configured connection string without lower-casing the catalog.
            return new NpgsqlDataAdapter(string.Format(@"---------------------------------------------------------
                --        Find sizes of each table in current database
                SELECT ""Table Name"", ""Schema Name"", ""Row Count""
	                    , pg_size_pretty(total_bytes) AS ""Total Space (KB)""
                        , pg_size_pretty(index_bytes) AS ""Index used Space""
                        , pg_size_pretty(toast_bytes) AS ""Toast used Space""
                        , pg_size_pretty(table_bytes) AS ""Table Used Space""
                        , pg_size_pretty(total_table_bytes) AS ""Used Space (KB)""
                        , pg_size_pretty(rowAv) AS ""Average Space Per Row (KB)""
                FROM( SELECT *, total_bytes - index_bytes - COALESCE(toast_bytes, 0) AS table_bytes,
                             CAST(total_bytes / NULLIF(""Row Count"", 0) AS bigint) AS rowAv
                        FROM(SELECT nspname AS ""Schema Name"", relname AS ""Table Name""
                                  , pg_total_relation_size(c.oid) AS total_bytes
                                  , c.reltuples AS ""Row Count""
                                  , pg_indexes_size(c.oid) AS index_bytes
                                  , pg_total_relation_size(reltoastrelid) AS toast_bytes
                                  , pg_table_size(c.oid) AS total_table_bytes
                               FROM pg_catalog.pg_class c
                                    LEFT JOIN pg_namespace n ON n.oid = c.relnamespace
                               WHERE relkind = 'r' AND n.nspname = name('{0}')
                            ) a group by ""Schema Name"", ""Table Name"", total_bytes, ""Row Count"", index_bytes, toast_bytes, total_table_bytes
                    )a group by ""Schema Name"", ""Table Name"", ""Total Used Space"", ""Row Count"", index_bytes, toast_bytes, table_bytes, total_table_bytes, rowAv
               ORDER BY SUM(total_bytes) desc", m_configuration.SchemaName.ToLower()), m_configuration.ConnectionString);
        }
        public override List<string> GetUpdateScripts(List<DriverConfiguration.SqlScriptID> scriptList)
        {
            // Keeps only scripts tagged for PostgreSQL, in their order in scriptList; the others
            // are dropped.
            List<string> sRetVal = new List<string>();
            // apply the sql scripts in order
            foreach (DriverConfiguration.SqlScriptID ssi in scriptList)
            {
                if (ssi.Provider == DriverConfiguration.ProvideType.ePostgreSQL)
                    sRetVal.Add(ssi.Script);


            }
            return sRetVal;
        }
        public override Nullable<DateTime> GetDatabaseUTCNow()
        {
            try
            {
                using (DbConnection conn = GetConnection())
                {
                    conn.Open();
                    using (DbCommand cmd = conn.CreateCommand())
                    {
                        // now() at time zone 'utc' turns the server's timestamp with time zone
                        // into a timestamp without zone that holds UTC wall-clock time, whatever
                        // the session's time zone setting.
                        cmd.CommandText = "select now() at time zone 'utc'";
                        // as Nullable<DateTime> yields null if the driver returns any other type.
                        return cmd.ExecuteScalar() as Nullable<DateTime>;
                    }
                }
            }
            catch (Exception ex)
            {
                string sMessage = TS.TranslateFS("Database now() Error :\n{0}\n\nDetails:\n{1}", ex.Message,
                    ex.InnerException == null ? TS.Translate("No Details Available") : ex.InnerException.Message);
                Log.Write(LogLevel.ERROR, sMessage);
                throw;
            }
        }
        public override string GetSqlDateString(DateTime dt)
        {
            // Uses millisecond precision, a 24-hour clock and no zone offset; digits finer than
            // milliseconds are dropped.
            return dt.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }
        internal override PropertyMappingFactory2 GetEntityMapper()
        {
            return new PropertyMappingFactory();
        }
        /// <summary>
        /// PostgreSQL has no one-byte or unsigned integer types, so these are widened. A byte's 0
        /// to 255 fits in a 16-bit smallint, UInt16's maximum of 65535 needs numeric(5,0), and
        /// UInt32's 4294967295 needs numeric(10,0). DateTimeOffset maps to DateTime2, and any other
        /// type passes through unchanged.
        /// </summary>
        public override DDLType GetDriverDDLType(DDLType t)
        {
            if (DbType.Byte == t.DbType)
                return new DDLType(DbType.Int16, 0, 0);
            if (DbType.DateTimeOffset == t.DbType)
                return new DDLType(DbType.DateTime2, 0, 0);
            if (DbType.UInt32 == t.DbType)
                return new DDLType(DbType.Decimal, 10, 0);
            if (DbType.UInt16 == t.DbType)
                return new DDLType(DbType.Decimal, 5, 0);
            return t;
        }
        public override System.Data.Common.DbConnection GetMasterDBConnection()
        {
            // Returns the same unopened maintenance-database connection as GetServerConnection.
            return GetServerConnection();
        }
        public override List<String> GetDatabaseList(string mask)
        {
            List<string> ret = new List<string>();
            using (DbConnection conn = GetMasterDBConnection())
            {
                conn.Open();
                // datallowconn = true leaves out databases that refuse connections, such as
                // template0, and the names come back sorted.
                string sql = "SELECT datname FROM pg_catalog.pg_database WHERE DATNAME LIKE @mask AND datallowconn = true ORDER BY datName";
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    // The mask uses LIKE wildcards, so app% lists each database whose name starts
                    // with app. A null mask becomes the empty pattern, which matches no named
                    // database.
                    cmd.Parameters.Add(new NpgsqlParameter("@mask", mask ?? ""));
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ret.Add((string)reader.GetString(0));
                        }
                    }
                }
            }
            return ret;
        }
    }
}
