using IXLAVO.ORM.DBHelper;
using IXLAVO.ORM.Driver;
using IXLAVO.ORM.Driver.MSSQL;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using IXLAVO.Logging;

namespace App.Persistence
{
    /// <summary>
    /// SQL Server implementation of the driver helper. Server-level work goes through the
    /// "master" database; everything else uses the configured catalog. Values travel as
    /// parameters; names of databases and schemas are bracket-quoted.
    /// </summary>
    internal sealed class MSSQLDriverHelper : DriverDBHelper
    {
        public MSSQLDriverHelper(DriverConfiguration inConfiguration)
            : base(inConfiguration)
        {
        }

        private static string Quote(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        private static object Scalar(DbConnection conn, string sql, params object[] values)
        {
            using (DbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.Add(new SqlParameter("@" + i, values[i] ?? DBNull.Value));
                }
                return cmd.ExecuteScalar();
            }
        }

        private object ScalarOn(DbConnection conn, string sql, params object[] values)
        {
            using (conn)
            {
                conn.Open();
                return Scalar(conn, sql, values);
            }
        }

        public override bool DoesDatabaseExist()
        {
            return Convert.ToInt32(ScalarOn(GetMasterDBConnection(), "SELECT COUNT(*) FROM sys.databases WHERE name = @0", m_configuration.GetInitialCatalog())) != 0;
        }

        public override bool DoesTableExist(string table)
        {
            return Convert.ToInt32(ScalarOn(GetConnection(), "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @0 AND TABLE_SCHEMA = @1", table, m_configuration.SchemaName)) == 1;
        }

        public override bool DoesSchemaExist(string schemaName)
        {
            try
            {
                return Convert.ToInt32(ScalarOn(GetConnection(), "SELECT COUNT(*) FROM sys.schemas WHERE name = @0", schemaName)) == 1;
            }
            catch (DbException)
            {
                return false;
            }
        }

        public override void DropTable(string tableName)
        {
            ScalarOn(GetConnection(), string.Format("DROP TABLE {0}.{1}", Quote(m_configuration.SchemaName), Quote(tableName)));
        }

        public override void DropDatabase(string databaseName)
        {
            SqlConnection.ClearAllPools();
            ScalarOn(GetMasterDBConnection(), string.Format("ALTER DATABASE {0} SET SINGLE_USER WITH ROLLBACK IMMEDIATE; DROP DATABASE {0}", Quote(databaseName)));
        }

        /// <summary>
        /// Returns true only when the database itself had to be created; a missing schema is added
        /// either way.
        /// </summary>
        public override bool EnsureDBExists()
        {
            bool created = false;
            if (!DoesDatabaseExist())
            {
                ScalarOn(GetMasterDBConnection(), "CREATE DATABASE " + Quote(m_configuration.GetInitialCatalog()));
                Log.Write(LogLevel.DEBUG, "Created Database '{0}'", m_configuration.GetInitialCatalog());
                created = true;
            }
            if (!DoesSchemaExist(m_configuration.SchemaName))
            {
                ScalarOn(GetConnection(), "EXEC('CREATE SCHEMA ' + @0)", Quote(m_configuration.SchemaName));
            }
            return created;
        }

        public override string GetMasterConnectionString()
        {
            IRConnectionStringBuilder builder = new IRConnectionStringBuilder(m_configuration.ConnectionString);
            builder.InitialCatalog = "master";
            return builder.ToString();
        }

        public override ServerInfo GetServerInfo()
        {
            using (DbConnection conn = GetMasterDBConnection())
            {
                conn.Open();
                return new SqlServerInfo(conn);
            }
        }

        /// <summary>
        /// Row count from the heap or clustered index partitions, without scanning the table.
        /// </summary>
        public override int GetTableRowCountEstimate(ISession session, string sDatabaseName, string sTableName)
        {
            object result = session.ExecuteScalar("SELECT SUM(p.rows) FROM sys.partitions p JOIN sys.tables t ON t.object_id = p.object_id " +
                "JOIN sys.schemas s ON s.schema_id = t.schema_id WHERE p.index_id IN (0, 1) AND s.name = @0 AND t.name = @1",
                m_configuration.SchemaName, sTableName);
            return result == null || result is DBNull ? 0 : Convert.ToInt32(result);
        }

        public override string GetDefaultBackupDirectory()
        {
            return ScalarOn(GetMasterDBConnection(), "SELECT CAST(SERVERPROPERTY('InstanceDefaultBackupPath') AS NVARCHAR(4000))") as string ?? "";
        }

        /// <summary>
        /// Lists the backup files in a directory on the server and the backup sets each holds.
        /// An empty or null directory falls back to the default backup directory.
        /// </summary>
        public override List<BackupData> GetBackupData(string sDir)
        {
            if (string.IsNullOrEmpty(sDir))
                sDir = GetDefaultBackupDirectory();

            var res = new List<BackupData>();
            using (DbConnection conn = GetMasterDBConnection())
            {
                conn.Open();
                var files = new List<string>();
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "EXEC master.sys.xp_dirtree @0, 1, 1";
                    cmd.Parameters.Add(new SqlParameter("@0", sDir));
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string sFile = DBHelperBase.GetColumnValueOrDefault<string>(reader, "subdirectory");
                            if (Convert.ToInt32(reader["file"]) == 1 && sFile.EndsWith(DriverConfiguration.BACKUP_EXT, StringComparison.OrdinalIgnoreCase))
                                files.Add(sFile);
                        }
                    }
                }

                foreach (string sFile in files)
                {
                    string fileName = System.IO.Path.Combine(sDir, sFile);
                    using (DbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "RESTORE HEADERONLY FROM DISK = @0";
                        cmd.Parameters.Add(new SqlParameter("@0", fileName));
                        using (DbDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                res.Add(new BackupData()
                                {
                                    BackupName = DBHelperBase.GetColumnValueOrDefault<string>(reader, "BackupName") ?? sFile,
                                    BackupDate = DBHelperBase.GetColumnValueConverted<DateTime>(reader, "BackupFinishDate"),
                                    Index = DBHelperBase.GetColumnValueConverted<int>(reader, "Position"),
                                    FileName = fileName
                                });
                            }
                        }
                    }
                }
            }
            return res;
        }

        public override void BackupDatabase(string fileLocation, bool initialiseFile, bool differentialBackup,
                         string mediaName = "", string mediaDesc = "", string setDesc = "")
        {
            Log.Write(LogLevel.DEBUG, "Backing up database '{0}' to {1}", m_configuration.GetInitialCatalog(), fileLocation);

            if (!DoesDatabaseExist())
                return;

            string sql = "BACKUP DATABASE @0 TO DISK = @1 WITH " + (initialiseFile ? "INIT" : "NOINIT") +
                (differentialBackup ? ", DIFFERENTIAL" : "") + ", MEDIANAME = @2, MEDIADESCRIPTION = @3, DESCRIPTION = @4";
            using (DbConnection conn = GetMasterDBConnection())
            {
                conn.Open();
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.CommandTimeout = 0;
                    object[] values = { m_configuration.GetInitialCatalog(), fileLocation, mediaName ?? "", mediaDesc ?? "", setDesc ?? "" };
                    for (int i = 0; i < values.Length; i++)
                        cmd.Parameters.Add(new SqlParameter("@" + i, values[i]));
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Restores the full backup set, then the differential set when one is given.
        /// </summary>
        public override void RestoreDatabase(string fullFileLocation, int fullFileIndex,
                                             string differentialFileLocation, int differentialFileIndex)
        {
            bool withDifferential = differentialFileLocation != null && differentialFileIndex >= 0;
            SqlConnection.ClearAllPools();
            using (DbConnection conn = GetMasterDBConnection())
            {
                conn.Open();
                if (DoesDatabaseExist())
                    Scalar(conn, string.Format("ALTER DATABASE {0} SET SINGLE_USER WITH ROLLBACK IMMEDIATE", Quote(m_configuration.GetInitialCatalog())));
                Restore(conn, fullFileLocation, fullFileIndex, ", REPLACE" + (withDifferential ? ", NORECOVERY" : ", RECOVERY"));
                if (withDifferential)
                    Restore(conn, differentialFileLocation, differentialFileIndex, ", RECOVERY");
                Scalar(conn, string.Format("ALTER DATABASE {0} SET MULTI_USER", Quote(m_configuration.GetInitialCatalog())));
            }
        }

        private void Restore(DbConnection conn, string file, int index, string options)
        {
            using (DbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "RESTORE DATABASE @0 FROM DISK = @1 WITH FILE = @2" + options;
                cmd.CommandTimeout = 0;
                cmd.Parameters.Add(new SqlParameter("@0", m_configuration.GetInitialCatalog()));
                cmd.Parameters.Add(new SqlParameter("@1", file));
                cmd.Parameters.Add(new SqlParameter("@2", Math.Max(index, 1)));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Builds a script stamped with the next version (current + 1), each DDL statement
        /// followed by "GO". No DDL yields an empty string.
        /// </summary>
        public override string CreateUpdateScript(List<string> strDDL, SchemaInfoBase schemaInfo)
        {
            if (strDDL.Count <= 0)
            {
                return "";
            }

            StringBuilder strbScript = new StringBuilder();
            int iDBVersion = schemaInfo.DatabaseVersion + 1;
            strbScript.AppendLine("------------------------------------------------------");
            strbScript.AppendLine(string.Format("--VERSION={0}", iDBVersion));
            strbScript.AppendLine("------------------------------------------------------");
            foreach (string s in strDDL)
            {
                strbScript.AppendLine(s.TrimEnd(Environment.NewLine.ToArray()));
                strbScript.AppendLine("GO\r\n");
            }
            strbScript.AppendLine("--END_VERSION_MARKER");
            strbScript.AppendLine(RepairRunSql());
            strbScript.AppendLine(string.Format("--INSERT INTO {0}.SchemaInfo (DatabaseVersion, ProductVersion ,Description ,DateRun)", Quote(m_configuration.SchemaName)));
            strbScript.AppendLine(string.Format("--   VALUES ( {0}, '#@_APPVERSION_@#', 'Added new columns', GETDATE() )", iDBVersion));
            strbScript.AppendLine("GO");
            return strbScript.ToString();
        }

        /// <summary>
        /// Repair rows take the version one below the smallest version so far (capped at 0).
        /// </summary>
        private string RepairRunSql()
        {
            return string.Format("INSERT INTO {0}.SchemaInfo (DatabaseVersion, ProductVersion, Description, DateRun) " +
                "VALUES ((SELECT CASE WHEN MIN(DatabaseVersion) > 0 THEN 0 ELSE MIN(DatabaseVersion) END - 1 FROM {0}.SchemaInfo), '{1}', 'Repair Activated', GETDATE())",
                Quote(m_configuration.SchemaName), Misc.GetApplicationVersionString().Replace("'", ""));
        }

        public override int? GetDatabaseVersion()
        {
            try
            {
                if (!DoesDatabaseExist() || !DoesSchemaExist(m_configuration.SchemaName) || !SchemaInfoExists())
                    return null;

                return ScalarOn(GetConnection(), string.Format("SELECT MAX(DatabaseVersion) FROM {0}.SchemaInfo", Quote(m_configuration.SchemaName))) as int?;
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.ERROR, TS.TranslateFS("Database Version Check Error :\n{0}\n\nDetails:\n{1}", ex.Message,
                    ex.InnerException == null ? TS.Translate("No Details Available") : ex.InnerException.Message));
                throw;
            }
        }

        public override void LogRepairRun(DbConnection connection)
        {
            Scalar(connection, RepairRunSql());
        }

        /// <summary>
        /// Uses the caller's open connection; 0 when there is no SchemaInfo table, no version, or
        /// any database error.
        /// </summary>
        public override int GetCurrentDBVersion(DbConnection connection)
        {
            try
            {
                if (Convert.ToInt32(Scalar(connection, "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @0 AND TABLE_SCHEMA = @1", "SchemaInfo", m_configuration.SchemaName)) != 1)
                    return 0;
                return Scalar(connection, string.Format("SELECT MAX(DatabaseVersion) FROM {0}.SchemaInfo", Quote(m_configuration.SchemaName))) as int? ?? 0;
            }
            catch (DbException)
            {
            }
            return 0;
        }

        public override DbConnection GetConnection()
        {
            return new SqlConnection(m_configuration.ConnectionString);
        }

        public override DbConnection GetMasterDBConnection()
        {
            return new SqlConnection(GetMasterConnectionString());
        }

        public override bool SchemaInfoExists()
        {
            return DoesTableExist("SchemaInfo");
        }

        public override DbDataAdapter GetSizeAdapter()
        {
            return new SqlDataAdapter(new SqlCommand(@"SELECT t.name AS [Table Name], s.name AS [Schema Name], p.rows AS [Row Count],
                    SUM(a.total_pages) * 8 AS [Total Space (KB)], SUM(a.used_pages) * 8 AS [Used Space (KB)],
                    CASE WHEN p.rows = 0 THEN 0 ELSE SUM(a.used_pages) * 8.0 / p.rows END AS [Average Space Per Row (KB)]
                FROM sys.tables t
                    JOIN sys.schemas s ON s.schema_id = t.schema_id
                    JOIN sys.indexes i ON i.object_id = t.object_id
                    JOIN sys.partitions p ON p.object_id = i.object_id AND p.index_id = i.index_id
                    JOIN sys.allocation_units a ON a.container_id = p.partition_id
                WHERE s.name = @0 AND i.index_id IN (0, 1)
                GROUP BY t.name, s.name, p.rows
                ORDER BY SUM(a.total_pages) DESC", new SqlConnection(m_configuration.ConnectionString))
            {
                Parameters = { new SqlParameter("@0", m_configuration.SchemaName) }
            });
        }

        /// <summary>
        /// Keeps only SQL Server scripts, in the order they appear in the list.
        /// </summary>
        public override List<string> GetUpdateScripts(List<DriverConfiguration.SqlScriptID> scriptList)
        {
            return scriptList.Where(ssi => ssi.Provider == DriverConfiguration.ProvideType.MSSQL).Select(ssi => ssi.Script).ToList();
        }

        public override DateTime? GetDatabaseUTCNow()
        {
            return ScalarOn(GetConnection(), "SELECT GETUTCDATE()") as DateTime?;
        }

        public override string GetSqlDateString(DateTime dt)
        {
            // ISO 8601 form, which SQL Server reads the same under every language setting.
            return dt.ToString("yyyy-MM-ddTHH:mm:ss.fff");
        }

        internal override PropertyMappingFactory2 GetEntityMapper()
        {
            return new PropertyMappingFactory2();
        }

        public override List<string> GetDatabaseList(string mask)
        {
            var ret = new List<string>();
            using (DbConnection conn = GetMasterDBConnection())
            {
                conn.Open();
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT name FROM sys.databases WHERE name LIKE @0 AND state = 0 ORDER BY name";
                    cmd.Parameters.Add(new SqlParameter("@0", mask ?? ""));
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                            ret.Add(reader.GetString(0));
                    }
                }
            }
            return ret;
        }
    }
}
