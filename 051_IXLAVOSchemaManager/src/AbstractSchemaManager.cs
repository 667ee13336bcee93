namespace IXLAVO.SchemaManager
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Text.RegularExpressions;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Driver;

    /// <summary>
    /// Creates, upgrades and repairs one application database: the mapped tables come from the
    /// subclass's ScriptUpdater, the expected version from GetCurrentSchemaInfo, and the subclass
    /// may run its own scripts before, during and after the update.
    /// </summary>
    public abstract class AbstractSchemaManager
    {
        public enum DBAuthoringMethod
        {
            Create,
            Update,
            Repair
        }

        public class SaveConnectionStringArgs : EventArgs
        {
            public string ConnectionString { get; set; }
        }

        public event EventHandler<SaveConnectionStringArgs> SaveConnectionString;

        protected AbstractSchemaManager(DriverConfiguration driverConfig)
        {
            DriverConfig = driverConfig;
        }

        public DriverConfiguration DriverConfig { get; set; }

        /// <summary>
        /// The repair script made by the last compatibility check; null when nothing differed.
        /// </summary>
        public string LastDatabaseRepairScript { get; protected set; }

        public abstract SchemaInfoBase GetCurrentSchemaInfo();

        public abstract BaseDBManager GetDBManager();

        protected abstract ScriptUpdater GetScriptUpdater();

        protected virtual void BeforeSchemaUpdate()
        {
        }

        protected virtual void RunCreateUpdateScripts(bool isNewDatabase)
        {
        }

        protected virtual void AfterSchemaUpdate()
        {
        }

        public string GetConnectionString()
        {
            return DriverConfig.ConnectionString;
        }

        public string GetProviderString()
        {
            return DriverConfig.Provider;
        }

        public void RaiseSaveConnectionString(SaveConnectionStringArgs args)
        {
            SaveConnectionString?.Invoke(this, args);
        }

        public DriverDBHelper.DBCompatibility GetDatabaseCompatiblilty()
        {
            return GetDatabaseCompatiblilty(DriverConfig);
        }

        /// <summary>
        /// Compares the database named by driverConfig with the model and the expected version, and
        /// keeps the script that would bring its tables in line in LastDatabaseRepairScript.
        /// </summary>
        public virtual DriverDBHelper.DBCompatibility GetDatabaseCompatiblilty(DriverConfiguration driverConfig)
        {
            DriverDBHelper helper = driverConfig.Helper;
            SchemaInfoBase schemaInfo = GetCurrentSchemaInfo();
            List<string> ddl = new List<string>();
            if (helper.DoesDatabaseExist() && helper.SchemaInfoExists())
            {
                ScriptUpdater updater = GetScriptUpdater();
                updater.Retarget(driverConfig);
                ddl = updater.GetUpdateScript();
            }

            LastDatabaseRepairScript = ddl.Count > 0 ? helper.CreateUpdateScript(ddl, schemaInfo) : null;
            return helper.GetDatabaseCompatiblilty(ddl, schemaInfo.DatabaseVersion);
        }

        public virtual void RefreshScriptedObjectDefinitions()
        {
            GetDatabaseCompatiblilty();
        }

        /// <summary>
        /// Creates the database when missing, brings its tables in line with the model and records
        /// the current schema version. Create and Update take the same path; Repair also logs the
        /// repair; anything else a repair does is left to the subclass hooks.
        /// </summary>
        public virtual void CreateDatabase(DBAuthoringMethod method)
        {
            DriverDBHelper helper = DriverConfig.Helper;
            bool isNewDatabase = helper.EnsureDBExists();

            BeforeSchemaUpdate();

            using (DbConnection connection = helper.GetConnection())
            {
                connection.Open();
                ScriptUpdater updater = GetScriptUpdater();
                updater.Retarget(DriverConfig);
                updater.ApplyUpdateScript(connection);
            }

            RunCreateUpdateScripts(isNewDatabase);
            RecordSchemaVersion(helper);
            AfterSchemaUpdate();

            if (method == DBAuthoringMethod.Repair)
            {
                using (DbConnection connection = helper.GetConnection())
                {
                    connection.Open();
                    helper.LogRepairRun(connection);
                }
            }
        }

        /// <summary>
        /// Adds a SchemaInfo row for the current version unless the database already has it or a
        /// later one.
        /// </summary>
        private void RecordSchemaVersion(DriverDBHelper helper)
        {
            if (!helper.SchemaInfoExists())
                return;

            SchemaInfoBase schemaInfo = GetCurrentSchemaInfo();
            int? dbVersion = helper.GetDatabaseVersion();
            if (dbVersion.HasValue && dbVersion.Value >= schemaInfo.DatabaseVersion)
                return;

            using (DbConnection connection = helper.GetConnection())
            {
                connection.Open();
                using (DbCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = string.Format("INSERT INTO {0}.SchemaInfo (DatabaseVersion, ProductVersion, Description, DateRun) VALUES (@version, @product, @description, @dateRun)", DriverConfig.SchemaName);
                    AddParameter(cmd, "@version", schemaInfo.DatabaseVersion);
                    AddParameter(cmd, "@product", schemaInfo.ProductVersion ?? "");
                    AddParameter(cmd, "@description", schemaInfo.Description ?? "");
                    AddParameter(cmd, "@dateRun", DateTime.Now);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private static void AddParameter(DbCommand cmd, string name, object value)
        {
            DbParameter p = cmd.CreateParameter();
            p.ParameterName = name;
            p.Value = value;
            cmd.Parameters.Add(p);
        }

        /// <summary>
        /// Runs a script on the given connection batch by batch; a line holding only GO ends a
        /// batch, as in the scripts CreateUpdateScript writes.
        /// </summary>
        public void ExecuteScript(string script, DbConnection connection, DbTransaction transaction)
        {
            foreach (string batch in Regex.Split(script ?? "", @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (batch.Trim().Length == 0)
                    continue;

                using (DbCommand cmd = connection.CreateCommand())
                {
                    cmd.Transaction = transaction;
                    cmd.CommandText = batch;
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
