using System.Reflection;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Driver;
using IXLAVO.SchemaManager;

namespace App.Maintenance
{
    /// <summary>
    /// Schema manager of the application database: the model is the mapped types of the DbObjects
    /// assembly and the expected version is SchemaInfo.Current. The server's twin is 020's
    /// IntegritiSchemaManager.
    /// </summary>
    public sealed class DatabaseSchemaManager : AbstractSchemaManager
    {
        private ApplicationDbManager m_dbManager;
        private DriverConfiguration m_dbManagerConfig;

        public DatabaseSchemaManager(DriverConfiguration driverConfig) : base(driverConfig)
        {
        }

        public override SchemaInfoBase GetCurrentSchemaInfo()
        {
            return SchemaInfo.Current;
        }

        /// <summary>
        /// One manager per driver configuration; a new configuration (the dialog sets one on every
        /// edit) gets a new manager.
        /// </summary>
        public override BaseDBManager GetDBManager()
        {
            if (m_dbManager == null || m_dbManagerConfig != DriverConfig)
            {
                ORMConfiguration config = new ORMConfiguration(DriverConfig);
                config.AddAssemblyMapping(typeof(DomainAssemblyIdentifier).Assembly);
                m_dbManager = new ApplicationDbManager(config);
                m_dbManagerConfig = DriverConfig;
            }
            return m_dbManager;
        }

        protected override ScriptUpdater GetScriptUpdater()
        {
            return new DbObjectsScriptUpdater(DriverConfig);
        }

        private sealed class DbObjectsScriptUpdater : ScriptUpdater
        {
            public DbObjectsScriptUpdater(DriverConfiguration driverConfig) : base(driverConfig, driverConfig.GetInitialCatalog())
            {
            }

            public override Assembly GetDomainAssembley()
            {
                return typeof(DomainAssemblyIdentifier).Assembly;
            }
        }
    }

    /// <summary>
    /// The maintenance tool's database manager: the server's DatabaseManager (system settings
    /// included) over the DbObjects mapping.
    /// </summary>
    public class ApplicationDbManager : Singletons.DatabaseManager
    {
        public ApplicationDbManager(ORMConfiguration config) : base(config)
        {
            RealizedReviewsStore = new RealizedReviewsStore(this);
        }

        /// <summary>The review store this database is set up for.</summary>
        public RealizedReviewsStore RealizedReviewsStore { get; }
    }
}
