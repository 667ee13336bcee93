namespace IXLAVO.SchemaManager
{
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Reflection;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Driver;

    /// <summary>
    /// Works out and applies the DDL that brings one database's tables in line with the mapped
    /// types of the domain assembly.
    /// </summary>
    public abstract class ScriptUpdater
    {
        protected DriverConfiguration m_DriverConfig;
        private string m_sDatabaseName;

        protected ScriptUpdater(DriverConfiguration driverConfig, string databaseName)
        {
            m_DriverConfig = driverConfig;
            m_sDatabaseName = databaseName;
        }

        public abstract Assembly GetDomainAssembley();

        protected virtual string GetDBName()
        {
            return m_sDatabaseName;
        }

        /// <summary>
        /// Points the updater at another database of the same model.
        /// </summary>
        internal void Retarget(DriverConfiguration driverConfig)
        {
            m_DriverConfig = driverConfig;
            m_sDatabaseName = driverConfig.GetInitialCatalog();
        }

        private ORMConfiguration CreateORMConfiguration()
        {
            ORMConfiguration config = new ORMConfiguration(m_DriverConfig.GetDriverConfiguration(GetDBName()));
            config.AddAssemblyMapping(GetDomainAssembley());
            return config;
        }

        /// <summary>
        /// The statements still needed; empty when the database matches the model.
        /// </summary>
        public List<string> GetUpdateScript()
        {
            ORMConfiguration config = CreateORMConfiguration();
            using (DbConnection connection = config.DriverConfiguration.Helper.GetConnection())
            {
                connection.Open();
                return config.GetSchemaUpdateScript(connection);
            }
        }

        /// <summary>
        /// Runs the statements still needed on the given open connection of the same database and
        /// returns them.
        /// </summary>
        public List<string> ApplyUpdateScript(DbConnection connection)
        {
            List<string> statements = CreateORMConfiguration().GetSchemaUpdateScript(connection);
            foreach (string statement in statements)
            {
                using (DbCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = statement;
                    cmd.ExecuteNonQuery();
                }
            }
            return statements;
        }
    }
}
